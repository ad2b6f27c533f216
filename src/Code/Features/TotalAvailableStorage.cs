/*
 * Unique view-model component holding the total available storage amount per resource.
 */
using System.Collections.Generic;
using Code.Features;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
	[Unique, ViewModel]
	public class TotalAvailableStorage : IComponent
	{
		public List<double>	Amount;
	}
}
