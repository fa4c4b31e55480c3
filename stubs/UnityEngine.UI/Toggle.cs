// Stand-in for UnityEngine.UI.Toggle (Unity UI): setting isOn to a new value calls onValueChanged
// with it, as a tap on the toggle does.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        // Listeners added at run time are not copied by Instantiate, as in Unity.
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        [SerializeField] private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;

                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }
    }
}
