/*
 * Shows its GameObject only while placement info exists and the selected grid cell is one of the
 * possible tiles. Start subscribes to the add, remove and update events of the location info and
 * selected cell groups, each of which reruns DoUpdate. Start then runs DoUpdate once for the
 * current state, and OnDestroy unsubscribes.
 */
using Code.Tools;
using Entitas;
using UnityEngine;

namespace Code.UI
{
    public class BuildConfirmButtonView : MonoBehaviour
    {
        IGroup<ViewModelEntity> locationInfoGroup;
        IGroup<InputEntity> selectedCellGroup;

        public void Start()
        {
            locationInfoGroup = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.PossibleBuildLocationInfo);
            // Update events matter as well, because replacing the component with a new tile set or
            // cell leaves the entity in the group.
            locationInfoGroup.OnEntityUpdated += OnGroupUpdated;
            locationInfoGroup.OnEntityAdded += OnGroupChanged;
            locationInfoGroup.OnEntityRemoved += OnGroupChanged;

            selectedCellGroup = Contexts.sharedInstance.input.GetGroup(InputMatcher.SelectedGridCell);
            selectedCellGroup.OnEntityUpdated += OnGroupUpdated;
            selectedCellGroup.OnEntityAdded += OnGroupChanged;
            selectedCellGroup.OnEntityRemoved += OnGroupChanged;

            DoUpdate();
        }

        /// <summary>
        /// Group events keep firing while the object is inactive, which lets the button reappear;
        /// unsubscribing here stops them from reaching a destroyed object. The null checks cover
        /// destruction before Start ran.
        /// </summary>
        void OnDestroy()
        {
            if (locationInfoGroup != null)
            {
                locationInfoGroup.OnEntityUpdated -= OnGroupUpdated;
                locationInfoGroup.OnEntityAdded -= OnGroupChanged;
                locationInfoGroup.OnEntityRemoved -= OnGroupChanged;
            }
            if (selectedCellGroup != null)
            {
                selectedCellGroup.OnEntityUpdated -= OnGroupUpdated;
                selectedCellGroup.OnEntityAdded -= OnGroupChanged;
                selectedCellGroup.OnEntityRemoved -= OnGroupChanged;
            }
        }

        /// <summary>
        /// The method is generic so that one handler fits the add and remove events of both the
        /// view-model and input groups.
        /// </summary>
        void OnGroupChanged<TEntity>(IGroup<TEntity> _group, TEntity _entity, int _index, IComponent _component) where TEntity : Entity
        {
            DoUpdate();
        }

        void OnGroupUpdated<TEntity>(IGroup<TEntity> _group, TEntity _entity, int _index, IComponent _previousComponent, IComponent _newComponent) where TEntity : Entity
        {
            DoUpdate();
        }

        void DoUpdate()
        {
            if (!Contexts.sharedInstance.viewModel.hasPossibleBuildLocationInfo)
            {
                gameObject.SetActive(false);
                return;
            }

            var locationInfo = Contexts.sharedInstance.viewModel.possibleBuildLocationInfo;
            var selectedEntity = GridEntityExt.GetSelectedCellEntity(Contexts.sharedInstance);
            if (selectedEntity == null)
            {
                gameObject.SetActive(false);
                return;
            }

            // Occupied and locked tiles keep the button hidden; only PossibleTiles counts.
            gameObject.SetActive(locationInfo.PossibleTiles.Contains(GridEntityExt.GetCellPosition(selectedEntity)));
        }
    }
}
