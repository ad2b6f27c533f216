/*
 * Fulfills quest conditions when the tile tagged TileTag carries the PlayerOwned flag. A new
 * listener is checked once through the QuestTag index, and this check can only set the flag true.
 * After that, each collected tile with PlayerOwned and QuestTag writes its current ownership into
 * every condition naming its tag.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Entitas;

namespace Code.Features.Quests {
	[Quest]
	public class TileIsPlayerOwnedCondition : IComponent {
		public string TileTag;
	}

	[UsedImplicitly]
	public class TileIsPlayerOwnedConditionSystem : ReactiveSystem<GameEntity>, IInitializeSystem {
		private readonly Contexts contexts;

		private IGroup<QuestEntity> conditions;

		public TileIsPlayerOwnedConditionSystem(Contexts _contexts) : base(_contexts.game) {
			contexts = _contexts;
		}

		public void Initialize() {
			conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.TileIsPlayerOwnedCondition, QuestMatcher.Listening));
			conditions.OnEntityAdded += (_group, _entity, _index, _component) => {
				var condition = _entity.tileIsPlayerOwnedCondition;
				var matchingTile = contexts.game.GetEntityWithQuestTag(condition.TileTag);
				// An unknown tag leaves the condition unfulfilled until a matching tile is
				// collected.
				if (matchingTile == null) return;
				if (matchingTile.isPlayerOwned) {
					_entity.isConditionFulfilled = true;
				}
			};
		}

		protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context) {
			return _context.CreateCollector(GameMatcher.AllOf(GameMatcher.PlayerOwned, GameMatcher.QuestTag));
		}

		protected override bool Filter(GameEntity _entity) {
			return _entity.isEnabled;
		}

		protected override void Execute(List<GameEntity> _entities) {
			foreach (var entity in _entities) {
				foreach (var condition in conditions.GetEntities()) {
					// Ownership is read at Execute time, so a tile whose PlayerOwned flag was
					// removed after collection clears the condition.
					if (entity.questTag.Value == condition.tileIsPlayerOwnedCondition.TileTag) 
						condition.isConditionFulfilled = entity.isPlayerOwned;
				}
			}
		}
	}
}
