/*
 * Updates how a terrain render cell looks when a game entity gains a lock state. Only entities
 * with both a position and a terrain are processed. Each maps to its render cell by truncating its
 * position. The cell then shows the entity's terrain, or TerrainType.Count while the entity is
 * hidden.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Render {
	public class RenderHexFieldLockStateSystem : ReactiveSystem<GameEntity> {

		readonly Contexts contexts;

		public RenderHexFieldLockStateSystem(Contexts _contexts) : base(_contexts.game) {
			contexts = _contexts;
		}

		protected override bool Filter(GameEntity _entity) {
			return _entity.hasPosition && _entity.hasTerrain;
		}

		static bool IsAlwaysVisible(GameEntity _entity) {
			return _entity.hasBuilding && _entity.building.Data == BuildingType.PortalTower;
		}

		protected override void Execute(List<GameEntity> _entities) {
			foreach (var entity in _entities) {
				var gridPoint = entity.position.Pos.ToGridPoint2Trunc();
				var cellEntity = contexts.render.terrainRenderGrid.Grid[gridPoint];
				// Positions with no render cell are skipped.
				if (cellEntity == null) {
					continue;
					
				}

				// A hidden cell keeps showing as undiscovered, as RenderHiddenSystem draws it.
				var type = entity.isHidden ? TerrainType.Count : entity.terrain.Type;
				cellEntity.SetType(type);
			}
		}

		protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context) {
			// The collector uses the default Added event, so only added or replaced lock states
			// trigger a redraw.
			return _context.CreateCollector(GameMatcher.LockState);
		}
	}
}
