using System;
using Code.Features;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Tools
{
    /// <summary>
    /// Helpers for the game entities that stand for grid cells, and for their view models.
    /// </summary>
    public static class GridEntityExt
    {
        /// <summary>
        /// Name of the view-model index over GameEntityLink, registered by ViewModelContext.CreateIndex.
        /// </summary>
        const string VIEW_MODEL_INDEX = "GameEntity";

        public static GridPoint2 GetCellPosition(this GameEntity _entity)
        {
            return _entity.position.Pos.ToGridPoint2Trunc();
        }

        /// <summary>
        /// The cell entity under the current selection, or null when nothing is selected.
        /// </summary>
        public static GameEntity GetSelectedCellEntity(this Contexts _contexts)
        {
            if (!_contexts.input.hasSelectedGridCell)
            {
                return null;
            }

            return _contexts.game.GetGridEntity(_contexts.input.selectedGridCell.CellPos);
        }

        /// <summary>
        /// The cell entity at a point, or null when there is no grid or the point is off the map.
        /// </summary>
        public static GameEntity GetGridEntity(this GameContext _game, GridPoint2 _point)
        {
            if (!_game.hasTerrainEntityGrid)
            {
                return null;
            }

            var grid = _game.terrainEntityGrid.Grid;
            return grid.Contains(_point) ? grid[_point] : null;
        }

        /// <summary>
        /// Gets the cell entity at a point, creating it with its grid-space Position and
        /// registering it in the entity grid when absent.
        /// </summary>
        public static GameEntity EnsureGridEntity(this GameContext _game, GridPoint2 _point)
        {
            var grid = _game.terrainEntityGrid.Grid;
            var entity = grid[_point];
            if (entity == null)
            {
                entity = _game.CreateEntity();
                entity.AddPosition(new Vector3(_point.X, _point.Y, 0));
                grid[_point] = entity;
            }

            return entity;
        }

        public static bool IsLocked(this GameEntity _cell)
        {
            return _cell.hasLockState && _cell.lockState.Value == LockStates.Locked;
        }

        public static bool IsUnlockable(this GameEntity _cell)
        {
            return _cell.hasLockState && _cell.lockState.Value == LockStates.Unlockable;
        }

        /// <summary>
        /// Claimed land has no lock state at all.
        /// </summary>
        public static bool IsUnlocked(this GameEntity _cell)
        {
            return !_cell.hasLockState;
        }

        /// <summary>
        /// The level a build of _type would give: one above the current level when the cell
        /// already has that building, else 1.
        /// </summary>
        public static int DetermineNextLevel(this GameEntity _cell, BuildingType _type)
        {
            if (_cell.hasBuilding && _cell.building.Data == _type && _cell.hasLevel)
            {
                return _cell.level.Data + 1;
            }

            return 1;
        }

        /// <summary>
        /// The entity nearest to _origin in hex steps that passes _filter, or null.
        /// </summary>
        public static GameEntity FindClosest(this IGroup<GameEntity> _group, GridPoint2 _origin,
            Func<GameEntity, bool> _filter)
        {
            GameEntity closest = null;
            int closestDistance = int.MaxValue;
            foreach (var entity in _group.GetEntities())
            {
                if (!_filter(entity))
                {
                    continue;
                }

                var delta = entity.GetCellPosition() - _origin;
                int distance = (Math.Abs(delta.X) + Math.Abs(delta.Y) + Math.Abs(delta.X + delta.Y)) / 2;
                if (distance < closestDistance)
                {
                    closest = entity;
                    closestDistance = distance;
                }
            }

            return closest;
        }

        /// <summary>
        /// The view-model entity linked to a cell, or null. Needs the index from CreateIndex.
        /// </summary>
        public static ViewModelEntity GetViewModel(this GameEntity _cell)
        {
            var index = (PrimaryEntityIndex<ViewModelEntity, GameEntity>)Contexts.sharedInstance.viewModel
                .GetEntityIndex(VIEW_MODEL_INDEX);
            return index.GetEntity(_cell);
        }

        /// <summary>
        /// The view-model entity linked to a cell, created with its GameEntityLink when absent.
        /// </summary>
        public static ViewModelEntity EnsureViewModel(this GameEntity _cell)
        {
            var viewModel = _cell.GetViewModel();
            if (viewModel == null)
            {
                viewModel = Contexts.sharedInstance.viewModel.CreateEntity();
                viewModel.AddGameEntityLink(_cell);
            }

            return viewModel;
        }
    }
}
