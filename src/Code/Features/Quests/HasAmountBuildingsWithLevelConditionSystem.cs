/*
 * Counts player-owned buildings of a given type at or above a minimum level and compares the count
 * with each listening condition's required amount. A condition is checked when it starts
 * listening. All listening conditions are checked again whenever a matching building entity is
 * added. Each check also writes the count and the target into the owning quest's Progress. The
 * game matcher and group are cached so repeated checks reuse them.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class HasAmountBuildingsWithLevelConditionSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;
        private IGroup<QuestEntity> conditions;

        private IAllOfMatcher<GameEntity> entyMatcher;
        /// <summary>
        /// Built on first use and shared by the group created in Initialize and by the collector,
        /// so both track the same set of buildings.
        /// </summary>
        private IAllOfMatcher<GameEntity> EntyMatcher =>
            entyMatcher ?? (entyMatcher = GameMatcher.AllOf(GameMatcher.Building, GameMatcher.PlayerOwned, GameMatcher.Level));


        private IGroup<GameEntity> viableEnties;

        public HasAmountBuildingsWithLevelConditionSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.Listening,
                                                                    QuestMatcher.HasAmountBuildingsWithLevelCondition));

            // Checks a condition as soon as it starts listening, which covers buildings that
            // already exist.
            conditions.OnEntityAdded += (_group, _entity, _index, _component) => CheckCondition(_entity);
            viableEnties = contexts.game.GetGroup(EntyMatcher);
        }

        private void CheckCondition(QuestEntity _conditionEntity)
        {
            HasAmountBuildingsWithLevelCondition condition = _conditionEntity.hasAmountBuildingsWithLevelCondition;
            int buildings = 0;

            foreach (GameEntity building in viableEnties.GetEntities())
            {
                // Example: Amount 3, MinLevel 2, and three buildings of the type at levels 1, 2
                // and 3 give a count of 2. The condition stays unfulfilled and progress records 2
                // of 3.
                if (building.building.Data == condition.BuildingType && building.level.Data >= condition.MinLevel)
                {
                    buildings++;
                }
            }

            // Fulfillment is only set here, never cleared, so losing buildings later leaves the
            // condition fulfilled.
            if (buildings >= condition.Amount)
            {
                _conditionEntity.isConditionFulfilled = true;
            }

            // Progress is written on every check, fulfilled or not. The quest is found through the
            // condition's QuestIdRef.
            QuestEntity quest = contexts.quest.GetEntityWithQuestId(_conditionEntity.questIdRef.Value);
            quest.ReplaceProgress(false, buildings, condition.Amount);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // Level is part of the matcher, so replacing a building's level re-raises Added and
            // triggers a recount.
            return _context.CreateCollector(EntyMatcher, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            // The contents of the batch are ignored; any collected building triggers a full
            // recount for every listening condition.
            foreach (QuestEntity _conditionWithBuildings in conditions.GetEntities())
            {
                CheckCondition(_conditionWithBuildings);
            }
        }
    }
}
