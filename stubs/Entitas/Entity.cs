// Stand-in for Entitas' Entity (component slots, change events, retain/release), written from the game's callers.
using System;
using System.Collections.Generic;
using System.Text;

namespace Entitas
{
    /// <summary>
    /// Marker for component classes.
    /// </summary>
    public interface IComponent
    {
    }

    /// <summary>
    /// Sender type of the entity events.
    /// </summary>
    public interface IEntity
    {
    }

    public delegate void EntityComponentChanged(IEntity _entity, int _index, IComponent _component);

    public delegate void EntityComponentReplaced(IEntity _entity, int _index, IComponent _previousComponent, IComponent _newComponent);

    /// <summary>
    /// A row of component slots. Entities are created by a context and never reused after
    /// DestroyEntity, so a destroyed entity stays disabled and empty.
    /// </summary>
    public class Entity : IEntity
    {
        public event EntityComponentChanged OnComponentAdded;
        public event EntityComponentChanged OnComponentRemoved;
        public event EntityComponentReplaced OnComponentReplaced;

        /// <summary>
        /// Cleared on every component change; ToString fills it.
        /// </summary>
        protected string _toStringCache;
        protected StringBuilder _toStringBuilder;

        IComponent[] components = new IComponent[0];
        IComponent[] componentsCache;
        readonly HashSet<object> owners = new HashSet<object>();

        public int creationIndex { get; private set; }
        public bool isEnabled { get; private set; }

        internal void Initialize(int _creationIndex, int _totalComponents)
        {
            creationIndex = _creationIndex;
            components = new IComponent[_totalComponents];
            isEnabled = true;
        }

        public void AddComponent(int _index, IComponent _component)
        {
            EnsureEnabled("add", _index);
            if (HasComponent(_index))
            {
                throw new EntitasException("Cannot add component " + _index + " to " + this + "!", "The entity already has it; use Replace instead.");
            }
            components[_index] = _component;
            Changed();
            OnComponentAdded?.Invoke(this, _index, _component);
        }

        public void RemoveComponent(int _index)
        {
            EnsureEnabled("remove", _index);
            if (!HasComponent(_index))
            {
                throw new EntitasException("Cannot remove component " + _index + " from " + this + "!", "Check has-component before removing it.");
            }
            var previous = components[_index];
            components[_index] = null;
            Changed();
            OnComponentRemoved?.Invoke(this, _index, previous);
        }

        /// <summary>
        /// Adds the component when absent; otherwise swaps it in and raises OnComponentReplaced,
        /// also when the same instance is passed again.
        /// </summary>
        public void ReplaceComponent(int _index, IComponent _component)
        {
            EnsureEnabled("replace", _index);
            if (!HasComponent(_index))
            {
                AddComponent(_index, _component);
                return;
            }
            var previous = components[_index];
            components[_index] = _component;
            Changed();
            OnComponentReplaced?.Invoke(this, _index, previous, _component);
        }

        /// <summary>
        /// Null when the slot is empty.
        /// </summary>
        public IComponent GetComponent(int _index)
        {
            return components[_index];
        }

        public bool HasComponent(int _index)
        {
            return components[_index] != null;
        }

        /// <summary>
        /// The present components in slot order.
        /// </summary>
        public IComponent[] GetComponents()
        {
            if (componentsCache == null)
            {
                var list = new List<IComponent>();
                foreach (var component in components)
                {
                    if (component != null)
                    {
                        list.Add(component);
                    }
                }
                componentsCache = list.ToArray();
            }
            return componentsCache;
        }

        public T CreateComponent<T>(int _index) where T : new()
        {
            return new T();
        }

        public IComponent CreateComponent(int _index, Type _type)
        {
            return (IComponent)Activator.CreateInstance(_type);
        }

        public void Retain(object _owner)
        {
            if (!owners.Add(_owner))
            {
                throw new EntitasException(this + " is already retained by " + _owner + "!", "Release it once before retaining it again.");
            }
        }

        public void Release(object _owner)
        {
            if (!owners.Remove(_owner))
            {
                throw new EntitasException(this + " is not retained by " + _owner + "!", "Only owners that retained the entity can release it.");
            }
        }

        /// <summary>
        /// Removes every component (raising OnComponentRemoved for each), then disables the entity
        /// and drops all event handlers. Called by the context.
        /// </summary>
        internal void InternalDestroy()
        {
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i] != null)
                {
                    RemoveComponent(i);
                }
            }
            isEnabled = false;
            OnComponentAdded = null;
            OnComponentRemoved = null;
            OnComponentReplaced = null;
        }

        /// <summary>
        /// "Entity_{creationIndex}(Component, ...)"; cached until a component changes.
        /// </summary>
        public override string ToString()
        {
            if (_toStringCache == null)
            {
                if (_toStringBuilder == null)
                {
                    _toStringBuilder = new StringBuilder();
                }
                _toStringBuilder.Length = 0;
                _toStringBuilder.Append("Entity_").Append(creationIndex).Append("(");
                var present = GetComponents();
                for (int i = 0; i < present.Length; i++)
                {
                    if (i > 0)
                    {
                        _toStringBuilder.Append(", ");
                    }
                    _toStringBuilder.Append(present[i].GetType().Name);
                }
                _toStringBuilder.Append(")");
                _toStringCache = _toStringBuilder.ToString();
            }
            return _toStringCache;
        }

        void Changed()
        {
            componentsCache = null;
            _toStringCache = null;
        }

        void EnsureEnabled(string _action, int _index)
        {
            if (!isEnabled)
            {
                throw new EntitasException("Cannot " + _action + " component " + _index + " on " + this + "!", "The entity has been destroyed.");
            }
        }
    }
}
