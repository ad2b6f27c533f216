/// <summary>
/// Marks component classes as belonging to the "Render" context for the Entitas code generator.
/// </summary>
public sealed class RenderAttribute : Entitas.CodeGenerator.Api.ContextAttribute {

    public RenderAttribute()
        : base("Render") {
    }
}
