/*
 * View-model component that points a view-model entity back to its game entity.
 */
using Entitas;

namespace Code.Features
{
	[ViewModel]
	public class GameEntityLink: IComponent
	{
		public GameEntity Entity;
	}
}
