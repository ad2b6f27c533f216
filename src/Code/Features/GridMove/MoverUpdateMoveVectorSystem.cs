using System.Collections.Generic;
using Code.Tools;
using Entitas;
using UnityEngine;

namespace Code.Features.GridMove
{
    /// <summary>
    /// Sets a mover's velocity (grid units per second) when it gets a new waypoint. The vector is
    /// the offset to the waypoint times the speed, so each step to a neighbour cell takes
    /// 1/speed seconds whatever its length in grid space. Carts use their home's speed.
    /// </summary>
    public class MoverUpdateMoveVectorSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public MoverUpdateMoveVectorSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.isEnabled && _entity.hasMoverDestination && _entity.hasPosition;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var home = e.hasResourceCollector ? contexts.game.GetGridEntity(e.resourceCollector.Home) : null;
                var speed = ResourceCollectorTools.CartSpeed(home);
                var dest = e.moverDestination.Destination;
                var pos = e.position.Pos;
                e.ReplaceMover(new Vector2((dest.x - pos.x) * speed, (dest.y - pos.y) * speed));
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.MoverDestination, GroupEvent.Added);
        }
    }
}
