/*
 * Condition data: how many buildings of a type must reach a minimum level.
 */
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class HasAmountBuildingsWithLevelCondition : IComponent
	{
		public BuildingType BuildingType;
		public int Amount;
		public int MinLevel;
	}
}
