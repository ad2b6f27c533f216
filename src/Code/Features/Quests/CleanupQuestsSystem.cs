/*
 * Removes completed quests in two passes. The first time a quest's Complete component is collected
 * with Seen false, it is replaced with Seen true. That replacement collects the entity again. On
 * the later pass, every entity referencing the quest id through QuestIdRef is destroyed, and then
 * the quest itself.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Tools;
using Entitas;

namespace Code.Features.Quests
{
    public class CleanupQuestsSystem: ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public CleanupQuestsSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(
                                                QuestMatcher.QuestId,
                                                QuestMatcher.Complete
                                            ));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            // Skips entities that were destroyed or disabled before the batch ran.
            return _entity.isEnabled;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity entity in _entities)
            {
                // Destruction waits until the next run of this system, so other systems can still
                // see the completed quest in the meantime.
                if (!entity.complete.Seen)
                {
                    entity.ReplaceComplete(true);
                    continue;
                }

                string questId = entity.questId.Value;
                HashSet<QuestEntity> questSteps = contexts.quest.GetEntitiesWithQuestIdRef(questId);

                // ToList copies the index set first, because destroying entities removes them from
                // that set while it is being enumerated.
                foreach (QuestEntity entityToDestroy in questSteps.ToList())
                {
                    contexts.quest.DestroyEntity(entityToDestroy);
                }

                contexts.quest.DestroyEntity(entity);
            }
        }
    }
}
