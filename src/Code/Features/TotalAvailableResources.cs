/*
 * Unique view-model component with the total available amount per resource and a normalized copy.
 */
using System.Collections.Generic;
using Code.Features;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
	[Unique, ViewModel]
	public class TotalAvailableResources : IComponent
	{
		public List<double>	Amount;
		public List<double>	NormalizedAmount;
	}
}
