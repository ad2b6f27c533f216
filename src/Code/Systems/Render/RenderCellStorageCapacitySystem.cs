/*
 * Updates each terrain cell's storage gauge when it gains or loses the pair of ResourceTable and
 * ResourceLimitTable. The gauge shows the fullest resource as a fraction of its limit.
 */
using System;
using System.Collections.Generic;
using Code.Features;
using Code.Lib;
using Code.Tools;
using DG.Tweening;
using Entitas;
using UnityEngine;

namespace Code.Systems.Render
{
    public class RenderCellStorageCapacitySystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        private GameObject terrainRoot;

        public RenderCellStorageCapacitySystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.hasTerrain;
        }
        
        
        
        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var playerOwnedTerrain in _entities)
            {
                var cellStateViewModel = playerOwnedTerrain.GetViewModel();
                // Cells without a view model or without a linked cell state view have nothing to
                // update.
                if (cellStateViewModel == null || !cellStateViewModel.hasCellStateViewLink)
                    continue;
                
                var cellStateView = cellStateViewModel.cellStateViewLink.View;

                // If either table is missing, as after a removal, the gauge shows empty.
                if (!playerOwnedTerrain.hasResourceTable || !playerOwnedTerrain.hasResourceLimitTable)
                {
                    cellStateView.SetStorageFulness(0);
                    continue;
                }

                var resourceTable = playerOwnedTerrain.resourceTable.Amount;
                var resourceLimit = playerOwnedTerrain.resourceLimitTable.Max;

                var max = 0.0f;
                var count = 0;

                // Slots with a zero limit are skipped, so they never divide by zero, and the limit
                // list must be at least as long as the amount list. For example, amounts [5,0,8]
                // with limits [10,0,32] give 0.5 and 0.25, so the gauge shows 0.5.
                for (var i = 0; i < resourceTable.Count; i++)
                {
                    if (resourceLimit[i] == 0) continue;
                    var fulness = (float)resourceTable[i] / (float)resourceLimit[i];
                    max = Math.Max(max, fulness);
                    count++;
                }

                // No clamp is applied, so an amount above its limit yields a value over 1.
                cellStateView.SetStorageFulness(max);
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(
                GameMatcher.AllOf(GameMatcher.ResourceTable, GameMatcher.ResourceLimitTable),
                GroupEvent.AddedOrRemoved);
        }
    }
}
