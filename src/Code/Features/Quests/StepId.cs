/*
 * Unique, indexed string identifier of a quest step entity.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features.Quests
{
	[Quest]
	public class StepId : IComponent
	{
		[PrimaryEntityIndex]
		public string Value;
	}
}
