/*
 * Opens the claim land dialog when the selected grid cell isn't owned by the player. If the
 * selection is cleared or moves to an owned cell while that dialog is the current view, it closes
 * the dialog.
 */
using System.Collections.Generic;
using Code.Lib;
using Code.Tools;
using Code.UI;
using Entitas;

namespace Code.Systems.Input
{
    /// <summary>
    /// The player can open the ReallyClaimLandView only if the land is claimable
    /// </summary>
    public class OpenClaimLandMenuOnGridSelectionSystem : ReactiveSystem<InputEntity>
    {
        private readonly Contexts contexts;

        public OpenClaimLandMenuOnGridSelectionSystem(Contexts _contexts) : base(_contexts.input)
        {
            contexts = _contexts;
        }

        protected override bool Filter(InputEntity _entity) => true;

        protected override void Execute(List<InputEntity> _entities)
        {
            // The collected entities are not read. The current selection is looked up once per
            // batch, so several selection changes in one frame act as one.
            GameEntity cell = contexts.GetSelectedCellEntity();
            if (cell != null)
            {
                if (!cell.isPlayerOwned)
                {
                    Singleton<UiController>.Instance.ShowReallyClaimLandView(cell);
                    return;
                }
            }
            if (Singleton<UiController>.Instance.CurrentView == Singleton<UiController>.Instance.ReallyClaimLandView)
            {
                Singleton<UiController>.Instance.ReallyClaimLandView.Hide();
            }
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            return _context.CreateCollector(InputMatcher.SelectedGridCell, GroupEvent.AddedOrRemoved);
        }
    }
}
