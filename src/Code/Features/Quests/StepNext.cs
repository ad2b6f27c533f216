/*
 * Ids of the steps that follow this step.
 */
using System.Collections.Generic;
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class StepNext : IComponent
	{
		public List<string> StepIds;
	}
}
