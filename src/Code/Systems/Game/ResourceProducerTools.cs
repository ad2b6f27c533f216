using System;
using Code.Features;

namespace Code.Systems.Game
{
    /// <summary>
    /// Cycle timer helpers shared by the production systems. A running producer has Waiting and a
    /// Timestamp (CreationTime is the cycle start, Time its end); a paused one has neither.
    /// ProcessWaitingSystem ends a cycle by adding WaitTimeOvershoot, which
    /// ResourceProducerGenerateResourcesSystem consumes.
    /// </summary>
    public static class ResourceProducerTools
    {
        public static float Now(Contexts _contexts)
        {
            return _contexts.game.hasCurrentTime ? _contexts.game.currentTime.Time : 0f;
        }

        /// <summary>
        /// A producer runs unless its storage is full or an input or upkeep resource is missing.
        /// </summary>
        public static bool CanProduce(GameEntity _cell)
        {
            return _cell.hasResourceProducer
                   && _cell.resourceProducer.CycleTime > 0
                   && !_cell.HasAllCellStateFlags(CellStates.StorageFull)
                   && !IsStalled(_cell);
        }

        public static bool IsStalled(GameEntity _cell)
        {
            return _cell.hasResourceConsumptionStalled && _cell.resourceConsumptionStalled.Data.Contains(true);
        }

        /// <summary>
        /// Starts a cycle that began _overshoot seconds ago. The overshoot is capped at one cycle,
        /// so a long frame gives at most one extra cycle; longer gaps go through the time leap.
        /// </summary>
        public static void StartCycle(GameEntity _cell, float _now, float _overshoot)
        {
            var cycleTime = _cell.resourceProducer.CycleTime;
            var start = _now - Math.Min(Math.Max(_overshoot, 0f), cycleTime);
            // The timestamp comes first, so systems reacting to Waiting find it.
            _cell.ReplaceTimestamp(start, 0, start + cycleTime);
            _cell.isWaiting = true;
        }

        /// <summary>
        /// Pauses without producing: without WaitTimeOvershoot the removed Waiting is not a
        /// finished cycle.
        /// </summary>
        public static void StopCycle(GameEntity _cell)
        {
            if (_cell.hasTimestamp)
            {
                _cell.RemoveTimestamp();
            }

            _cell.isWaiting = false;
        }

        /// <summary>
        /// The first resource with a positive rate, or ResourceType.Count when there is none.
        /// </summary>
        public static ResourceType ProducedResource(GameEntity _cell)
        {
            if (!_cell.hasResourceProducer)
            {
                return ResourceType.Count;
            }

            var index = _cell.resourceProducer.AmountPerSecond.FindIndex(a => a > 0);
            return index < 0 ? ResourceType.Count : (ResourceType)index;
        }
    }
}
