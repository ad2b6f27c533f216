/*
 * Turns once-conditions into a single check. When an entity with OnceCondition starts listening
 * and is still not fulfilled when this batch runs, its Listening flag is removed. Condition
 * systems that check inside group OnEntityAdded handlers run synchronously when Listening is
 * added, so they can fulfill the condition before this batch runs.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;
using UnityEngine;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class OnceConditionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        private IGroup<QuestEntity> conditions;

        public OnceConditionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.TileTagSelectedCondition));
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            // Added only: this reacts when listening starts, not when it ends.
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.OnceCondition, QuestMatcher.Listening),
                                            GroupEvent.Added);
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity e in _entities)
            {
                if (e.isConditionFulfilled == false)
                {
                    // The condition then drops out of every group that requires Listening, so
                    // later game changes no longer fulfill it.
                    e.isListening = false;
                }
            }
        }
    }
}
