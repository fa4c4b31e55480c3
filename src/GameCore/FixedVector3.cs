/*
 * Holds a 3D vector as three FixedFloat components and bridges it to Unity's Vector3. Vector3
 * values enter through Create, which converts each float with FixedFloat.Create, and leave through
 * ToVector3. Addition and subtraction work on the components' raw Value fields, multiplication and
 * division use FixedFloat's own operators, and overloads taking a Vector3 or float convert that
 * operand first. Distance, SqrDistance, Normalized, Lerp and Angle compute in float through
 * Vector3 and convert the result back. Equality compares the three components exactly, so a
 * Vector3 matches only after conversion.
 */
using System;
using UnityEngine;

namespace GameCore
{
    [Serializable]
    public struct FixedVector3 : IEquatable<FixedVector3>
    {
        public FixedFloat x;
        public FixedFloat y;
        public FixedFloat z;

        /// <summary>
        /// Example: Create(new Vector3(1, 2, 3)) yields x, y and z from FixedFloat.Create(1),
        /// FixedFloat.Create(2) and FixedFloat.Create(3).
        /// </summary>
        public static FixedVector3 Create(Vector3 kValue)
        {
            return new FixedVector3()
            {
                x = FixedFloat.Create(kValue.x), y = FixedFloat.Create(kValue.y), z = FixedFloat.Create(kValue.z)
            };
        }

        /// <summary>
        /// Each read builds a new value through Create; nothing is cached.
        /// </summary>
        public static FixedVector3 Zero
        {
            get { return FixedVector3.Create(Vector3.zero); }
        }

        public static FixedVector3 One
        {
            get { return FixedVector3.Create(Vector3.one); }
        }

        public static FixedVector3 Forward
        {
            get { return FixedVector3.Create(Vector3.forward); }
        }

        public static FixedVector3 Up
        {
            get { return FixedVector3.Create(Vector3.up); }
        }

        public static FixedVector3 Right
        {
            get { return FixedVector3.Create(Vector3.right); }
        }

        public override string ToString()
        {
            return this.ToVector3().ToString();
        }

        public Vector3 ToVector3()
        {
            Vector3 rtn = Vector3.zero;
            rtn.x = x.ToFloat();
            rtn.y = y.ToFloat();
            rtn.z = z.ToFloat();
            return rtn;
        }

        public bool IsZero()
        {
            // Exact comparison with the converted zero vector, with no tolerance.
            return this == Zero;
        }

        public static FixedFloat Distance(FixedVector3 kLValue, FixedVector3 kRValue)
        {
            // Both sides go to Vector3, the magnitude of their difference is taken in float and
            // the result is converted back.
            return FixedFloat.Create(Vector3.Magnitude(kLValue.ToVector3() - kRValue.ToVector3()));
        }

        public static FixedFloat Distance(FixedVector3 kLValue, Vector3 kRValue)
        {
            // Each mixed overload converts its Vector3 side first so all four share one path.
            FixedVector3 right = FixedVector3.Create(kRValue);
            return FixedVector3.Distance(kLValue, right);
        }

        public static FixedFloat Distance(Vector3 kLValue, FixedVector3 kRValue)
        {
            FixedVector3 left = FixedVector3.Create(kLValue);
            return FixedVector3.Distance(left, kRValue);
        }

        public static FixedFloat Distance(Vector3 kLValue, Vector3 kRValue)
        {
            FixedVector3 left = FixedVector3.Create(kLValue);
            FixedVector3 right = FixedVector3.Create(kRValue);
            return FixedVector3.Distance(left, right);
        }

        public static FixedFloat SqrDistance(FixedVector3 kLValue, FixedVector3 kRValue)
        {
            // Same float round trip as Distance, without the square root.
            return FixedFloat.Create(Vector3.SqrMagnitude(kLValue.ToVector3() - kRValue.ToVector3()));
        }

