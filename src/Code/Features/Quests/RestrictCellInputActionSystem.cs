/*
 * Limits grid input to cells named by quest tags. For each action entity that gains Execute, a
 * non-null tag list creates one input entity per resolvable tag, holding that cell's grid position
 * as a whitelist entry. A null list instead destroys every whitelist entry. Unknown tags are
 * logged and skipped, and existing entries are not removed before new ones are added.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;
using UnityEngine;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class RestrictCellInputActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public RestrictCellInputActionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.RestrictCellInputAction,
                                                               QuestMatcher.Execute));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity e in _entities)
            {
                // Only a null list clears. An empty list adds nothing and keeps existing entries.
                if (e.restrictCellInputAction.Tags != null)
                {
                    foreach (string tag in e.restrictCellInputAction.Tags)
                    {
                        GameEntity cellEntity = contexts.game.GetEntityWithQuestTag(tag);
                        if (cellEntity == null)
                        {
                            Debug.LogError("Invalid cell tag for whitelisting: " + tag);
                            continue;
                        }

                        // Whitelist entries build up across actions until an action with a null
                        // list clears them.
                        contexts.input.CreateEntity().AddGridInputWhiteList(cellEntity.GetCellPosition());
                    }
                }
                else
                {
                    // GetEntities returns an array snapshot, so destroying entities during the
                    // loop does not disturb iteration.
                    foreach (InputEntity entity in contexts.input.GetGroup(InputMatcher.GridInputWhiteList).GetEntities())
                    {
                        contexts.input.DestroyEntity(entity);
                    }
                }
            }
        }
    }
}
