/*
 * Builds the unique SelectedGridCellDestroyInfo for the selected cell, only while the view model
 * requires it and only after something relevant changed. Group events for the selection and for
 * the request flag, plus a CellChangeObserver reporting Building or Level changes on the watched
 * cell, set isDirty; Execute clears it, points the observer at the current cell and recomputes.
 * The spent list is the level-1 build cost plus the upgrades up to the current level, production
 * is the building's output at that level, and the refund list stays empty.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// While SelectedGridCellDestroyInfoRequired is set, describes what destroying the building on
    /// the selected cell means: its type, the resources its levels cost, what comes back (nothing,
    /// as destroying refunds nothing) and the production that stops. Without a building on the
    /// selected cell the info is removed.
    /// </summary>
    public class UpdateSelectedGridCellDestroyInfoSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;
        private readonly CellChangeObserver cellObserver = new CellChangeObserver();
        /// <summary>
        /// Starts true so the first Execute with the request set builds the info without waiting
        /// for an event.
        /// </summary>
        private bool isDirty = true;

        public UpdateSelectedGridCellDestroyInfoSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            var selection = contexts.input.GetGroup(InputMatcher.SelectedGridCell);
            selection.OnEntityAdded += (_group, _entity, _index, _component) => isDirty = true;
            selection.OnEntityRemoved += (_group, _entity, _index, _component) => isDirty = true;
            contexts.viewModel.GetGroup(ViewModelMatcher.SelectedGridCellDestroyInfoRequired).OnEntityAdded +=
                (_group, _entity, _index, _component) => isDirty = true;
            // The |= keeps an earlier pending change; changes to other cell components leave the
            // flag as it is.
            cellObserver.OnChanged += _component => isDirty |= _component is Building || _component is Level;
        }

        public void Execute()
        {
            // While the info is not required, isDirty stays set, so the info is rebuilt as soon as
            // it is required again.
            if (!isDirty || !contexts.viewModel.isSelectedGridCellDestroyInfoRequired)
            {
                return;
            }

            isDirty = false;
            var cell = contexts.GetSelectedCellEntity();
            // Runs before the early return, also for a null or empty cell, so the observer always
            // follows the current selection.
            cellObserver.UpdateCellObservation(cell);
            if (cell == null || !cell.hasBuilding || cell.building.Data == BuildingType.None)
            {
                if (contexts.viewModel.hasSelectedGridCellDestroyInfo)
                {
                    contexts.viewModel.RemoveSelectedGridCellDestroyInfo();
                }

                return;
            }

            var type = cell.building.Data;
            // A cell without Level counts as level 1, which skips the upgrade step below.
            var level = cell.hasLevel ? cell.level.Data : 1;
            var spent = ResourceTools.CreateResourceList();
            var production = ResourceTools.CreateResourceList();
            var balance = BalanceTools.BalanceData;
            if (balance.BuildCostBaseTable != null && balance.BuildCostBaseTable.ContainsKey(type))
            {
                spent.AggregateResources(BalanceTools.CoreBuildCost(type, 1, 0));
                if (level > 1)
                {
                    // At level 3 this passes 1 and 2, adding the upgrade cost on top of the
                    // level-1 build cost.
                    spent.AggregateResources(BalanceTools.UpgradeCost(type, 1, level - 1, contexts));
                }
            }

            if (balance.BuildingProductionBaseTable != null && balance.BuildingProductionBaseTable.ContainsKey(type))
            {
                production.AggregateResources(BalanceTools.BuildingProduction(contexts, type, level));
            }

            contexts.viewModel.ReplaceSelectedGridCellDestroyInfo(type, spent, ResourceTools.CreateResourceList(), production);
        }
    }
}
