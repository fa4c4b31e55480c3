// Stand-in for the UI extensions' ScrollSnap: a scrolling list whose elements are the
// LayoutElement children of its own transform; Push adds one at the end, Pop destroys the last.
using UnityEngine;
using UnityEngine.UI;

public class ScrollSnap : MonoBehaviour
{
    public int LayoutElementCount
    {
        get { return GetComponentsInChildren<LayoutElement>(true).Length; }
    }

    public void PushLayoutElement(LayoutElement element)
    {
        element.transform.SetParent(transform, false);
    }

    public void PopLayoutElement()
    {
        LayoutElement[] elements = GetComponentsInChildren<LayoutElement>(true);
        if (elements.Length == 0)
            return;

        LayoutElement last = elements[elements.Length - 1];
        last.transform.SetParent(null, false);
        Destroy(last.gameObject);
    }
}
