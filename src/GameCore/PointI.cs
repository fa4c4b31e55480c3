namespace GameCore
{
    public struct PointI
    {
        public int X;
        public int Y;
    }
}
