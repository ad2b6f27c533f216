/*
 * Builds one SelectedGridCellBuildInfo view-model entity per candidate building type for the
 * selected cell, with cost, level, production, storage and transport figures before and after
 * building. Selection changes, build-command updates, tick events, the marker being added and
 * observed cell changes all set a dirty flag. Execute rebuilds only while that flag is set and the
 * SelectedGridCellBuildInfoRequired marker exists. Entities are matched by Index and reused,
 * missing ones are created, and those past the last used index are destroyed.
 */
using Entitas;
using System.Collections.Generic;
using Code.Tools;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
	public class UpdateSelectedGridCellBuildInfoSystem : IExecuteSystem, IInitializeSystem
	{
		private Contexts contexts;
		private IGroup<ViewModelEntity> buildInfoGroup;
		/// <summary>
		/// Cleared only after an update runs, so changes made while the marker is absent are
		/// applied once it appears.
		/// </summary>
		private bool isDirty;
		private readonly CellChangeObserver cellObserver = new CellChangeObserver( );

		public UpdateSelectedGridCellBuildInfoSystem(Contexts _contexts)
		{
			contexts = _contexts;
		}

		public void Initialize()
		{
			var group = contexts.input.GetGroup(InputMatcher.SelectedGridCell);
			group.OnEntityAdded += (_group, _entity, _index, _component) => { SetDirty(); };
			group.OnEntityUpdated += (_group, _entity, _index, _component, _newComponent) => { SetDirty(); };
			group.OnEntityRemoved += (_group, _entity, _index, _component) => { SetDirty(); };

			var buildsGroup = contexts.input.GetGroup(InputMatcher.IsBuildCommandExecutable);
			buildsGroup.OnEntityUpdated += (_group, _entity, _index, _component, _newComponent) => { SetDirty(); };

			var tickEventGroup = contexts.gameEvents.GetGroup(GameEventsMatcher.TickEvent);
			tickEventGroup.OnEntityAdded += (_group, _entity, _index, _component) => { SetDirty(); };
			
			var markerComponentGroup = contexts.viewModel.GetGroup(ViewModelMatcher.SelectedGridCellBuildInfoRequired);
			markerComponentGroup.OnEntityAdded += (_group, _entity, _index, _component) => { SetDirty(); };

			buildInfoGroup = contexts.viewModel.GetGroup(ViewModelMatcher.SelectedGridCellBuildInfo);
			
			cellObserver.OnChanged += CellObserverOnOnChanged;
			
			// Starts dirty so the first Execute with the marker present fills the list.
			SetDirty();
		}
		
		/// <summary>
		/// Construction and ResourceTable changes on the observed cell don't mark the info dirty.
		/// </summary>
		private void CellObserverOnOnChanged(IComponent _component1)
		{
			if (_component1 is Construction || _component1 is ResourceTable)
			{
				return;
			}

			SetDirty();
		}

		public void Execute()
		{
			if (isDirty && contexts.viewModel.isSelectedGridCellBuildInfoRequired)
			{
				PerformUpdate();
				isDirty = false;
			}
		}

		private void SetDirty()
		{
			isDirty = true;
		}

		private void PerformUpdate()
		{
			var existingBuildInfos = buildInfoGroup.GetEntities();

			var selectedCellEntity = GridEntityExt.GetSelectedCellEntity(contexts);

			// The observer is retargeted to the current selection before the null check.
			cellObserver.UpdateCellObservation(selectedCellEntity);

			if (selectedCellEntity == null)
			{
				// A bound of -1 destroys every build info whose Index is non-negative, which
				// covers all indices this method assigns.
				CleanupUnusedBuildInfos(existingBuildInfos, -1);
				return;
			}

			var executables = contexts.input.isBuildCommandExecutable.IsExecutable;
			
			var currentLevel = selectedCellEntity.hasLevel ? selectedCellEntity.level.Data : 0;
			
			// Counts only the types that pass the filter, so indices run densely from 0.
			int viewModelEntityIndex = -1;

			foreach (var executable in executables)
			{
				// Types that are not allowed, sit on invalid terrain or are blocked by another
				// building get no entry; other states still get one so the outcome can be
				// previewed.
				if ((executable.Value & IsBuildCommandExecutable.State.NotAllowed) != 0 || (executable.Value & IsBuildCommandExecutable.State.InvalidTerrain) != 0
					|| (executable.Value & IsBuildCommandExecutable.State.OccupiedWithOtherBuilding) != 0)
				{
					continue;	// we want to see how things would be if we would build them, invalid locations are skipped though
				}
				
				var buildingType = executable.Key;
				var nextLevel = selectedCellEntity.DetermineNextLevel(buildingType);
				
				viewModelEntityIndex++;	
				
				// getting or creating entity

				ViewModelEntity viewModelEntity = null;

				// try to reuse existing
				foreach (var buildInfoEntity in existingBuildInfos)
				{
					if (buildInfoEntity.selectedGridCellBuildInfo.Index == viewModelEntityIndex)
					{
						viewModelEntity = buildInfoEntity;
						break;
					}
				}

				// create fresh entity if no existing one matches the same index
				if (viewModelEntity == null)
				{
					viewModelEntity = contexts.viewModel.CreateEntity();
				}

				// A pooled component may still hold its lists, which is why they are only
				// allocated when BuildCost is null.
				var buildInfo = viewModelEntity.hasSelectedGridCellBuildInfo ? viewModelEntity.selectedGridCellBuildInfo : viewModelEntity.CreateSelectedGridCellBuildInfo();

				if (buildInfo.BuildCost == null)
				{
					// ResourcesAvailable starts with a zero entry per resource; the other lists start
					// empty with room for one per resource.
					var zeroResources = new double[(int)ResourceType.Count];
					buildInfo.BuildCost = new List<double>((int)ResourceType.Count);
					buildInfo.ProductionBoostNew = new List<double>((int)ResourceType.Count);
					buildInfo.ProductionBoostOld = new List<double>((int)ResourceType.Count);
					buildInfo.SustenanceCostOld = new List<double>((int)ResourceType.Count);
					buildInfo.SustenanceCostNew = new List<double>((int)ResourceType.Count);
					buildInfo.ResourcesAvailable = new List<double>(zeroResources);
				}
				
				// The build command's amount; int.MaxValue is replaced by the largest possible
				// upgrade count.
				int amount = contexts.input.isBuildCommandExecutable.Amount;
				
				// For upgrades NextLevel is nextLevel - 1 + amount; for example, nextLevel 4 and
				// amount 2 give 5. Otherwise the amount is forced to 1.
				if (nextLevel > 1)
				{
					if (amount == int.MaxValue)
					{
						amount = BalanceTools.DetermineMaxupgradePossible(buildingType, nextLevel - 1, contexts);

						// in case we are in a free build cost zone or inside an area where the player can only afford the last level
						if (amount == 0)
						{
							amount = 1;
						}
					}

					buildInfo.NextLevel = nextLevel - 1 + amount;
				}
				else
				{
					buildInfo.NextLevel = nextLevel;
					amount = 1;
				}
				
				buildInfo.Index = viewModelEntityIndex;
				buildInfo.Pos = selectedCellEntity.GetCellPosition();
				buildInfo.Amount = amount;

				buildInfo.BuildCost.Clear();
				// Cost is computed from nextLevel for the given amount, while boost, storage and
				// transport figures compare nextLevel - 1 with the final NextLevel.
				buildInfo.BuildCost.AddRange(EconomyUtils.BuildCost(selectedCellEntity, buildingType, nextLevel, amount, contexts));

				buildInfo.ProductionBoostOld.Clear();
				buildInfo.ProductionBoostOld.AddRange(BalanceTools.BuildingProductionPerCycle(contexts, buildingType, nextLevel - 1));
				
				buildInfo.ProductionBoostNew.Clear();
				buildInfo.ProductionBoostNew.AddRange(BalanceTools.BuildingProductionPerCycle(contexts, buildingType, buildInfo.NextLevel));
				
				buildInfo.ResourcesAvailable.Clear();
				buildInfo.ResourcesAvailable.AddRange(contexts.viewModel.totalAvailableResources.Amount);
				
				buildInfo.Type = buildingType;
				// Counts as an upgrade only when nextLevel is above 1 and the rules report
				// Upgradable.
				buildInfo.IsUpgrade = nextLevel > 1 && (executable.Value & IsBuildCommandExecutable.State.Upgradable) != 0;
				buildInfo.Level = currentLevel;
				
				int _tempStorageByResourceType;	//not used
				buildInfo.StorageOld = BalanceTools.BuildingStorage(contexts, buildingType, nextLevel - 1, out _tempStorageByResourceType );
				buildInfo.StorageNew = BalanceTools.BuildingStorage(contexts, buildingType, buildInfo.NextLevel, out _tempStorageByResourceType);
				
				buildInfo.State = executable.Value;
				// Count is used when the cell has no building.
				buildInfo.ExistingType = selectedCellEntity.hasBuilding ? selectedCellEntity.building.Data : BuildingType.Count;
				
				buildInfo.TransferSizeOld = BalanceTools.ResourcePacketSize(buildingType, nextLevel - 1);
				buildInfo.TransferSizeNew = BalanceTools.ResourcePacketSize(buildingType, buildInfo.NextLevel);

				buildInfo.TransportCapacityOld = BalanceTools.ResourceCollectorCapacity(buildingType, nextLevel - 1, contexts);
				buildInfo.TransportCapacityNew = BalanceTools.ResourceCollectorCapacity(buildingType, buildInfo.NextLevel, contexts);

				buildInfo.TransporterCountOld = BalanceTools.ResourceCollectorCount(buildingType, nextLevel - 1);
				buildInfo.TransporterCountNew = BalanceTools.ResourceCollectorCount(buildingType, buildInfo.NextLevel);

				// Boost stuff
				
				buildInfo.NextBoostLevel = BalanceTools.NextBoostLevel(buildingType, buildInfo.Level);
				// Boost levels are based on the current Level, not NextLevel.
				buildInfo.LastBoostLevel = BalanceTools.LastBoostLevel(buildingType, buildInfo.Level);
				buildInfo.NextBoostText = BalanceTools.BoostText(buildingType, buildInfo.NextBoostLevel);
				
				// Writing the component back raises the replace event, so listeners see the edits
				// made in place.
				viewModelEntity.ReplaceSelectedGridCellBuildInfo(buildInfo);
			}
			
			// Destroys entities beyond the last index filled; for example, 3 entries used indices
			// 0 to 2, giving a bound of 3.
			CleanupUnusedBuildInfos(existingBuildInfos, viewModelEntityIndex+1);
		}
		
		/**
		 * Sub systems can't create or remove entities, so we have to track usage here
		 * 
		 * Alternatively we could replace the build infos with empty entities, but then we would have to make changes in
		 * the selection panel code anyway and that's legacy code.
		 */
		private void CleanupUnusedBuildInfos(ViewModelEntity[] _buildInfoEntities, int _maxIndex)
		{
			foreach (var buildInfoEntity in _buildInfoEntities)
			{
				if (buildInfoEntity.selectedGridCellBuildInfo.Index >= _maxIndex)
				{
					contexts.viewModel.DestroyEntity(buildInfoEntity);
				}
			}
		}
	}
}
