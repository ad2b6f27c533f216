using System;
using System.Collections.Generic;
using Code.Features;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Tools
{
    /// <summary>
    /// Resource list arithmetic, affordability checks, and moving resources into and out of cells
    /// with the stored, spent and transfer events the render and quest systems react to.
    /// </summary>
    public static class EconomyUtils
    {
        [ThreadStatic] static List<double> s_costTmp;
        [ThreadStatic] static List<double> s_availableTmp;

        /// <summary>
        /// The buffers are thread-static, so each thread that uses the cost helpers calls this first
        /// (it also happens lazily).
        /// </summary>
        public static void InitStatic()
        {
            s_costTmp = ResourceTools.CreateResourceList();
            s_availableTmp = ResourceTools.CreateResourceList();
        }

        public static void Fill<T>(this List<T> _list, T _value)
        {
            for (int i = 0; i < _list.Count; ++i)
            {
                _list[i] = _value;
            }
        }

        /// <summary>
        /// Element-wise _target += _add.
        /// </summary>
        public static void AggregateResources(this List<double> _target, List<double> _add)
        {
            int count = Math.Min(_target.Count, _add.Count);
            for (int i = 0; i < count; ++i)
            {
                _target[i] += _add[i];
            }
        }

        /// <summary>
        /// Element-wise _target -= _sub.
        /// </summary>
        public static void SubtractResources(this List<double> _target, List<double> _sub)
        {
            int count = Math.Min(_target.Count, _sub.Count);
            for (int i = 0; i < count; ++i)
            {
                _target[i] -= _sub[i];
            }
        }

        /// <summary>
        /// True when every positive cost entry is covered by the same entry of _available.
        /// </summary>
        public static bool CanPayCostWithRes(this List<double> _cost, List<double> _available)
        {
            for (int i = 0; i < _cost.Count; ++i)
            {
                double available = i < _available.Count ? _available[i] : 0.0;
                if (_cost[i] > 0 && _cost[i] > available)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// BalanceTools.BuildCost plus what this cell adds: claiming land also pays the cell's
        /// AdditionalLandBuyCost. Returns a per-thread buffer that the next call overwrites.
        /// </summary>
        public static List<double> BuildCost(GameEntity _cell, BuildingType _type, int _nextLevel, int _amount,
            Contexts _contexts)
        {
            var cost = CostBuffer();
            cost.Fill(0.0);
            cost.AggregateResources(BalanceTools.BuildCost(_type, _nextLevel, _amount, _contexts));
            if (_type == BuildingType.Settlement && _cell != null && _cell.hasAdditionalLandBuyCost)
            {
                cost.AggregateResources(_cell.additionalLandBuyCost.Amount);
            }

            return cost;
        }

        /// <summary>
        /// Whether the resources of all global resource providers together cover _cost.
        /// </summary>
        public static bool CanPayFromGlobal(GameContext _game, List<double> _cost)
        {
            return _cost.CanPayCostWithRes(SumGlobal(_game));
        }

        /// <summary>
        /// Whether one more level of the cell's own building is affordable from global storage
        /// plus what the cell itself holds.
        /// </summary>
        public static bool CanPayUpgradeFromGlobalPlusSelf(Contexts _contexts, GameEntity _cell)
        {
            return _cell.hasBuilding && CanPayBuildingFromGlobalPlusSelf(_contexts, _cell, _cell.building.Data);
        }

        /// <summary>
        /// Whether the next level of _type on the cell is affordable from global storage plus what
        /// the cell itself holds (a global provider is not counted twice).
        /// </summary>
        public static bool CanPayBuildingFromGlobalPlusSelf(Contexts _contexts, GameEntity _cell, BuildingType _type)
        {
            var cost = BuildCost(_cell, _type, _cell.DetermineNextLevel(_type), 1, _contexts);
            var available = SumGlobal(_contexts.game);
            if (_cell.hasResourceTable && !_cell.isGlobalResourceProvider)
            {
                available.AggregateResources(_cell.resourceTable.Amount);
            }

            return cost.CanPayCostWithRes(available);
        }

        public static bool IsBuildingAllowedYesNo(Contexts _contexts, GameEntity _cell, BuildingType _type)
        {
            return (GameRules.IsBuildingAllowed(_contexts, _cell, _type) & IsBuildCommandExecutable.State.Executable) != 0;
        }

        /// <summary>
        /// Adds up to _amount of one resource to the cell's table. A cell with a limit table is
        /// filled to its limit at most; reaching it sets CellStates.StorageFull and, the first
        /// time, ResourceLimitReached. The stored part raises ResourceStoredEvent at _target and a
        /// ResourceTransferEvent from _source to _target (_split shows it as ten small packets).
        /// </summary>
        public static void TryStoreInCell(Contexts _contexts, GameEntity _storageCell, double _amount, int _resIndex,
            GridPoint2 _source, GridPoint2 _target, bool _split)
        {
            if (_storageCell == null || _amount <= 0)
            {
                return;
            }

            if (!_storageCell.hasResourceTable)
            {
                _storageCell.AddResourceTable(ResourceTools.CreateResourceList());
            }

            var table = _storageCell.resourceTable.Amount;
            double stored = _amount;
            if (_storageCell.hasResourceLimitTable)
            {
                double space = _storageCell.resourceLimitTable.Max[_resIndex] - table[_resIndex];
                if (_amount >= space)
                {
                    stored = Math.Max(space, 0.0);
                    if (!_storageCell.HasAllCellStateFlags(CellStates.StorageFull))
                    {
                        _storageCell.AddCellStateFlags(CellStates.StorageFull);
                        _storageCell.isResourceLimitReached = true;
                    }
                }
            }

            if (stored <= 0)
            {
                return;
            }

            table[_resIndex] += stored;
            _storageCell.ReplaceResourceTable(table);

            var type = (ResourceType)_resIndex;
            _contexts.gameEvents.CreateEntity().AddResourceStoredEvent(type, stored, _target);
            _contexts.gameEvents.CreateEntity().AddResourceTransferEvent(stored, _split, type, _source, _target);
        }

        /// <summary>
        /// Takes up to _maxAmount of one resource out of the provider's table and returns what was
        /// taken; raises ResourceSpentEvent at the provider and a ResourceTransferEvent to _target.
        /// </summary>
        public static double TrySpendFromCellAndSendEvents(Contexts _contexts, double _maxAmount, int _resIndex,
            GameEntity _provider, GridPoint2 _target)
        {
            if (_provider == null || !_provider.hasResourceTable || _maxAmount <= 0)
            {
                return 0.0;
            }

            var table = _provider.resourceTable.Amount;
            double spent = Math.Min(_maxAmount, table[_resIndex]);
            if (spent <= 0)
            {
                return 0.0;
            }

            table[_resIndex] -= spent;
            _provider.ReplaceResourceTable(table);

            var type = (ResourceType)_resIndex;
            var source = _provider.GetCellPosition();
            _contexts.gameEvents.CreateEntity().AddResourceSpentEvent(type, spent, source);
            _contexts.gameEvents.CreateEntity().AddResourceTransferEvent(spent, false, type, source, _target);
            return spent;
        }

        /// <summary>
        /// Sum of the resource tables of all global resource providers, in a per-thread buffer.
        /// </summary>
        static List<double> SumGlobal(GameContext _game)
        {
            if (s_availableTmp == null)
            {
                InitStatic();
            }

            s_availableTmp.Fill(0.0);
            var providers = _game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.ResourceTable,
                GameMatcher.GlobalResourceProvider));
            foreach (var provider in providers.GetEntities())
            {
                s_availableTmp.AggregateResources(provider.resourceTable.Amount);
            }

            return s_availableTmp;
        }

        static List<double> CostBuffer()
        {
            if (s_costTmp == null)
            {
                InitStatic();
            }

            return s_costTmp;
        }
    }
}
