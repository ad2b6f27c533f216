/*
 * View-model component marking a grid cell as actionable, with separate flags for settling,
 * upgrading and building.
 */
using Code.Features;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Features
{
	[ViewModel]
	public class ActionableCellInfo: IComponent
	{
		public GridPoint2 CellPos;
		public bool CanSettle;
		public bool CanUpgrade;
		public bool CanBuild;
	}
}
