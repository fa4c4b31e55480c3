// Stand-in for UnityEngine.Time (Unity engine): simulated time, advanced by Engine.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static float s_DeltaTime;
        internal static int s_FrameCount;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        /// <summary>
        /// Never resets in this stub; Unity restarts it each level load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return (float)s_Time; } }
        public static int frameCount { get { return s_FrameCount; } }
    }
}
