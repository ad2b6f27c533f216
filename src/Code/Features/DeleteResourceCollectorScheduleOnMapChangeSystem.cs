using System.Collections.Generic;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// A new terrain grid (new game, reset, load) makes the transport schedule stale: the
    /// commitment and waiting lists are dropped, every cart route is emptied, and a new schedule
    /// is requested.
    /// </summary>
    public class DeleteResourceCollectorScheduleOnMapChangeSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;
        private readonly IGroup<GameEntity> carts;

        public DeleteResourceCollectorScheduleOnMapChangeSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
            carts = _contexts.game.GetGroup(GameMatcher.ResourceCollector);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.TerrainEntityGrid, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            var collectors = contexts.resourceCollectors;
            if (collectors.hasResourceTransportCommitment)
            {
                collectors.RemoveResourceTransportCommitment();
            }

            if (collectors.hasResourceCollectorsWaiting)
            {
                collectors.RemoveResourceCollectorsWaiting();
            }

            foreach (var cart in carts.GetEntities())
            {
                cart.resourceCollector.Route?.Clear();
            }

            collectors.isResourceCollectionScheduleDirty = true;
        }
    }
}
