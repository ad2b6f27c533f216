/*
 * Reactive system that removes an entity's EdgeMover once the entity has lost its
 * EdgeMoveDestination.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Code.Features.EdgeMove
{
    public class ProcessEdgeMoveDestinationSystem : ReactiveSystem<GameEntity>
    {
        public ProcessEdgeMoveDestinationSystem(IContext<GameEntity> _context) : base(_context)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // AddedOrRemoved collects an entity both when it gains the destination-and-position
            // pair and when it loses either of them, so Execute sees both cases.
            return _context.CreateCollector(Matcher<GameEntity>.AllOf(GameMatcher.EdgeMoveDestination,
                GameMatcher.Position), GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(GameEntity entity)
        {
            // Every collected entity passes, including ones that left the group, and Execute tells
            // the cases apart by checking components.
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (GameEntity entity in _entities)
            {
                if (!entity.hasEdgeMoveDestination)
                {
                    // Only entities that still carry an EdgeMover are changed, so a repeated
                    // removal event does nothing.
                    if (entity.hasEdgeMover)
                    {
                        entity.RemoveEdgeMover();
                    }

                    continue;
                }

                if (!entity.hasPosition)
                {
                    continue;
                }
            }
        }
    }
}
