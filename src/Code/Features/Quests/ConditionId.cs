/*
 * Unique, indexed string identifier of a quest condition entity.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features.Quests
{
	[Quest]
	public class ConditionId : IComponent
	{
		[PrimaryEntityIndex]
		public string Value;
	}
}
