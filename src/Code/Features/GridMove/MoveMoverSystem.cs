using Entitas;
using UnityEngine;

namespace Code.Features.GridMove
{
    /// <summary>
    /// Moves every mover that has a waypoint by its velocity times the game time passed since the
    /// last frame. A mover that would reach or pass its waypoint is put exactly on it and the
    /// waypoint is removed.
    /// </summary>
    public class MoveMoverSystem : IExecuteSystem
    {
        private readonly Contexts contexts;
        private readonly IGroup<GameEntity> movers;
        private float lastTime = -1f;

        public MoveMoverSystem(Contexts _contexts)
        {
            contexts = _contexts;
            movers = _contexts.game.GetGroup(
                GameMatcher.AllOf(GameMatcher.Mover, GameMatcher.MoverDestination, GameMatcher.Position));
        }

        public void Execute()
        {
            if (!contexts.game.hasCurrentTime)
            {
                return;
            }

            var now = contexts.game.currentTime.Time;
            // The first frame, and a clock that went back (loading rebases time to 0), move nothing.
            var dt = lastTime < 0f || now < lastTime ? 0f : now - lastTime;
            lastTime = now;
            if (dt <= 0f)
            {
                return;
            }

            foreach (var e in movers.GetEntities())
            {
                var pos = e.position.Pos;
                var dest = e.moverDestination.Destination;
                var move = e.mover.MoveVector;
                var dx = dest.x - pos.x;
                var dy = dest.y - pos.y;
                var stepX = move.x * dt;
                var stepY = move.y * dt;

                // Arrived when the step covers the rest of the way, or when the mover cannot move.
                if (stepX * stepX + stepY * stepY >= dx * dx + dy * dy || (move.x == 0f && move.y == 0f))
                {
                    e.ReplacePosition(new Vector3(dest.x, dest.y, pos.z));
                    e.RemoveMoverDestination();
                }
                else
                {
                    e.ReplacePosition(new Vector3(pos.x + stepX, pos.y + stepY, pos.z));
                }
            }
        }
    }
}
