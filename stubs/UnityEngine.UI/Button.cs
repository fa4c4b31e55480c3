// Stand-in for UnityEngine.UI.Button (Unity UI): a press is onClick.Invoke(), which calls the
// listeners the scene or the code added.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // Listeners added at run time are not copied by Instantiate, as in Unity.
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}
