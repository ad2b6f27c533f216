/*
 * Marks quest conditions fulfilled once the prestige gained on reset reaches 5. The system reacts
 * to the view-model PrestigeGainedOnReset component and also runs as soon as a condition starts
 * listening, if that component already exists. Each run recomputes every listening condition, so
 * the flag is cleared as well as set.
 */
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using Entitas;

namespace Code.Features.Quests {
    [Quest]
    public class PlayerIsGainingPrestigeCondition : IComponent {
        
    }

	[UsedImplicitly]
    public class PlayerIsGainingPrestigeConditionSystem : ReactiveSystem<ViewModelEntity>, IInitializeSystem 
    {
        private readonly Contexts contexts;

	    private IGroup<QuestEntity> conditions;
		
	    public PlayerIsGainingPrestigeConditionSystem(Contexts _contexts) : base(_contexts.viewModel) {
		    contexts = _contexts;
	    }

	    public void Initialize() {
		    conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.PlayerIsGainingPrestigeCondition, QuestMatcher.Listening));
		    conditions.OnEntityAdded += (_group, _entity, _index, _component) => {
			    // Execute never reads its list argument, so passing null lets this handler reuse
			    // the same full evaluation.
			    if (contexts.viewModel.hasPrestigeGainedOnReset) Execute(null);
			};
		}

        protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context) {
            return _context.CreateCollector(ViewModelMatcher.PrestigeGainedOnReset);
        }

        protected override bool Filter(ViewModelEntity _entity) {
            return _entity.isEnabled;
        }

	    protected override void Execute(List<ViewModelEntity> _entities) {
		    if (conditions.count == 0) return;

		    foreach (var condition in conditions.GetEntities()) {
			    // Example: Total 4 gives false, and 5 or more gives true; with no
			    // PrestigeGainedOnReset component the flag is cleared.
			    condition.isConditionFulfilled = contexts.viewModel.hasPrestigeGainedOnReset &&
			                                     contexts.viewModel.prestigeGainedOnReset.Total >= 5;
		    }
	    }
	}
}
