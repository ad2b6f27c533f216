/*
 * Each frame, sets the progress of every producer that has a timestamp and a visible linked cell
 * panel, using the game's shared current time. Initialize must run before Execute, which reads the
 * group it builds.
 */
using Code.Features;
using Code.Tools;
using Entitas;
using UnityEngine;

namespace Code.Systems.Render
{
    /// <summary>
    /// Fills the production ring of each visible running producer with the part of the cycle that
    /// has passed.
    /// </summary>
    public class RenderResourceProducerTimerSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;
        private IGroup<GameEntity> running;

        public RenderResourceProducerTimerSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            running = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceProducer, GameMatcher.Timestamp));
        }

        public void Execute()
        {
            // With no current time yet, no ring is updated and each keeps its last value.
            if (!contexts.game.hasCurrentTime)
            {
                return;
            }

            var now = contexts.game.currentTime.Time;
            foreach (var e in running.GetEntities())
            {
                var viewModel = e.GetViewModel();
                if (viewModel == null || !viewModel.hasCellStateViewLink || !viewModel.isVisible)
                {
                    continue;
                }

                // Offset is time already done before CreationTime, as in the fast-forward.
                var timestamp = e.timestamp;
                // Example: Offset 2, CreationTime 10, Time 18 gives duration 10, so at now 13
                // progress is (2 + 13 - 10) / 10 = 0.5. Clamp01 holds 1 once the cycle ends, and a
                // non-positive duration shows 0 rather than dividing by it.
                var duration = timestamp.Offset + timestamp.Time - timestamp.CreationTime;
                var progress = duration > 0
                    ? Mathf.Clamp01((timestamp.Offset + now - timestamp.CreationTime) / duration)
                    : 0f;
                viewModel.cellStateViewLink.View.SetProductionProgress(progress);
            }
        }
    }
}
