using Code.Tools;
using UnityEngine;

namespace Code.UI
{
    /// <summary>
    /// Shows the confirm button only while the selected cell is a possible build site.
    /// </summary>
    public class BuildConfirmButtonView : MonoBehaviour
    {
        public void Start()
        {
            var locationInfoGroup = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.PossibleBuildLocationInfo);
            // Listens to every change in location info and selection, since either can change
            // visibility.
            locationInfoGroup.OnEntityUpdated += (_group, _entity, _index, _component, _newComponent) => DoUpdate();
            locationInfoGroup.OnEntityAdded += (_group, _entity, _index, _component) => DoUpdate();
            locationInfoGroup.OnEntityRemoved += (_group, _entity, _index, _component) => DoUpdate();

            var selectedCellGroup = Contexts.sharedInstance.input.GetGroup(InputMatcher.SelectedGridCell);
            selectedCellGroup.OnEntityUpdated += (_group, _entity, _index, _component, _newComponent) => DoUpdate();
            selectedCellGroup.OnEntityAdded += (_group, _entity, _index, _component) => DoUpdate();
            selectedCellGroup.OnEntityRemoved += (_group, _entity, _index, _component) => DoUpdate();

            // Sets the initial state without waiting for an event.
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

            // Occupied and locked cells hide the button even though they are highlighted.
            gameObject.SetActive(locationInfo.PossibleTiles.Contains(GridEntityExt.GetCellPosition(selectedEntity)));
        }
    }
}