        public static FixedFloat SqrDistance(FixedVector3 kLValue, Vector3 kRValue)
        {
            FixedVector3 right = FixedVector3.Create(kRValue);
            return FixedVector3.SqrDistance(kLValue, right);
        }

        public static FixedFloat SqrDistance(Vector3 kLValue, FixedVector3 kRValue)
        {
            FixedVector3 left = FixedVector3.Create(kLValue);
            return FixedVector3.SqrDistance(left, kRValue);
        }

        public static FixedFloat SqrDistance(Vector3 kLValue, Vector3 kRValue)
        {
            FixedVector3 left = FixedVector3.Create(kLValue);
            FixedVector3 right = FixedVector3.Create(kRValue);
            return FixedVector3.SqrDistance(left, right);
        }

        public static FixedVector3 Normalized(FixedVector3 kValue)
        {
            // Follows Vector3.normalized, so a vector too short to normalize becomes the zero
            // vector.
            return FixedVector3.Create(kValue.ToVector3().normalized);
        }

        public static FixedVector3 Normalized(Vector3 kValue)
        {
            return FixedVector3.Create(kValue.normalized);
        }

        public static FixedVector3 Lerp(FixedVector3 kFrom, FixedVector3 kTo, FixedFloat t)
        {
            // t goes to Vector3.Lerp as a float, and Lerp clamps it to the range 0 to 1.
            return FixedVector3.Create(Vector3.Lerp(kFrom.ToVector3(), kTo.ToVector3(), t.ToFloat()));
        }

        public static FixedFloat Angle(FixedVector3 kFrom, FixedVector3 kTo)
        {
            // Returns degrees from 0 to 180, as Vector3.Angle does.
            return FixedFloat.Create(Vector3.Angle(kFrom.ToVector3(), kTo.ToVector3()));
        }

        public bool Equals(FixedVector3 other)
        {
            return this == other;
        }

        public bool Equals(Vector3 other)
        {
            return this == FixedVector3.Create(other);
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(null, obj)) return false;
            return obj is FixedVector3 && Equals((FixedVector3)obj);
        }

        public override int GetHashCode()
        {
            // XOR of the raw component hashes. Vectors with the same components in a different
            // order hash alike, which is allowed because only equal values must share a hash.
            return x.Value.GetHashCode() ^ y.Value.GetHashCode() ^ z.Value.GetHashCode();
        }

        public static FixedVector3 operator +(FixedVector3 kLValue, Vector3 kRValue)
        {
            FixedVector3 right = FixedVector3.Create(kRValue);
            // Adds onto the converted copy; raw addition does not depend on order, so the result
            // matches kLValue + right.
            right += kLValue;
            return right;
        }

        public static FixedVector3 operator +(Vector3 kFirst, FixedVector3 kSecond)
        {
            FixedVector3 left = FixedVector3.Create(kFirst);
            kSecond += left;
            return kSecond;
        }

        public static FixedVector3 operator +(FixedVector3 one, FixedVector3 other)
        {
            FixedVector3 rtn = new FixedVector3();
            // Raw Value fields are added directly, without FixedFloat's operators.
            rtn.x.Value = one.x.Value + other.x.Value;
            rtn.y.Value = one.y.Value + other.y.Value;
            rtn.z.Value = one.z.Value + other.z.Value;
            return rtn;
        }


        public static FixedVector3 operator -(FixedVector3 kLValue, Vector3 kRValue)
        {
            FixedVector3 right = FixedVector3.Create(kRValue);
            kLValue -= right;
            return kLValue;
        }

        public static FixedVector3 operator -(Vector3 kFirst, FixedVector3 kSecond)
        {
            FixedVector3 left = FixedVector3.Create(kFirst);
            left -= kSecond;
            return left;
        }

