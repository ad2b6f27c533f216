/*
 * Shows or hides terrain on the 3D hex cells as game entities gain or lose the Hidden flag. A
 * hidden cell is given TerrainType.Count, and any other cell its own terrain type. Changes on
 * disabled entities are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Tools;
using Entitas;
using UnityEngine;

namespace Code.Systems.Render
{
    public class RenderHiddenSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public RenderHiddenSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var tEntity in _entities)
            {
                // Takes the position from GetCellPosition, whereas RenderBuildingSystem truncates
                // the position component.
                var cellPosition = tEntity.GetCellPosition();
                var hexCell3D = contexts.render.terrainRenderGrid.Grid[cellPosition];
                if (tEntity.isHidden)
                {
                    hexCell3D.SetType(TerrainType.Count);
                }
                else
                {
                    // Reading terrain requires the entity to carry a Terrain component.
                    hexCell3D.SetType(tEntity.terrain.Type);
                }
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.Hidden, GroupEvent.AddedOrRemoved);
        }
    }
}
