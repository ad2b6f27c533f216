/*
 * Ids of the actions linked to activating a quest step.
 */
using System.Collections.Generic;
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class StepActivationActions : IComponent
	{
		public List<string> ActionIds;
	}
}
