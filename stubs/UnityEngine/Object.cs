// Stand-in for Unity's UnityEngine.Object (names, fake-null after destruction, Instantiate, Destroy,
// DontDestroyOnLoad, FindObjectOfType), written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed Object compares equal to null and converts to false, like Unity's fake null.
    /// Destroy is deferred to the end of the current Engine.Step; DestroyImmediate acts at once.
    /// </summary>
    public class Object
    {
        internal string m_Name = string.Empty;
        internal bool m_Destroyed;
        internal bool m_Dying;

        public string name
        {
            get { return this is Component c && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set
            {
                if (this is Component c && (object)c.m_GameObject != null)
                {
                    c.m_GameObject.m_Name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        internal static bool IsAlive(Object _o)
        {
            return (object)_o != null && !_o.m_Destroyed;
        }

        public static implicit operator bool(Object _exists)
        {
            return IsAlive(_exists);
        }

        public static bool operator ==(Object _x, Object _y)
        {
            if ((object)_y == null)
            {
                return !IsAlive(_x);
            }
            if ((object)_x == null)
            {
                return !IsAlive(_y);
            }
            return ReferenceEquals(_x, _y);
        }

        public static bool operator !=(Object _x, Object _y)
        {
            return !(_x == _y);
        }

        public override bool Equals(object _other)
        {
            if (_other != null && !(_other is Object))
            {
                return false;
            }
            return this == (Object)_other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Deep copy of a GameObject (or of the GameObject a component sits on) with its children
        /// and components; serialized fields are copied and references into the copied tree are
        /// remapped to the copy. Awake/OnEnable run after all fields are set.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent);
        }

        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go == null)
            {
                return;
            }
            if (go.transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_Scene = Engine.DontDestroyOnLoadScene;
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectOfType(type, false);
        }

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (Component c in Engine.LiveComponents(type, includeInactive))
            {
                return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T), false);
        }

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object
        {
            return (T)FindObjectOfType(typeof(T), includeInactive);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(Engine.LiveComponents(type, false)).ToArray();
        }
    }
}
