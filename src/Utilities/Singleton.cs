using UnityEngine;

namespace Utilities
{
    // The instance of T in the scene, reachable as s_Instance once its Awake has run.
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T s_Instance;

        protected virtual void Awake()
        {
            s_Instance = this as T;
        }
    }
}
