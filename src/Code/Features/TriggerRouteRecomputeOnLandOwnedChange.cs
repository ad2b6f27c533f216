using System.Collections.Generic;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// Asks for a new transport schedule when land is claimed or lost, since paths run over owned
    /// cells only.
    /// </summary>
    public class TriggerRouteRecomputeOnLandOwnedChange : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public TriggerRouteRecomputeOnLandOwnedChange(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.PlayerOwned, GroupEvent.AddedOrRemoved);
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
