/*
 * Keeps the unique SelectedGridCellClaimCost list equal to the next settlement cost plus any
 * additional land cost of the selected cell. Initialize creates the list once. Later updates clear
 * and refill that same list whenever a settlement cost or a selected-cell entity is added.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
	/**
	 * Not really a band aid as initializas before any updates that could trigger this system
	 */
	public class UpdateSelectedGridCellClaimCostSystem : IInitializeSystem
	{
		private readonly Contexts contexts;

		public UpdateSelectedGridCellClaimCostSystem(Contexts _contexts)
		{
			contexts = _contexts;
		}

		public void Initialize()
		{
			contexts.viewModel.SetSelectedGridCellClaimCost(ResourceTools.CreateResourceList());

			contexts.viewModel.GetGroup(ViewModelMatcher.NextSettlementCost).OnEntityAdded += (_group, _entity, _index, _component) => Update();
			contexts.input.GetGroup(InputMatcher.SelectedGridCell).OnEntityAdded += (_group, _entity, _index, _component) => Update();
		}

		private void Update()
		{
			List<double> cost = contexts.viewModel.selectedGridCellClaimCost.Cost;
			// Cleared first so sums don't build up across updates.
			cost.Clear();

			cost.AddRange(contexts.viewModel.nextSettlementCost.BuildCost);

			var selectedCell = GridEntityExt.GetSelectedCellEntity(contexts);

			if (selectedCell != null && selectedCell.hasAdditionalLandBuyCost)
			{
				EconomyUtils.AggregateResources(cost, selectedCell.additionalLandBuyCost.Amount);
			}
		}
	}
}
