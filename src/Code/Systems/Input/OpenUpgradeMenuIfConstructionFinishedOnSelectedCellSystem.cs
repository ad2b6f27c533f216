/*
 * Opens the upgrade view, passing 0.5, when a game entity gains a Building component and that
 * entity is the currently selected cell. The entity must have no Construction, a building type
 * other than None, and level 1. Other collected entities and cases where nothing is selected are
 * ignored.
 */
using System.Collections.Generic;
using Code.Tools;
using Code.UI;
using Entitas;

namespace Code.Systems.Input
{
	public class OpenUpgradeMenuIfConstructionFinishedOnSelectedCellSystem : ReactiveSystem<GameEntity>
	{
		private readonly Contexts contexts;

		public OpenUpgradeMenuIfConstructionFinishedOnSelectedCellSystem(Contexts _contexts) : base(_contexts.game)
		{
			contexts = _contexts;
		}

		protected override bool Filter(GameEntity _entity)
		{
			// Filter runs when Execute is reached, so entities that still carry Construction at
			// that point are dropped.
			return !_entity.hasConstruction;
		}

		protected override void Execute(List<GameEntity> _entities)
		{
			GameEntity cellEntity = contexts.GetSelectedCellEntity();
			if (cellEntity == null)
			{
				return;
			}

			foreach (GameEntity e in _entities)
			{
				if (e == cellEntity)
				{
					if (e.hasBuilding && e.building.Data != Features.BuildingType.None)
					{
						if (e.hasLevel && e.level.Data == 1)
						{
							UiController.Instance.ShowUpgradeView(0.5f);
						}
					}
				}
			}
		}


		protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
		{
			return _context.CreateCollector(GameMatcher.Building, GroupEvent.Added);
		}
	}
}
