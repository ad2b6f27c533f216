using System.Collections.Generic;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// Asks for a new transport schedule when a producer starts, stops or changes its rate.
    /// Converters are producers too, and their consumption changes together with their
    /// production, so ResourceConverter itself (whose inbox changes all the time) is not watched.
    /// </summary>
    public class TriggerRouteRecomputeOnProducerChange : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public TriggerRouteRecomputeOnProducerChange(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.ResourceProducer, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            contexts.resourceCollectors.isResourceCollectionScheduleDirty = true;
        }
    }
}
