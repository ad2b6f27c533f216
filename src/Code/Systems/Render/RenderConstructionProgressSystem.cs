/*
 * Shows or hides the construction progress bar on the render cell when an entity's Construction is
 * added, replaced or removed. The fraction done is computed from the sums of the remaining and
 * needed resources.
 */
using System.Linq;
using Code.Features;
using Code.Tools;
using Entitas;
using UnityEngine;


namespace Code.Systems.Render
{
    public class RenderConstructionProgressSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public RenderConstructionProgressSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            // Needs a position to find the render cell.
            return _entity.hasPosition;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var pos2 = e.position.Pos.ToGridPoint2Trunc();

                var c = contexts.render.terrainRenderGrid.Grid[pos2];
                // Entities without a render cell at their position are skipped.
                if (c == null) continue;

                var cell = c;

                var progress = cell.MultiSpriteProgress;

                // Hides the bar after removal, for example when the build finishes or is
                // cancelled.
                if (e.hasConstruction == false)
                {
                    progress.gameObject.SetActive(false);
                    continue;
                }

                var found = e.construction.ResourcesLeft.Sum();
                var needed = e.construction.ResourcesNeeded.Sum();
                // For example, 30 left out of 120 needed gives 1 - 0.25 = 0.75.
                var done = (float) (1 - found / needed);

                // The bar appears only once some progress exists, so a construction that has just
                // started shows none.
                if (done > Mathf.Epsilon)
                {
                    progress.gameObject.SetActive(true);
                    progress.UpdatePercent(done);
                }
                else
                {
                    progress.gameObject.SetActive(false);
                }
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.Construction.AddedOrRemoved());
        }
    }
}
