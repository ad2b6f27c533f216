using System.Collections.Generic;
using Code.Features;
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic.Grids2;

namespace Code.Features
{
	[ViewModel]
	public class SelectedGridCellBuildInfo : IComponent
	{
		/// <summary>
		/// Position among the build options listed for the selected cell, used to reuse and clean
		/// up entities.
		/// </summary>
		public int					Index;
		public GridPoint2			Pos;
		public BuildingType			Type;
		/// <summary>
		/// BuildingType.Count when the cell has no building.
		/// </summary>
		public BuildingType			ExistingType;
		/// <summary>
		/// These lists are allocated once per entity, then cleared and refilled on each update.
		/// </summary>
		public List<double>			BuildCost;
		public List<double>			ResourcesAvailable;
		public List<double>		 	SustenanceCostOld;
		public List<double>		 	SustenanceCostNew;
		public List<double>		 	ProductionBoostOld;
		public List<double>		 	ProductionBoostNew;
		public double				StorageOld;
		public double				StorageNew;
		/// <summary>
		/// Old values describe level NextLevel-1 of the current option; New values describe
		/// NextLevel.
		/// </summary>
		public double				TransferSizeOld;
		public double				TransferSizeNew;
		public double				TransportCapacityOld;
		public double				TransportCapacityNew;
		public int					TransporterCountOld;
		public int					TransporterCountNew;
		public bool					IsUpgrade;
		public int					Level;
		public int					NextLevel;
		/// <summary>
		/// Number of levels gained in one step, at least 1.
		/// </summary>
		public int					Amount;
		public int					LastBoostLevel;
		public int					NextBoostLevel;
		public string				NextBoostText;
		public IsBuildCommandExecutable.State			State;
	}

	/**
	 * For performance reasons the view model component is generated in various places only if required.
	 *
	 * To avoid cyclical dependencies within the view model and to keep it clear that this component triggers only a
	 * side effect this is a marker component so that the actual component SelectedGridCellBuildInfo is only generated
	 * if needed.
	 *
	 * This is a popular approach to "lazy" generation of view model components.
	 */
	[ViewModel, Unique]
	public class SelectedGridCellBuildInfoRequired : IComponent
	{
	}
}
