/*
 * Wires this object's Button to find the enclosing Canvas's first ScrollSnap on each click and
 * call its PopLayoutElement.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveElement : MonoBehaviour
{
    [SerializeField]
    private LayoutElement layoutElementPrefab;

    public void Awake()
    {
        var button = GetComponent<Button>();

        button.onClick.AddListener(() =>
        {
            var canvas = GetComponentInParent<Canvas>();
            var scrollSnap = canvas.GetComponentInChildren<ScrollSnap>();

            scrollSnap.PopLayoutElement();
        });
    }
}
