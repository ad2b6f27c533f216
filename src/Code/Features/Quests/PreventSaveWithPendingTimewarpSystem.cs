/*
 * Keeps saving suppressed while any time-leap, fast-forward result or apply event exists. After
 * any add or removal of those components, it checks the group. It either creates one retained
 * app-state entity carrying SaveSuppressed, or releases and destroys that entity once the group is
 * empty.
 */
using System.Collections.Generic;
using Code.Tools.GameData;
using Entitas;

namespace Code.Features.Quests
{
    public class PreventSaveWithPendingTimewarpSystem : ReactiveSystem<GameEventsEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;
        private IAnyOfMatcher<GameEventsEntity> eventMatcher;

        private IGroup<GameEventsEntity> eventGroup;
        private AppStateEntity saveSuppressor;


        public PreventSaveWithPendingTimewarpSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }


        public void Initialize()
        {
            // eventMatcher is assigned in GetTrigger, which the ReactiveSystem base constructor
            // calls, so it is already set here.
            eventGroup = contexts.gameEvents.GetGroup(eventMatcher);
        }


        protected override Collector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            eventMatcher = Matcher<GameEventsEntity>.AnyOf(GameEventsMatcher.TimeLeapEvent,
                GameEventsMatcher.ApplyFastforwardResultEvent, GameEventsMatcher.FastforwardResultEvent);

            return _context.CreateCollector(eventMatcher, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            if (eventGroup.count > 0)
            {
                // Only create a single suppressor.
                if (saveSuppressor == null)
                {
                    // The retain taken here is released in the branch below, just before the
                    // entity is destroyed.
                    saveSuppressor = contexts.appState.CreateEntity();
                    saveSuppressor.AddSaveSuppressed("PendingTimewarp");
                    saveSuppressor.Retain(this);
                }
            }
            else if (eventGroup.count == 0 && saveSuppressor != null)
            {
                saveSuppressor.Release(this);
                contexts.appState.DestroyEntity(saveSuppressor);
                saveSuppressor = null;
            }
        }
    }
}
