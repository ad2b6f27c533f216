/// <summary>
/// Tags component types as belonging to the context named "MapEditor" for code generation.
/// </summary>
public sealed class MapEditorAttribute : Entitas.CodeGenerator.Api.ContextAttribute {

    public MapEditorAttribute() : base("MapEditor") {
    }
}
