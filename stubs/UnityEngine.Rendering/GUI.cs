// Stand-in for UnityEngine.GUI and GUIStyle (Unity engine immediate-mode GUI): records the last
// label and texture drawn, so a host or test can read what the screen shows.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        public static string LastLabel;
        public static Texture LastTexture;

        public static void Label(Rect position, string text)
        {
            LastLabel = text;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            LastTexture = image;
        }
    }

    public class GUIStyle
    {
    }
}
