/*
 * Short and long descriptive text attached to a quest entity.
 */
using Entitas;

namespace Code.Features.Quests
{
	[Quest]
	public class Description : IComponent
	{
		public string Short;
		public string Long;
	}
}
