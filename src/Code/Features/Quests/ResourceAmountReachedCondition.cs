/*
 * Fulfills quest conditions when the view model's total available resources cover the condition's
 * Min list, as decided by EconomyUtils.CanPayCostWithRes. Evaluation runs whenever
 * TotalAvailableResources is collected. It also runs the moment a condition starts listening, if
 * that component already exists.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Entitas;
using Code.Tools;

namespace Code.Features.Quests {
    [Quest]
    public class ResourceAmountReachedCondition : IComponent {
        public List<double> Min;
    }

	[UsedImplicitly]
    public class ResourceAmountReachedConditionSystem : ReactiveSystem<ViewModelEntity>, IInitializeSystem 
    {
        private readonly Contexts contexts;

	    private IGroup<QuestEntity> conditions;
		
	    public ResourceAmountReachedConditionSystem(Contexts _contexts) : base(_contexts.viewModel) {
		    contexts = _contexts;
	    }

	    public void Initialize() {
		    conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.ResourceAmountReachedCondition, QuestMatcher.Listening));
		    conditions.OnEntityAdded += (_group, _entity, _index, _component) => {
			    // Execute ignores its list, so null is passed to reuse the full re-evaluation of
			    // every listening condition.
			    if (contexts.viewModel.hasTotalAvailableResources) Execute(null);
			};
		}

        protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context) {
            return _context.CreateCollector(ViewModelMatcher.TotalAvailableResources);
        }

        protected override bool Filter(ViewModelEntity _entity) {
            return _entity.isEnabled;
        }

	    protected override void Execute(List<ViewModelEntity> _entities) {
		    if (conditions.count == 0) return;

		    foreach (var condition in conditions.GetEntities()) {
			    // The result is reassigned on every run, so the flag is cleared again whenever
			    // CanPayCostWithRes later returns false.
			    condition.isConditionFulfilled = EconomyUtils.CanPayCostWithRes(condition.resourceAmountReachedCondition.Min, contexts.viewModel.totalAvailableResources.Amount);
		    }
	    }
	}
}
