using Entitas;

namespace Code.Features
{
    /// <summary>
    /// The cell is on screen, so its HUD widgets are shown.
    /// </summary>
    [ViewModel]
    public class VisibleComponent : IComponent
    {
    }
}
