/*
 * Fulfills listening storage-full conditions when a tagged cell with a building reaches the
 * StorageFull cell state. The collector reacts to game entities that carry cell state, building,
 * terrain and a quest tag. Each collected entity whose state includes StorageFull is compared by
 * tag with every listening condition. Conditions are set fulfilled here but never cleared.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class BuildingStorageFullConditionSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        private IGroup<QuestEntity> conditions;

        public BuildingStorageFullConditionSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(
                                                     QuestMatcher.BuildingStorageFullCondition,
                                                     QuestMatcher.Listening));
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // No GroupEvent is passed, so the Entitas default of Added applies. Replacing a
            // component on a matching entity re-raises Added, so a CellState update collects the
            // cell again.
            return _context.CreateCollector(GameMatcher.AllOf(
                                                GameMatcher.CellState,
                                                GameMatcher.Building,
                                                GameMatcher.Terrain,
                                                GameMatcher.QuestTag
                                            ));
        }

        protected override bool Filter(GameEntity _entity)
        {
            // Components are checked again because an entity can lose them between collection and
            // Execute.
            return _entity.hasCellState && _entity.hasBuilding && _entity.hasQuestTag;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            if (conditions.count == 0)
            {
                return;
            }

            foreach (GameEntity e in _entities)
            {
                if (!e.HasAllCellStateFlags(CellStates.StorageFull))
                {
                    continue;
                }

                foreach (QuestEntity condition in conditions.GetEntities())
                {
                    // The C# == operator compares strings ordinally, so tags must match exactly,
                    // including case.
                    if (condition.buildingStorageFullCondition.TileTag == e.questTag.Value)
                    {
                        condition.isConditionFulfilled = true;
                    }
                }
            }
        }
    }
}
