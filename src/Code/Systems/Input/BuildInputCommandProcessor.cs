/*
 * Turns build commands into constructions on the selected grid cell. Each command is checked
 * against build restrictions, the game rules and any different building already there. The system
 * then works out the target level and the cost, and continues only if the global resources could
 * cover it. Payment is only checked here: the cost goes into the cell's Construction and is
 * withdrawn later by the pull system. Upgrades above level 1 emit a BuildEvent right away, and
 * Cleanup destroys every build command entity afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Input
{
    /// <summary>
    /// Handles all incoming build requests.
    /// </summary>
    public class BuildInputCommandProcessor : ReactiveSystem<InputEntity>, ICleanupSystem
    {
        readonly Contexts contexts;

        public BuildInputCommandProcessor(Contexts _contexts) : base(_contexts.input)
        {
            contexts = _contexts;
        }

        protected override bool Filter(InputEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<InputEntity> _entities)
        {
            foreach (var e in _entities)
            {
                // The target is the currently selected cell, not a position carried in the
                // command, so the selection must be set first.
                if (contexts.input.hasSelectedGridCell)
                {
                    var cell = contexts.GetSelectedCellEntity();
                    var pos = cell.GetCellPosition();
                    
                    if (contexts.input.hasRestrictBuildInput &&
                        contexts.input.restrictBuildInput.Restrictions.Contains(pos))
                    {
                        // Restricted to build here
                        continue;
                    }
                    
                    var building = e.buildInputCommand.Type;
                    var exec = GameRules.IsBuildingAllowed(contexts, cell, building);
                    // This returns instead of continuing, so the remaining commands in this batch
                    // are not processed, and Cleanup then destroys them.
                    if ((exec & IsBuildCommandExecutable.State.UpgradeExecutable) == 0) return;

                    // A different, set building blocks the build unless the command forces a
                    // replacement.
                    if (cell.hasBuilding &&
                        cell.building.Data != building &&
                        cell.building.Data != BuildingType.NotSet &&
                        !e.buildInputCommand.ForceReplace
                    ) continue; // Abort as there's a different building there already

                    var nextLevel = cell.DetermineNextLevel(building);
                    var amount = e.buildInputCommand.Amount;
                    var newLevel = nextLevel;
                    // For the first level, newLevel stays 1 whatever the amount. For example, an
                    // upgrade with nextLevel 3 and amount 2 targets level 4.
                    if (nextLevel > 1)
                    {
                        newLevel = nextLevel - 1 + amount;
                    }
                    // The cost covers all the requested levels, starting at nextLevel.
                    var totalCost = EconomyUtils.BuildCost(cell, building, nextLevel, amount, contexts);

                    // Pay for This Cell
                    if (!EconomyUtils.CanPayFromGlobal(contexts.game, totalCost)) return;

                    // An existing construction has the new cost added into both its needed and
                    // remaining lists in place, so the amounts stack.
                    if (cell.hasConstruction)
                    {
                        // Replace?
                        var resourceNeeded = cell.construction.ResourcesNeeded;
                        var resourceLeft = cell.construction.ResourcesLeft;
                        
                        resourceNeeded.AggregateResources(totalCost);
                        resourceLeft.AggregateResources(totalCost);

                        cell.ReplaceConstruction(
                            building, 
                            newLevel, 
                            resourceNeeded, 
                            resourceLeft, 
                            ResourceType.Count
                            );
                    }
                    else
                    {
                        // Add?
                        cell.AddConstruction(
                            building,
                            newLevel,
                            new List<double>(totalCost),
                            new List<double>(totalCost),
                            ResourceType.Count);
                    }

                    
                    // Level 1 is not announced here. ConstructionFinishedCheckerSystem emits that
                    // event once the construction completes.
                    if (newLevel > 1)
                    {
                        contexts.gameEvents.CreateEntity().AddBuildEvent(building, cell.GetCellPosition(), newLevel);
                    }
                }
            }
        }

        public void Cleanup()
        {
            // Runs every cycle and destroys all build commands, including skipped ones, so nothing
            // is handled twice.
            var entities = contexts.input.GetGroup(InputMatcher.BuildInputCommand).GetEntities();

            foreach (var e in entities)
            {
                contexts.input.DestroyEntity(e);
            }
        }

        protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            return _context.CreateCollector(InputMatcher.BuildInputCommand.Added());
        }
    }
}
