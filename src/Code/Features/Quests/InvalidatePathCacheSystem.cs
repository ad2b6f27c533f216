/*
 * Empties the path cache whenever an entity gains or loses the PlayerOwned component.
 */
using Entitas;

namespace Code.Features.Quests
{
    public class InvalidatePathCacheSystem : IInitializeSystem
    {
        private readonly Contexts contexts;
        private bool subscribed;

        public InvalidatePathCacheSystem(Contexts _contexts)
        {
            this.contexts = _contexts;
        }

        public void Initialize()
        {
            // The flag keeps a second Initialize call from attaching duplicate handlers, each of
            // which would clear the cache again.
            if (!subscribed) {
                contexts.game.GetGroup(GameMatcher.PlayerOwned).OnEntityAdded += (_group, _entity, _index, _component) => contexts.cache.ClearPathCache();
                contexts.game.GetGroup(GameMatcher.PlayerOwned).OnEntityRemoved += (_group, _entity, _index, _component) => contexts.cache.ClearPathCache();
                subscribed = true;
            }
        }
    }
}
