/*
 * Mirrors building changes on game entities onto their 3D hex cells. When a Building component is
 * added, replaced or removed on an enabled entity, the cell at the entity's truncated position
 * shows that building type, or BuildingType.Count when the entity has no building.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Systems.Render
{
    public class RenderBuildingSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public RenderBuildingSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            // Disabled entities are skipped even when their building changed.
            return _entity.isEnabled;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var tEntity in _entities)
            {
                GridPoint2 position = tEntity.position.Pos.ToGridPoint2Trunc();
                HexCell3D hexCell3D = contexts.render.terrainRenderGrid.Grid[position];
                if (tEntity.hasBuilding)
                {
                    hexCell3D.SetBuilding(tEntity.building.Data);
                }
                else
                {
                    // Count is the value passed for a cell without a building.
                    hexCell3D.SetBuilding(BuildingType.Count);
                }
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.Building, GroupEvent.AddedOrRemoved);
        }
    }
}