        public static FixedVector3 operator -(FixedVector3 one, FixedVector3 other)
        {
            FixedVector3 rtn = new FixedVector3();
            rtn.x.Value = one.x.Value - other.x.Value;
            rtn.y.Value = one.y.Value - other.y.Value;
            rtn.z.Value = one.z.Value - other.z.Value;
            return rtn;
        }

        public static FixedVector3 operator *(FixedVector3 kLValue, Vector3 kRValue)
        {
            FixedVector3 right = FixedVector3.Create(kRValue);
            kLValue *= right;
            return kLValue;
        }

        public static FixedVector3 operator *(Vector3 kFirst, FixedVector3 kSecond)
        {
            FixedVector3 left = FixedVector3.Create(kFirst);
            left *= kSecond;
            return left;
        }

        /// <summary>
        /// Component-wise: each component is multiplied by its counterpart, not a dot or cross
        /// product.
        /// </summary>
        public static FixedVector3 operator *(FixedVector3 one, FixedVector3 other)
        {
            FixedVector3 rtn;
            rtn.x = one.x * other.x;
            rtn.y = one.y * other.y;
            rtn.z = one.z * other.z;
            return rtn;
        }

        public static FixedVector3 operator *(FixedVector3 one, FixedFloat other)
        {
            FixedVector3 rtn;
            rtn.x = one.x * other;
            rtn.y = one.y * other;
            rtn.z = one.z * other;
            return rtn;
        }

        public static FixedVector3 operator *(FixedVector3 one, float other)
        {
            // The float is converted once and reused for all three components.
            FixedFloat fixedOther = FixedFloat.Create(other);
            FixedVector3 rtn;
            rtn.x = one.x * fixedOther;
            rtn.y = one.y * fixedOther;
            rtn.z = one.z * fixedOther;
            return rtn;
        }

        public static FixedVector3 operator /(FixedVector3 kLValue, Vector3 kRValue)
        {
            FixedVector3 right = FixedVector3.Create(kRValue);
            kLValue /= right;
            return kLValue;
        }

        public static FixedVector3 operator /(Vector3 kFirst, FixedVector3 kSecond)
        {
            FixedVector3 left = FixedVector3.Create(kFirst);
            left /= kSecond;
            return left;
        }

        public static FixedVector3 operator /(FixedVector3 one, FixedVector3 other)
        {
            FixedVector3 rtn;
            rtn.x = one.x / other.x;
            rtn.y = one.y / other.y;
            rtn.z = one.z / other.z;
            return rtn;
        }

        public static FixedVector3 operator /(FixedVector3 one, FixedFloat other)
        {
            FixedVector3 rtn;
            rtn.x = one.x / other;
            rtn.y = one.y / other;
            rtn.z = one.z / other;
            return rtn;
        }

        public static FixedVector3 operator /(FixedVector3 one, float other)
        {
            FixedFloat fixedOther = FixedFloat.Create(other);
            FixedVector3 rtn;
            rtn.x = one.x / fixedOther;
            rtn.y = one.y / fixedOther;
            rtn.z = one.z / fixedOther;
            return rtn;
        }

        public static bool operator ==(FixedVector3 one, FixedVector3 other)
        {
            // Stops at the first differing component; no tolerance is applied.
            if (one.x != other.x) return false;
            if (one.y != other.y) return false;
            if (one.z != other.z) return false;
            return true;
        }

        public static bool operator ==(FixedVector3 one, Vector3 other)
        {
            // The Vector3 is converted first, so float values that convert to the same FixedFloat
            // components compare equal.
            return one == FixedVector3.Create(other);
        }

        public static bool operator !=(FixedVector3 one, FixedVector3 other)
        {
            // Returns exactly the negation of ==, checking components in the same order.
            if (one.x != other.x) return true;
            if (one.y != other.y) return true;
            if (one.z != other.z) return true;
            return false;
        }

        public static bool operator !=(FixedVector3 one, Vector3 other)
        {
            return one != FixedVector3.Create(other);
        }
    }
}
