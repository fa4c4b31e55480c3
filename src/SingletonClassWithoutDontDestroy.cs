using UnityEngine;

// A scene singleton that lives and dies with its scene. It shares s_Instance with Singleton<T>,
// so Singleton<T>.s_Instance and T.s_Instance name the same object.
public class SingletonClassWithoutDontDestroy<T> : Utilities.Singleton<T> where T : MonoBehaviour
{
}
