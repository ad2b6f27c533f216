// Stand-in for Entitas' Context (entity creation, cached groups, entity indices), written from the game's callers.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public interface IContext
    {
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : Entity
    {
        IGroup<TEntity> GetGroup(IMatcher<TEntity> _matcher);
    }

    public interface IContexts
    {
    }

    /// <summary>
    /// Names and types of a context's component slots.
    /// </summary>
    public class ContextInfo
    {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string _name, string[] _componentNames, Type[] _componentTypes)
        {
            name = _name;
            componentNames = _componentNames;
            componentTypes = _componentTypes;
        }
    }

    /// <summary>
    /// Creates entities with a fixed number of component slots and keeps one group per matcher up
    /// to date as components are added, replaced and removed.
    /// </summary>
    public class Context<TEntity> : IContext<TEntity> where TEntity : Entity, new()
    {
        readonly int totalComponents;
        readonly int startCreationIndex;
        readonly ContextInfo contextInfo;
        int creationIndex;

        readonly HashSet<TEntity> entities = new HashSet<TEntity>();
        TEntity[] entitiesCache;
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] groupsForIndex;
        readonly Dictionary<string, IEntityIndex> entityIndices = new Dictionary<string, IEntityIndex>();

        public Context(int _totalComponents, int _startCreationIndex, ContextInfo _contextInfo)
        {
            totalComponents = _totalComponents;
            startCreationIndex = _startCreationIndex;
            creationIndex = _startCreationIndex;
            contextInfo = _contextInfo;
            groupsForIndex = new List<Group<TEntity>>[_totalComponents];
        }

        public TEntity CreateEntity()
        {
            // Unlike Entitas, which reuses destroyed entities from a pool and retains each new
            // entity for its context, this stub always allocates a fresh entity and raises no
            // entity-created event.
            var entity = new TEntity();
            entity.Initialize(creationIndex++, totalComponents);
            entities.Add(entity);
            entitiesCache = null;
            entity.OnComponentAdded += UpdateGroupsComponentAddedOrRemoved;
            entity.OnComponentRemoved += UpdateGroupsComponentAddedOrRemoved;
            entity.OnComponentReplaced += UpdateGroupsComponentReplaced;
            return entity;
        }

        /// <summary>
        /// Removes all components (groups and entity handlers see each removal), then disables the
        /// entity.
        /// </summary>
        public void DestroyEntity(TEntity _entity)
        {
            if (_entity == null || !entities.Contains(_entity))
            {
                throw new EntitasException("Cannot destroy " + _entity + "!", "The entity is not part of context " + contextInfo.name + ".");
            }
            // Unlike Entitas, this stub raises no will-be-destroyed or destroyed event on the
            // context, and it does not keep the entity for later reuse.
            _entity.InternalDestroy();
            entities.Remove(_entity);
            entitiesCache = null;
        }

        /// <summary>
        /// A snapshot: destroying entities while iterating it is safe.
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
        /// Returns the one group for matchers with equal index sets, creating and filling it on
        /// first request.
        /// </summary>
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> _matcher)
        {
            Group<TEntity> group;
            if (groups.TryGetValue(_matcher, out group))
            {
                return group;
            }
            group = new Group<TEntity>(_matcher);
            foreach (var entity in GetEntities())
            {
                group.HandleEntity(entity);
            }
            groups.Add(_matcher, group);
            foreach (var index in _matcher.indices)
            {
                if (groupsForIndex[index] == null)
                {
                    groupsForIndex[index] = new List<Group<TEntity>>();
                }
                groupsForIndex[index].Add(group);
            }
            return group;
        }

        public void AddEntityIndex(IEntityIndex _entityIndex)
        {
            if (entityIndices.ContainsKey(_entityIndex.name))
            {
                throw new EntitasException("Cannot add entity index '" + _entityIndex.name + "' to context " + contextInfo.name + "!", "An index with that name already exists.");
            }
            entityIndices.Add(_entityIndex.name, _entityIndex);
        }

        public IEntityIndex GetEntityIndex(string _name)
        {
            IEntityIndex entityIndex;
            if (!entityIndices.TryGetValue(_name, out entityIndex))
            {
                throw new EntitasException("Cannot get entity index '" + _name + "' from context " + contextInfo.name + "!", "No index with that name was added.");
            }
            return entityIndex;
        }

        public void ResetCreationIndex()
        {
            creationIndex = startCreationIndex;
        }

        /// <summary>
        /// Destroys all entities and restarts the creation index; groups and indices stay.
        /// </summary>
        public void Reset()
        {
            foreach (var entity in GetEntities())
            {
                DestroyEntity(entity);
            }
            ResetCreationIndex();
        }

        public override string ToString()
        {
            return contextInfo.name;
        }

        /// <summary>
        /// All groups update their membership first; the group events fire afterwards.
        /// </summary>
        void UpdateGroupsComponentAddedOrRemoved(IEntity _entity, int _index, IComponent _component)
        {
            var indexGroups = groupsForIndex[_index];
            if (indexGroups == null)
            {
                return;
            }
            var entity = (TEntity)_entity;
            var snapshot = indexGroups.ToArray();
            var events = new GroupChanged<TEntity>[snapshot.Length];
            for (int i = 0; i < snapshot.Length; i++)
            {
                events[i] = snapshot[i].HandleEntity(entity);
            }
            for (int i = 0; i < snapshot.Length; i++)
            {
                events[i]?.Invoke(snapshot[i], entity, _index, _component);
            }
        }

        void UpdateGroupsComponentReplaced(IEntity _entity, int _index, IComponent _previousComponent, IComponent _newComponent)
        {
            var indexGroups = groupsForIndex[_index];
            if (indexGroups == null)
            {
                return;
            }
            var entity = (TEntity)_entity;
            foreach (var group in indexGroups.ToArray())
            {
                group.UpdateEntity(entity, _index, _previousComponent, _newComponent);
            }
        }
    }
}
