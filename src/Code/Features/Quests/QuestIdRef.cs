/*
 * Non-unique index linking entities, such as conditions and actions, to their quest.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features.Quests
{
	[Quest]
	public class QuestIdRef : IComponent
	{
		[EntityIndex]
		public string Value;
	}
}
