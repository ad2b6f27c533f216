using Code.Features;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Fires expired timers: an entity with Waiting whose Timestamp.Time has passed gets
    /// WaitTimeOvershoot (seconds past the end), loses its Timestamp and then Waiting. Producers
    /// and carts react to Waiting being removed.
    /// </summary>
    public class ProcessWaitingSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;
        private IGroup<GameEntity> waiting;

        public ProcessWaitingSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            waiting = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Waiting, GameMatcher.Timestamp));
        }

        public void Execute()
        {
            if (!contexts.game.hasCurrentTime)
            {
                return;
            }

            var now = contexts.game.currentTime.Time;
            foreach (var e in waiting.GetEntities())
            {
                var end = e.timestamp.Time;
                if (now < end)
                {
                    continue;
                }

                e.ReplaceWaitTimeOvershoot(now - end);
                e.RemoveTimestamp();
                e.isWaiting = false;
            }
        }
    }
}
