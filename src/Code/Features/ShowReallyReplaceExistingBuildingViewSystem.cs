/*
 * When a build command arrives, asks the UI to confirm if the command would replace a different
 * building on the selected cell. Commands flagged ForceReplace skip the prompt. This system only
 * opens the view and leaves the command itself unchanged.
 */
using System.Collections.Generic;
using Code.Lib;
using Code.Tools;
using Code.UI;
using Entitas;

namespace Code.Features
{
    public class ShowReallyReplaceExistingBuildingViewSystem : ReactiveSystem<InputEntity>
    {
        readonly Contexts contexts;

        public ShowReallyReplaceExistingBuildingViewSystem(Contexts _contexts) : base(_contexts.input)
        {
            contexts = _contexts;
        }

        public void TearDown()
        {
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            return _context.CreateCollector(InputMatcher.BuildInputCommand, GroupEvent.Added);
        }

        protected override bool Filter(InputEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<InputEntity> _entities)
        {
            foreach (var inputEntity in _entities)
            {
                var command = inputEntity.buildInputCommand;
                if (command.ForceReplace) continue;

                // The target is the currently selected cell; with no cell selected, this system
                // ignores the command.
                var cellEntity = GridEntityExt.GetSelectedCellEntity(contexts);
                if (cellEntity == null) continue;

                // No prompt appears for a cell without a building, for BuildingType None, or for
                // building the same type again.
                if (cellEntity.hasBuilding
                    && cellEntity.building.Data != BuildingType.None
                    && command.Type != cellEntity.building.Data)
                {
                    Singleton<UiController>.Instance.ShowReallyReplaceExistingBuildingView(cellEntity, command.Type);
                }
            }
        }
    }
}
