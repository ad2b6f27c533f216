/*
 * Reacts to each new ClaimLandEffectEvent in the GameEvents context by asking the UI controller to
 * show the claim-effect popup for the event's cell.
 */
using System.Collections.Generic;
using Code.Lib;
using Code.UI;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Shows the popup listing what claiming a cell unlocks.
    /// </summary>
    public class ShowClaimLandEffectPopupViewSystem : ReactiveSystem<GameEventsEntity>
    {
        private readonly Contexts contexts;

        public ShowClaimLandEffectPopupViewSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEventsEntity _entity) => true;

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            foreach (GameEventsEntity e in _entities)
            {
                // Makes one popup request per collected event, passing the cells in collection
                // order.
                Singleton<UiController>.Instance.ShowClaimLandEffectPopupView(e.claimLandEffectEvent.Cell);
            }
        }

        protected override Collector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            // Only additions are collected, so removing the event component later shows nothing.
            return _context.CreateCollector(Matcher<GameEventsEntity>.AllOf(GameEventsMatcher.ClaimLandEffectEvent), GroupEvent.Added);
        }
    }
}
