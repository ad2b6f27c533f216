/// <summary>
/// Attribute naming the "GameMetaState" context through Entitas's ContextAttribute base.
/// </summary>
public sealed class GameMetaStateAttribute : Entitas.CodeGenerator.Api.ContextAttribute {
    public GameMetaStateAttribute() : base("GameMetaState") {
    }
}
