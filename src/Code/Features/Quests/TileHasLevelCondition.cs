/*
 * Fulfills quest conditions when the tile tagged TileTag has reached at least the given Level. A
 * new listener is checked once through the QuestTag index, and only a true result is written.
 * Later, each collected game entity with Level and QuestTag reassigns the flag of every condition
 * naming its tag.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Entitas;

namespace Code.Features.Quests {
	[Quest]
	public class TileHasLevelCondition : IComponent {
		public string TileTag;
		public int Level;
	}

	[UsedImplicitly]
	public class TileHasLevelConditionSystem : ReactiveSystem<GameEntity>, IInitializeSystem {
		private readonly Contexts contexts;

		private IGroup<QuestEntity> conditions;

		public TileHasLevelConditionSystem(Contexts _contexts) : base(_contexts.game) {
			contexts = _contexts;
		}

		public void Initialize() {
			conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.TileHasLevelCondition, QuestMatcher.Listening));
			conditions.OnEntityAdded += (_group, _entity, _index, _component) => {
				var condition = _entity.tileHasLevelCondition;
				var matchingTile = contexts.game.GetEntityWithQuestTag(condition.TileTag);
				if (matchingTile == null) return;
				// An untagged or level-less tile leaves the flag untouched until the tile is
				// collected with a Level.
				if (!matchingTile.hasLevel) return;
				if (matchingTile.level.Data >= condition.Level) {
					_entity.isConditionFulfilled = true;
				}
			};
		}

		protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context) {
			return _context.CreateCollector(GameMatcher.AllOf(GameMatcher.Level, GameMatcher.QuestTag));
		}

		protected override bool Filter(GameEntity _entity) {
			return _entity.hasLevel && _entity.hasQuestTag;
		}

		protected override void Execute(List<GameEntity> _entities) {
			foreach (var entity in _entities) {
				foreach (var condition in conditions.GetEntities()) {
					// The comparison is inclusive: with Level 3, a tile level of 2 clears the
					// flag, while 3 or 4 sets it.
					if (entity.questTag.Value == condition.tileHasLevelCondition.TileTag) condition.isConditionFulfilled = entity.level.Data >= condition.tileHasLevelCondition.Level;
				}
			}
		}
	}
}
