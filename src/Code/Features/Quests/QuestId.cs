/*
 * Unique, indexed string identifier of a quest entity.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features.Quests
{
	[Quest]
	public class QuestId : IComponent
	{
		[PrimaryEntityIndex]
		public string Value;
	}
}
