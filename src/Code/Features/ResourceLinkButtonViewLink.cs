using Entitas;

namespace Code.Features
{
    /// <summary>
    /// The link button shown on this cell's view model.
    /// </summary>
    [ViewModel]
    public class ResourceLinkButtonViewLink : IComponent
    {
        public ResourceLinkButtonView View;
    }
}
