/*
 * Filter keeps positioned entities with at least one stalled entry. Execute turns the flag indices
 * into resource names and shows red stationary text at the cell's world position, mapped through
 * the render terrain map.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Lib;
using Entitas;

namespace Code.Systems.Render
{
    /// <summary>
    /// Pops a message over a cell that starts lacking inputs or upkeep, naming the missing
    /// resources, e.g. "Needs Wood".
    /// </summary>
    public class ShowStarvationSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public ShowStarvationSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            // A stall component whose entries are all false shows no message.
            return _entity.hasResourceConsumptionStalled && _entity.hasPosition
                                                         && _entity.resourceConsumptionStalled.Data.Contains(true);
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                // Index i of Data is read as ResourceType i; for example, flags [false, true,
                // true] name the types at indices 1 and 2.
                var missing = e.resourceConsumptionStalled.Data
                    .Select((_stalled, _index) => _stalled ? ((ResourceType)_index).ToString() : null)
                    .Where(_name => _name != null);
                UnityEngine.Vector3 worldPosition = contexts.render.terrainMap.Map.GridToWorld(e.position.Pos);
                Singleton<FloatingTextMessageController>.Instance.ShowStationaryMessage(worldPosition,
                    UnityEngine.Color.red, "Needs " + string.Join(", ", missing));
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // Replacing the component also counts as Added in Entitas, so a changed stall shows a
            // new message.
            return _context.CreateCollector(GameMatcher.ResourceConsumptionStalled, GroupEvent.Added);
        }
    }
}
