/*
 * Hides the upgrade view when a SelectedGridCell component is removed from an input entity. If a
 * selected cell entity can still be found afterwards, the view is left open. The collected
 * entities themselves are not inspected.
 */
using System.Collections.Generic;
using Code.Tools;
using Code.UI;
using Entitas;

namespace Code.Systems.Input
{
	public class CloseUpgradeMenuOnGridDeselectionSystem : ReactiveSystem<InputEntity>
	{
		private readonly Contexts contexts;

		public CloseUpgradeMenuOnGridDeselectionSystem(Contexts _contexts) : base(_contexts.input)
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
			// A selection still exists, for example another cell, so the view stays as it is.
			if (cellEntity != null)
			{
				return;
			}

			UiController.Instance.HideUpgradeViewIfActive();
		}


		protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
		{
			return _context.CreateCollector(InputMatcher.SelectedGridCell, GroupEvent.Removed);
		}
	}
}
