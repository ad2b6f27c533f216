/*
 * Reacts to lock-state components being added to or removed from game entities, and adjusts the
 * lock state of neighbouring cells. If the entity still has a lock state, each neighbour that is
 * unlockable and not player owned, but has no unlocked neighbour of its own, is set back to
 * Locked. If the lock state was removed, which the code treats as the player unlocking that cell,
 * each of its pointy-hex neighbours that has a lock state becomes Unlockable. It reads the terrain
 * entity grid made during setup.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Systems.Game {
	public class MakeNeighbouringCellsUnlockableSystem : ReactiveSystem<GameEntity> {
		readonly Contexts contexts;

		public MakeNeighbouringCellsUnlockableSystem(Contexts _contexts) : base(_contexts.game) {
			contexts = _contexts;
		}

		protected override bool Filter(GameEntity _entity) {
			return true;
		}

		protected override void Execute(List<GameEntity> _entities) {
			var terrainGrid = contexts.game.terrainEntityGrid.Grid;
			foreach (var entity in _entities) {
				// Entities without a position are skipped, because the grid cell is derived from
				// the position.
				if (!entity.hasPosition) {
					continue;
				}
				if (entity.hasLockState) {
					var gridPos =entity.GetCellPosition();
					foreach (var nu in GridExt.NEIGHBOURS) {
						var neiGridPos = gridPos + nu;
						if (!terrainGrid.Contains(neiGridPos)) {
							continue;
						}

						var neighEntity = terrainGrid[neiGridPos];

						// Owned cells and cells that are not unlockable are left as they are.
						if (neighEntity.isPlayerOwned || !neighEntity.IsUnlockable()) {
							continue;
						}

						bool hasUnlockedNeighbourCell = false;

						foreach (var nu2 in GridExt.NEIGHBOURS) {
							var nextGridPos = neiGridPos + nu2;

							if (!terrainGrid.Contains(nextGridPos)) {
								continue;
							}

							if (terrainGrid[nextGridPos].IsUnlocked()) {
								hasUnlockedNeighbourCell = true;
								break;
							}
						}

						// An unlockable cell with no unlocked cell beside it can no longer be
						// reached, so it relocks; cells that are already Locked are not replaced
						// again.
						if (!hasUnlockedNeighbourCell
						&& neighEntity.IsUnlockable() && !neighEntity.IsLocked()) {
							neighEntity.ReplaceLockState(LockStates.Locked);
						}
					}
				} // player only unlocks a cell
				else {
					// The float position is truncated to a grid point to find the cell that was
					// unlocked.
					var gridPos = entity.position.Pos.ToGridPoint2Trunc();
					var originEntity = terrainGrid[gridPos];
					if (originEntity == null) {
						continue;
					}

					foreach (var n in PointyHexPoint.Directions) {
						var neiGridPos = gridPos + n;
						if (!terrainGrid.Contains(neiGridPos)) {
							continue;
						}

						var neighEntity = terrainGrid[neiGridPos];
						if(neighEntity == null) {
							continue;
						}
						if (neighEntity.hasLockState && neighEntity.lockState.Value != LockStates.Unlockable) {
							neighEntity.ReplaceLockState(LockStates.Unlockable);
						}
					}
				}
			}
		}

		protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context) {
			return _context.CreateCollector(GameMatcher.LockState, GroupEvent.AddedOrRemoved);
		}
	}
}
