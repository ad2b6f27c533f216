// Stand-in for Unity's UnityEngine.Serialization namespace (imported by the game; nothing in it is used),
// written from the game's callers.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class FormerlySerializedAsAttribute : Attribute
    {
    }
}
