using System;
using System.Collections.Generic;
using Code.Features;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Systems.Input
{
    /// <summary>
    /// Turns taps into the cell selection. A WorldTouchInput gets the GridTouchInput of the cell
    /// under it; a tap on a map cell selects it and a tap beside the map clears the selection.
    /// While a tutorial whitelist exists, only whitelisted cells take input. Map edit mode is left
    /// to MapEditGridInputProcessor.
    /// </summary>
    public class GridInputProcessor : ReactiveSystem<InputEntity>, IInitializeSystem, ICleanupSystem
    {
        private readonly Contexts contexts;
        private readonly IGroup<InputEntity> touches;
        private readonly IGroup<InputEntity> whiteList;

        public GridInputProcessor(Contexts _contexts) : base(_contexts.input)
        {
            contexts = _contexts;
            touches = _contexts.input.GetGroup(Matcher<InputEntity>.AnyOf(InputMatcher.GridTouchInput, InputMatcher.WorldTouchInput));
            whiteList = _contexts.input.GetGroup(InputMatcher.GridInputWhiteList);
        }

        /// <summary>
        /// BuildAmountSelector reads the upgrade amount in its Start without a check, so it is set
        /// before the first frame.
        /// </summary>
        public void Initialize()
        {
            if (!contexts.input.hasSelectedUpgradeAmount)
            {
                contexts.input.SetSelectedUpgradeAmount(1);
            }
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            // Any-of: adding the grid point to a world touch does not collect the entity again.
            return _context.CreateCollector(Matcher<InputEntity>.AnyOf(InputMatcher.GridTouchInput, InputMatcher.WorldTouchInput), GroupEvent.Added);
        }

        protected override bool Filter(InputEntity _entity)
        {
            return _entity.hasGridTouchInput || _entity.hasWorldTouchInput;
        }

        protected override void Execute(List<InputEntity> _entities)
        {
            foreach (var e in _entities)
            {
                if (!e.hasGridTouchInput)
                {
                    if (!contexts.render.hasTerrainMap)
                    {
                        continue;
                    }

                    e.AddGridTouchInput(CellUnder(contexts.render.terrainMap.Map.WorldToGrid(e.worldTouchInput.Position)));
                }

                var cellPos = e.gridTouchInput.Gridpoint;
                if (!IsWhiteListed(cellPos) || IsMapEditMode())
                {
                    continue;
                }

                if (contexts.game.hasTerrainData && contexts.game.terrainData.Data.Contains(cellPos))
                {
                    contexts.input.ReplaceSelectedGridCell(cellPos);
                }
                else if (contexts.input.hasSelectedGridCell)
                {
                    contexts.input.RemoveSelectedGridCell();
                }
            }
        }

        /// <summary>
        /// Touches live for one frame.
        /// </summary>
        public void Cleanup()
        {
            foreach (var e in touches.GetEntities())
            {
                contexts.input.DestroyEntity(e);
            }
        }

        /// <summary>
        /// The hex containing a continuous grid position: rounds the three cube coordinates and
        /// recomputes the one that moved most, so points near an edge fall in the nearest cell.
        /// </summary>
        private static GridPoint2 CellUnder(Vector3 _gridSpace)
        {
            var z = -_gridSpace.x - _gridSpace.y;
            var x = Math.Round(_gridSpace.x);
            var y = Math.Round(_gridSpace.y);
            var dx = Math.Abs(x - _gridSpace.x);
            var dy = Math.Abs(y - _gridSpace.y);
            var dz = Math.Abs(Math.Round(z) - z);
            if (dx > dy && dx > dz)
            {
                x = -y - Math.Round(z);
            }
            else if (dy > dz)
            {
                y = -x - Math.Round(z);
            }

            return new GridPoint2((int)x, (int)y);
        }

        private bool IsWhiteListed(GridPoint2 _cellPos)
        {
            if (whiteList.count == 0)
            {
                return true;
            }

            foreach (var e in whiteList.GetEntities())
            {
                if (e.gridInputWhiteList.Allowed == _cellPos)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsMapEditMode()
        {
            return contexts.viewModel.hasGameUiMode && contexts.viewModel.gameUiMode.Value == GameUiMode.Mode.MapEdit;
        }
    }
}
