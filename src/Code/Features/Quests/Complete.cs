/*
 * Completion marker. Seen records whether cleanup has already passed it once.
 */
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class Complete : IComponent
	{
		public bool Seen;
	}
}
