/*
 * Keeps MaxLand at the highest number of player-owned tiles seen so far. Initialize seeds it with
 * 0; then each time enabled entities gain PlayerOwned, the whole owned group is counted and the
 * record is raised if the count exceeds it.
 */
using Entitas;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class TrackMaxLandSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public TrackMaxLandSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            // Seeding 0 lets Execute and other readers use maxLand.Value without a has check.
            if (!contexts.gameMetaState.hasMaxLand)
            {
                contexts.gameMetaState.SetMaxLand(0);
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(
                GameMatcher.AllOf(GameMatcher.PlayerOwned),
                GroupEvent.Added
            );
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            // Counts the full PlayerOwned group rather than the batch; e.g. with a record of 5 and
            // 6 tiles now owned it becomes 6, while dropping to 4 leaves it at 5.
            int landOwnedCount = contexts.game.GetGroup(GameMatcher.PlayerOwned).count;
            if (landOwnedCount > contexts.gameMetaState.maxLand.Value)
            {
                contexts.gameMetaState.ReplaceMaxLand(landOwnedCount);
            }
        }
    }
}
