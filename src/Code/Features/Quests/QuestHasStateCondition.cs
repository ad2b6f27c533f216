/*
 * Fulfills conditions that require a given quest, found by QuestId, to be in a given State. When a
 * condition starts listening, it is checked against the quest looked up through the QuestId index.
 * After that, every collected quest entity carrying both State and QuestId is compared with all
 * listening conditions. Both paths only set the flag to true and never clear it.
 */
using JetBrains.Annotations;
using Entitas;
using System.Collections.Generic;
using Code.Tools;

namespace Code.Features.Quests {
    [Quest]
    public class QuestHasStateCondition : IComponent {
        public string QuestId;
        public State.States State;
    }

    [UsedImplicitly]
    public class QuestHasStateConditionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem {
	    private readonly Contexts contexts;

	    private IGroup<QuestEntity> conditions;

	    public QuestHasStateConditionSystem(Contexts _contexts) : base(_contexts.quest) {
		    contexts = _contexts;
	    }

	    public void Initialize() {
		    conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.Listening, QuestMatcher.QuestHasStateCondition));
		    conditions.OnEntityAdded += (_group, _entity, _index, _component) => {
			    var matchingQuest = contexts.quest.GetEntityWithQuestId(_entity.questHasStateCondition.QuestId);
			    // If no quest with that id exists yet, the condition stays unfulfilled; a later
			    // collected quest with that id and State is handled in Execute instead.
			    if (matchingQuest == null) return;
			    if (matchingQuest.hasState && matchingQuest.state.Value == _entity.questHasStateCondition.State) {
				    _entity.isConditionFulfilled = true;
			    }
		    };
	    }

	    protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context) {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.State, QuestMatcher.QuestId));
        }

        protected override bool Filter(QuestEntity _entity) {
            return _entity.isEnabled;
		}

		protected override void Execute(List<QuestEntity> _entities) {
            foreach (var entity in _entities) {
                foreach (var condition in conditions.GetEntities()) {
                    var hasStateCondition = condition.questHasStateCondition;
                    // Both the id and the exact state must match, so a condition waiting for one
                    // state is untouched when its quest reaches any other state.
                    if (hasStateCondition.QuestId == entity.questId.Value && hasStateCondition.State == entity.state.Value) {
                        condition.isConditionFulfilled = true;
                    }
                }
            }
        }
	}
}
