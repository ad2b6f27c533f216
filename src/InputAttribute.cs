/*
 * Attribute that tags types with the fixed context name "Input" for Entitas code generation.
 */
using Entitas.CodeGenerator.Api;

public sealed class InputAttribute : ContextAttribute {

    public InputAttribute() : base("Input") {
    }
}
