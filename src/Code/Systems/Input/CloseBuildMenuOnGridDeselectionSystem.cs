/*
 * Hides the global build menu when the selected grid cell component is removed and no cell is
 * selected any more.
 */
using System.Collections.Generic;
using Code.Lib;
using Code.Tools;
using Code.UI;
using Entitas;

namespace Code.Systems.Input
{
    public class CloseBuildMenuOnGridDeselectionSystem : ReactiveSystem<InputEntity>
    {
        readonly Contexts contexts;

        public CloseBuildMenuOnGridDeselectionSystem(Contexts _contexts) : base(_contexts.input)
        {
            contexts = _contexts;
        }

        protected override bool Filter(InputEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<InputEntity> _entities)
        {
            // The selection is looked up again at execution time; if a cell is selected by then,
            // the menu stays open.
            var selectedEntity = GridEntityExt.GetSelectedCellEntity(contexts);
            if (selectedEntity != null) return;

            // One hide call is made per batch, however many removals the batch collected.
            Singleton<UiController>.Instance.HideGlobalBuildMenuIfActive();
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            return _context.CreateCollector(InputMatcher.SelectedGridCell, GroupEvent.Removed);
        }
    }
}
