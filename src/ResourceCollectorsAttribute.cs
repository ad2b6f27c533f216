/// <summary>
/// Entitas attribute tagging components with the fixed ResourceCollectors context name.
/// </summary>
public sealed class ResourceCollectorsAttribute : Entitas.CodeGenerator.Api.ContextAttribute {

    public ResourceCollectorsAttribute() : base("ResourceCollectors") {
    }
}
