/*
 * Pays out a quest's reward when its state becomes Collect, then marks it Collected. The collector
 * fires on entities entering the QuestId+State group. In Entitas this also happens when State is
 * replaced, so a ReplaceState(Collect) made elsewhere, such as by the overview's collect button,
 * is picked up on the next Execute.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;
using Gamelogic.Grids2;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class CollectQuestRewardsSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        readonly Contexts contexts;

        public CollectQuestRewardsSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(Matcher<QuestEntity>.AllOf(QuestMatcher.QuestId, QuestMatcher.State), GroupEvent.Added);
        }
		protected override bool Filter(QuestEntity _entity)
		{
			return _entity.isEnabled && _entity.hasState;
		}

		protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (var e in _entities)
            {
                // Only Collect is acted on, and it moves to Collected even without a reward, so a
                // later trigger on the same entity does not pay it again.
                if (e.state.Value == State.States.Collect)
                {
                    if (e.hasReward)
                    {
                        Reward reward = e.reward;
                        if (reward.Premium > 0)
                        {
						}
                        if (reward.Resources != null)
                        {
                            // Resources go to the grid entity at the origin, and the same point is
                            // passed as both positions to TryStoreInCell.
                            GameEntity grid = contexts.game.GetGridEntity(GridPoint2.Zero);
                            // Reads indexes 0 to 4 of Resources, so the list must hold at least
                            // five entries. Each index is passed along with its amount, and
                            // non-positive amounts are skipped.
                            for (int i = 0; i < 5; i++)
                            {
                                if (reward.Resources[i] > 0)
                                {
                                    EconomyUtils.TryStoreInCell(contexts, grid, reward.Resources[i], i, GridPoint2.Zero, GridPoint2.Zero, false);
                                }
                            }
                        }
                    }
                    e.ReplaceState(State.States.Collected);
                }
            }
        }
    }
}
