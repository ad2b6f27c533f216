/*
 * Horizontal list of build options that mirrors the single GlobalBuildInfo view-model entity.
 * Showing it requests build info, switches the UI to build-location highlighting and subscribes to
 * info and grid-cell changes; hiding undoes these steps and hides every element. Info events only
 * set isDirty, and Update rebuilds once per frame: it creates or reuses one GlobalBuildListElement
 * per entry Index, hides elements whose Index is gone and restores the scroll position. Toggling
 * an element sets SelectedBuildTypeForConstruction, while a new cell selection clears it and
 * recomputes the status message.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Code.Lib;
using Code.Tools;
using DG.Tweening;
using Entitas;
using Gamelogic.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features
{
    public class GlobalBuildListView : Code.UI.UiViewMonoBehaviour
    {
        public GameObject ListContainer;
        private GameObject listElementTemplate;
        private IGroup<ViewModelEntity> buildInfos;
        private bool isDirty;
        /// <summary>
        /// Elements keyed by entry Index. They are hidden but never destroyed, so an Index that
        /// comes back reuses its element.
        /// </summary>
        private Dictionary<int, GlobalBuildListElement> elements;
        [SerializeField] private ToggleGroup toggleGroup;
        [SerializeField] private TextMeshProUGUI description;
        [SerializeField] private TextMeshProUGUI statusMessage;
        [SerializeField] private ScrollRect scrollRect;
        private bool subscribed;
        private bool firstUpdateAfterShow = true;
        private bool firstUpdateEver = true;

        public void Awake()
        {
            // The first authored child becomes the template. It is cloned before the children are
            // destroyed and only parented afterwards, so the clearing does not take it with them.
            listElementTemplate = Instantiate(ListContainer.transform.GetChild(0).gameObject);
            ListContainer.transform.DestroyChildren();
            listElementTemplate.transform.SetParent(ListContainer.transform, false);
            listElementTemplate.transform.localScale = Vector3.one;
            listElementTemplate.gameObject.SetActive(false);
            elements = new Dictionary<int, GlobalBuildListElement>();
        }

        public override void OnPreShow()
        {
            base.OnPreShow();
            // Requests that GlobalBuildInfo be provided while the view is shown. OnPostHide resets
            // this to false.
            Contexts.sharedInstance.viewModel.isGlobalBuildInfoRequired = true;
            buildInfos = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.GlobalBuildInfo);
            buildInfos.OnEntityAdded += BuildInfosOnOnEntityAdded;
            buildInfos.OnEntityUpdated += BuildInfosOnOnEntityUpdated;
            isDirty = true;
            Contexts.sharedInstance.viewModel.ReplaceGameUiMode(GameUiMode.Mode.BuildLocationHighlight);

            IGroup<InputEntity> cellSelections = Contexts.sharedInstance.input.GetGroup(InputMatcher.SelectedGridCell);
            cellSelections.OnEntityAdded += CellSelectionAdded;
            cellSelections.OnEntityUpdated += CellSelectionChanged;
            
            // These handlers are added once for the view's lifetime and never removed, so
            // location-info updates keep reaching the view while it is hidden.
            if (!subscribed)
            {
                Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.PossibleBuildLocationInfo).OnEntityAdded +=
                    (_group, _entity, _index, _component) => LocationInfoAvailable(_component as PossibleBuildLocationInfo);
                Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.PossibleBuildLocationInfo).OnEntityUpdated +=
                    (_group, _entity, _index, _component, _newComponent) => LocationInfoAvailable(_newComponent as PossibleBuildLocationInfo);
                Contexts.sharedInstance.input.GetGroup(InputMatcher.BuildInputCommand).OnEntityAdded +=
                    (_group, _entity, _index, _component) => { };
                subscribed = true;
            }

            firstUpdateAfterShow = true;
            // BuildingType.Count stands for no selection, and LocationInfoAvailable shows "Select
            // a building" for it.
            Contexts.sharedInstance.viewModel.ReplaceSelectedBuildTypeForConstruction(BuildingType.Count);
            description.text = string.Empty;
            statusMessage.gameObject.SetActive(false);
        }

        private void LocationInfoAvailable(PossibleBuildLocationInfo _info)
        {
            if (_info.Type == BuildingType.Count)
            {
                statusMessage.text = "Select a building";
                statusMessage.gameObject.SetActive(true);
            } else  if (_info.PossibleTiles.Count == 0)
            {
                statusMessage.text = "No free land for this building type.";
                statusMessage.gameObject.SetActive(true);
            }
            else
            {
                statusMessage.gameObject.SetActive(false);
            }
        }

        private void CellSelectionAdded(IGroup<InputEntity> _group, InputEntity _entity, int _index,
            IComponent _component)
        {
            // A new cell clears the toggles and the selected type before the status is recomputed.
            toggleGroup.SetAllTogglesOff();
            Contexts.sharedInstance.viewModel.ReplaceSelectedBuildTypeForConstruction(BuildingType.Count);
            UpdateStatusMessage();
        }

        private void CellSelectionChanged(IGroup<InputEntity> _group, InputEntity _entity, int _index,
            IComponent _previousComponent, IComponent _newComponent)
        {
            toggleGroup.SetAllTogglesOff();
            Contexts.sharedInstance.viewModel.ReplaceSelectedBuildTypeForConstruction(BuildingType.Count);
            UpdateStatusMessage();
        }

        private void UpdateStatusMessage()
        {
            GameEntity selectedCellEntity = Contexts.sharedInstance.GetSelectedCellEntity();
            // Without a selected cell the message is hidden, but the checks below still run.
            if (selectedCellEntity == null)
            {
                statusMessage.gameObject.SetActive(false);
            }
            
            if (!Contexts.sharedInstance.viewModel.hasSelectedBuildTypeForConstruction)
            {
                return;
            }
            
            if (!Contexts.sharedInstance.viewModel.hasGlobalBuildInfo)
            {
                return;
            }
            
            statusMessage.gameObject.SetActive(true);
            BuildingType buildType = Contexts.sharedInstance.viewModel.selectedBuildTypeForConstruction.Type;
            IsBuildCommandExecutable.State result = GameRules.IsBuildingAllowed(Contexts.sharedInstance,
                selectedCellEntity,
                buildType);
            // The entry of the selected type. If no entry matches, the message falls back to a
            // prompt.
            GlobalBuildInfo.Entry buildInfo = Contexts.sharedInstance.viewModel.globalBuildInfo.BuildInfos.FirstOrDefault(_a => _a.Type== buildType);
            if (buildInfo == null)
            {
                statusMessage.text = "Select a building";
                return;
            }
            
            // The checks run in sequence and each match overwrites the text, so with missing
            // resources and invalid terrain together the message reads "Invalid terrain."
            if (!buildInfo.EnoughResources)
            {
                statusMessage.text = "Not enough resources";
            }
            
            if ((result & (IsBuildCommandExecutable.State.OccupiedWithOtherBuilding |
                           IsBuildCommandExecutable.State.Upgradable)) != 0)
            {
                statusMessage.text = "Already has a building.";
            }

            if ((result & IsBuildCommandExecutable.State.MissingSettlement) != 0)
            {
                statusMessage.text = "Can't build outside your border.";
            }

            if ((result & IsBuildCommandExecutable.State.InvalidTerrain) != 0)
            {
                statusMessage.text = "Invalid terrain.";
            }

            // Hidden again only when the building is both affordable and executable.
            if (buildInfo.EnoughResources && (result & IsBuildCommandExecutable.State.Executable) != 0)
            {
                statusMessage.gameObject.SetActive(false);
            }
        }

        public override void OnPostHide()
        {
            base.OnPostHide();
            Contexts.sharedInstance.viewModel.isGlobalBuildInfoRequired = false;
            buildInfos.OnEntityAdded -= BuildInfosOnOnEntityAdded;
            buildInfos.OnEntityUpdated -= BuildInfosOnOnEntityUpdated;
            Contexts.sharedInstance.viewModel.ReplaceGameUiMode(GameUiMode.Mode.Normal);
            // Removed rather than reset, so no build type stays selected while the list is closed.
            if (Contexts.sharedInstance.viewModel.hasSelectedBuildTypeForConstruction)
            {
                Contexts.sharedInstance.viewModel.RemoveSelectedBuildTypeForConstruction();
            }

            IGroup<InputEntity> cellSelections = Contexts.sharedInstance.input.GetGroup(InputMatcher.SelectedGridCell);
            cellSelections.OnEntityUpdated -= CellSelectionChanged;
            cellSelections.OnEntityAdded -= CellSelectionAdded;

            foreach (KeyValuePair<int, GlobalBuildListElement> buildListElement in elements)
            {
                // Each element also gets its hide calls, which remove its subscription to the
                // executable flags.
                buildListElement.Value.OnPreHide();
                buildListElement.Value.gameObject.SetActive(false);
                buildListElement.Value.OnPostHide();
            }
            
        }

        private void BuildInfosOnOnEntityUpdated(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index,
            IComponent _previousComponent, IComponent _newComponent)
        {
            isDirty = true;
        }

        private void BuildInfosOnOnEntityAdded(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index,
            IComponent _component)
        {
            isDirty = true;
        }

        void Update()
        {
            // Rebuilds at most once per frame, however many info events arrived.
            if (!isDirty)
            {
                return;
            }

            isDirty = false;
            // GetSingleEntity expects at most one such entity. With none yet, the next info event
            // sets isDirty again.
            ViewModelEntity buildInfoEntity = buildInfos.GetSingleEntity();
            if (buildInfoEntity == null)
            {
                return;
            }

            // Saved before the children change, so the scroll position can be restored afterwards.
            float oldPos = scrollRect.horizontalNormalizedPosition;

            foreach (GlobalBuildInfo.Entry buildInfo in buildInfoEntity.globalBuildInfo.BuildInfos)
            {
                GlobalBuildListElement element;
                if (!elements.TryGetValue(buildInfo.Index, out element))
                {
                    element = Instantiate(listElementTemplate, ListContainer.transform)
                        .GetComponent<GlobalBuildListElement>();
                    // Shown before SetBuildInfoEntity, so its OnPreShow fills the shared color tag
                    // and subscribes before the first draw.
                    element.OnPreShow();
                    element.gameObject.SetActive(true);
                    element.OnPostShow();
                    elements[buildInfo.Index] = element;
                    // The element variable is declared inside the loop, so each listener captures
                    // its own element.
                    element.toggle.onValueChanged.AddListener((_selected) => 
                    {
                        ItemSelected(element, _selected);
                    });
                    element.SetBuildInfoEntity(buildInfo);
                }
                else
                {
                    if (!element.gameObject.activeSelf)
                    {
                        element.OnPreShow();
                        element.gameObject.SetActive(true);
                        element.OnPostShow();
                    }

                    element.SetBuildInfoEntity(buildInfo);
                }

                // Keeps sibling order equal to the entry Index.
                element.transform.SetSiblingIndex(buildInfo.Index);
            }

            if (firstUpdateAfterShow)
            {
                // After each show no card starts selected, matching the Count selection set in
                // OnPreShow.
                toggleGroup.SetAllTogglesOff();
                firstUpdateAfterShow = false;
            }

            foreach (KeyValuePair<int, GlobalBuildListElement> buildListElement in elements)
            {
                // An element whose Index no entry carries is hidden, not destroyed.
                if (buildInfoEntity.globalBuildInfo.BuildInfos.All(_a => _a.Index != buildListElement.Key))
                {
                    buildListElement.Value.OnPreHide();
                    buildListElement.Value.gameObject.SetActive(false);
                    buildListElement.Value.OnPostHide();
                }
            }

            // The first rebuild ever scrolls to the start, and later ones restore the saved
            // position.
            if (firstUpdateEver)
            {
                StartCoroutine(ScrollTo(0));
            }
            else
            {
                StartCoroutine(ScrollTo(oldPos));
            }
            
        }

        private IEnumerator ScrollTo(float _target)
        {
            // Cleared before the first yield, so it is already false when StartCoroutine returns.
            firstUpdateEver = false;
            // Waits one frame before setting the position.
            yield return null;
            scrollRect.horizontalNormalizedPosition = _target;
        }

        private void ItemSelected(GlobalBuildListElement _element, bool _selected)
        {
            // Deselect events are ignored, because the newly selected toggle fires its own true
            // event.
            if (!_selected)
            {
                return;
            }
            if (BuildingDesc.Description.ContainsKey(_element.buildInfo.Type))
            {
                description.text = BuildingDesc.Description[_element.buildInfo.Type];
            }
            else
            {
                description.text = string.Empty;
            }
            // Selecting a card sets the type that the placement logic and UpdateStatusMessage
            // read.
            Contexts.sharedInstance.viewModel.ReplaceSelectedBuildTypeForConstruction(_element.buildInfo.Type);
        }
    }
}
