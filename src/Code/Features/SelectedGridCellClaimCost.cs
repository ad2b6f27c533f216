/*
 * Unique view-model component holding the resource cost list for claiming the selected grid cell.
 */
using System.Collections.Generic;
using Code.Features;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
	[ViewModel, Unique]
	public class SelectedGridCellClaimCost : IComponent
	{
		public List<double> Cost;
	}
}
