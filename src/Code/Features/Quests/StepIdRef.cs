/*
 * Non-unique index linking conditions and other entities to their step.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features.Quests
{
	[Quest]
	public class StepIdRef : IComponent
	{
		[EntityIndex]
		public string Value;
	}
}
