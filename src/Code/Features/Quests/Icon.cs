/*
 * Icon resource name stored on a quest entity.
 */
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class Icon : IComponent
	{
		public string Resource;
	}
}
