/*
 * Marks AnyTileHasBuilding conditions fulfilled when a player-owned building of the requested type
 * exists. Two paths feed it. A condition that starts listening is checked at once against every
 * current player-owned building. A newly added player-owned building is matched against every
 * listening condition. Fulfillment is only ever set here and never cleared.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;
using UnityEngine;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class AnyTileHasBuildingConditionSystem: ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        /// <summary>
        /// Listening conditions of this kind. The group is built in Initialize, so Execute depends
        /// on Initialize having run first.
        /// </summary>
        private IGroup<QuestEntity> conditions;

        public AnyTileHasBuildingConditionSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            conditions = contexts.quest.GetGroup(QuestMatcher.AllOf(
                                                     QuestMatcher.AnyTileHasBuildingCondition,
                                                     QuestMatcher.Listening));

            // Catches conditions that begin listening after a matching building already stands,
            // which the building trigger alone would miss.
            conditions.OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                if (contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Building, GameMatcher.PlayerOwned)).GetEntities()
                        .Any(a => a.building.Data == _entity.anyTileHasBuildingCondition.BuildingType))
                {
                    _entity.isConditionFulfilled = true;
                }
            };
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // Only additions matter here; removing a building does not unfulfill a condition.
            return _context.CreateCollector(GameMatcher.AllOf(GameMatcher.Building, GameMatcher.PlayerOwned),
                                            GroupEvent.Added);
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.hasBuilding;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> _entities)
        {
            // With no listening conditions there is nothing to update, so the batch is dropped.
            if (conditions.count == 0)
            {
                return;
            }

            foreach (GameEntity e in _entities)
            {
                BuildingType buildingType = e.building.Data;

                // One building can fulfill several conditions that name the same type.
                foreach (QuestEntity _entity in conditions.GetEntities())
                {
                    if (_entity.anyTileHasBuildingCondition.BuildingType == buildingType)
                    {
                        _entity.isConditionFulfilled = true;
                    }
                }
            }
        }
    }
}
