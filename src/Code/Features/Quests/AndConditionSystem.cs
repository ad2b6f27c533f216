/*
 * Passes fulfillment of child conditions up to their parent condition in the quest context. The
 * collector fires when a listening child with a ParentCondition gains or loses ConditionFulfilled.
 * The parent is found by its ConditionId and stays fulfilled only while every child sharing that
 * parent id is fulfilled.
 */
using System.Linq;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class AndConditionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public AndConditionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            // AddedOrRemoved means a child that loses fulfillment or stops listening also reaches
            // Execute, so the parent can be cleared.
            return _context.CreateCollector(QuestMatcher.AllOf(
                                                QuestMatcher.ConditionFulfilled,
                                                QuestMatcher.ParentCondition,
                                                QuestMatcher.Listening
                                            ), GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.hasParentCondition;
        }

        protected override void Execute(System.Collections.Generic.List<QuestEntity> _entities)
        {
            foreach (QuestEntity entity in _entities)
            {
                QuestEntity parent = contexts.quest.GetEntityWithConditionId(entity.parentCondition.ConditionId);

                // One unfulfilled child is enough to clear the parent, so its siblings are not
                // scanned.
                if (!entity.isConditionFulfilled)
                {
                    parent.isConditionFulfilled = false;
                    continue;
                }

                // Example: parent C has three children, two already fulfilled and the third just
                // fulfilled. All returns true, so C is set fulfilled. Siblings are taken from the
                // index whether or not they are listening.
                parent.isConditionFulfilled =
                    contexts.quest.GetEntitiesWithParentCondition(entity.parentCondition.ConditionId)
                         .All(_entity => _entity.isConditionFulfilled);
            }
        }
    }
}
