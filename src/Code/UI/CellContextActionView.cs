/*
 * Floating action panel anchored over the selected grid cell. Start attaches the group handlers
 * through OnPreShow and then hides the panel, and OnPostHide removes the same handlers. Every
 * change to the IsBuildCommandExecutable group or the SelectedGridCell group goes to
 * UpdateButtons, which shows or hides the whole panel and its build button. Update keeps the panel
 * positioned on the cell's terrain view each frame.
 */
using System.Linq;
using Code.Features;
using Code.Lib;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;
using UnityEngine.UI;

namespace Code.UI
{
    public class CellContextActionView : UiViewMonoBehaviour
    {
        private IGroup<InputEntity> executableInfoGroup;
        private IGroup<InputEntity> selectedCellGroup;
        [SerializeField] private Button buildButton;
        private InputEntity isDestroyExecutableEnty;

        private void Start()
        {
            OnPreShow();
            gameObject.SetActive(false);
        }

        #region LifeCycle

        public override void OnPreShow()
        {
            base.OnPreShow();
            // The same three handlers serve both groups, because any change to either group needs
            // the same full recomputation.
            executableInfoGroup = Contexts.sharedInstance.input.GetGroup(InputMatcher.IsBuildCommandExecutable);
            executableInfoGroup.OnEntityAdded += SelectedCellGroupOnOnEntityAdded;
            executableInfoGroup.OnEntityUpdated += SelectedCellGroupOnOnEntityUpdated;
            executableInfoGroup.OnEntityRemoved += SelectedCellGroupOnOnEntityRemoved;

            selectedCellGroup = Contexts.sharedInstance.input.GetGroup(InputMatcher.SelectedGridCell);
            selectedCellGroup.OnEntityAdded += SelectedCellGroupOnOnEntityAdded;
            selectedCellGroup.OnEntityUpdated += SelectedCellGroupOnOnEntityUpdated;
            selectedCellGroup.OnEntityRemoved += SelectedCellGroupOnOnEntityRemoved;
        }

        public override void OnPostHide()
        {
            base.OnPostHide();
            executableInfoGroup.OnEntityAdded -= SelectedCellGroupOnOnEntityAdded;
            executableInfoGroup.OnEntityUpdated -= SelectedCellGroupOnOnEntityUpdated;
            executableInfoGroup.OnEntityRemoved -= SelectedCellGroupOnOnEntityRemoved;
            selectedCellGroup.OnEntityAdded -= SelectedCellGroupOnOnEntityAdded;
            selectedCellGroup.OnEntityUpdated -= SelectedCellGroupOnOnEntityUpdated;
            selectedCellGroup.OnEntityRemoved -= SelectedCellGroupOnOnEntityRemoved;
        }
        #endregion

        /// <summary>
        /// Unity skips Update on inactive objects, so position tracking runs only while the panel
        /// is visible.
        /// </summary>
        private void Update()
        {
            UpdatePosition();
        }

        private void UpdateButtons()
        {
            var selectedCellEntity = Contexts.sharedInstance.GetSelectedCellEntity();
            // GetSingleEntity returns null for an empty group, which counts as having no build
            // information and hides the panel.
            var executableInfoEntity = executableInfoGroup.GetSingleEntity();

            if (selectedCellEntity == null || executableInfoEntity == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);

            var execState = executableInfoEntity.isBuildCommandExecutable;

            var upgradableAvailable =
                execState.IsExecutable.Any(_ => (_.Value & IsBuildCommandExecutable.State.Upgradable) != 0);

            // The build button appears only when no building type is Upgradable, the cell has no
            // LockState, and at least one type is Executable. For example, an unlocked cell where
            // one type is flagged Executable and nothing else shows it; adding Upgradable to any
            // type hides it.
            var showBuildButton = !upgradableAvailable && !selectedCellEntity.hasLockState
                                                       && execState.IsExecutable.Any(_ =>
                                                           (_.Value & IsBuildCommandExecutable.State.Executable) != 0);
            buildButton.gameObject.SetActive(showBuildButton);
        }

        private void UpdatePosition()
        {
            var cell = Contexts.sharedInstance.GetSelectedCellEntity();
            // With no selected cell the panel stays where it was.
            if (cell == null) return;
            var terrainGridView =
                Contexts.sharedInstance.render.terrainRenderGrid.Grid[cell.GetCellPosition()];

            var pos = terrainGridView.transform.position;
            ((RectTransform)transform).MoveToWorldpos(pos);
        }

        #region Systems

        void SelectedCellGroupOnOnEntityRemoved(IGroup<InputEntity> _group, InputEntity _entity, int _index,
            IComponent _component)
        {
            UpdateButtons();
        }

        void SelectedCellGroupOnOnEntityUpdated(IGroup<InputEntity> _group, InputEntity _entity, int _index,
            IComponent _previousComponent, IComponent _newComponent)
        {
            UpdateButtons();
        }

        void SelectedCellGroupOnOnEntityAdded(IGroup<InputEntity> _group, InputEntity _entity, int _index, IComponent _component)
        {
            UpdateButtons();
        }
        #endregion
    }
}
