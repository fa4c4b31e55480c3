// Stand-in for UnityEngine.Vector2 (Unity engine): 2D vector maths.
namespace UnityEngine
{
    /// <summary>
    /// Unity's Vector2 also converts from Vector3, has == and more.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    }
}
