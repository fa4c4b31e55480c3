/*
 * Adds a delayed call by method name that passes one argument, run on the behaviour's coroutine,
 * and a helper that returns the first property name of a type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class ExtensionMethods
    {
        public static void Invoke(this MonoBehaviour behaviour,
                                  string method,
                                  object options,
                                  float delay)
        {
            behaviour.StartCoroutine(_invoke(behaviour, method, delay, options));
        }

        private static IEnumerator _invoke(this MonoBehaviour behaviour,
                                           string method,
                                           float delay,
                                           object options)
        {
            // With delay 0 or less, the coroutine reaches the call during StartCoroutine.
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }

            System.Type type = behaviour.GetType();
            // GetMethod with a name only finds public methods, and the call passes options as the
            // single argument.
            MethodInfo info = type.GetMethod(method);

            info.Invoke(behaviour, new object[] { options });

            yield return null;
        }

        public static string GETNAME<T>(T myInput) where T : class
        {
            if (myInput == null)
            {
                return string.Empty;
            }

            // Only the static type T is used, so GETNAME(new { speed }) returns "speed".
            return typeof(T).GetProperties()[0].Name;
        }
    }
}
