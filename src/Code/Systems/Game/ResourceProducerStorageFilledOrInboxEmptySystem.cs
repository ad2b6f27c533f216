using System.Collections.Generic;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Pauses a running producer when its cell is flagged StorageFull (set by
    /// EconomyUtils.TryStoreInCell) or it lacks inputs or upkeep (ResourceConsumptionStalled).
    /// The cycle in progress is dropped; ResourceProducerStorageNoLongerFullSystem restarts it.
    /// </summary>
    public class ResourceProducerStorageFilledOrInboxEmptySystem : ReactiveSystem<GameEntity>
    {
        public ResourceProducerStorageFilledOrInboxEmptySystem(Contexts _contexts) : base(_contexts.game)
        {
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.hasResourceProducer && _entity.isWaiting;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                if (!ResourceProducerTools.CanProduce(e))
                {
                    ResourceProducerTools.StopCycle(e);
                }
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return new Collector<GameEntity>(
                new[]
                {
                    _context.GetGroup(GameMatcher.CellState),
                    _context.GetGroup(GameMatcher.ResourceConsumptionStalled)
                },
                new[] { GroupEvent.Added, GroupEvent.Added });
        }
    }
}
