// Stand-in for the Entitas code-generator attributes and namespaces the game's components use, written from the game's callers.
// The attributes only mark code for a generator; nothing reads them at run time except
// PostConstructor, which Contexts looks up by reflection.
using System;

namespace Entitas
{
    /// <summary>
    /// Marks a component that at most one entity of its context holds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class UniqueAttribute : Attribute
    {
    }
}

namespace Entitas.CodeGenerator.Api
{
    /// <summary>
    /// Base of the per-context attributes ([Game], [Quest], ...).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ContextAttribute : Attribute
    {
        public readonly string contextName;

        public ContextAttribute(string _contextName)
        {
            contextName = _contextName;
        }
    }

    /// <summary>
    /// Marks a public Contexts method to run after the contexts are created.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PostConstructorAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a component field whose value keys a one-entity-per-value index.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PrimaryEntityIndexAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a component field whose value keys a many-entities-per-value index.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EntityIndexAttribute : Attribute
    {
    }
}

// The following namespaces are only imported by the game's files; each needs one type to exist.

namespace Entitas.CodeGenerator
{
    public static class CodeGeneratorNamespace
    {
    }
}

namespace Entitas.CodeGeneration.Attributes
{
    public static class CodeGenerationAttributesNamespace
    {
    }
}

namespace Entitas.Unity
{
    public static class UnityNamespace
    {
    }
}
