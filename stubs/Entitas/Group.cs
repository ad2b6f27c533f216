// Stand-in for Entitas' groups (entities matching a matcher, with change events), written from the game's callers.
using System.Collections.Generic;

namespace Entitas
{
    public delegate void GroupChanged<TEntity>(IGroup<TEntity> _group, TEntity _entity, int _index, IComponent _component) where TEntity : Entity;

    public delegate void GroupUpdated<TEntity>(IGroup<TEntity> _group, TEntity _entity, int _index, IComponent _previousComponent, IComponent _newComponent) where TEntity : Entity;

    public interface IGroup<TEntity> where TEntity : Entity
    {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        event GroupUpdated<TEntity> OnEntityUpdated;

        int count { get; }

        TEntity[] GetEntities();

        TEntity GetSingleEntity();
    }

    /// <summary>
    /// Kept current by its context. A replace of a matched component fires Removed(previous),
    /// Added(new) and then Updated(previous, new).
    /// </summary>
    sealed class Group<TEntity> : IGroup<TEntity> where TEntity : Entity
    {
        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;
        public event GroupUpdated<TEntity> OnEntityUpdated;

        readonly IMatcher<TEntity> matcher;
        readonly HashSet<TEntity> entities = new HashSet<TEntity>();
        TEntity[] entitiesCache;

        public Group(IMatcher<TEntity> _matcher)
        {
            matcher = _matcher;
        }

        public int count
        {
            get { return entities.Count; }
        }

        /// <summary>
        /// A snapshot that stays valid while the group changes.
        /// </summary>
        public TEntity[] GetEntities()
        {
            if (entitiesCache == null)
            {
                entitiesCache = new TEntity[entities.Count];
                entities.CopyTo(entitiesCache);
            }
            return entitiesCache;
        }

        /// <summary>
        /// Null for no entity; throws for more than one.
        /// </summary>
        public TEntity GetSingleEntity()
        {
            if (entities.Count == 0)
            {
                return null;
            }
            if (entities.Count > 1)
            {
                throw new EntitasException("Cannot get the single entity from group " + matcher + "!", "The group contains " + entities.Count + " entities.");
            }
            return GetEntities()[0];
        }

        /// <summary>
        /// Updates membership and returns the event to raise (Added, Removed or none).
        /// </summary>
        internal GroupChanged<TEntity> HandleEntity(TEntity _entity)
        {
            if (matcher.Matches(_entity))
            {
                if (entities.Add(_entity))
                {
                    entitiesCache = null;
                    return OnEntityAdded;
                }
            }
            else if (entities.Remove(_entity))
            {
                entitiesCache = null;
                return OnEntityRemoved;
            }
            return null;
        }

        internal void UpdateEntity(TEntity _entity, int _index, IComponent _previousComponent, IComponent _newComponent)
        {
            if (entities.Contains(_entity))
            {
                OnEntityRemoved?.Invoke(this, _entity, _index, _previousComponent);
                OnEntityAdded?.Invoke(this, _entity, _index, _newComponent);
                OnEntityUpdated?.Invoke(this, _entity, _index, _previousComponent, _newComponent);
            }
        }

        public override string ToString()
        {
            return "Group(" + matcher + ")";
        }
    }
}
