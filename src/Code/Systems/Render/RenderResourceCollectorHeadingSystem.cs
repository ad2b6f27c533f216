using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Code.Systems.Render
{
    /// <summary>
    /// Turns each cart view towards its direction of travel. The grid-space velocity is mapped to
    /// the world to get the heading on the XZ plane; a standing cart keeps its last heading.
    /// </summary>
    public class RenderResourceCollectorHeadingSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public RenderResourceCollectorHeadingSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.isEnabled && _entity.hasResourceCollector && _entity.hasMover && _entity.hasView
                   && _entity.hasPosition;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            var map = contexts.render.terrainMap.Map;
            foreach (var e in _entities)
            {
                var move = e.mover.MoveVector;
                if (move.x == 0f && move.y == 0f)
                {
                    continue;
                }

                var pos = e.position.Pos;
                var from = map.GridToWorld(pos);
                var to = map.GridToWorld(new Vector3(pos.x + move.x, pos.y + move.y, pos.z));
                var angle = (float)(Math.Atan2(to.x - from.x, to.z - from.z) * 180.0 / Math.PI);
                e.view.Go.transform.localRotation = Quaternion.Euler(0, angle, 0);
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.AllOf(GameMatcher.Mover, GameMatcher.View), GroupEvent.Added);
        }
    }
}
