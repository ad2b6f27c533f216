/*
 * Copies the placement preview onto the terrain render grid whenever PossibleBuildLocationInfo
 * appears or disappears. While a build type is active, it darkens every cell and then lightens the
 * cells listed as possible or occupied, so locked and all other cells stay darkened. With no
 * active build type, it clears all highlight flags and marks the input's selected cell again.
 */
using System.Collections.Generic;
using Entitas;

namespace Code.Features
{
    public class RenderPossibleBuildLocationInfoSystem : ReactiveSystem<ViewModelEntity>, ITearDownSystem
    {
        readonly Contexts contexts;

        public RenderPossibleBuildLocationInfoSystem(Contexts _contexts) : base(_contexts.viewModel)
        {
            contexts = _contexts;
        }

        public void TearDown()
        {
        }

        protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context)
        {
            return _context.CreateCollector(ViewModelMatcher.PossibleBuildLocationInfo, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(ViewModelEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<ViewModelEntity> _entities)
        {
            var renderGrid = contexts.render.terrainRenderGrid.Grid;
            foreach (var entity in _entities)
            {
                // The grid resets when the info was removed or no real build type is chosen; a
                // type of Count counts as none.
                if (!entity.hasPossibleBuildLocationInfo
                    || !contexts.viewModel.hasSelectedBuildTypeForConstruction
                    || contexts.viewModel.selectedBuildTypeForConstruction.Type == BuildingType.Count)
                {
                    foreach (var pair in renderGrid)
                    {
                        pair.cell.Selected = false;
                        pair.cell.InvalidBuildTarget = false;
                        pair.cell.MoreDarkened = false;
                    }

                    // The reset loop cleared Selected on every cell, so the current selection is
                    // restored here.
                    if (contexts.input.hasSelectedGridCell)
                    {
                        renderGrid[contexts.input.selectedGridCell.CellPos].Selected = true;
                    }
                    continue;
                }

                // Every cell is darkened first so that only the listed tiles end up lit; Selected
                // and InvalidBuildTarget are left unchanged on this path.
                foreach (var pair in renderGrid)
                {
                    pair.cell.MoreDarkened = true;
                }

                foreach (var point in entity.possibleBuildLocationInfo.PossibleTiles)
                {
                    renderGrid[point].MoreDarkened = false;
                }

                foreach (var point in entity.possibleBuildLocationInfo.OccupiedPossibleTiles)
                {
                    renderGrid[point].MoreDarkened = false;
                }
            }
        }
    }
}
