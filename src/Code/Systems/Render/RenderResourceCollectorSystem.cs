using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Code.Systems.Render
{
    /// <summary>
    /// Creates a "ResourceCollectorPrefab" view for each cart, keeps it on the cart's position
    /// and destroys it with the cart. Views are also tracked here by entity, because a destroyed
    /// cart has lost its View component by the time this system sees it.
    /// </summary>
    public class RenderResourceCollectorSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;
        private readonly GameObject prefab;
        private readonly Dictionary<GameEntity, GameObject> views = new Dictionary<GameEntity, GameObject>();

        public RenderResourceCollectorSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
            prefab = Resources.Load<GameObject>(Res.Names.ResourceCollectorPrefab.ToString());
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                GameObject go;
                views.TryGetValue(e, out go);

                if (!e.isEnabled || !e.hasResourceCollector || !e.hasPosition)
                {
                    if (go != null)
                    {
                        Object.Destroy(go);
                    }

                    views.Remove(e);
                    continue;
                }

                if (go == null)
                {
                    go = Object.Instantiate(prefab);
                    views[e] = go;
                    e.ReplaceView(go);
                }

                go.transform.position = contexts.render.terrainMap.Map.GridToWorld(e.position.Pos);
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(
                GameMatcher.AllOf(GameMatcher.ResourceCollector, GameMatcher.Position),
                GroupEvent.AddedOrRemoved);
        }
    }
}
