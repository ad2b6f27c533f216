/*
 * Detects completed constructions. The system reacts whenever a Construction component is added,
 * and in Entitas replacing a component also reaches Added collectors, so each ReplaceConstruction
 * from the pull system re-checks the entity. When the remaining resources are used up, a level-1
 * construction emits a BuildEvent and the Construction component is removed.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Removes constructions that have received all their resources.
    /// </summary>
    public class ConstructionFinishedCheckerSystem : ReactiveSystem<GameEntity>
    {
        Contexts contexts;

        public ConstructionFinishedCheckerSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            // The component may be removed before Execute runs, for example by a cancel command,
            // so such entities are skipped.
            return _entity.hasConstruction;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                // Totals under 0.01 count as finished, which allows for floating-point remainders
                // left after repeated subtraction.
                if (e.construction.ResourcesLeft.Sum() < 0.01f)
                {
                    // Create an event for the initial build. Later levels are handled in BuildInputCommandProcessor directly via events.
                    if (e.construction.Level == 1)
                    {
                        contexts.gameEvents.CreateEntity().AddBuildEvent(e.construction.Type, e.GetCellPosition(), 1);
                    }
                    
                    // Removing the component finishes the build, and the render systems react to
                    // the removal.
                    e.RemoveConstruction();
                }
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.Construction.Added());
        }
    }
}
