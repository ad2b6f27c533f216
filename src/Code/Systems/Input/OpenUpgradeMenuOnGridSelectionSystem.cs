/*
 * Opens the upgrade view, passing 0, whenever a SelectedGridCell input component is added or
 * removed. The view opens only if the selected cell holds a player-owned building other than None
 * that GameRules does not treat as a permanent map building. Nothing happens when no cell is
 * selected.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Code.UI;
using Entitas;

namespace Code.Systems.Input
{
	public class OpenUpgradeMenuOnGridSelectionSystem : ReactiveSystem<InputEntity>
	{
		private readonly Contexts contexts;

		public OpenUpgradeMenuOnGridSelectionSystem(Contexts _contexts) : base(_contexts.input)
		{
			contexts = _contexts;
		}

		protected override bool Filter(InputEntity _entity)
		{
			return true;
		}

		protected override void Execute(List<InputEntity> _entities)
		{
			GameEntity cellEntity = contexts.GetSelectedCellEntity();
			if (cellEntity == null)
			{
				return;
			}

			// Every condition must hold. For example, a player-owned building for which
			// IsPermanentMapBuilding returns true never opens the view.
			if (cellEntity.hasBuilding && cellEntity.building.Data != BuildingType.None && cellEntity.isPlayerOwned && !GameRules.IsPermanentMapBuilding(cellEntity.building.Data))
			{
				UiController.Instance.ShowUpgradeView(0f);
			}
		}


		protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
		{
			return _context.CreateCollector(InputMatcher.SelectedGridCell, GroupEvent.AddedOrRemoved);
		}
	}
}
