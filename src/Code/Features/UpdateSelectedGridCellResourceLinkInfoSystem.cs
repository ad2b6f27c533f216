/*
 * Keeps the unique SelectedGridCellResourceLinkInfo in step with the UI mode, the selection and
 * the set of player-owned global resource providers. Group events on those three set isDirty;
 * Execute then either removes the info or builds the target set anew and replaces it. A target is
 * any owned provider other than the selected cell whose hex Manhattan distance from it is at most
 * MaxTransferDistance. RenderResourceLinkButtonSystem reacts to this info being added, replaced or
 * removed and places or drops its buttons.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Features
{
    /// <summary>
    /// In Link mode, lists the cells the selected owned building can send its resources to: the
    /// other owned global resource providers (storages) within the maximum transfer distance.
    /// Outside Link mode, or without such a selection, the info is removed.
    /// </summary>
    public class UpdateSelectedGridCellResourceLinkInfoSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;
        private IGroup<GameEntity> storages;
        private bool isDirty = true;

        public UpdateSelectedGridCellResourceLinkInfoSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            storages = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.GlobalResourceProvider, GameMatcher.PlayerOwned));
            storages.OnEntityAdded += (_group, _entity, _index, _component) => isDirty = true;
            storages.OnEntityRemoved += (_group, _entity, _index, _component) => isDirty = true;
            var selection = contexts.input.GetGroup(InputMatcher.SelectedGridCell);
            selection.OnEntityAdded += (_group, _entity, _index, _component) => isDirty = true;
            selection.OnEntityRemoved += (_group, _entity, _index, _component) => isDirty = true;
            var mode = contexts.viewModel.GetGroup(ViewModelMatcher.GameUiMode);
            mode.OnEntityAdded += (_group, _entity, _index, _component) => isDirty = true;
            mode.OnEntityRemoved += (_group, _entity, _index, _component) => isDirty = true;
        }

        public void Execute()
        {
            if (!isDirty)
            {
                return;
            }

            isDirty = false;
            var cell = contexts.GetSelectedCellEntity();
            var linkMode = contexts.viewModel.hasGameUiMode && contexts.viewModel.gameUiMode.Value == GameUiMode.Mode.Link;
            // The selected cell must be player owned and have a Building component; the building
            // type itself is not checked here.
            if (!linkMode || cell == null || !cell.isPlayerOwned || !cell.hasBuilding)
            {
                if (contexts.viewModel.hasSelectedGridCellResourceLinkInfo)
                {
                    contexts.viewModel.RemoveSelectedGridCellResourceLinkInfo();
                }

                return;
            }

            var origin = cell.GetCellPosition();
            var targets = new HashSet<GameEntity>();
            foreach (var storage in storages.GetEntities())
            {
                // With MaxTransferDistance 3, a storage at norm 3 is included and one at norm 4 is
                // not; the selected cell is left out even when it is a storage itself.
                if (storage != cell && PointyHexPoint.ManhattanNorm(storage.GetCellPosition() - origin) <= BalanceTools.BalanceData.MaxTransferDistance)
                {
                    targets.Add(storage);
                }
            }

            // Replace also adds the component on the first pass, when no info exists yet.
            contexts.viewModel.ReplaceSelectedGridCellResourceLinkInfo(targets);
        }
    }
}
