/*
 * Keeps the unique NextSettlementCost view-model component current. Building and construction
 * changes, along with resource or storage updates, only mark it dirty. Execute then recomputes
 * once per run: cost, available and maximum resources, and a time estimate from per-second
 * transport commitments. Initialize must run first, because it seeds the component and the scratch
 * lists.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Lib;
using Code.Tools;
using Entitas;
using UnityEngine;

namespace Code.Features
{
    public class UpdateNextSettlementCost : IExecuteSystem, IInitializeSystem
    {
        private readonly Contexts contexts;

        private bool isDirty;
        /// <summary>
        /// Scratch lists reused by ProductionTimeEstimate to avoid allocating each update.
        /// </summary>
        private List<double> tmpRes;
        private List<double> tmpProd;

        public UpdateNextSettlementCost(Contexts _contexts)
        {
            this.contexts = _contexts;
        }

        public void Initialize()
        {
            contexts.game.GetGroup(GameMatcher.Building).OnEntityAdded += (_group, _entity, _index, _component) => SetDirty();
            contexts.game.GetGroup(GameMatcher.Building).OnEntityRemoved += (_group, _entity, _index, _component) => SetDirty();
            contexts.game.GetGroup(GameMatcher.Construction).OnEntityAdded += (_group, _entity, _index, _component) => SetDirty();
            contexts.game.GetGroup(GameMatcher.Construction).OnEntityRemoved += (_group, _entity, _index, _component) => SetDirty();
            contexts.viewModel.GetGroup(ViewModelMatcher.TotalAvailableResources).OnEntityUpdated += (_group, _entity, _index, _component, _newComponent) => SetDirty();
            contexts.viewModel.GetGroup(ViewModelMatcher.TotalAvailableStorage).OnEntityUpdated += (_group, _entity, _index, _component, _newComponent) => SetDirty();
            // Seeds the component so PerformUpdate and the views can read it before any change has
            // happened.
            contexts.viewModel.SetNextSettlementCost(
                ResourceTools.CreateResourceList(),
                IsBuildCommandExecutable.State.NotAllowed,
                ResourceTools.CreateResourceList(),
                ResourceTools.CreateResourceList(),
                0);

            tmpRes = ResourceTools.CreateResourceList();
            tmpProd = ResourceTools.CreateResourceList();
        }

        public void Execute()
        {
            // Many events within one frame collapse into a single recompute here.
            if (isDirty) {
                PerformUpdate();
                isDirty = false;
            }
        }

        private void SetDirty()
        {
            isDirty = true;
        }

        private void PerformUpdate()
        {
            // The existing lists are cleared and refilled in place. Replace then receives those
            // same list instances, so its events still fire with the new contents.
            var nextSettlementCost = contexts.viewModel.nextSettlementCost;

            var cost = BalanceTools.BuildCost(BuildingType.Settlement, 1, 1, contexts);
            var availableResources = nextSettlementCost.AvailableResources;
            var maxResources = nextSettlementCost.MaxResources;
            availableResources.Clear();
            // Uses the normalized amounts, and this list is the one the estimate subtracts from
            // the cost.
            availableResources.AddRange(contexts.viewModel.totalAvailableResources.NormalizedAmount);
            maxResources.Clear();
            maxResources.AddRange(contexts.viewModel.totalAvailableStorage.Amount);

            nextSettlementCost.BuildCost.Clear();
            nextSettlementCost.BuildCost.AddRange(cost);

            var eta = ProductionTimeEstimate(nextSettlementCost);

            contexts.viewModel.ReplaceNextSettlementCost(
                nextSettlementCost.BuildCost,
                nextSettlementCost.State,
                availableResources,
                maxResources,
                eta);
        }

        /// <summary>
        /// Returns -1 when transport commitment or the terrain grid is missing, and 0 when nothing
        /// is lacking. Returns NaN when a lacking resource has no production. Otherwise returns the
        /// slowest resource's seconds. For example, a need of [60, 0, 20] at rates [2, 0, 0.5]
        /// gives max(30, 40) = 40.
        /// </summary>
        private double ProductionTimeEstimate(NextSettlementCost _nextSettlementCost)
        {
            if (!Contexts.sharedInstance.resourceCollectors.hasResourceTransportCommitment) {
                return -1;
            }

            var terrain = Contexts.sharedInstance.game;
            if (!terrain.hasTerrainEntityGrid) {
                return -1;
            }

            // The need starts from zero, adds the build cost and subtracts what is available.
            // Negative entries are surpluses and are clamped later.
            tmpRes.Fill(0);
            tmpRes.AggregateResources(_nextSettlementCost.BuildCost);
            tmpRes.SubtractResources(_nextSettlementCost.AvailableResources);

            var commitment = Contexts.sharedInstance.resourceCollectors.resourceTransportCommitment;
            var procCommitment = commitment.AmountPerSecondPerStorage;

            var prodPerSec = tmpProd;
            prodPerSec.Fill(0);
            // Each storage point's rate is credited to the first resource type its building
            // collects. Points without a building are skipped.
            foreach (var c in procCommitment) {
                var entity = terrain.GetGridEntity(c.Key);
                if (!entity.hasBuilding) {
                    continue;
                }

                var bt = entity.building.Data;
                var brts = BalanceTools.CollectedResourceTypesForBuildingType(bt);
                if (brts != null && brts.Count > 0) {
                    prodPerSec[(int)brts.First()] += c.Value;
                }
            }

            var maxEta = 0.0;
            for (var i = 0; i < (int)ResourceType.Count; ++i) {
                if (tmpRes[i] < 0) {
                    tmpRes[i] = 0;
                }

                if (tmpRes[i] > 0) {
                    if (prodPerSec[i] <= Mathf.Epsilon) {
                        // infinite eta!
                        return double.NaN;
                    }

                    var i1 = tmpRes[i] / prodPerSec[i];
                    if (i1 > maxEta) {
                        maxEta = i1;
                    }
                }
            }

            return maxEta;
        }
    }
}
