/*
 * Completes quests from actions. Each action entity with QuestCompleteAction that gains Execute
 * looks up its quest through QuestIdRef and adds Complete with Seen false, which is what
 * CleanupQuestsSystem collects. It then clears Execute.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using UnityEngine;

namespace Code.Features.Quests
{
    public class QuestCompleteActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public QuestCompleteActionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.QuestCompleteAction,
                                                               QuestMatcher.Execute));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity e in _entities)
            {
                QuestEntity q = contexts.quest.GetEntityWithQuestId(e.questIdRef.Value);
                // Unlike Replace, AddComplete requires the quest to lack Complete, because Entitas
                // throws when the same component is added twice.
                q.AddComplete(false);
                e.isExecute = false;
            }
        }
    }
}
