/*
 * Fulfills quest conditions whose QuestId is found in the meta-state's CompletedQuests collection.
 * A condition is checked once when it starts listening. It is checked again whenever a
 * QuestCompletedState component on a meta-state entity is collected; both paths look up the exact
 * QuestId.
 */
using JetBrains.Annotations;
using Entitas;
using System.Collections.Generic;

namespace Code.Features.Quests {
    [Quest]
    public class QuestCompleteCondition : IComponent {
        public string QuestId;
    }

    [UsedImplicitly]
    public class QuestCompleteConditionSystem : ReactiveSystem<GameMetaStateEntity>, IInitializeSystem 
    {
        private readonly Contexts contexts;

	    private IGroup<QuestEntity> conditions;
		
	    public QuestCompleteConditionSystem(Contexts _contexts) : base(_contexts.gameMetaState) {
		    contexts = _contexts;
	    }

	    public void Initialize() {
		    conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.QuestCompleteCondition, QuestMatcher.Listening));
			conditions.OnEntityAdded += (_group, _entity, _index, _component) => {
			    // This path assigns the lookup result, so it also writes false when the id is not
			    // yet completed.
			    _entity.isConditionFulfilled = contexts.gameMetaState.questCompletedState.CompletedQuests.Contains(_entity.questCompleteCondition.QuestId);
			};
		}

	    protected override Collector<GameMetaStateEntity> GetTrigger(IContext<GameMetaStateEntity> _context) {
		    return _context.CreateCollector(GameMetaStateMatcher.QuestCompletedState);
	    }

	    protected override bool Filter(GameMetaStateEntity _entity) {
		    return _entity.hasQuestCompletedState;
	    }

	    protected override void Execute(List<GameMetaStateEntity> _entities) {
		    foreach (var entity in _entities) {
			    foreach (var condition in conditions.GetEntities()) {
				    // Only sets true, so a condition already fulfilled stays fulfilled even if a
				    // later completed-quest set lacks its id.
				    if (entity.questCompletedState.CompletedQuests.Contains(condition.questCompleteCondition.QuestId)) {
					    condition.isConditionFulfilled = true;
				    }
			    }
		    }
	    }
	}
}
