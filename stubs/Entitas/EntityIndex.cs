// Stand-in for Entitas' entity indices (lookup of entities by a component value), written from the game's callers.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public interface IEntityIndex
    {
        string name { get; }
    }

    /// <summary>
    /// Follows a group: getKey receives the entity and the component of the group event (the old
    /// one on removal, null for entities already in the group).
    /// </summary>
    public abstract class AbstractEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : Entity
    {
        readonly Func<TEntity, IComponent, TKey> getKey;

        protected AbstractEntityIndex(string _name, IGroup<TEntity> _group, Func<TEntity, IComponent, TKey> _getKey)
        {
            name = _name;
            getKey = _getKey;
            foreach (var entity in _group.GetEntities())
            {
                AddEntity(getKey(entity, null), entity);
            }
            _group.OnEntityAdded += (_g, _entity, _index, _component) => AddEntity(getKey(_entity, _component), _entity);
            _group.OnEntityRemoved += (_g, _entity, _index, _component) => RemoveEntity(getKey(_entity, _component), _entity);
        }

        public string name { get; }

        protected abstract void AddEntity(TKey _key, TEntity _entity);

        protected abstract void RemoveEntity(TKey _key, TEntity _entity);
    }

    /// <summary>
    /// One entity per key; adding a second entity under a taken key throws.
    /// </summary>
    public class PrimaryEntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : Entity
    {
        readonly Dictionary<TKey, TEntity> index = new Dictionary<TKey, TEntity>();

        public PrimaryEntityIndex(string _name, IGroup<TEntity> _group, Func<TEntity, IComponent, TKey> _getKey)
            : base(_name, _group, _getKey)
        {
        }

        /// <summary>
        /// Null when no entity has the key.
        /// </summary>
        public TEntity GetEntity(TKey _key)
        {
            TEntity entity;
            index.TryGetValue(_key, out entity);
            return entity;
        }

        protected override void AddEntity(TKey _key, TEntity _entity)
        {
            if (index.ContainsKey(_key))
            {
                throw new EntitasException("Entity for key '" + _key + "' already exists in index " + name + "!", "Only one entity per key is allowed in a primary index.");
            }
            index.Add(_key, _entity);
        }

        protected override void RemoveEntity(TKey _key, TEntity _entity)
        {
            index.Remove(_key);
        }
    }

    /// <summary>
    /// Any number of entities per key.
    /// </summary>
    public class EntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : Entity
    {
        readonly Dictionary<TKey, HashSet<TEntity>> index = new Dictionary<TKey, HashSet<TEntity>>();

        public EntityIndex(string _name, IGroup<TEntity> _group, Func<TEntity, IComponent, TKey> _getKey)
            : base(_name, _group, _getKey)
        {
        }

        /// <summary>
        /// The live set for the key, empty when no entity has it; never null.
        /// </summary>
        public HashSet<TEntity> GetEntities(TKey _key)
        {
            HashSet<TEntity> entities;
            if (!index.TryGetValue(_key, out entities))
            {
                entities = new HashSet<TEntity>();
                index.Add(_key, entities);
            }
            return entities;
        }

        protected override void AddEntity(TKey _key, TEntity _entity)
        {
            GetEntities(_key).Add(_entity);
        }

        protected override void RemoveEntity(TKey _key, TEntity _entity)
        {
            GetEntities(_key).Remove(_entity);
        }
    }
}
