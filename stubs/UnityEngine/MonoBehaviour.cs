// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script components with coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, this MonoBehaviour has no StopCoroutine, StopAllCoroutines, CancelInvoke or
    /// InvokeRepeating.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Live;      // OnEnable ran and OnDisable has not
        [NonSerialized] internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.s_Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.s_Invokes.Add(new Engine.InvokeEntry { m_Target = this, m_Method = methodName, m_Time = Time.s_Time + time });
        }
    }
}
