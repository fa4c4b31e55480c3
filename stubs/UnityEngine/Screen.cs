// Stand-in for UnityEngine.Screen (Unity engine): a phone screen of 1080x1920 pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
