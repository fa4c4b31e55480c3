using UnityEngine;

//Base class linking to the logic and methods of each menu in the menu panel.
//Derived from this class is each individual sub panel such as LobbyPanel
//Using the MenuManager's switch panel function we can turn on or off each panel corresponding to the players selection
public class MenuPanel : MonoBehaviour
{
    public GameObject ChildObject;

    public virtual void Show()
    {
        if (ChildObject)
        {
            ChildObject.SetActive(true);
        }
    }

    public virtual bool Hide()
    {
        if (ChildObject)
        {
            ChildObject.SetActive(false);
        }

        return true;
    }
}
