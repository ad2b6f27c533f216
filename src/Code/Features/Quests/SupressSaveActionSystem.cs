/*
 * Toggles save suppression from actions. Activating creates an app-state entity tagged with the
 * action's reason. Deactivating destroys every SaveSuppressed entity whose reason matches. Keying
 * by reason lets several suppressions overlap and be lifted independently.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Lib;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;
using UnityEngine;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class SupressSaveActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public SupressSaveActionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.SuppressSaveAction, QuestMatcher.Execute));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            // Every collected entity is processed; there is no isEnabled check here.
            return true;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity entity in _entities)
            {
                SuppressSaveAction supressAction = entity.suppressSaveAction;

                if (supressAction.Activate)
                {
                    // Activating twice with one reason creates two entities, and a single
                    // deactivation with that reason removes both.
                    contexts.appState.CreateEntity().AddSaveSuppressed(supressAction.Reason);
                    continue;
                }

                // Where is evaluated lazily, but over the array snapshot from GetEntities, so
                // destroying entities during enumeration does not change the sequence.
                IEnumerable<AppStateEntity> toDestroy = contexts.appState.GetGroup(AppStateMatcher.SaveSuppressed)
                                                                  .GetEntities().Where(a => a.saveSuppressed.Reason == supressAction.Reason);

                foreach (AppStateEntity app in toDestroy)
                {
                    contexts.appState.DestroyEntity(app);
                }
            }
        }
    }
}
