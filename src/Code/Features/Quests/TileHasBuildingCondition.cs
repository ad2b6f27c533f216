/*
 * Fulfills quest conditions when the tile tagged with TileTag holds a building of the required
 * BuildingType. When a condition starts listening, it looks up its tile through the QuestTag
 * index, and this check can only set the flag true. After that, each collected game entity with
 * both Building and QuestTag updates every condition naming its tag, either setting or clearing
 * the flag.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Entitas;

namespace Code.Features.Quests {
    [Quest]
    public class TileHasBuildingCondition : IComponent {
        public string TileTag;
        public BuildingType BuildingType;
    }

    [UsedImplicitly]
    public class TileHasBuildingConditionSystem : ReactiveSystem<GameEntity>, IInitializeSystem {
		private readonly Contexts contexts;

		private IGroup<QuestEntity> conditions;

	    public TileHasBuildingConditionSystem(Contexts _contexts) : base(_contexts.game) {
	        contexts = _contexts;
		}

		public void Initialize() {
			conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.TileHasBuildingCondition, QuestMatcher.Listening));
			conditions.OnEntityAdded += (_group, _entity, _index, _component) => {
				var condition = _entity.tileHasBuildingCondition;
				var matchingTile = contexts.game.GetEntityWithQuestTag(condition.TileTag);
				// A missing tile, or one without a Building, leaves the flag as it was.
				if (matchingTile != null && matchingTile.hasBuilding && matchingTile.building.Data == condition.BuildingType) {
					_entity.isConditionFulfilled = true;
				}
			};
		}

	    protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context) {
	        return _context.CreateCollector(GameMatcher.AllOf(GameMatcher.Building, GameMatcher.QuestTag));
	    }

	    protected override bool Filter(GameEntity _entity) {
            return _entity.hasBuilding && _entity.hasQuestTag;
	    }

	    protected override void Execute(List<GameEntity> _entities) {
		    if (conditions.count == 0) return;

		    foreach (var entity in _entities) {
				var buildingType = entity.building.Data;
			    foreach (var condition in conditions.GetEntities()) {
				    if (condition.tileHasBuildingCondition.TileTag == entity.questTag.Value) {
					    // Example: a condition wanting type A on tag T becomes false if T's tile
					    // is collected with a building of type B.
					    condition.isConditionFulfilled = condition.tileHasBuildingCondition.BuildingType == buildingType;
				    }
			    }
		    }
	    }
    }
}
