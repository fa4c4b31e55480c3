// Stand-in for UnityEngine.GL (Unity engine): records what is drawn instead of drawing it, so a
// host or test can read the vertices and the number of lines drawn since ClearRecord; colours
// are not kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GL
    {
        public const int LINES = 1;

        public static readonly List<Vector3> Vertices = new List<Vector3>();
        public static int LineCount;

        private static int s_Mode;
        private static int s_BeginIndex;

        public static void ClearRecord()
        {
            Vertices.Clear();
            LineCount = 0;
        }

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void Begin(int mode)
        {
            s_Mode = mode;
            s_BeginIndex = Vertices.Count;
        }

        public static void End()
        {
            if (s_Mode == LINES)
                LineCount += (Vertices.Count - s_BeginIndex) / 2;
        }

        public static void Color(Color c)
        {
        }

        public static void Vertex(Vector3 v)
        {
            Vertices.Add(v);
        }
    }
}
