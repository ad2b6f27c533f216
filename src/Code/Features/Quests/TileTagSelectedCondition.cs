/*
 * Tracks whether the currently selected grid cell carries the tag a condition names. Whenever
 * SelectedGridCell is added to or removed from an input entity, every listening condition is
 * recomputed from the selected cell. No handler runs when a condition starts listening, so a
 * condition is first evaluated at the next selection change.
 */
using System.Collections.Generic;
using Code.Tools;
using JetBrains.Annotations;
using Entitas;

namespace Code.Features.Quests {
    [Quest]
    public class TileTagSelectedCondition : IComponent {
        public string TileTag;
    }

    [UsedImplicitly]
    public class TileTagSelectedConditionSystem : ReactiveSystem<InputEntity>, IInitializeSystem {
		private readonly Contexts contexts;

		private IGroup<QuestEntity> conditions;

	    public TileTagSelectedConditionSystem(Contexts _contexts) : base(_contexts.input) {
	        contexts = _contexts;
	    }

	    public void Initialize() {
	        conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.TileTagSelectedCondition, QuestMatcher.Listening));
	    }

	    protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context) {
	        return _context.CreateCollector(InputMatcher.SelectedGridCell.AddedOrRemoved());
	    }

	    protected override bool Filter(InputEntity _entity) {
	        return _entity.isEnabled;
	    }

	    protected override void Execute(List<InputEntity> _entities) {
		    var cellEntity = contexts.GetSelectedCellEntity();
		    // With no selection or an untagged cell, every listening condition is cleared rather
		    // than left holding the previous result.
		    if (cellEntity == null || !cellEntity.hasQuestTag) {
			    foreach (var condition in conditions.GetEntities()) { condition.isConditionFulfilled = false; }

			    return;
		    }

		    var tag = cellEntity.questTag.Value;
		    foreach (var condition in conditions.GetEntities()) {
			    // The tag must match exactly, so selecting another tagged cell clears conditions
			    // naming the previous tag.
			    condition.isConditionFulfilled = tag == condition.tileTagSelectedCondition.TileTag;
		    }
	    }
    }
}
