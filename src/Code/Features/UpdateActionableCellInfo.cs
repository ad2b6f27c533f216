/*
 * Keeps ActionableCellInfo on view-model entities current, marking cells the player can settle,
 * upgrade or build on. Group events set up in Initialize either clear stale info at once or call
 * Trigger. Trigger arms a two-frame countdown, and Execute counts it down and runs the full
 * recompute when it hits zero, so a burst of events collapses into one update. The recompute walks
 * cells with a lock state for settling first, then player-owned buildings for upgrade and build
 * options. Initialize must run before Execute, since it fetches the entity index and the groups.
 */
using Entitas;
using Code.Tools;
using Entitas.CodeGenerator.Api;
using UnityEngine;

namespace Code.Features
{
	public class UpdateActionableCellInfo : IExecuteSystem, IInitializeSystem
	{
		private readonly Contexts contexts;
		private IGroup<GameEntity> potentiallyUnlockableCells;
		private IGroup<GameEntity> cellsWithBuildings;
		private PrimaryEntityIndex<ViewModelEntity, GameEntity> index;
		/// <summary>
		/// Frames left until the next recompute; 0 means no update is pending.
		/// </summary>
		private int frameDelay;

		public UpdateActionableCellInfo(Contexts _contexts)
		{
			contexts = _contexts;
		}

		public void Initialize()
		{
			// Maps a game cell entity to its view-model entity; lookups below return null where
			// none exists yet.
			index = (PrimaryEntityIndex<ViewModelEntity, GameEntity>) contexts.viewModel.GetEntityIndex("GameEntity");
			
			// settling and remove flag
			potentiallyUnlockableCells = contexts.game.GetGroup(GameMatcher.LockState);
			potentiallyUnlockableCells.OnEntityAdded += PotentiallyUnlockableCellsOnOnEntityAdded;
			potentiallyUnlockableCells.OnEntityRemoved += PotentiallyUnlockableCellsOnOnEntityRemoved; // e.g. cell is not neighbouring anymore
			
			// remove 
			cellsWithBuildings = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Building, GameMatcher.PlayerOwned));
			cellsWithBuildings.OnEntityRemoved += CellsWithBuildingsOnOnEntityRemoved;

