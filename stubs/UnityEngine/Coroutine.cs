// Stand-in for UnityEngine.Coroutine, WaitForSeconds and WaitUntil (Unity engine): what a coroutine
// yields, run by the frame loop on simulated time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// In Unity, Coroutine and WaitForSeconds derive from YieldInstruction and WaitUntil from
    /// CustomYieldInstruction; here they stand alone, and Step tells them apart only by their
    /// types.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal bool m_Finished;
        private Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private int m_StepFrame;
        private double m_ResumeTime = -1;
        private Coroutine m_WaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        internal bool CanResume()
        {
            if (m_WaitFor != null)
                return m_WaitFor.m_Finished;
            if (m_StepFrame == Time.frameCount)
                return false;
            return m_ResumeTime < 0 || Time.s_Time >= m_ResumeTime - 1e-6;
        }

        // Runs the routine up to its next yield; a nested IEnumerator (WaitUntil too) runs inside it.
        internal void Step()
        {
            m_StepFrame = Time.frameCount;
            m_ResumeTime = -1;
            m_WaitFor = null;
            while (!m_Finished)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Finished = true;
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0)
                        m_Finished = true;
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds wait)
                    m_ResumeTime = Time.s_Time + wait.m_Seconds;
                else if (current is Coroutine other)
                    m_WaitFor = other;
                else if (current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                return;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // Runs as a nested IEnumerator that goes on while the predicate is false.
    public sealed class WaitUntil : IEnumerator
    {
        private Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return !m_Predicate();
        }

        public void Reset()
        {
        }
    }
}
