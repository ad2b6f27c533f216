/*
 * Condition data: the quest tag of the cell whose storage must fill.
 */
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class BuildingStorageFullCondition : IComponent
	{
		public string TileTag;
	}
}
