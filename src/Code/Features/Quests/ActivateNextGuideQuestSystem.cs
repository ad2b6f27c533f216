/*
 * Keeps up to three guide quests running at once. Whenever a guide quest gains, loses or replaces
 * its State, Execute counts the uncompleted guide quests that are Active or Finished. It then
 * promotes Available ones to Active until that count reaches three. The group is built in
 * Initialize, so Initialize must run before the first Execute.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Lib;
using Code.UI;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests
{

    [UsedImplicitly]
    public class ActivateNextGuideQuestSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        readonly Contexts contexts;

        private IGroup<QuestEntity> availableQuestGroup;

        public ActivateNextGuideQuestSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            availableQuestGroup = contexts.quest.GetGroup(Matcher<QuestEntity>
                .AllOf(QuestMatcher.GuideQuest, QuestMatcher.State, QuestMatcher.QuestId)
                .NoneOf(QuestMatcher.Complete));
        }
        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(
                Matcher<QuestEntity>.AllOf(QuestMatcher.GuideQuest, QuestMatcher.State),
                GroupEvent.AddedOrRemoved);
        }
		protected override bool Filter(QuestEntity _entity)
		{
			return _entity.isEnabled;
		}

        protected override void Execute(List<QuestEntity> _entities)
        {
            var availableQuests = availableQuestGroup.GetEntities();
            // Finished quests still count. A slot frees only when the quest moves to another state
            // or gains Complete and leaves the group.
            int numOfActiveQuests =
                availableQuests.Count(a => a.state.Value == State.States.Active || a.state.Value == State.States.Finished);

            if (numOfActiveQuests >= 3)
                return;

            // Example: with one Active quest the loop runs twice. The snapshot array is fixed, but
            // each ReplaceState changes the state that FirstOrDefault reads, so the second pass
            // picks a different Available quest. The loop stops early when none is left.
            for (int i = 0; i < 3 - numOfActiveQuests; i++)
            {
                var quest = availableQuests.FirstOrDefault(a => a.state.Value == State.States.Available);
                if (quest == null) return;
                quest.ReplaceState(State.States.Active);
            }

        }
    }

}
