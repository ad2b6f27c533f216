// Stand-in for Unity's UnityEngine.GameObject (components, activation, Find), written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A GameObject made while Engine.BuildAsset runs (e.g. in a Resources factory) is a prefab asset:
    /// it is in no scene, never gets messages and is not found by Find; Instantiate makes live copies.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal readonly bool m_IsAsset;
        internal int m_Scene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name;
            m_IsAsset = Engine.AssetDepth > 0;
            m_Scene = Engine.ActiveScene;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!m_IsAsset)
            {
                Engine.Objects.Add(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return !m_IsAsset && ActiveChain; }
        }

        internal bool ActiveChain
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.ActiveChain); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the [RequireComponent] types first (abstract ones are skipped); asking for a
        /// RectTransform turns the Transform into one.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            // Asking for a Transform returns the object's existing Transform in this stub, while
            // Unity does not add a second Transform and instead logs that the component is already
            // added and returns null.
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            if (componentType == typeof(RectTransform))
            {
                UseRectTransform();
                return m_Transform;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type t = r.m_Type0;
                if (t != null && !t.IsAbstract && GetComponent(t) == null)
                {
                    AddComponent(t);
                }
            }
            return Engine.CreateComponent(this, componentType);
        }

        internal void UseRectTransform()
        {
            if (m_Transform is RectTransform)
            {
                return;
            }
            Transform old = m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.CopyLocal(old);
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            }
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children)
            {
                child.m_Parent = rt;
            }
            old.m_Children.Clear();
            old.m_Destroyed = true;
            m_Components[0] = rt;
            m_Transform = rt;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        static void CollectInChildren<T>(GameObject _go, bool _includeInactive, List<T> _result)
        {
            if (!_includeInactive && !_go.ActiveChain)
            {
                return;
            }
            foreach (Component c in _go.m_Components)
            {
                if (c is T t)
                {
                    _result.Add(t);
                }
            }
            foreach (Transform child in _go.m_Transform.m_Children)
            {
                CollectInChildren(child.m_GameObject, _includeInactive, _result);
            }
        }

        /// <summary>
        /// Active objects only. "A/B" finds an active B whose parent is A; a leading '/' ties the
        /// first name to a root object.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject go in Engine.Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.m_Name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.m_Transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    if (i == 0 && parts[0].Length == 0)
                    {
                        match = t.m_Parent == null;
                        break;
                    }
                    t = t.m_Parent;
                    match = t != null && t.m_GameObject.m_Name == parts[i];
                }
                if (match)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
