/*
 * Keeps each cell's storage limit in line with its building. When a Building or Level component is
 * added or removed, the cell's ResourceLimitTable is recomputed from BalanceTools.BuildingStorage,
 * or removed when the cell no longer qualifies.
 */
using System.Collections.Generic;
using Code.Features;
using Entitas;

namespace Code.Systems.Game
{
    public class RecomputeResourceStorageSystem : ReactiveSystem<GameEntity>
    {
        private Contexts contexts;

        public RecomputeResourceStorageSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            // Every triggered entity passes, because cells that lost their building must still be
            // cleaned up.
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
                AddStorageToCell(e);
        }

        private void AddStorageToCell(GameEntity _gridCellEnty)
        {
            // A cell without a building, a level or player ownership keeps no limit table and is
            // not a global provider.
            if (!_gridCellEnty.hasBuilding
                || !_gridCellEnty.hasLevel
                || !_gridCellEnty.isPlayerOwned)
            {
                if (_gridCellEnty.hasResourceLimitTable)
                    _gridCellEnty.RemoveResourceLimitTable();
                _gridCellEnty.isGlobalResourceProvider = false;
                return;
            }

            var building = _gridCellEnty.building;
            var level = _gridCellEnty.level;

            int resType;
            double amount = BalanceTools.BuildingStorage(contexts, building.Data, level.Data, out resType);
            if (amount > 0)
            {
                // An existing list is reused, so limits set earlier for other resource slots are
                // kept; only the slot returned in resType changes.
                var limitTable = !_gridCellEnty.hasResourceLimitTable ? 
                    ResourceTools.CreateResourceList() : 
                    _gridCellEnty.resourceLimitTable.Max;
                limitTable[resType] = amount;
                _gridCellEnty.ReplaceResourceLimitTable(limitTable);

                // A fresh empty amount table is added only when none exists, so stored amounts
                // survive a level change.
                if (!_gridCellEnty.hasResourceTable)
                    _gridCellEnty.AddResourceTable(ResourceTools.CreateResourceList() );
            }
            else if (_gridCellEnty.hasResourceLimitTable)
            {
                _gridCellEnty.RemoveResourceLimitTable();
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        { 
            return _context.CreateCollector(Matcher<GameEntity>.AnyOf(GameMatcher.Building, GameMatcher.Level), GroupEvent.AddedOrRemoved);
        }
    }
}
