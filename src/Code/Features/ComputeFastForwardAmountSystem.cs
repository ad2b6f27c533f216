/*
 * Turns a time-leap request into fast-forwarded production. The leap-event handler and the
 * transport-commitment handler each call PerformLeaps only once the other group is also non-empty,
 * so whichever arrives second starts the work. PerformLeap advances each producer's cycle timer
 * and splits its output between a per-second transport budget and the cell's own storage. While
 * there are no prestige points and few settlements, it caps the first resource, then sets or
 * merges the unique fast-forward result event. Leap events are destroyed after processing, whether
 * or not they were applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Lib;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    public class ComputeFastForwardAmountSystem : IInitializeSystem, ITearDownSystem
    {
        private readonly Contexts contexts;
        /// <summary>
        /// Assigned in Initialize, so the handlers and PerformLeaps need Initialize to have run
        /// first.
        /// </summary>
        private IGroup<GameEventsEntity> leapGroup;
        private IGroup<ResourceCollectorsEntity> transportScheduleGroup;

        public ComputeFastForwardAmountSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }


        public void Initialize()
        {
            leapGroup = contexts.gameEvents.GetGroup(GameEventsMatcher.TimeLeapEvent);
            leapGroup.OnEntityAdded += LeapGroupOnOnEntityAdded;
            transportScheduleGroup =
                contexts.resourceCollectors.GetGroup(ResourceCollectorsMatcher.ResourceTransportCommitment);
            transportScheduleGroup.OnEntityAdded += TransportScheduleGroupOnOnEntityAdded;
        }

        public void TearDown()
        {
            leapGroup = contexts.gameEvents.GetGroup(GameEventsMatcher.TimeLeapEvent);
            leapGroup.OnEntityAdded -= LeapGroupOnOnEntityAdded;

            transportScheduleGroup =
                contexts.resourceCollectors.GetGroup(ResourceCollectorsMatcher.ResourceTransportCommitment);
            transportScheduleGroup.OnEntityAdded -= TransportScheduleGroupOnOnEntityAdded;
        }

        private void TransportScheduleGroupOnOnEntityAdded(IGroup<ResourceCollectorsEntity> _group,
            ResourceCollectorsEntity _entity, int _index, IComponent _component)
        {
            // A leap cannot be computed without transport budgets, so a new commitment only
            // triggers leaps that are already waiting.
            if (leapGroup.count > 0)
            {
                PerformLeaps();
            }
        }

        private void LeapGroupOnOnEntityAdded(IGroup<GameEventsEntity> _group, GameEventsEntity _entity, int _index,
            IComponent _component)
        {
            if (transportScheduleGroup.count > 0)
            {
                PerformLeaps();
            }
        }

        private void PerformLeaps()
        {
            var leapEvents = leapGroup.GetEntities();

            foreach (var leapEvent in leapEvents)
            {
                // A leap is applied only if it has no timestamp or is under 2 seconds old in game
                // time. For example, an event created at 10.0 applies at 11.5 but is dropped at
                // 12.5. Either way it is destroyed, so it is never processed twice.
                if (!leapEvent.hasTimestamp ||
                    contexts.game.currentTime.Time - leapEvent.timestamp.CreationTime < 2f)
                {
                    PerformLeap(leapEvent);
                }

                contexts.gameEvents.DestroyEntity(leapEvent);
            }
        }


        private void PerformLeap(GameEventsEntity _leapEvent)
        {
            // This is the sum over all producers for each resource type, and only this total
            // decides below whether any result is recorded.
            var totalResources = ResourceTools.CreateResourceList();
            var resourcesPerCell = new Dictionary<GridPoint2, List<double>>();

            var currentTime = contexts.game.currentTime.Time;
            var timeSkip = _leapEvent.timeLeapEvent.LeapTimeSeconds;

            // These per-cell rates come from the unique transport commitment. A producer missing
            // from them gets a budget of 0, so all of its output takes the storage route.
            var amountPerProducerPerSecond =
                contexts.resourceCollectors.resourceTransportCommitment.AmountPerSecondPerProducer;

            var amountPerStoragePerSecond =
                contexts.resourceCollectors.resourceTransportCommitment.AmountPerSecondPerStorage;

            var resourceProducers = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(new[]
            {
                GameMatcher.ResourceProducer,
                GameMatcher.Building,
                GameMatcher.Level,
                GameMatcher.ResourceTable
            }));

            foreach (var producerCell in resourceProducers.GetEntities())
            {
                var timerPerCell = producerCell.resourceProducer.CycleTime;

                // get amount of runs
                var producerRuns =
                    FastForwardProductionCycleTimers(producerCell, currentTime, timeSkip, timerPerCell);

                // This budget covers the whole leap and is shared across resource types in index
                // order. For example, 2 per second over 10 seconds gives 20.
                var availableAmount = amountPerProducerPerSecond.ContainsKey(producerCell.GetCellPosition())
                    ? amountPerProducerPerSecond[producerCell.GetCellPosition()] * timeSkip
                    : 0;

                //If a producer is connected to a consumer, connect the producing efficiently to the consuming efficiency.
                var consumptionEfficiency = 1.0;
                if (producerCell.hasResourceConverter)
                {
                    // Converter output is throttled by the cell's storage rate. For example, a
                    // rate of 3 against inputs summing to 6 gives an efficiency of 0.5, and
                    // Math.Min keeps the value at or below 1.
                    var maxProduction = amountPerStoragePerSecond.ContainsKey(producerCell.GetCellPosition())
                        ? amountPerStoragePerSecond[producerCell.GetCellPosition()]
                        : 0;

                    var productionConverter = producerCell.resourceConverter;
                    var totalInput = productionConverter.ConsumptionPerSecond.Sum();
                    consumptionEfficiency = Math.Min(1, maxProduction / totalInput);
                }

                var resources = ResourceTools.CreateResourceList();
                // Every producer gets an entry, even one that ends with all zeros, and this same
                // list object is what the result event later holds.
                resourcesPerCell[producerCell.GetCellPosition()] = resources;

                resources.Fill(0);

                // Every resource type is run forward.
                for (var resourceType = 0; resourceType < (int)ResourceType.Count; resourceType++)
                {
                    // multiply by time produced
                    var producedAmount = producerRuns *
                                         producerCell.resourceProducer.AmountPerSecond[resourceType] *
                                         timerPerCell *
                                         consumptionEfficiency;

                    // Worked case: 5 runs of a 3-second cycle at 2 per second give 30. With a
                    // budget of 20, 20 is boosted and 10 is offered to storage. With 95 stored
                    // against a limit of 100, only 5 is kept, so 25 is added to the total.
                    if (producedAmount > availableAmount)
                    {
                        // boost
                        totalResources[resourceType] += availableAmount;
                        resources[resourceType] += availableAmount;

                        producedAmount -= availableAmount;

                        // add at least part of it
                        var resourceBefore = producerCell.resourceTable.Amount[resourceType];
                        // The overflow beyond the budget goes into storage, clamped to the cell's
                        // limit; only the amount actually stored counts toward the total. A cell
                        // without a limit table (a settlement) has no storage and keeps nothing.
                        var limit = producerCell.hasResourceLimitTable
                            ? producerCell.resourceLimitTable.Max[resourceType]
                            : resourceBefore;
                        var resourceAfter = Math.Min(limit,
                            producedAmount + producerCell.resourceTable.Amount[resourceType]);

                        producerCell.resourceTable.Amount[resourceType] = resourceAfter;
                        // add to total amount
                        totalResources[resourceType] += resourceAfter - resourceBefore;

                        // The budget is spent, so every later resource type of this producer goes
                        // through this branch with nothing boosted.
                        availableAmount = 0;
                    }
                    else if (producedAmount > 0)
                    {
                        totalResources[resourceType] += producedAmount;
                        resources[resourceType] += producedAmount;
                        availableAmount -= producedAmount;
                        // only boost
                    }
                }

                // Amount was changed in place, so replacing the component with itself is what
                // raises the replace event for listeners.
                producerCell.ReplaceResourceTable(producerCell.resourceTable);
            }


            // No result event is made when every total is under 1, even though timers and storage
            // have already been changed above.
            if (totalResources.Max() >= 1d)
            {
                // Processing settlements.
                if (!contexts.gameMetaState.hasPrestige || contexts.gameMetaState.prestige.Value == 0)
                {
                    var cities = contexts.game.GetGroup(
                        Matcher<GameEntity>.AnyOf(new[] {GameMatcher.Building, GameMatcher.Construction}));
                    var total = cities.GetEntities()
                        .Count(a => a.isPlayerOwned || a.hasConstruction);

                    if (total < 18)
                    {
                        var availableSettlements = totalResources[0];
                        // Caps resource 0 at the settlement price from BalanceTools.CoreBuildCost.
                        // For example, 300 earned against a cost of 120 gives a factor of 0.4, so
                        // the total becomes 120 and each cell's resource 0 is multiplied by 0.4.
                        var cost = BalanceTools.CoreBuildCost(BuildingType.Settlement, 1, total + 2)[0];
                        var settlementsToBuy = Math.Min(cost, availableSettlements);
                        var scrambleFactor = settlementsToBuy / availableSettlements;
                        if (scrambleFactor < 1)
                        {
                            totalResources[0] = settlementsToBuy;
                            //Scale down resources per cell proportionally to the difference. 
                            //This may create rounding errors but its also super rare that it never happens, so we don't care.
                            foreach (var pair in resourcesPerCell)
                            {
                                var list = pair.Value;
                                list[0] *= scrambleFactor;
                            }
                        }
                    }
                }

                // An unapplied result from an earlier leap is extended rather than replaced, so
                // several leaps show up as one result.
                if (contexts.gameEvents.hasFastforwardResultEvent)
                {
                    MergeFastForwardEvent(totalResources, resourcesPerCell, timeSkip);
                }
                else
                {
                    contexts.gameEvents.SetFastforwardResultEvent(new List<double>(totalResources), resourcesPerCell,
                        (float) timeSkip, false);
                }
            }
        }

        /// <summary>
        /// Folds a new leap into the existing unique result with EconomyUtils.AggregateResources,
        /// both in total and per cell. It adds the timespans (3600 plus 1800 gives 5400) and keeps
        /// the current IsDoubleActive flag.
        /// </summary>
        private void MergeFastForwardEvent(List<double> _totalResources,
            Dictionary<GridPoint2, List<double>> _resourcesPerCell, double _timeSkip)
        {
            var result = contexts.gameEvents.fastforwardResultEvent;

            EconomyUtils.AggregateResources(result.ResourcesGained, _totalResources);

            foreach (var resourcesPerCell in _resourcesPerCell)
            {
                if (result.ResourcesProducedPerCell.ContainsKey(resourcesPerCell.Key))
                {
                    EconomyUtils.AggregateResources(result.ResourcesProducedPerCell[resourcesPerCell.Key],
                        resourcesPerCell.Value);
                }
                else
                {
                    result.ResourcesProducedPerCell[resourcesPerCell.Key] = resourcesPerCell.Value;
                }
            }

            contexts.gameEvents.ReplaceFastforwardResultEvent(result.ResourcesGained, result.ResourcesProducedPerCell,
                (float) (_timeSkip + result.TimespanSeconds), result.IsDoubleActive);
        }

        /// <summary>
        /// Returns how many whole cycles complete during the skip and re-anchors the producer's
        /// timestamp so the next cycle keeps its phase. Example: with a 10-second cycle, 4 seconds
        /// already elapsed and a 25-second skip, 29 divided by 10 gives 2 runs with 9 seconds left
        /// over. The next run is then 1 second from now, and the cycle counts as started 9 seconds
        /// ago.
        /// </summary>
        private static double FastForwardProductionCycleTimers(GameEntity _producerCell, float _currentTime,
            double _timeSkip, float _cycleTime)
        {
            // This is the time already elapsed in the current cycle, including any stored Offset.
            // A producer without a timestamp counts as starting fresh.
            var localTime = !_producerCell.hasTimestamp
                ? 0
                : _producerCell.timestamp.Offset + _currentTime - _producerCell.timestamp.CreationTime;

            var numberOfRuns = Math.Floor((_timeSkip + localTime) / _cycleTime);

            var timeLeftSinceLastRun = (_timeSkip + localTime) % _cycleTime;

            var nextRunAbsoluteTime = _currentTime + (_cycleTime - timeLeftSinceLastRun);

            if (!_producerCell.isWaiting)
            {
                _producerCell.AddTimestamp((float) nextRunAbsoluteTime - _cycleTime, 0, (float) nextRunAbsoluteTime);
                _producerCell.isWaiting = true;
            }
            else
            {
                _producerCell.ReplaceTimestamp((float) nextRunAbsoluteTime - _cycleTime, 0,
                    (float) nextRunAbsoluteTime);
            }

            return numberOfRuns;
        }
    }
}
