using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Code.Systems.Render
{
    /// <summary>
    /// Shows a cart's cargo: the cart prefab's SpriteRenderer shows the icon of the carried
    /// resource, and no sprite while the cart is empty.
    /// </summary>
    public class RenderResourceCollectorLoadSystem : ReactiveSystem<GameEntity>
    {
        public RenderResourceCollectorLoadSystem(Contexts _contexts) : base(_contexts.game)
        {
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.isEnabled && _entity.hasResourceCollector && _entity.hasView;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var cargo = e.view.Go.transform.GetComponentInChildren<SpriteRenderer>();
                if (cargo == null)
                {
                    continue;
                }

                cargo.sprite = e.hasResourcePacket ? Res.ResTypeToSprite(e.resourcePacket.Type) : null;
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // View is part of the trigger so a cart loaded from a save shows its cargo once its view
            // exists.
            return new Collector<GameEntity>(
                new[]
                {
                    _context.GetGroup(GameMatcher.ResourcePacket),
                    _context.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceCollector, GameMatcher.View))
                },
                new[] { GroupEvent.AddedOrRemoved, GroupEvent.Added });
        }
    }
}
