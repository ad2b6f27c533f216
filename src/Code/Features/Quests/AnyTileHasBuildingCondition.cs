/*
 * Condition data: the building type required among player-owned buildings.
 */
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class AnyTileHasBuildingCondition : IComponent
	{
		public BuildingType BuildingType;
	}
}
