/*
 * Fires Method each time the time summed by Update passes IntervalTime, then starts the next
 * interval; Reset zeroes the sum. As a struct, it must be updated through a field, not a copy, or
 * the elapsed time is lost.
 */
using UnityEngine;

namespace GameCore
{
    public struct InvokeIntervalRepeating
    {
        public InvokeDelegate Method;
        public float IntervalTime;

        private float _elapseTime;

        public delegate void InvokeDelegate();

        public void Update(float DeltaTime)
        {
            _elapseTime += DeltaTime;

            if (_elapseTime > IntervalTime && Method != null)
            {
                _elapseTime -= IntervalTime;
                Method();
            }
        }

        public void Reset()
        {
            _elapseTime = 0;
        }
    }

}
