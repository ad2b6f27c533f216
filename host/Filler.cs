// The host's inspector: fills the serialized fields that a scene leaves empty.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Code;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Fills what a scene would have set in the inspector, for every game component of a tree:
    /// each serialized field (public, or [SerializeField]) that is still empty.
    /// - A Unity object: the descendant named after the field (any case) carrying that type; for a
    ///   game component type also the only one of its type below; else a placeholder: a child
    ///   GameObject named after the field with that component, or a blank asset (Sprite...).
    /// - An array of them: the matching children of the descendant named after the field (else empty).
    /// - A string, List or [Serializable] class: a blank instance, as Unity's deserializer leaves it.
    /// Placeholder components of the game are filled in turn.
    /// </summary>
    public static class Filler
    {
        /// <summary>
        /// The assembly of the game's own code. Only MonoBehaviours from it are filled, only its
        /// component types get the search for a single component of that type, and only its
        /// placeholder behaviours are queued to be filled in turn.
        /// </summary>
        static readonly Assembly GAME = typeof(GameController).Assembly;

        /// <summary>
        /// Takes every game MonoBehaviour in the tree, inactive ones included, into a queue and
        /// fills their fields one behaviour at a time. A placeholder made along the way may add a
        /// new game behaviour to the same queue, so the loop ends only when no field asks for a new
        /// one. The placeholders set lives for the whole call, so placeholders made for earlier
        /// fields are never taken as matches found by type.
        /// </summary>
        public static void Fill(GameObject _root)
        {
            HashSet<GameObject> placeholders = new HashSet<GameObject>();
            Queue<MonoBehaviour> todo = new Queue<MonoBehaviour>(
                _root.GetComponentsInChildren<MonoBehaviour>(true).Where(_b => _b.GetType().Assembly == GAME));
            while (todo.Count > 0)
            {
                MonoBehaviour behaviour = todo.Dequeue();
                // Walks from the concrete class up to MonoBehaviour. DeclaredOnly makes each class
                // report only its own fields, so every field is visited once, and private fields
                // of base classes are reached through the class that declares them.
                for (Type t = behaviour.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Keeps Unity's serialization rule. Readonly and [NonSerialized] fields
                        // are skipped; a field is taken if it is public or marked
                        // [SerializeField].
                        if (!field.IsInitOnly && !field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        {
                            FillField(behaviour, field, placeholders, todo);
                        }
                    }
                }
            }
        }

        static void FillField(MonoBehaviour _owner, FieldInfo _field, HashSet<GameObject> _placeholders, Queue<MonoBehaviour> _todo)
        {
            Type type = _field.FieldType;
            object value = _field.GetValue(_owner);
            // An array of Unity objects is replaced only when it is null or has no elements; a
            // non-empty array is kept as it is.
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                if (value == null || ((Array)value).Length == 0)
                {
                    _field.SetValue(_owner, FindArray(_owner.transform, _field.Name, type.GetElementType()));
                }
            }
            else if (typeof(Object).IsAssignableFrom(type))
            {
                // The cast makes the test go through UnityEngine.Object's equality operator
                // instead of a plain reference check.
                if ((Object)value == null)
                {
                    // A match in the tree wins. Only when Find returns null is a placeholder made,
                    // and for an abstract type that also returns null, so the field stays empty.
                    _field.SetValue(_owner, Find(_owner.transform, _field.Name, type, _placeholders)
                                            ?? Placeholder(_owner.transform, _field.Name, type, _placeholders, _todo));
                }
            }
            else if (value == null)
            {
                // Any other field type is set only when null: a string, a List or a [Serializable]
                // class. Value types are never null, so they are left alone.
                _field.SetValue(_owner, Blank(type));
            }
        }

        /// <summary>
        /// Breadth first, it yields every descendant but not the root itself, nearer levels first.
        /// So when a child and a grandchild are both named "Icon", the child is found first.
        /// </summary>
        static IEnumerable<Transform> Below(Transform _root)
        {
            Queue<Transform> queue = new Queue<Transform>();
            queue.Enqueue(_root);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                for (int i = 0; i < t.childCount; i++)
                {
                    queue.Enqueue(t.GetChild(i));
                    yield return t.GetChild(i);
                }
            }
        }

        /// <summary>
        /// A GameObject request is answered with the object itself; any other type is looked up
        /// with GetComponent on that transform.
        /// </summary>
        static Object Pick(Transform _t, Type _type)
        {
            Object found = _type == typeof(GameObject) ? _t.gameObject : (Object)_t.GetComponent(_type);
            // Hands back a plain C# null whenever Unity's equality says null, so that the ?? in
            // FillField and the null filters in Find see it as empty.
            return found == null ? null : found;
        }

        static Object Find(Transform _owner, string _name, Type _type, HashSet<GameObject> _placeholders)
        {
            // Takes the first descendant, in breadth-first order, whose name equals the field name
            // in any case and that carries the type. Descendants with the right name but no such
            // component are passed over.
            Object named = Below(_owner)
                .Where(_t => string.Equals(_t.name, _name, StringComparison.OrdinalIgnoreCase))
                .Select(_t => Pick(_t, _type))
                .FirstOrDefault(_o => _o != null);
            // A name match ends the search. Types from outside the game (Button, Sprite and so on)
            // never get the search by type.
            if (named != null || _type.Assembly != GAME)
            {
                return named;
            }
            // Collects every descendant carrying the type, leaving out placeholders made earlier.
            // The result counts only when exactly one is found: with none or with two, the field
            // gets a placeholder instead.
            List<Object> ofType = Below(_owner)
                .Where(_t => !_placeholders.Contains(_t.gameObject))
                .Select(_t => Pick(_t, _type))
                .Where(_o => _o != null)
                .ToList();
            return ofType.Count == 1 ? ofType[0] : null;
        }

        static Array FindArray(Transform _owner, string _name, Type _type)
        {
            // The holder is the first descendant named after the field; only its direct children
            // are searched, in child order.
            Transform holder = Below(_owner).FirstOrDefault(_t => string.Equals(_t.name, _name, StringComparison.OrdinalIgnoreCase));
            List<Object> items = new List<Object>();
            // With no holder the loop never runs, and the field gets an empty array of the element
            // type rather than null.
            for (int i = 0; holder != null && i < holder.childCount; i++)
            {
                Object item = Pick(holder.GetChild(i), _type);
                if (item != null)
                {
                    items.Add(item);
                }
            }
            // Array.CreateInstance builds an array of the field's own element type, because an
            // Object[] could not be stored in, say, a Button[] field.
            Array array = Array.CreateInstance(_type, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                array.SetValue(items[i], i);
            }
            return array;
        }

        static Object Placeholder(Transform _owner, string _name, Type _type, HashSet<GameObject> _placeholders, Queue<MonoBehaviour> _todo)
        {
            // Abstract types cannot be created, so the field stays null.
            if (_type.IsAbstract)
            {
                return null;
            }
            // Other Unity objects (a Sprite, a material) become loose assets named after the field
            // and are not added to the tree. Activator is allowed to use non-public constructors.
            if (_type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(_type))
            {
                Object asset = (Object)Activator.CreateInstance(_type, true);
                asset.name = _name;
                return asset;
            }
            GameObject go = new GameObject(_name);
            go.transform.SetParent(_owner, false);
            // Under a UI parent the child gets a RectTransform, the same way Scenes.Builder.Make
            // does it.
            if (_owner is RectTransform)
            {
                go.AddComponent<RectTransform>();
            }
            // The object is recorded before its component is added, so that Find's search by type
            // skips it for all later fields.
            _placeholders.Add(go);
            if (_type == typeof(GameObject))
            {
                return go;
            }
            Component component = go.AddComponent(_type);
            // Only the game's own behaviours are queued. Unity components added here keep their
            // own defaults.
            if (component is MonoBehaviour behaviour && _type.Assembly == GAME)
            {
                _todo.Enqueue(behaviour);
            }
            return component;
        }

        static object Blank(Type _type)
        {
            // A type counts as serializable if it is any List<T>, or a concrete class marked
            // [Serializable] that is not from the core library.
            bool serializable = _type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>)
                || _type.IsClass && !_type.IsAbstract && _type.Assembly != typeof(object).Assembly && _type.IsDefined(typeof(SerializableAttribute), false);
            // A string is never a serializable class, but it still becomes an empty string rather
            // than null.
            if (_type == typeof(string))
            {
                return string.Empty;
            }
            // Interfaces, delegates, core-library classes and unmarked classes stay null.
            if (!serializable)
            {
                return null;
            }
            // A parameterless constructor is used when there is one.
            ConstructorInfo plain = _type.GetConstructor(Type.EmptyTypes);
            if (plain != null)
            {
                return plain.Invoke(null);
            }
            // e.g. AnimationCurve(params Keyframe[])
            ConstructorInfo paramsOnly = _type.GetConstructors().FirstOrDefault(_c => _c.GetParameters().Length == 1
                && _c.GetParameters()[0].IsDefined(typeof(ParamArrayAttribute)));
            // Failing that, it calls a constructor whose only parameter is a params array, passing
            // an empty array of that array's element type. When there is no such constructor, the
            // result is null.
            return paramsOnly?.Invoke(new object[] { Array.CreateInstance(paramsOnly.GetParameters()[0].ParameterType.GetElementType(), 0) });
        }
    }
}
