// Stand-in for Unity's inspector attributes (Unity engine): SerializeField marks a private field that
// Instantiate copies; HideInInspector changes nothing at run time.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
