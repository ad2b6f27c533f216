using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Input
{
    /// <summary>
    /// Handles a tap on a cell's production panel: BalanceTools.GetTapAmount of the resource its
    /// terrain yields (forest wood, grassland food) goes to the closest global storage, with the
    /// transfer flying from the tapped cell. A tap on a full cell also collects what it stores.
    /// </summary>
    public class CollectInputCommandProcessor : ReactiveSystem<InputEntity>, ICleanupSystem
    {
        private readonly Contexts contexts;

        public CollectInputCommandProcessor(Contexts _contexts) : base(_contexts.input)
        {
            contexts = _contexts;
        }

        protected override bool Filter(InputEntity _entity)
        {
            return _entity.hasCollectInputCommand;
        }

        protected override void Execute(List<InputEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var pos = e.collectInputCommand.Pos;
                var cell = contexts.game.GetGridEntity(pos);
                if (cell == null || !cell.isPlayerOwned || !cell.hasResourceProducer || !cell.hasTerrain)
                {
                    continue;
                }

                var type = BalanceTools.TapResourceTypeForTerrain(cell.terrain.Type);
                var storage = contexts.game
                    .GetGroup(GameMatcher.AllOf(GameMatcher.GlobalResourceProvider, GameMatcher.ResourceTable))
                    .FindClosest(pos, _entity => true);
                if (type == ResourceType.Count || storage == null)
                {
                    continue;
                }

                EconomyUtils.TryStoreInCell(contexts, storage, BalanceTools.GetTapAmount(), (int)type, pos,
                    storage.GetCellPosition(), false);

                // A full cell is collected: its stock goes to the same storage, and production resumes.
                if (cell.HasAllCellStateFlags(CellStates.StorageFull) && cell.hasResourceTable)
                {
                    for (var i = 0; i < ResourceTools.NUMRES; i++)
                    {
                        var collected = EconomyUtils.TrySpendFromCellAndSendEvents(contexts,
                            cell.resourceTable.Amount[i], i, cell, storage.GetCellPosition());
                        EconomyUtils.TryStoreInCell(contexts, storage, collected, i, storage.GetCellPosition(),
                            storage.GetCellPosition(), false);
                    }
                }
            }
        }

        /// <summary>
        /// Every collect command is destroyed each frame, whether it was used or not.
        /// </summary>
        public void Cleanup()
        {
            foreach (var e in contexts.input.GetGroup(InputMatcher.CollectInputCommand).GetEntities())
            {
                contexts.input.DestroyEntity(e);
            }
        }

        protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            return _context.CreateCollector(InputMatcher.CollectInputCommand.Added());
        }
    }
}
