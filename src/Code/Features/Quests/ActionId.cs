/*
 * Quest component giving an entity a unique, indexed string action id.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features.Quests
{
	[Quest]
	public class ActionId : IComponent
	{
		[PrimaryEntityIndex]
		public string Value;
	}
}
