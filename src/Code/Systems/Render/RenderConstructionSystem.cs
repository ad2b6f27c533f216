/*
 * Passes an entity's construction state to the render cell at its grid position whenever a
 * Construction is added, replaced or removed. A null construction is passed once none is left.
 */
using Code.Features;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Systems.Render
{
    public class RenderConstructionSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public RenderConstructionSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            // Only enabled entities are rendered. A disabled one keeps its previous visual.
            return _entity.isEnabled;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var pos2 = e.position.Pos.ToGridPoint2Trunc();

                var cell = contexts.render.terrainRenderGrid.Grid[pos2];

                var hasCon = e.hasConstruction;
                // SetConstruction gets false and null when the component has been removed.
                cell.SetConstruction(hasCon, !hasCon ? null : e.construction);
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.Construction.AddedOrRemoved());
        }
    }
}
