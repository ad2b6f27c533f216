/*
 * Opens the global build list when the selected grid cell changes to a cell whose Building data is
 * None.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Lib;
using Code.Tools;
using Code.UI;
using Entitas;

namespace Code.Systems.Input
{
    public class OpenBuildMenuOnGridSelectionSystem : ReactiveSystem<InputEntity>
    {
        readonly Contexts contexts;

        public OpenBuildMenuOnGridSelectionSystem(Contexts _contexts) : base(_contexts.input)
        {
            contexts = _contexts;
        }

        protected override bool Filter(InputEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<InputEntity> _entities)
        {
            var selectedEntity = GridEntityExt.GetSelectedCellEntity(contexts);
            // The system is also triggered on removal; if no cell is selected at execution time,
            // it does nothing.
            if (selectedEntity == null) return;

            // Unlike the construction-finished check, a cell with no Building component at all
            // does not open the list here.
            if (selectedEntity.hasBuilding && selectedEntity.building.Data == BuildingType.None)
            {
                Singleton<UiController>.Instance.ShowGlobalBuildListView();
            }
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            return _context.CreateCollector(InputMatcher.SelectedGridCell, GroupEvent.AddedOrRemoved);
        }
    }
}
