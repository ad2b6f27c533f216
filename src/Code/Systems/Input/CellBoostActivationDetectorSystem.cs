/*
 * Watches Level components being replaced on game entities and, for cells with a building, creates
 * one BoostLevelChangedEvent for each boost crossed. The handler is attached in Initialize and
 * detached in TearDown. GetGroup returns the same cached group for the same matcher, so the detach
 * hits the group that was subscribed.
 */
using Code.Features;
using Entitas;

namespace Code.Systems.Input
{
    public class CellBoostActivationDetectorSystem : IInitializeSystem, ITearDownSystem
    {
        private readonly Contexts contexts;

        public CellBoostActivationDetectorSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            var group = contexts.game.GetGroup(GameMatcher.Level);
            // OnEntityUpdated fires when an existing Level is replaced, not when one is first
            // added or removed.
            group.OnEntityUpdated += LevelGroupOnOnEntityUpdated;
        }

        public void TearDown()
        {
            var group = contexts.game.GetGroup(GameMatcher.Level);
            group.OnEntityUpdated -= LevelGroupOnOnEntityUpdated;
        }

        private void LevelGroupOnOnEntityUpdated(IGroup<GameEntity> _group, GameEntity _entity, int _index,
            IComponent _previouscomponent, IComponent _newcomponent)
        {
            if (!_entity.hasBuilding)
                return;
            Level previousLevel = _previouscomponent as Level;
            Level newLevel = _newcomponent as Level;
            int fLevel = 0;
            int tLevel = 0;
            if (previousLevel != null)
            {
                fLevel = previousLevel.Data;
            }

            if (newLevel != null)
            {
                tLevel = newLevel.Data;
            }
            else
            {
                // if we reset the level on a building we don't care about boosts any longer.
                return;
            }

            BuildingType type = _entity.building.Data;
            // Boost indices from the count at the old level up to, but not including, the count at
            // the new level are announced. Example: counts of 1 and 3 give events for indices 1
            // and 2; a level drop gives from >= to and no events.
            var from = BalanceTools.CountBoosts(type, fLevel);
            var to = BalanceTools.CountBoosts(type, tLevel);
            for (var i = from; i < to; i++)
            {
                var newEvent = contexts.gameEvents.CreateEntity();
                // Each event stores the cell entity and the level of that boost, which the popup
                // view queues for display.
                newEvent.AddBoostLevelChangedEvent(_entity, BalanceTools.LevelOfBoost(type, i));
            }
        }
    }
}
