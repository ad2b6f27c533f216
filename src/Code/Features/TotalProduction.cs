/*
 * Unique view-model component with total production amounts and their normalized values.
 */
using System.Collections.Generic;
using Code.Features;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
	[Unique, ViewModel]
	public class TotalProduction : IComponent
	{
		public List<double>	Amount;
		public List<double>	Normalized;
	}
}
