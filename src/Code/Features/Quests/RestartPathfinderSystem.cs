/*
 * Drops the cached paths and the path finder settings whenever a terrain grid component is added.
 * The next GetPath call then rebuilds both against the new grid. Without this, the accessibility
 * lambda would keep reading the previous grid, and stale paths would be returned.
 */
using System.Collections.Generic;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Features.Quests
{
    public class RestartPathfinderSystem : ReactiveSystem<GameEntity>
    {
        readonly Contexts contexts;

        public RestartPathfinderSystem(Contexts _contexts)
            : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override Collector<GameEntity> GetTrigger(
            IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.TerrainEntityGrid.Added());
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            if (contexts.cache.hasPathCache)
            {
                // The whole cache is removed rather than cleared, because its stored paths were
                // computed on the old terrain.
                contexts.cache.RemovePathCache();
            }

            if (contexts.cache.hasPathFinderData)
            {
                // Removing this forces GetPath to capture the new grid in a fresh accessibility
                // lambda.
                contexts.cache.RemovePathFinderData();
            }
        }
    }
}
