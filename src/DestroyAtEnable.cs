/*
 * On its first enable, destroys Parent if it is set and otherwise its own GameObject; the flag
 * stops a second Destroy call if OnEnable runs again.
 */
using UnityEngine;

public class DestroyAtEnable : MonoBehaviour 
{
    public GameObject Parent;

    private bool IsDestroy = false;

    void OnEnable()
    {
        if (IsDestroy)
        {
            return;
        }

        if (Parent != null)
        {
            Destroy(Parent);
        }
        else
        {
            Destroy(gameObject);
        }

        IsDestroy = true;
    }
}
