using System.Collections.Generic;
using Code.Features;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Gives owned collector buildings (FoodStore, Stockpile, Library) and converters their cart
    /// quota whenever Building, Level or ownership changes; other cells lose it.
    /// </summary>
    public class RecomputeWarehouseCollectorSystem : ReactiveSystem<GameEntity>
    {
        public RecomputeWarehouseCollectorSystem(Contexts _contexts) : base(_contexts.game)
        {
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var limit = 0;
                if (e.isPlayerOwned && e.hasBuilding && e.hasLevel)
                {
                    limit = BalanceTools.ResourceCollectorCount(e.building.Data, e.level.Data);
                }

                if (limit <= 0)
                {
                    if (e.hasResourceCollectorHome)
                    {
                        e.RemoveResourceCollectorHome();
                    }

                    continue;
                }

                if (!e.hasResourceCollectorHome)
                {
                    e.AddResourceCollectorHome(limit, 0);
                }
                // Replaced only when the quota changes, so the spawner is not woken for nothing.
                else if (e.resourceCollectorHome.Limit != limit)
                {
                    e.ReplaceResourceCollectorHome(limit, e.resourceCollectorHome.Spawned);
                }
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // One group per component: a single AnyOf group would miss the removal of one of them
            // while another is still present.
            return new Collector<GameEntity>(
                new[]
                {
                    _context.GetGroup(GameMatcher.Building),
                    _context.GetGroup(GameMatcher.Level),
                    _context.GetGroup(GameMatcher.PlayerOwned)
                },
                new[] { GroupEvent.AddedOrRemoved, GroupEvent.AddedOrRemoved, GroupEvent.AddedOrRemoved });
        }
    }
}
