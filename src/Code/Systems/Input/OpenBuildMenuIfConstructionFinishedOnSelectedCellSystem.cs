/*
 * Opens the global build list when construction ends on the currently selected cell and leaves
 * that cell without a building.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Lib;
using Code.Tools;
using Code.UI;
using Entitas;

namespace Code.Systems.Input
{
    public class OpenBuildMenuIfConstructionFinishedOnSelectedCellSystem : ReactiveSystem<GameEntity>
    {
        readonly Contexts contexts;

        public OpenBuildMenuIfConstructionFinishedOnSelectedCellSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            // Drops entities whose Construction was added again before this system ran.
            return !_entity.hasConstruction;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            var selectedEntity = GridEntityExt.GetSelectedCellEntity(contexts);
            if (selectedEntity == null) return;

            foreach (var entity in _entities)
            {
                // Only the selected cell matters; other finished constructions are ignored.
                if (entity != selectedEntity) continue;

                // A missing Building component and BuildingType None both count as an empty cell
                // here.
                if (!entity.hasBuilding || entity.building.Data == BuildingType.None)
                {
                    Singleton<UiController>.Instance.ShowGlobalBuildListView();
                }
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.Construction, GroupEvent.Removed);
        }
    }
}
