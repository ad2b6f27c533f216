// Stand-in for Entitas' collectors and trigger helpers (entities gathered from group events), written from the game's callers.
using System.Collections.Generic;

namespace Entitas
{
    public enum GroupEvent
    {
        Added,
        Removed,
        AddedOrRemoved
    }

    public interface ICollector<TEntity> where TEntity : Entity
    {
        HashSet<TEntity> collectedEntities { get; }

        void ClearCollectedEntities();
    }

    /// <summary>
    /// Gathers the entities reported by the chosen events of its groups until cleared. A replace
    /// raises Removed and Added, so both kinds of collector see replaced entities.
    /// </summary>
    public class Collector<TEntity> : ICollector<TEntity> where TEntity : Entity
    {
        public HashSet<TEntity> collectedEntities { get; } = new HashSet<TEntity>();

        public Collector(IGroup<TEntity>[] _groups, GroupEvent[] _groupEvents)
        {
            if (_groups.Length != _groupEvents.Length)
            {
                throw new EntitasException("Cannot create a collector!", "Pass one group event per group.");
            }
            for (int i = 0; i < _groups.Length; i++)
            {
                if (_groupEvents[i] != GroupEvent.Removed)
                {
                    _groups[i].OnEntityAdded += AddEntity;
                }
                if (_groupEvents[i] != GroupEvent.Added)
                {
                    _groups[i].OnEntityRemoved += AddEntity;
                }
            }
        }

        public void ClearCollectedEntities()
        {
            collectedEntities.Clear();
        }

        void AddEntity(IGroup<TEntity> _group, TEntity _entity, int _index, IComponent _component)
        {
            // Unlike Entitas, which retains each newly collected entity and releases it when the
            // collection is cleared, this stub only keeps the reference.
            collectedEntities.Add(_entity);
        }
    }

    /// <summary>
    /// A matcher paired with the group event a collector listens to.
    /// </summary>
    public struct TriggerOnEvent<TEntity> where TEntity : Entity
    {
        public readonly IMatcher<TEntity> matcher;
        public readonly GroupEvent groupEvent;

        public TriggerOnEvent(IMatcher<TEntity> _matcher, GroupEvent _groupEvent)
        {
            matcher = _matcher;
            groupEvent = _groupEvent;
        }
    }

    public static class TriggerOnEventMatcherExtension
    {
        public static TriggerOnEvent<TEntity> Added<TEntity>(this IMatcher<TEntity> _matcher) where TEntity : Entity
        {
            return new TriggerOnEvent<TEntity>(_matcher, GroupEvent.Added);
        }

        public static TriggerOnEvent<TEntity> AddedOrRemoved<TEntity>(this IMatcher<TEntity> _matcher) where TEntity : Entity
        {
            return new TriggerOnEvent<TEntity>(_matcher, GroupEvent.AddedOrRemoved);
        }
    }

    public static class CollectorContextExtension
    {
        public static Collector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> _context, IMatcher<TEntity> _matcher, GroupEvent _groupEvent = GroupEvent.Added) where TEntity : Entity
        {
            return new Collector<TEntity>(new[] { _context.GetGroup(_matcher) }, new[] { _groupEvent });
        }

        public static Collector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> _context, TriggerOnEvent<TEntity> _trigger) where TEntity : Entity
        {
            return CreateCollector(_context, _trigger.matcher, _trigger.groupEvent);
        }
    }
}
