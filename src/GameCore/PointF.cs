namespace GameCore
{
    public struct PointF
    {
        public float X;
        public float Y;
    }
}
