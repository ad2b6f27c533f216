/*
 * Extension helpers that read, set and clear a cell's CellStates bit flags, and drop the CellState
 * component when the last flag goes. A separate check clears StorageFull once no resource is at
 * its limit.
 */
using FullSerializer;
using Entitas;

namespace Code.Features
{
    public static class CellStateTools
    {
        public static bool HasAllCellStateFlags(this GameEntity _cell, CellStates _states)
        {
            // True only if every requested bit is set; a cell without CellState gives false, even
            // for an empty mask.
            return _cell.hasCellState && (_cell.cellState.States & _states) == _states;
        }

        public static bool HasOneOfCellStateFlags(this GameEntity _cell, CellStates _states)
        {
            // True if any requested bit is set; an empty mask always gives false.
            return _cell.hasCellState && ((_cell.cellState.States & _states) != 0);
        }

        public static void AddCellStateFlags(this GameEntity _cell, CellStates _states)
        {
            if (_cell.hasCellState)
            {
                _cell.ReplaceCellState(_cell.cellState.States | _states);
            }
            else
            {
                _cell.AddCellState(_states);
            }
        }

        public static void RemoveCellStateFlags(this GameEntity _cell, CellStates _states)
        {
            if (_cell.hasCellState)
            {
                CellStates newState = _cell.cellState.States;
                // Clears the requested bits. When no bits are left, the component is removed
                // instead of being kept with a zero value.
                newState &= ~_states;
                if (newState == 0)
                {
                    _cell.RemoveCellState();
                }
                else
                {
                    _cell.ReplaceCellState(newState);
                }
            }
        }

        /// <summary>
        /// If there is not enough space left, remove the full state.
        /// </summary>
        /// <param name="_entity"></param>
        public static void CheckIfStorageStillFull(GameEntity _entity)
        {
            if (_entity.hasResourceLimitTable && _entity.hasResourceTable && _entity.HasAllCellStateFlags(CellStates.StorageFull))
            {
                var amount = _entity.resourceTable.Amount;
                var limit = _entity.resourceLimitTable.Max;
                bool isStillFull = false;
                //if any resource has reached its limit the storage is still considered full
                for (var index = 0; index < 5; index++)
                {
                    // A slot counts only if it holds something and has reached its limit. For
                    // example, amount 10 with limit 10 keeps the flag, but amount 0 with limit 0
                    // does not.
                    if (amount[index] > 0 && amount[index] >= limit[index])
                    {
                        isStillFull = true;
                        break;
                    }
                }

                if (!isStillFull)
                {
                    _entity.RemoveCellStateFlags(CellStates.StorageFull);
                }
            }
        }
    }
}
