/*
 * Opens the fast-forward result popup with the event's data each time the unique result component
 * is added.
 */
using System.Collections.Generic;
using Code.Lib;
using Entitas;
using UnityEngine;

namespace Code.Systems.Input
{
    public class ShowFastForwardResultViewSystem : ReactiveSystem<GameEventsEntity>
    {
        private readonly Contexts contexts;

        public ShowFastForwardResultViewSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            // Drops entities that lost the component before Execute ran.
            return _entity.hasFastforwardResultEvent;
        }

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            var instance = Singleton<UI.UiController>.Instance;
            // The component is unique, so the first collected entity carries the one result that
            // is shown.
            instance.ShowFastForwardResultView(_entities[0].fastforwardResultEvent, 1.2f);
        }

        protected override Collector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            return _context.CreateCollector(GameEventsMatcher.FastforwardResultEvent,
                GroupEvent.Added);
        }
    }
}
