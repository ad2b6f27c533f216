// Stand-in for Unity's serialization-based copy behind Object.Instantiate, written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies the fields Unity would serialize: public or [SerializeField], not static/readonly/
    /// [NonSerialized], of a primitive, enum, string, Unity Object, [Serializable] type, or an array
    /// or List of those. Object references into the copied tree point at the copy; others are shared.
    /// [Serializable] class and struct values and arrays/lists are copied, not shared.
    /// </summary>
    internal static class Cloner
    {
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();
        static readonly Dictionary<Type, bool> s_Plain = new Dictionary<Type, bool>();

        internal static Object Clone(Object _original, Transform _parent)
        {
            if ((object)_original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = _original as GameObject ?? (_original as Component)?.gameObject;
            if ((object)root == null)
            {
                Object copy = (Object)Activator.CreateInstance(_original.GetType(), true);
                map[_original] = copy;
                CopyFields(_original, copy, map, 0);
                copy.m_Name = _original.m_Name + "(Clone)";
                return copy;
            }
            Engine.BeginBuild();
            try
            {
                GameObject rootCopy = CloneTree(root, map);
                rootCopy.m_Name = root.m_Name + "(Clone)";
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map, 0);
                    }
                }
                if (_parent != null)
                {
                    rootCopy.transform.SetParent(_parent, false);
                }
            }
            finally
            {
                Engine.EndBuild();
            }
            return (Object)map[_original];
        }

        static GameObject CloneTree(GameObject _src, Dictionary<object, object> _map)
        {
            GameObject dst = new GameObject(_src.m_Name);
            if (_src.m_Transform is RectTransform)
            {
                dst.UseRectTransform();
            }
            dst.m_ActiveSelf = _src.m_ActiveSelf;
            dst.tag = _src.tag;
            dst.layer = _src.layer;
            _map[_src] = dst;
            _map[_src.m_Transform] = dst.m_Transform;
            for (int i = 1; i < _src.m_Components.Count; i++)
            {
                _map[_src.m_Components[i]] = Engine.CreateComponent(dst, _src.m_Components[i].GetType());
            }
            foreach (Transform child in _src.m_Transform.m_Children)
            {
                GameObject childCopy = CloneTree(child.m_GameObject, _map);
                childCopy.m_Transform.m_Parent = dst.m_Transform;
                dst.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return dst;
        }

        static void CopyFields(object _src, object _dst, Dictionary<object, object> _map, int _depth)
        {
            foreach (FieldInfo f in SerializedFields(_src.GetType()))
            {
                f.SetValue(_dst, CopyValue(f.GetValue(_src), _map, _depth));
            }
        }

        static object CopyValue(object _value, Dictionary<object, object> _map, int _depth)
        {
            // A null field of a [Serializable] class type stays null in the copy here, whereas
            // Unity's serializer gives the copy a new instance of that class in place of null.
            if (_value == null)
            {
                return null;
            }
            if (_value is Object o)
            {
                return _map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            Type t = _value.GetType();
            if (t.IsPrimitive || t.IsEnum || _value is string || IsPlain(t))
            {
                return _value;
            }
            if (_depth > 10)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (_value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), _map, _depth + 1), i);
                }
                return copy;
            }
            if (_value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, _map, _depth + 1));
                }
                return copy;
            }
            object result;
            try
            {
                result = Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                result = RuntimeHelpers.GetUninitializedObject(t);
            }
            CopyFields(_value, result, _map, _depth + 1);
            return result;
        }

        static List<FieldInfo> SerializedFields(Type _type)
        {
            if (s_Fields.TryGetValue(_type, out List<FieldInfo> cached))
            {
                return cached;
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = _type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && IsSerializable(f.FieldType, false))
                    {
                        fields.Add(f);
                    }
                }
            }
            s_Fields[_type] = fields;
            return fields;
        }

        static bool IsSerializable(Type _t, bool _element)
        {
            if (_t.IsPrimitive || _t.IsEnum || _t == typeof(string) || typeof(Object).IsAssignableFrom(_t))
            {
                return true;
            }
            bool isList = _t.IsGenericType && _t.GetGenericTypeDefinition() == typeof(List<>);
            if (_t.IsArray || isList)
            {
                return !_element && (isList ? IsSerializable(_t.GetGenericArguments()[0], true)
                    : _t.GetArrayRank() == 1 && IsSerializable(_t.GetElementType(), true));
            }
            if (typeof(Delegate).IsAssignableFrom(_t) || _t.IsAbstract || _t.IsInterface || _t.ContainsGenericParameters
                || (_t.Namespace != null && _t.Namespace.StartsWith("System")))
            {
                return false;
            }
            return (_t.Attributes & TypeAttributes.Serializable) != 0;
        }

        /// <summary>
        /// A struct holding only primitives, enums and such structs is copied by value as is.
        /// </summary>
        static bool IsPlain(Type _t)
        {
            if (!_t.IsValueType)
            {
                return false;
            }
            if (_t.IsPrimitive || _t.IsEnum)
            {
                return true;
            }
            if (s_Plain.TryGetValue(_t, out bool plain))
            {
                return plain;
            }
            s_Plain[_t] = false;
            plain = true;
            foreach (FieldInfo f in _t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                plain &= IsPlain(f.FieldType);
            }
            s_Plain[_t] = plain;
            return plain;
        }
    }
}
