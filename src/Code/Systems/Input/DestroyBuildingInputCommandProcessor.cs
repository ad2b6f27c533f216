/*
 * Handles destroy-building input commands on the terrain cell at each command's position. A
 * building other than a Settlement is replaced by a Settlement. A Settlement is removed entirely,
 * returning the cell to unlockable and not player-owned, unless exactly two cells are player-owned
 * or removing it would split the remaining owned cells. Cells without a building and permanent map
 * buildings are ignored. Cleanup destroys every command entity each cycle.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Systems.Input
{
    public class DestroyBuildingInputCommandProcessor : ReactiveSystem<InputEntity>, ICleanupSystem
    {
        private readonly Contexts contexts;

        public DestroyBuildingInputCommandProcessor(Contexts _contexts) : base(_contexts.input)
        {
            contexts = _contexts;
        }

        protected override bool Filter(InputEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<InputEntity> _entities)
        {
            foreach (var gameEvent in _entities)
            {
                GameEntity entity = contexts.game.terrainEntityGrid.Grid[gameEvent.position.Pos.ToGridPoint2Trunc()];
                if (!entity.hasBuilding) continue;
                if (GameRules.IsPermanentMapBuilding(entity.building.Data)) continue;
                if (entity.building.Data == BuildingType.Settlement)
                {
                    // Only a count of exactly two player-owned cells blocks removal here.
                    if (contexts.game.GetGroup(GameMatcher.PlayerOwned).count == 2)
                    {
                        continue;
                    }

                    if (!CheckConnectivity(entity))
                    {
                        continue;
                    }

                    entity.RemoveBuilding();
                    // The cell goes back to Unlockable; this LockState change makes
                    // UpdateCellElevationCacheSystem recompute its height.
                    entity.ReplaceLockState(LockStates.Unlockable);
                    entity.isPlayerOwned = false;
                }
                else
                {
                    entity.ReplaceBuilding(BuildingType.Settlement);
                }

                // Both branches drop the level; a removal is not an update, so
                // CellBoostActivationDetectorSystem raises no boost events for it.
                if (entity.hasLevel)
                {
                    entity.RemoveLevel();
                }
            }
        }

        // basically checks that if the settlement is removed that the rest of the buildings are still connected
        private bool CheckConnectivity(GameEntity _cell)
        {
            // Flood-fills from the first player-owned neighbour while excluding the cell being
            // removed. Every other player-owned neighbour must lie in that set, or false is
            // returned. A cell with zero or one owned neighbour always passes.
            GridPoint2 start = _cell.GetCellPosition(); 
            HashSet<GridPoint2> previousResult = null;
            Grid2<GameEntity> grid = contexts.game.terrainEntityGrid.Grid;
            foreach (var step in GridExt.NEIGHBOURS)
            {
                GridPoint2 neighbourPos = start + step; 
                if (!grid.Contains(neighbourPos)) continue;
                if (!grid[neighbourPos].isPlayerOwned) continue;
                if (previousResult != null)
                {
                    if (previousResult.Contains(neighbourPos))
                    {
                        continue;
                    }

                    return false;
                }

                // Neighbour function for the flood fill: adjacent points that are player-owned and
                // are not the cell being removed.
                IEnumerable<GridPoint2> GetNeighbours(GridPoint2 _p)
                {
                    bool DestroyCellFilter(GridPoint2 a)
                    {
                        return a != start && contexts.game.GetGridEntity(a).isPlayerOwned;
                    }

                    return GridExt.NEIGHBOURS
                        .Select(a => _p + a)
                        .Where(DestroyCellFilter);
                }

                // Computed only once, for the first owned neighbour; later neighbours only test
                // membership in it.
                HashSet<GridPoint2> result = Algorithms.GetConnectedSet(grid, neighbourPos, GetNeighbours);

                previousResult = result;
            }

            return true;
        }

        /// <summary>
        /// Every command is discarded here after Execute has run, including those skipped above, so
        /// none is handled twice.
        /// </summary>
        public void Cleanup()
        {
            // Iterates an array snapshot of the group, so destroying entities does not disturb the
            // loop.
            InputEntity[] events = contexts.input.GetGroup(InputMatcher.DestroyBuildingInputCommand).GetEntities();
            foreach (var inputEntity in events)
            {
                contexts.input.DestroyEntity(inputEntity);
            }
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            return _context.CreateCollector(InputMatcher.DestroyBuildingInputCommand, GroupEvent.Added);
        }
    }
}
