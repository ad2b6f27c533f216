/*
 * An upgrade panel that hosts one BuildListElement. Showing it sets
 * isSelectedGridCellBuildInfoRequired, subscribes to the SelectedGridCellBuildInfo group and
 * switches GameUiMode to Upgrade. Hiding clears the flag, removes the added and updated handlers
 * and switches back to Normal. Group events only set isDirty, and Update does the work at most
 * once per frame: it passes the first upgrade entry, or null, to the element. The first time,
 * Update also runs the element's show lifecycle.
 */
using System;
using System.Linq;
using Code.Lib;
using Entitas;
using Gamelogic.Grids2;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.UI
{
	public class UpgradeView : UiViewMonoBehaviour
	{
		IGroup<ViewModelEntity> buildInfos;
		IGroup<InputEntity> buildCommands;

		bool isDirty  = false;

		public BuildListElement Element;

		public void Awake()
		{
		}

		public override void OnPreShow()
		{
			base.OnPreShow();


			// This flag is true only between OnPreShow and OnPostHide.
			Contexts.sharedInstance.viewModel.isSelectedGridCellBuildInfoRequired = true;
			buildInfos = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.SelectedGridCellBuildInfo);
			buildInfos.OnEntityAdded += BuildInfosOnOnEntityAdded;
			buildInfos.OnEntityUpdated += BuildInfosOnOnEntityUpdated;
			buildInfos.OnEntityRemoved += (_group, _entity, _index, _component) =>
			                    {
			                        isDirty = true;
			                    };


			buildCommands = Contexts.sharedInstance.input.GetGroup(InputMatcher.BuildInputCommand);
			buildCommands.OnEntityAdded += BuildCommandsOnOnEntityAdded;

			Contexts.sharedInstance.viewModel.ReplaceGameUiMode(Features.GameUiMode.Mode.Upgrade);

			// The element is hidden so the next Update takes its OnPreShow path. Setting isDirty
			// guarantees that Update runs.
			Element.gameObject.SetActive(false);
            isDirty = true;
        }

		public override void OnPostHide()
		{
			base.OnPostHide();

			Contexts.sharedInstance.viewModel.isSelectedGridCellBuildInfoRequired = false;
			buildInfos.OnEntityAdded -= BuildInfosOnOnEntityAdded;
			buildInfos.OnEntityUpdated -= BuildInfosOnOnEntityUpdated;
			buildCommands.OnEntityAdded -= BuildCommandsOnOnEntityAdded;
			Contexts.sharedInstance.viewModel.ReplaceGameUiMode(Features.GameUiMode.Mode.Normal);
		}

		void BuildCommandsOnOnEntityAdded(IGroup<InputEntity> _group1, InputEntity _inputEntity, int _index, IComponent _component)
		{
		}

		void BuildInfosOnOnEntityUpdated(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index, IComponent _previousComponent, IComponent _newComponent)
		{
            isDirty = true;
        }

		static Func<ViewModelEntity, bool> no;
		void BuildInfosOnOnEntityAdded(IGroup<ViewModelEntity> _group1, ViewModelEntity _viewModelEntity, int _index, IComponent _component)
		{
            isDirty = true;
		}

	    void Update()
	    {
	        if (!isDirty)
	        {
	            return;
	        }

	        isDirty = false;

	        // GetEntities returns the current members of the group, so the choice reflects
	        // whatever build info entities exist when the frame runs.
	        var list = buildInfos.GetEntities();

	        // This is null when no entry is an upgrade. The element then shows "No Selection" or
	        // the cell's terrain, with the button disabled.
	        var newBuildInfo = list.FirstOrDefault(a => a.selectedGridCellBuildInfo.IsUpgrade);

            // activeSelf is false only before the first dirty Update after OnPreShow. Later
            // updates just pass the entity on.
            if (!Element.gameObject.activeSelf)
	        {
	            Element.OnPreShow();
                Element.SetBuildInfoEntity(newBuildInfo);
	            Element.gameObject.SetActive(true);
                Element.OnPostShow();
	        }
	        else
	        {
                Element.SetBuildInfoEntity(newBuildInfo);
            }
        }
    }
}
