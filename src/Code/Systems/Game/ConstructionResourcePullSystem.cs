/*
 * Feeds constructions with resources from the global resource providers, in steps of at most 0.2
 * game-time seconds. In each pass, every construction works only on its first resource index that
 * still has an amount owed. It withdraws up to a tenth of that resource's total need from each
 * provider in turn. It records that resource as the current one, stores the new remaining amount
 * and replaces the component when anything changed. That replace is what lets the finished-checker
 * and render systems react, because the lists are changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;
using static Code.Tools.EconomyUtils;

namespace Code.Systems.Game
{
    /// <summary>
    /// All resources are pulled here and handed of to the Construction components.
    /// </summary>
    public class ConstructionResourcePullSystem : IExecuteSystem, IInitializeSystem
    {
        readonly Contexts contexts;
        IGroup<GameEntity> constructions;
        /// <summary>
        /// Game time of the last pass. It starts at 0, so the first pass runs once game time
        /// reaches 0.2.
        /// </summary>
        float lastPull;
        List<ResourceAvail> sorter;

        /// <summary>
        /// Orders larger amounts first, because the comparison is reversed.
        /// </summary>
        struct ResourceAvail : IComparable<ResourceAvail>
        {
            public GridPoint2 pos;
            public double amount;

            public int CompareTo(ResourceAvail other)
            {
                return other.amount.CompareTo(amount);
            }
        }

        public ConstructionResourcePullSystem(Contexts _contexts)
        {
            contexts = _contexts;
            sorter = new List<ResourceAvail>(16);
        }

        public void Initialize()
        {
            lastPull = 0;
            // AnyOf with a single matcher selects every entity that has a Construction.
            constructions = contexts.game.GetGroup(GameMatcher.AnyOf(GameMatcher.Construction));
        }

        public void Execute()
        {
            var t = contexts.game.currentTime.Time;
            // For example, with lastPull at 1.0, a tick at 1.1 is skipped and a tick at 1.25 runs.
            if (t - lastPull < 0.2f) return;
            lastPull = t;

            ProcessConstructions();
        }

        void ProcessConstructions()
        {
            var entities = constructions.GetEntities();
            if (entities.Length == 0) return;

            var grid = contexts.game.terrainEntityGrid.Grid;
            
            var globalResProviders = contexts.game
                   .GetGroup(GameMatcher.AllOf(GameMatcher.ResourceTable, GameMatcher.GlobalResourceProvider))
                   .GetEntities();

            foreach (var e in entities)
            {
                // The group snapshot can hold entities whose Construction has been removed since
                // it was taken.
                if (!e.hasConstruction) continue;
                // Truncates the position to the grid cell, which is passed to providers as the
                // destination of the spent resources.
                var selfPos = e.position.Pos.ToGridPoint2Trunc();
                var modified = false;

                for (var index = 0; index < e.construction.ResourcesNeeded.Count; index++)
                {
                    var resourceLeft = e.construction.ResourcesLeft[index];
                    if (resourceLeft <= 0) continue;
                    // For example, a need of 100 allows at most 10 per provider per pass, so with
                    // one provider it takes at least ten passes, or two seconds.
                    var maxWithdrawnPerCycle = e.construction.ResourcesNeeded[index] / 10;

                    if (resourceLeft > Mathf.Epsilon)
                    {
                        // Withdraw from global resource providers.
                        sorter.Clear();
                        sorter.Add(new ResourceAvail {amount = 0, pos = GridPoint2.Zero});
                        foreach (var re in globalResProviders)
                        {
                            // The spend call returns the amount actually taken, which may be less
                            // than requested when the provider is short.
                            resourceLeft -= TrySpendFromCellAndSendEvents(contexts, 
                                                                          Math.Min(resourceLeft, maxWithdrawnPerCycle), 
                                                                          index, 
                                                                          re, 
                                                                          selfPos);
                            
                            // Stops visiting providers once this resource is fully paid.
                            if (Math.Abs(resourceLeft) < Mathf.Epsilon) break;
                        }
                    }

                    // Set even when nothing could be withdrawn, so the current resource shows what
                    // the construction is waiting for.
                    if (e.construction.CurrentResource != (ResourceType) index)
                    {
                        e.construction.CurrentResource = (ResourceType) index;
                        modified = true;
                    }
                    
                    // Only real changes are written, so a pass with no withdrawal does not set off
                    // the reactive systems. Negative remainders are clamped to 0.
                    if (Math.Abs(resourceLeft - e.construction.ResourcesLeft[index]) > Mathf.Epsilon)
                    {
                        e.construction.ResourcesLeft[index] = Math.Max(resourceLeft, 0);
                        modified = true;
                    }

                    // Only one resource is handled per pass, so resources are paid in enum order,
                    // one after another.
                    break;
                }

                if (modified)
                {
                    // Replaces the component with the same instance so collectors are notified of
                    // the in-place changes.
                    e.ReplaceConstruction(e.construction);
                }
            }
        }
    }
}
