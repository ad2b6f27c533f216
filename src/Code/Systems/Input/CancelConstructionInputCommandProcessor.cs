/*
 * Cancels constructions. Each cancel command names a cell by position, and any Construction on
 * that cell is removed. Cleanup then destroys every cancel command entity. No resources are given
 * back in this code.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Input
{
    /// <summary>
    /// Handles all incoming cancel construction commands and removes the construction from the cell.
    /// </summary>
    public class CancelConstructionInputCommandProcessor : ReactiveSystem<InputEntity>, ICleanupSystem
    {
        private readonly Contexts contexts;

        public CancelConstructionInputCommandProcessor(Contexts _contexts) : base(_contexts.input)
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
                // Unlike a build command, the target cell comes from the command itself and not
                // from the selection.
                var cell = contexts.game.GetGridEntity(e.cancelConstructionInputCommand.CellPos);

                // Cells without a construction are left as they are, so a repeated cancel does
                // nothing.
                if (cell.hasConstruction)
                {
                    // The removal reaches the render systems, which react when a Construction is
                    // added or removed.
                    cell.RemoveConstruction();
                }
            }
        }

        public void Cleanup()
        {
            // Destroys all cancel commands after each cycle so none is run again.
            var entities = contexts.input.GetGroup(InputMatcher.CancelConstructionInputCommand).GetEntities();

            foreach (var e in entities)
            {
                contexts.input.DestroyEntity(e);
            }
        }

        protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            return _context.CreateCollector(InputMatcher.CancelConstructionInputCommand.Added());
        }
    }
}
