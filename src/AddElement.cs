/*
 * On click, finds the enclosing Canvas and its first ScrollSnap and passes it a new copy of the
 * serialized prefab; the lookup repeats on every click, and Awake needs a Button on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddElement : MonoBehaviour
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

            scrollSnap.PushLayoutElement(Instantiate(layoutElementPrefab));
        });
    }
}
