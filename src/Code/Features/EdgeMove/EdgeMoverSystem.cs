/*
 * Execute system that, on each run, walks every game entity that has both EdgeMover and Position
 * and reads its EdgeMover.
 */
using Code.Tools;
using Entitas;
using Gamelogic.Extensions;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features.EdgeMove
{
    public class EdgeMoverSystem : IExecuteSystem
    {
        readonly Contexts contexts;
        readonly IGroup<GameEntity> edgeMovers;

        public EdgeMoverSystem(Contexts _contexts)
        {
            this.contexts = _contexts;
            // The group is built once here, and Entitas keeps its membership current as components
            // are added or removed.
            edgeMovers = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.EdgeMover, GameMatcher.Position));
        }

        public void Execute()
        {
            // GetEntities returns an array, so the loop is not disturbed if entities join or leave
            // the group while it runs.
            GameEntity[] gameEntities = edgeMovers.GetEntities();
            foreach (GameEntity entity in gameEntities)
            {
                EdgeMover edgeMover = entity.edgeMover;
            }
        }
    }
}
