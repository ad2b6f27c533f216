using System.Collections.Generic;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Restarts a paused producer once its storage is no longer full (StorageFull cleared from
    /// CellState) or its missing inputs have arrived (ResourceConsumptionStalled removed).
    /// </summary>
    public class ResourceProducerStorageNoLongerFullSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public ResourceProducerStorageNoLongerFullSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.hasResourceProducer && !_entity.isWaiting;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            var now = ResourceProducerTools.Now(contexts);
            foreach (var e in _entities)
            {
                if (ResourceProducerTools.CanProduce(e))
                {
                    ResourceProducerTools.StartCycle(e, now, 0);
                }
            }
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
