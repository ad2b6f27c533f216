/// <summary>
/// Assigns marked components to the "ViewModel" context, whose entities feed the UI.
/// </summary>
public sealed class ViewModelAttribute : Entitas.CodeGenerator.Api.ContextAttribute {

    public ViewModelAttribute() : base("ViewModel") {
    }
}
