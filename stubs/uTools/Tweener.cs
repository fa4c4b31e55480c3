// Stand-in for uTools' Tweener, TweenScale and TweenRotation (uTools tween library): enabling a
// tween plays it once from "from" to "to" over duration seconds of simulated time, then it
// disables itself.
using System;
using UnityEngine;

namespace uTools
{
    public abstract class Tweener : MonoBehaviour
    {
        public float duration = 1f;

        [NonSerialized] private float m_Elapsed;

        // 0 at the start of the tween, 1 at its end.
        public float factor
        {
            get { return duration > 0f ? Mathf.Clamp01(m_Elapsed / duration) : 1f; }
        }

        protected virtual void OnEnable()
        {
            m_Elapsed = 0f;
            OnUpdate(factor);
        }

        protected virtual void Update()
        {
            m_Elapsed += Time.deltaTime;
            OnUpdate(factor);

            if (factor >= 1f)
                enabled = false;
        }

        protected abstract void OnUpdate(float factor);
    }

    public class TweenScale : Tweener
    {
        public Vector3 from = Vector3.one;
        public Vector3 to = Vector3.one;

        protected override void OnUpdate(float factor)
        {
            transform.localScale = Vector3.Lerp(from, to, factor);
        }
    }

    public class TweenRotation : Tweener
    {
        public Vector3 from = Vector3.zero;
        public Vector3 to = Vector3.zero;

        protected override void OnUpdate(float factor)
        {
            transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
        }
    }
}
