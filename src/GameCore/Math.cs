/*
 * Static geometry helpers for movement on the XZ plane: clockwise heading angles, a sight-cone
 * test and a range test. The rest are Manhattan distance, Catmull-Rom sampling and path length
 * over point arrays or lists, Y-axis rotation and approximate vector equality. A dictionary
 * variant that appends values to a per-key list follows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameCore
{
    public class Math
    {
        //시계 방향
        public static float ContAngle(Vector3 fwd, Vector3 targetDir)
	    {
		    float angle = Vector3.Angle(fwd, targetDir);

		    // Vector3.Angle is unsigned (0 to 180), so targets on the left are mirrored. A target
		    // 90 degrees to the left gives AngleDir -1, and the result becomes 360 - 90 = 270.
		    if(1 == AngleDir(fwd, targetDir, Vector3.up) * -1)
		    {
			    angle = 360.0f - angle;
			    // Folds results that land on 360 for nearly aligned vectors back to about 0.
			    if(angle > 359.9999f) {angle -= 360.0f;}
			    return angle;
		    }

		    return angle;
	    }

        public static int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	    {
		    Vector3 perp = Vector3.Cross(fwd, targetDir);
		    float dir = Vector3.Dot(perp, up);

		    // Returns 1 when targetDir lies clockwise of fwd seen from above along up, -1
		    // counterclockwise, and 0 when the cross product is perpendicular to up or zero.
		    if(dir > 0.0){return 1;}
		    if(dir < 0.0){return -1;}

		    return 0;
	    }

        //2D
        //목표 위치가 시야에 들어왔는지.
        public static bool InSight(Vector3 pos, Vector3 dir, Vector3 targetPos, float sightRange)
	    {
            // Both headings are measured clockwise from world forward, so only the XZ direction of
            // each vector should matter.
            float selfAngle = Math.ContAngle(UnityEngine.Vector3.forward, dir); //캐릭터 시야 시계방향 각도 구하기            
            float targetAngle = Math.ContAngle(UnityEngine.Vector3.forward, (targetPos - pos).normalized);  //타겟의 각도

            float diff = Mathf.Abs(selfAngle - targetAngle);
            // Takes the shorter way round the circle: headings 350 and 10 give diff 340, which
            // becomes 20. sightRange is the full cone width, so it is halved and compared
            // strictly.
            return Mathf.Min(diff, 360f - diff) < sightRange * 0.5f;
	    }

         //목표 위치 까지의 거리
        public static bool InDistance(Vector3 pos, Vector3 targetPos, float distance)
	    {
            float dist = (pos - targetPos).magnitude;

		    // Strict comparison: a point exactly at distance is out of range.
		    return dist < distance;
	    }

        public static float ManhattanDistance(PointF point1, PointF point2)
        {
            return Mathf.Abs(point1.X - point2.X) + Mathf.Abs(point1.Y - point2.Y);
        }
        public static float ManhattanDistance(PointI point1, PointI point2)
        {
            return Mathf.Abs(point1.X - point2.X) + Mathf.Abs(point1.Y - point2.Y);
        }

        public static Vector3 Interpolate(float t, Vector3[] pts)
        {
            // 구간 인덱스와 구간 내 비율을 구하고 양 끝은 끝점을 반복한다.
            int lastIndex = pts.Length - 1;
            // t from 0 to 1 spans all segments. With 5 points and t = 0.6: t * 4 = 2.4, so currPt
            // is 2, u is 0.4 and the control points are 1, 2, 3 and 4. Values of t outside 0 to 1
            // index past the array.
            int currPt = Mathf.FloorToInt(t * lastIndex);
            float u = t * lastIndex - currPt;

            int prevIndex = (currPt == 0) ? currPt : currPt - 1;
            // At the ends the neighbour index is clamped to the endpoint itself; at t = 1, currPt
            // is lastIndex and u is 0, so the last point is returned exactly.
            int nextIndex = (currPt == lastIndex) ? currPt : currPt + 1;
            int afterNextIndex = (nextIndex == lastIndex) ? nextIndex : nextIndex + 1;

            Vector3 a = pts[prevIndex];
            Vector3 b = pts[currPt];
            Vector3 c = pts[nextIndex];
            Vector3 d = pts[afterNextIndex];

            // Uniform Catmull-Rom: the curve passes through b at u = 0 and c at u = 1.
            return 0.5f * (
                                (-a + 3f * b - 3f * c + d) * (u * u * u)
                                + (2f * a - 5f * b + 4f * c - d) * (u * u)
                                + (-a + c) * u
                                + 2f * b);
        }

        public static Vector3 Interpolate(float t, ref List<Vector3> pts)
        {
            // Same sampling as the array overload; the list is only read.
            int lastIndex = pts.Count - 1;
            int currPt = Mathf.FloorToInt(t * lastIndex);
            float u = t * lastIndex - currPt;

            int prevIndex = (currPt == 0) ? currPt : currPt - 1;
            int nextIndex = (currPt == lastIndex) ? currPt : currPt + 1;
            int afterNextIndex = (nextIndex == lastIndex) ? nextIndex : nextIndex + 1;

            Vector3 a = pts[prevIndex];
            Vector3 b = pts[currPt];
            Vector3 c = pts[nextIndex];
            Vector3 d = pts[afterNextIndex];

            return 0.5f * (
                                (-a + 3f * b - 3f * c + d) * (u * u * u)
                                + (2f * a - 5f * b + 4f * c - d) * (u * u)
                                + (-a + c) * u
                                + 2f * b);
        }

        public static float ArrayDistance(Vector3[] pts)
        {
            float distance = 0;

            // Sums straight segment lengths; fewer than two points give 0.
            for (int i = 0; i < pts.Length - 1; ++i)
            {
                distance += (pts[i] - pts[i + 1]).magnitude;
            }

            return distance;
        }

        public static float ListDistance(ref List<Vector3> pts)
        {
            float distance = 0;

            for (int i = 0; i < pts.Count - 1; ++i)
            {
                distance += (pts[i] - pts[i + 1]).magnitude;
            }

            return distance;
        }

        public static Vector3 Rotate(Vector3 dirVec, float fAngle)
        {
            float sin = UnityEngine.Mathf.Sin(fAngle * UnityEngine.Mathf.PI / 180.0f);
            float cos = UnityEngine.Mathf.Cos(fAngle * UnityEngine.Mathf.PI / 180.0f);

            Vector3 result = new Vector3();
            // Rotates in the XZ plane by degrees and drops y: Rotate((1,0,0), 90) gives (0,0,1).
            result.Set(cos * dirVec.x - sin * dirVec.z, 0.0f, sin * dirVec.x + cos * dirVec.z);

            return result;
        }

        public static bool VectorApproximately(Vector3 a, Vector3 b)
        {
            if(!Mathf.Approximately(a.x, b.x))
            {
                return false;
            }

            if(!Mathf.Approximately(a.y, b.y))
            {
                return false;
            }

            if(!Mathf.Approximately(a.z, b.z))
            {
                return false;
            }

            return true;
        }
    }


    public class MultiValueDictionary<Key, Value> : Dictionary<Key, List<Value>>
    {
        public MultiValueDictionary() : base() { }

        /// <summary>
        /// Creates the list on the first value for a key, then appends, so duplicate values are
        /// kept.
        /// </summary>
        public void Add(Key key, Value value)
        {
            List<Value> valueList;
            if (!base.TryGetValue(key, out valueList))
            {
                valueList = new List<Value>();
                base.Add(key, valueList);
            }

            valueList.Add(value);
        }
    }
}