			// remove / upgrade if can't pay / construction stopped or starts or ends / upgrades + global resource production changes
			var globalResourceProvider = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceTable, (GameMatcher.GlobalResourceProvider)));
			// Changes to the global resource table can flip whether costs are payable, so any add
			// or update schedules a recompute.
			globalResourceProvider.OnEntityAdded += (_group, _entity, _index, _component) => { Trigger(); };
			globalResourceProvider.OnEntityUpdated += (_group, _entity, _index, _component, _newComponent) => { Trigger(); };
			
			// upgrade
			var constructionChanges = contexts.game.GetGroup(GameMatcher.AnyOf(GameMatcher.Building, GameMatcher.Construction));
			constructionChanges.OnEntityAdded += (_group, _entity, _index, _component) => { Trigger(); };
			constructionChanges.OnEntityRemoved += (_group, _entity, _index, _component) => { Trigger(); };

			// settle
			var nextSettlementCost = contexts.viewModel.GetGroup(ViewModelMatcher.NextSettlementCost);
			nextSettlementCost.OnEntityAdded += (_group, _entity, _index, _component) => Trigger();
			nextSettlementCost.OnEntityUpdated += (_group, _entity, _index, _component, _newComponent) => Trigger();
			
			Trigger();	// initial update needed in some cases where nothing actionable might be there
		}

		private void PotentiallyUnlockableCellsOnOnEntityAdded(IGroup<GameEntity> _group, GameEntity _entity, int _index, IComponent _component)
		{
		}

		/// <summary>
		/// Runs when a cell stops being a player-owned building; it clears upgrade or build info at
		/// once, but leaves settle-only info to the settle pass.
		/// </summary>
		private void CellsWithBuildingsOnOnEntityRemoved(IGroup<GameEntity> _group1, GameEntity _cellEntity, int _index, IComponent _component)
		{
			var viewModelEntity = index.GetEntity(_cellEntity);

			if (viewModelEntity != null)
			{
				if (!viewModelEntity.hasActionableCellInfo)
					return;
				
				if (viewModelEntity.actionableCellInfo.CanUpgrade || viewModelEntity.actionableCellInfo.CanBuild)
				{
					viewModelEntity.RemoveActionableCellInfo();
				}
			}
		}

		/// <summary>
		/// Runs when a cell loses its lock state; it clears only settle info, leaving upgrade or
		/// build info to the building pass.
		/// </summary>
		private void PotentiallyUnlockableCellsOnOnEntityRemoved(IGroup<GameEntity> _group1, GameEntity _cellEntity, int _index, IComponent _component)
		{
			var viewModelEntity = index.GetEntity(_cellEntity);

			if (viewModelEntity != null)
			{
				if (!viewModelEntity.hasActionableCellInfo)
					return;
				
				if (viewModelEntity.actionableCellInfo.CanSettle)
				{
					viewModelEntity.RemoveActionableCellInfo();
				}
			}
		}
		
		/// <summary>
		/// Arms the countdown at 2 unless one is already running, so later events don't push the
		/// update further out. The first Execute after this makes it 1 and returns, and the second
		/// makes it 0 and recomputes.
		/// </summary>
		public void Trigger()
		{
			if (frameDelay > 0)
			{
				return;
			}
			
			frameDelay = 2;
		}

		public void Execute()
		{
			if (frameDelay == 0)
			{
				return;
			}
			
			frameDelay--;
			
			if (frameDelay > 0)
			{
				return;
			}
			
			Update();
		}
		
		private void Update()
		{
			// The settle pass runs first, and the building pass leaves any info with CanSettle set
			// untouched.
			UpdateUnlockables();
			UpdateBuildables();
		}

		private void UpdateUnlockables()
		{
			// One shared cost check for all cells; if it fails, no cell can settle. It needs the
			// unique nextSettlementCost and totalAvailableResources components to exist.
			var canPaySettlingCost = EconomyUtils.CanPayCostWithRes(contexts.viewModel.nextSettlementCost.BuildCost, contexts.viewModel.totalAvailableResources.Amount);

			foreach (var cellEntity in potentiallyUnlockableCells.GetEntities())
			{
				// A cell can settle only if the shared cost is payable, the rules report
				// Settlement as Executable, and its own level-1 settlement cost for an amount of 1
				// is also payable.
				bool canSettle = canPaySettlingCost
					&& (GameRules.IsBuildingAllowed(contexts, cellEntity, BuildingType.Settlement) & IsBuildCommandExecutable.State.Executable) != 0
					&& EconomyUtils.CanPayCostWithRes(EconomyUtils.BuildCost(cellEntity, BuildingType.Settlement, 1, 1, contexts), contexts.viewModel.totalAvailableResources.Amount);

				var viewModelEntity = index.GetEntity(cellEntity);

				if (viewModelEntity != null)
				{
					var current = !viewModelEntity.hasActionableCellInfo ? null : viewModelEntity.actionableCellInfo;

					if (!canSettle && current != null)
					{
						viewModelEntity.RemoveActionableCellInfo();
					}
					else if (canSettle)
					{
						if (current == null || !current.CanSettle)
						{
							// Replaced only when info is missing or lacks CanSettle, so an already
							// settleable cell isn't rewritten each pass.
							viewModelEntity.ReplaceActionableCellInfo(cellEntity.GetCellPosition(), true, false, false);	// mark as actionable, might be both settleable or need for upgrade in rare circumstances
						}
					}
				}
				else
				{
					if (canSettle)
					{
						// Cells without a view-model entity get one only when there is something
						// to show.
						var newViewModelEntity = cellEntity.EnsureViewModel();
						newViewModelEntity.AddActionableCellInfo(cellEntity.GetCellPosition(), true, false, false);
					}
				}
			}
		}

		private void UpdateBuildables()
		{
			foreach (var cell in cellsWithBuildings.GetEntities())
			{
				var buildingState = GameRules.IsBuildingAllowed(contexts, cell, cell.building.Data);
				// Upgradable needs both the rules' Upgradable flag and a successful
				// CanPayUpgradeFromGlobalPlusSelf check.
				bool upgradable = (buildingState & IsBuildCommandExecutable.State.Upgradable) != 0 && EconomyUtils.CanPayUpgradeFromGlobalPlusSelf(contexts, cell);
				bool canBuildSomething = CanBuildSomething(upgradable, cell);

				var viewModelEntity = index.GetEntity(cell);

				if (viewModelEntity != null)
				{
					var current = !viewModelEntity.hasActionableCellInfo ? null : viewModelEntity.actionableCellInfo;

					// With no option left, any existing info is dropped.
					if (!canBuildSomething && !upgradable)
					{
						if (current != null)
						{
							viewModelEntity.RemoveActionableCellInfo();
						}
					}
					else
					{
						// Info already marked settleable is kept; otherwise the flags are
						// overwritten.
						if (current == null || !current.CanSettle)
						{
							viewModelEntity.ReplaceActionableCellInfo(cell.GetCellPosition(), false, upgradable, canBuildSomething);	// mark as actionable, might be both settleable or need for upgrade in rare circumstances
						}
					}
				}
				else
				{
					if (canBuildSomething || upgradable)
					{
						var newViewModelEntity = cell.EnsureViewModel();
						newViewModelEntity.AddActionableCellInfo(cell.GetCellPosition(), false, upgradable, canBuildSomething);
					}
				}
			}
		}
		
		/// <summary>
		/// Only a Settlement that cannot be upgraded is checked. It counts as buildable when at
		/// least one allowed type other than None can be paid. For example, an upgradable
		/// Settlement, or any other building, returns false without entering the loop.
		/// </summary>
		private bool CanBuildSomething(bool _canUpgrade, GameEntity _cell)
		{
			bool canBuildSomething = !_canUpgrade && _cell.building.Data == BuildingType.Settlement;	// special rule -> settlements can only upgrade or settle

			if (canBuildSomething)
			{
				canBuildSomething = false;
				
				foreach (var buildingType in BuildingTypeIter.Types)
				{
					if (buildingType == BuildingType.None || !EconomyUtils.IsBuildingAllowedYesNo(contexts, _cell, buildingType))
					{
						continue;
					}

					if (EconomyUtils.CanPayBuildingFromGlobalPlusSelf(contexts, _cell, buildingType))
					{
						canBuildSomething = true;
						break;
					}
				}
			}

			return	canBuildSomething;
		}
	}
}
