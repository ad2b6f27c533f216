/*
 * Turns grid touches into the selected grid cell while the UI is in BuildLocationHighlight mode
 * and placement info exists.
 */
using System.Collections.Generic;
using Code.Features;
using Entitas;

namespace Code.Systems.Input
{
    public class BuildModeUiGridInputSystem : ReactiveSystem<InputEntity>
    {
        readonly Contexts contexts;

        public BuildModeUiGridInputSystem(Contexts _contexts) : base(_contexts.input)
        {
            contexts = _contexts;
        }

        protected override bool Filter(InputEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<InputEntity> _entities)
        {
            foreach (var inputEntity in _entities)
            {
                var cellPos = inputEntity.gridTouchInput.Gridpoint;
                // Touches outside the terrain data are skipped one at a time.
                if (!contexts.game.terrainData.Data.Contains(cellPos)) continue;

                // This returns instead of continuing, so a missing UI mode or missing location
                // info drops every remaining touch in the batch.
                if (!contexts.viewModel.hasGameUiMode || !contexts.viewModel.hasPossibleBuildLocationInfo) return;

                if (contexts.viewModel.gameUiMode.Value == GameUiMode.Mode.BuildLocationHighlight)
                {
                    // When one batch holds several touches, the last valid one becomes the
                    // selection.
                    contexts.input.ReplaceSelectedGridCell(cellPos);
                }
            }
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            return _context.CreateCollector(InputMatcher.GridTouchInput, GroupEvent.Added);
        }
    }
}
