/*
 * List of subcondition ids stored on a condition entity.
 */
using System.Collections.Generic;
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class Subconditions : IComponent
	{
		public List<string> Value;
	}
}
