/*
 * Calls MethodName on this object Time seconds after Start.
 */
using UnityEngine;

public class Invoker : MonoBehaviour
{
    public string MethodName;
    public float Time;

    private void Start()
    {
        Invoke(MethodName, Time);
    }
}
