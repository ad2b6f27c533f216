/// <summary>
/// Assigns marked components to the "Cache" context, which holds derived data that is never saved.
/// </summary>
public sealed class CacheAttribute : Entitas.CodeGenerator.Api.ContextAttribute {

    public CacheAttribute() : base("Cache") {
    }
}
