/*
 * Shows a red "Storage Full" floating message over each cell whose ResourceLimitReached flag is
 * set, and clears that flag.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Lib;
using Entitas;

namespace Code.Systems.Render
{
    public class ShowResourceStorageFullSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public ShowResourceStorageFullSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                // Clearing the flag right away lets the next set count as a new addition and show
                // the message again.
                if (e != null && e.isResourceLimitReached)
                    e.isResourceLimitReached = false;

                // The entity needs a Position component; its Pos is mapped to world space through
                // the render terrain map.
                UnityEngine.Vector3 worldPosition = contexts.render.terrainMap.Map.GridToWorld(e.position.Pos);
                Singleton<FloatingTextMessageController>.Instance.ShowStationaryMessage(worldPosition, UnityEngine.Color.red, "Storage Full");
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.ResourceLimitReached, GroupEvent.Added);
        }
    }
}
