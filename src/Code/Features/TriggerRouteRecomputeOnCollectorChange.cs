using System.Collections.Generic;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// Asks for a new transport schedule when carts or homes appear or go, or a home's quota or
    /// level (and so its cart capacity) changes. Routes are edited in place by the scheduler, so
    /// scheduling itself does not wake this system.
    /// </summary>
    public class TriggerRouteRecomputeOnCollectorChange : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public TriggerRouteRecomputeOnCollectorChange(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return new Collector<GameEntity>(
                new[]
                {
                    _context.GetGroup(GameMatcher.ResourceCollectorHome),
                    _context.GetGroup(GameMatcher.ResourceCollector),
                    _context.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceCollectorHome, GameMatcher.Level))
                },
                new[] { GroupEvent.AddedOrRemoved, GroupEvent.AddedOrRemoved, GroupEvent.Added });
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
