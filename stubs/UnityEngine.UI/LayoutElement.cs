// Stand-in for UnityEngine.UI.LayoutElement (Unity UI): marks a UI object as an element of a
// layout; the code only creates and moves such objects.
namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
    }
}
