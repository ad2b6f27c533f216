using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Restarts a paused producer once its storage is no longer full (StorageFull cleared from
    /// CellState) or its missing inputs have arrived (ResourceConsumptionStalled removed), the
    /// same way a new producer starts.
    /// </summary>
    public class ResourceProducerStorageNoLongerFullSystem : ResourceProducerAddedSystem
    {
        public ResourceProducerStorageNoLongerFullSystem(Contexts _contexts) : base(_contexts)
        {
        }

        /// <summary>
        /// A replace also raises Removed, so clearing one of several cell state flags counts too.
        /// </summary>
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return new Collector<GameEntity>(
                new[]
                {
                    _context.GetGroup(GameMatcher.CellState),
                    _context.GetGroup(GameMatcher.ResourceConsumptionStalled)
                },
                new[] { GroupEvent.Removed, GroupEvent.Removed });
        }
    }
}
