/*
 * Reward data stored on a quest: a premium amount and per-resource amounts.
 */
using System.Collections.Generic;
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class Reward : IComponent
	{
		public double Premium;
		public List<double> Resources;
	}
}
