using Entitas;
using Gamelogic.Grids2;

namespace Code.Features
{
    /// <summary>
    /// An amount of one resource at a cell; the shared shape of the resource flow events.
    /// </summary>
    public abstract class ResourceEvent : IComponent
    {
        public ResourceType Type;
        public double Amount;
        public GridPoint2 Position;
    }

    /// <summary>
    /// A producer finished a cycle; StoreGeneratedResourcesSystem stores the amount.
    /// </summary>
    [GameEvents]
    public class ResourceGeneratedEvent : ResourceEvent
    {
    }

    /// <summary>
    /// Resources were taken out of a cell's storage.
    /// </summary>
    [GameEvents]
    public class ResourceSpentEvent : ResourceEvent
    {
    }
}
