using System.Collections.Generic;
using Entitas;

namespace Code.Features.Quests
{
    /// <summary>
    /// Copies completed quests into the saved meta state. The state is replaced, not only
    /// changed, so the systems that watch the completed set see it.
    /// </summary>
    public class UpdateCompletedQuestsInSaveStateSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public UpdateCompletedQuestsInSaveStateSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        /// <summary>
        /// A new game, or a save without it, starts with an empty completed set.
        /// </summary>
        public void Initialize()
        {
            if (!contexts.gameMetaState.hasQuestCompletedState)
            {
                contexts.gameMetaState.SetQuestCompletedState(new List<string>());
            }
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.QuestId, QuestMatcher.Complete));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.hasQuestId && _entity.hasComplete;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            var completedState = contexts.gameMetaState.questCompletedState;
            foreach (var quest in _entities)
            {
                completedState.MarkQuestComplete(quest.questId.Value);
            }

            contexts.gameMetaState.ReplaceQuestCompletedState(completedState.CompletedQuests);
        }
    }
}
