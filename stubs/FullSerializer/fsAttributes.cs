// Stand-in for FullSerializer's fsObject and fsIgnore attributes, written from the game's callers.
using System;

namespace FullSerializer
{
    /// <summary>
    /// Marks a serialized type with its model version; the version is not checked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class fsObjectAttribute : Attribute
    {
        public fsObjectAttribute(string _versionString)
        {
        }
    }

    /// <summary>
    /// On a field: the field is not serialized. On a class: its instances are written as null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
    public sealed class fsIgnoreAttribute : Attribute
    {
    }
}
