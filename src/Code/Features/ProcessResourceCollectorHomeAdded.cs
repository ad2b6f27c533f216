using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    /// <summary>
    /// Keeps the carts of each home in line with its quota: missing carts spawn on the home cell
    /// with the lowest free SpawnIds, surplus carts (highest SpawnIds first) are destroyed, and all
    /// carts go when the home loses ResourceCollectorHome.
    /// </summary>
    public class ProcessResourceCollectorHomeAdded : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;
        private readonly IGroup<GameEntity> carts;

        public ProcessResourceCollectorHomeAdded(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
            carts = _contexts.game.GetGroup(GameMatcher.ResourceCollector);
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var home in _entities)
            {
                var homePos = home.GetCellPosition();
                var own = new List<GameEntity>();
                foreach (var cart in carts.GetEntities())
                {
                    if (cart.resourceCollector.Home == homePos)
                    {
                        own.Add(cart);
                    }
                }

                var limit = home.hasResourceCollectorHome ? home.resourceCollectorHome.Limit : 0;
                own.Sort((_a, _b) => _a.resourceCollector.SpawnId.CompareTo(_b.resourceCollector.SpawnId));

                while (own.Count > limit)
                {
                    contexts.game.DestroyEntity(own[own.Count - 1]);
                    own.RemoveAt(own.Count - 1);
                }

                if (!home.hasResourceCollectorHome)
                {
                    continue;
                }

                var spawnId = 0;
                var index = 0;
                while (own.Count < limit)
                {
                    // Walks the sorted ids to find the next gap, e.g. ids 0, 2 give 1 next.
                    while (index < own.Count && own[index].resourceCollector.SpawnId == spawnId)
                    {
                        index++;
                        spawnId++;
                    }

                    own.Insert(index, SpawnCart(home, homePos, spawnId));
                }

                // Replacing re-triggers this system once; the counts then match and nothing changes.
                if (home.resourceCollectorHome.Spawned != own.Count)
                {
                    home.ReplaceResourceCollectorHome(limit, own.Count);
                }
            }
        }

        private GameEntity SpawnCart(GameEntity _home, GridPoint2 _homePos, int _spawnId)
        {
            var cart = contexts.game.CreateEntity();
            cart.AddResourceCollector(_homePos, new List<GridPoint2>(8), _spawnId);
            cart.AddPosition(_home.hasPosition ? _home.position.Pos : ResourceCollectorTools.ToGridSpace(_homePos));
            cart.AddMover(Vector2.zero);
            cart.AddFsmData(FsmData.FsmState.Init, FsmData.FsmType.ResourceCollector);
            return cart;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.ResourceCollectorHome, GroupEvent.AddedOrRemoved);
        }
    }
}
