/*
 * Shows the list of build options for the selected cell. OnPreShow sets a view-model flag asking
 * for build-info entities, subscribes to them and to build commands, and marks the list dirty;
 * OnPostHide clears the flag and unsubscribes. Update rebuilds at most once per frame, reusing one
 * list element per build-info Index and hiding elements whose Index has disappeared. Any new build
 * command closes the view.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Tools;
using Entitas;
using TMPro;
using UnityEngine;

namespace Code.UI
{
    public class ContextBuildListView : UiViewMonoBehaviour
    {
        public GameObject ListContainer;
        public TextMeshProUGUI Headline;

        private GameObject listElementTemplate;
        private IGroup<ViewModelEntity> buildInfos;
        private IGroup<InputEntity> buildCommands;
        private bool isDirty;
        private Dictionary<int, BuildListElement> elements;

        public void Awake()
        {
            // The first child is cloned as an inactive template before the container is cleared,
            // so new rows copy the authored layout.
            listElementTemplate = Instantiate(ListContainer.transform.GetChild(0).gameObject);
            ListContainer.transform.DestroyChildren();
            listElementTemplate.transform.SetParent(ListContainer.transform, false);
            listElementTemplate.transform.localScale = Vector3.one;
            listElementTemplate.gameObject.SetActive(false);
            elements = new Dictionary<int, BuildListElement>();
        }

        public override void OnPreShow()
        {
            base.OnPreShow();
            // Set while shown and reset in OnPostHide, so build-info entities are only requested
            // while this view is open.
            Contexts.sharedInstance.viewModel.isSelectedGridCellBuildInfoRequired = true;
            buildInfos = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.SelectedGridCellBuildInfo);
            buildInfos.OnEntityAdded += BuildInfosOnOnEntityAdded;
            buildInfos.OnEntityUpdated += BuildInfosOnOnEntityUpdated;
            
            buildCommands = Contexts.sharedInstance.input.GetGroup(InputMatcher.BuildInputCommand);
            buildCommands.OnEntityAdded += BuildCommandsOnOnEntityAdded;

            // Forces a refresh on the first Update after showing, even if no entity event arrives.
            isDirty = true;
            GameEntity selectedCell = Contexts.sharedInstance.GetSelectedCellEntity();
            TerrainType type = selectedCell.terrain.Type;

            if (selectedCell.IsLocked())
            {
                Headline.text = "Unknown Terrain";    
            }
            else
            {
                Headline.text = type.ToString() + " Construction";    
            }
            
        }

        public override void OnPostHide()
        {
            base.OnPostHide();
            Contexts.sharedInstance.viewModel.isSelectedGridCellBuildInfoRequired = false;
            buildInfos.OnEntityAdded -= BuildInfosOnOnEntityAdded;
            buildInfos.OnEntityUpdated -= BuildInfosOnOnEntityUpdated;
            
            buildCommands.OnEntityAdded -= BuildCommandsOnOnEntityAdded;
        }

        /// <summary>
        /// Any build command added while the list is open closes it.
        /// </summary>
        private void BuildCommandsOnOnEntityAdded(IGroup<InputEntity> _group1, InputEntity _inputEntity, int _index, IComponent _component)
        {
            Hide();
        }

        private void BuildInfosOnOnEntityUpdated(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index, IComponent _previousComponent, IComponent _newComponent)
        {
            isDirty = true;
        }

        private void BuildInfosOnOnEntityAdded(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index, IComponent _component)
        {
            isDirty = true;
        }

        /// <summary>
        /// Entity events only set the flag, so several changes in one frame lead to a single
        /// rebuild here.
        /// </summary>
        private void Update()
        {
            if (!isDirty)
            {
                return;
            }
            
            isDirty = false;

            ViewModelEntity[] allBuildInfos = buildInfos.GetEntities();
            foreach (ViewModelEntity buildInfo in allBuildInfos)
            {
                SelectedGridCellBuildInfo newInfo = buildInfo.selectedGridCellBuildInfo;

                BuildListElement element;
                // Elements are keyed by build-info Index and reused across refreshes instead of
                // being recreated.
                if (!elements.TryGetValue(newInfo.Index, out element))
                {
                    element = Instantiate (listElementTemplate, ListContainer.transform)
                        .GetComponent<BuildListElement>();
                    
                    element.SetBuildInfoEntity(buildInfo);
                    element.OnPreShow();
                    element.gameObject.SetActive(true);
                    element.OnPostShow();
                    elements[newInfo.Index] = element;
                }
                else
                {
                    element.SetBuildInfoEntity(buildInfo);
                    // Reactivates an element hidden by an earlier refresh, running the same show
                    // sequence as a new one.
                    if (!element.gameObject.activeSelf)
                    {
                        element.OnPreShow();
                        element.gameObject.SetActive(true);
                        element.OnPostShow();
                    }
                }

                // Keeps the on-screen order equal to the build-info Index.
                element.transform.SetSiblingIndex(newInfo.Index);
            }

            foreach (var buildListElement in elements)
            {
                // Hides any element whose Index is not in the current set; with no build infos
                // every element is hidden, but all stay in the dictionary for reuse.
                if (allBuildInfos.All(a => a.selectedGridCellBuildInfo.Index != buildListElement.Key))
                {
                    buildListElement.Value.OnPreHide();
                    buildListElement.Value.gameObject.SetActive(false);
                    buildListElement.Value.OnPostHide();
                }
            }
        }
    }

}
