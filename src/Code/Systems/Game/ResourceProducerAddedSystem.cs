using System.Collections.Generic;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Starts the first production cycle of a new (or changed) producer that is not running yet
    /// and may produce. A loaded producer keeps its saved timer.
    /// </summary>
    public class ResourceProducerAddedSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public ResourceProducerAddedSystem(Contexts _contexts) : base(_contexts.game)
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

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.ResourceProducer, GroupEvent.Added);
        }
    }
}
