/*
 * Unique view-model component describing a destroy action: building type, resources spent and
 * returned, and the previous production boost.
 */
using System.Collections.Generic;
using Code.Features;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
	[ViewModel, Unique]
	public class SelectedGridCellDestroyInfo : IComponent
	{
		public BuildingType Type;
		public List<double> ResourcesSpent;
		public List<double> ResourcesReturned;
		public List<double> ProductionBoostOld;
	}
}
