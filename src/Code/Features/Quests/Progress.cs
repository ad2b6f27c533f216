/*
 * Current and maximum progress values, plus a flag, stored on a quest.
 */
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class Progress : IComponent
	{
		public bool IsIdleNum;
		public double Value;
		public double MaxValue;
	}
}
