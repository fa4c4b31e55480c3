using System;

namespace GameCore
{
    // 고정 소수점 수: Value 는 실제 값의 1000 배 (소수점 아래 세 자리)
    [Serializable]
    public struct FixedFloat
    {
        private const long SCALE = 1000;

        public long Value;

        public static FixedFloat Create(float fValue)
        {
            return new FixedFloat() { Value = (long)System.Math.Round(fValue * SCALE) };
        }

        public float ToFloat()
        {
            return (float)Value / SCALE;
        }

        public static FixedFloat operator *(FixedFloat one, FixedFloat other)
        {
            return new FixedFloat() { Value = one.Value * other.Value / SCALE };
        }

        public static FixedFloat operator /(FixedFloat one, FixedFloat other)
        {
            return new FixedFloat() { Value = one.Value * SCALE / other.Value };
        }

        public static bool operator ==(FixedFloat one, FixedFloat other)
        {
            return one.Value == other.Value;
        }

        public static bool operator !=(FixedFloat one, FixedFloat other)
        {
            return one.Value != other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is FixedFloat && this == (FixedFloat)obj;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}
