/*
 * Assembles the quest feature. Systems are built by reflection from the declared types of this
 * class's static fields, with condition systems first, then StepActivationSystem, then the rest.
 * Each one is constructed with Contexts, and any that fails to construct is skipped. A fixed set
 * of systems is then appended by hand, and the FreezableFeature is returned.
 */
using System;
using System.Collections.Generic;
using Code.Features.Quests.Extensions;
using FullSerializer.Internal;

namespace Code.Features.Quests
{
	public static class QuestSystems
	{
		/// <summary>
		/// These fields serve as a type list: CreateQuestSystems reads only their declared types.
		/// </summary>
		private static ForbidBuildOnHexActionSystem s_forbidBuildOnHexActionSystem;	
		private static HideUiActionSystem s_hideUiActionSystem;	
		private static HighlightHexActionSystem s_highlightHexActionSystem;	
		private static HighlightOffActionSystem s_highlightOffActionSystem;	
		private static HighlightUiActionSystem s_highlightUiActionSystem;	
		private static RestrictCellInputActionSystem s_restrictCellInputActionSystem;	
		private static SetStateActionSystem s_setStateActionSystem;	
		private static SetUiModeActionSystem s_setUiModeActionSystem;	
		private static ShowMessageActionSystem s_showMessageActionSystem;	
		private static SupressSaveActionSystem s_supressSaveActionSystem;	
		private static ZoomToHexActionSystem s_zoomToHexActionSystem;
		private static AnyTileHasBuildingConditionSystem s_anyTileHasBuildingConditionSystem;	
		private static BuildingStorageFullConditionSystem s_buildingStorageFullConditionSystem;	
		private static ConditionActivationSystem s_conditionActivationSystem;	
		private static HasAmountBuildingsWithLevelConditionSystem s_hasAmountBuildingsWithLevelConditionSystem;	
		private static PlayerIsGainingPrestigeConditionSystem s_playerIsGainingPrestigeConditionSystem;	
		private static QuestCompleteConditionSystem s_questCompleteConditionSystem;	
		private static QuestHasStateConditionSystem s_questHasStateConditionSystem;	
		private static ResourceAmountReachedConditionSystem s_resourceAmountReachedConditionSystem;	
		private static TileHasBuildingConditionSystem s_tileHasBuildingConditionSystem;	
		private static TileHasLevelConditionSystem s_tileHasLevelConditionSystem;	
		private static TileIsPlayerOwnedConditionSystem s_tileIsPlayerOwnedConditionSystem;	
		private static TileTagSelectedConditionSystem s_tileTagSelectedConditionSystem;
		private static ActivateNextGuideQuestSystem s_activateNextGuideQuestSystem;
		private static CollectQuestRewardsSystem s_collectQuestRewardsSystem;

		public static Entitas.ISystem CreateQuestSystems(Contexts _contexts)
		{
			var feature = new FreezableFeature("Quests", _contexts);

			//some need to be recreated every time when new backup needs to be loaded - so all conditions are in this list
			var recreateList = new List<Type>();
			var fields = typeof(QuestSystems).GetDeclaredFields();
			foreach (var field in fields)
			{
				// The match is case-sensitive on field names. s_conditionActivationSystem has a
				// lowercase condition, so it is not picked up here and lands in the later pass
				// after StepActivationSystem.
				if (field.Name.Contains("Condition")) recreateList.Add(field.FieldType);
			}
			recreateList.Add(typeof(StepActivationSystem));
			//stepActivation needs to be created at least once, because we need quests unlocked at all times to know what have been already completed, so for that 1 case I choose to recreate
			
			foreach (var field in fields)
			{
				// Adds each remaining field type; Contains keeps the condition systems from being
				// added twice.
				if (!recreateList.Contains(field.FieldType)) recreateList.Add(field.FieldType);
			}
			foreach (var system in recreateList)
			{
				try
				{
					// Each type needs a constructor taking Contexts; if construction throws, that
					// system is left out and the loop goes on.
					var fsys = (Entitas.ISystem)Activator.CreateInstance(system, _contexts);
					feature.Add(fsys);
				}
				catch (Exception) {}
			}
			// Added after the reflective set, in the order written here.
			feature.Add(new QuestCompleteActionSystem(_contexts));
			feature.Add(new UpdateCompletedQuestsInSaveStateSystem(_contexts));

			//unique:
			feature.Add(new AndConditionSystem(_contexts));
			feature.Add(new OnceConditionSystem(_contexts));

			feature.Add(new CreateQuestsSystem(_contexts));
			feature.Add(new CleanupQuestsSystem(_contexts));
			
			return feature;
		}

	}
}
