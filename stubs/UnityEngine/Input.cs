// Stand-in for UnityEngine.Input and KeyCode (Unity engine): keys and mouse clicks that the host sets
// for the next frame (Input.SetKey, Input.SetMouseClick).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        private static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        private static bool s_MouseClick;

        public static Vector3 mousePosition { get; private set; }

        // Host: the key is pressed and released within the next frame.
        public static void SetKey(KeyCode key)
        {
            s_Keys.Add(key);
        }

        // Host: a click (left button down and up) at a screen position within the next frame.
        public static void SetMouseClick(Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            s_MouseClick = true;
        }

        public static bool GetKeyUp(KeyCode key) { return s_Keys.Contains(key); }

        public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseClick; }

        internal static void Clear()
        {
            s_Keys.Clear();
            s_MouseClick = false;
        }
    }
}
