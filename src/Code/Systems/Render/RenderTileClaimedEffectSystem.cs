/*
 * Gives feedback when land is claimed. For each BuildEvent that puts a Settlement at level 1, the
 * main camera shakes briefly and zooms to the claimed cell's render object. If several such events
 * arrive in one batch, the last one decides where the camera ends up.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Lib;
using DG.Tweening;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Systems.Render
{
    /// <summary>
    /// Shakes the camera and zooms to land that was just claimed.
    /// </summary>
    public class RenderTileClaimedEffectSystem : ReactiveSystem<GameEventsEntity>, IInitializeSystem
    {
        readonly Contexts contexts;
        CoroutineHost host;
        Coroutine running;

        public RenderTileClaimedEffectSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            // Creates a dedicated GameObject to carry the coroutine host component.
            var host = new GameObject("TileClaimEffectHost");
            this.host = host.AddComponent<CoroutineHost>();
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var be = e.buildEvent;
                // Only first-level builds count as claims. Upgrades do not trigger the effect.
                if (be.NewLevel == 1)
                {
                    switch (be.Type)
                    {
                        case BuildingType.Settlement:
                            Animation(be);
                            break;
                    }
                }
            }
        }
        
        void Animation(BuildEvent be)
        {
            // Finishes any tweens running on the camera transform first, so the shake does not
            // stack on an earlier one.
            Camera.main.transform.DOKill(true);
            // Shakes for 0.2 s with a strength of 0.1 on x and y and a vibrato of 30.
            Camera.main.transform.DOShakePosition(0.2f, new Vector3(0.1f, 0.1f), 30);
            // Looks up the render cell for the event's position to zoom to its world position.
            Singleton<CameraController>.Instance.ZoomToPos(contexts.render.terrainRenderGrid.Grid[be.Position].transform.position, 0.3f);
        }

        protected override ICollector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            return _context.CreateCollector(GameEventsMatcher.BuildEvent.Added());
        }
    }
}
