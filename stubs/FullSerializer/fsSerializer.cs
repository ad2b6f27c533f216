// Stand-in for FullSerializer's fsSerializer (object graph to fsData by reflection), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace FullSerializer
{
    /// <summary>
    /// Writes public instance fields (not [fsIgnore] or [NonSerialized]) as JSON objects, lists,
    /// arrays and sets as JSON arrays, enums by name, floats and doubles so that they read back
    /// exactly, DateTimeOffset as round-trip text. A dictionary whose keys all write as strings
    /// becomes an object, any other a list of {"Key", "Value"} objects. A value whose runtime type
    /// differs from the declared one carries "$type" (its full name), with "$content" holding
    /// data that is not an object. Reading uses parameterless constructors, so members missing
    /// from the JSON keep their defaults. Safe to use from several threads.
    /// </summary>
    public class fsSerializer
    {
        static readonly ConcurrentDictionary<Type, FieldInfo[]> FIELDS = new ConcurrentDictionary<Type, FieldInfo[]>();
        static readonly ConcurrentDictionary<string, Type> TYPES = new ConcurrentDictionary<string, Type>();

        readonly List<fsDirectConverter> converters = new List<fsDirectConverter>();
        readonly ConcurrentDictionary<Type, fsDirectConverter> converterCache = new ConcurrentDictionary<Type, fsDirectConverter>();

        public void AddConverter(fsDirectConverter _converter)
        {
            _converter.Serializer = this;
            lock (converters)
            {
                converters.Add(_converter);
                converterCache.Clear();
            }
        }

        public fsResult TrySerialize(Type _storageType, object _instance, out fsData _data)
        {
            return Serialize(_storageType, _instance, out _data);
        }

        /// <summary>
        /// Builds a new object from the data; whatever the result held before is replaced.
        /// </summary>
        public fsResult TryDeserialize(fsData _data, Type _storageType, ref object _result)
        {
            // The real fsSerializer fills a non-null _result in place and creates an instance only
            // when it is null; here a fresh object replaces it.
            return Deserialize(_data, _storageType, out _result);
        }

        /// <summary>
        /// Each object is written in full every time it is reached, whereas the real fsSerializer
        /// writes an object reached again as a $ref to its $id.
        /// </summary>
        internal fsResult Serialize(Type _storageType, object _instance, out fsData _data)
        {
            _data = fsData.Null;
            if (_instance == null)
            {
                return fsResult.Success;
            }

            var storageType = Nullable.GetUnderlyingType(_storageType) ?? _storageType;
            var type = _instance.GetType();
            if (type.IsDefined(typeof(fsIgnoreAttribute), true))
            {
                return fsResult.Success;
            }

            var result = SerializeExact(type, _instance, out _data);
            if (type != storageType)
            {
                var tagged = new Dictionary<string, fsData> { { "$type", new fsData(type.FullName) } };
                var members = _data.Value as Dictionary<string, fsData>;
                if (members != null && !(_instance is IDictionary))
                {
                    foreach (var member in members)
                    {
                        tagged[member.Key] = member.Value;
                    }
                }
                else
                {
                    tagged["$content"] = _data;
                }
                _data = new fsData(tagged);
            }
            return result;
        }

        fsResult SerializeExact(Type _type, object _instance, out fsData _data)
        {
            var converter = FindConverter(_type);
            if (converter != null)
            {
                return converter.TrySerialize(_instance, out _data);
            }

            var result = fsResult.Success;
            if (_instance is string || _instance is bool)
            {
                _data = new fsData(_instance);
            }
            else if (_type.IsEnum)
            {
                _data = new fsData(_instance.ToString());
            }
            else if (_instance is float)
            {
                // Through the float's shortest text, so 0.1f is written as 0.1.
                _data = new fsData(double.Parse(((float)_instance).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            }
            else if (_instance is double)
            {
                _data = new fsData(_instance);
            }
            else if (_type.IsPrimitive)
            {
                _data = new fsData(Convert.ToInt64(_instance, CultureInfo.InvariantCulture));
            }
            else if (_instance is DateTimeOffset)
            {
                _data = new fsData(((DateTimeOffset)_instance).ToString("o", CultureInfo.InvariantCulture));
            }
            else if (_instance is IDictionary)
            {
                var types = GenericArguments(_type, typeof(IDictionary<,>)) ?? new[] { typeof(object), typeof(object) };
                var pairs = new List<KeyValuePair<fsData, fsData>>();
                foreach (DictionaryEntry entry in (IDictionary)_instance)
                {
                    fsData key, value;
                    result += Serialize(types[0], entry.Key, out key);
                    result += Serialize(types[1], entry.Value, out value);
                    pairs.Add(new KeyValuePair<fsData, fsData>(key, value));
                }

                if (pairs.All(_pair => _pair.Key.Value is string))
                {
                    var members = new Dictionary<string, fsData>();
                    foreach (var pair in pairs)
                    {
                        members[(string)pair.Key.Value] = pair.Value;
                    }
                    _data = new fsData(members);
                }
                else
                {
                    _data = new fsData(pairs.Select(_pair => new fsData(new Dictionary<string, fsData> { { "Key", _pair.Key }, { "Value", _pair.Value } })).ToList());
                }
            }
            else if (_instance is IEnumerable)
            {
                var elementType = _type.IsArray ? _type.GetElementType() : (GenericArguments(_type, typeof(IEnumerable<>)) ?? new[] { typeof(object) })[0];
                var items = new List<fsData>();
                foreach (var item in (IEnumerable)_instance)
                {
                    fsData itemData;
                    result += Serialize(elementType, item, out itemData);
                    items.Add(itemData);
                }
                _data = new fsData(items);
            }
            else
            {
                var members = new Dictionary<string, fsData>();
                foreach (var field in GetFields(_type))
                {
                    fsData fieldData;
                    result += Serialize(field.FieldType, field.GetValue(_instance), out fieldData);
                    members[field.Name] = fieldData;
                }
                _data = new fsData(members);
            }
            return result;
        }

        internal fsResult Deserialize(fsData _data, Type _storageType, out object _result)
        {
            _result = null;
            if (_data.Value == null)
            {
                return fsResult.Success;
            }

            var type = Nullable.GetUnderlyingType(_storageType) ?? _storageType;
            var members = _data.Value as Dictionary<string, fsData>;
            fsData typeName;
            if (members != null && members.TryGetValue("$type", out typeName) && typeName.Value is string)
            {
                var tagged = FindType((string)typeName.Value);
                if (tagged == null || !type.IsAssignableFrom(tagged))
                {
                    return fsResult.Fail("Unable to find type \"" + typeName.Value + "\" for " + type);
                }
                type = tagged;

                fsData content;
                if (members.TryGetValue("$content", out content))
                {
                    _data = content;
                }
            }

            try
            {
                return DeserializeExact(_data, type, ref _result);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                return fsResult.Fail("Unable to read " + type + ": " + e.Message);
            }
        }

        fsResult DeserializeExact(fsData _data, Type _type, ref object _result)
        {
            var converter = FindConverter(_type);
            if (converter != null)
            {
                _result = converter.CreateInstance(_data, _type);
                return converter.TryDeserialize(_data, ref _result);
            }

            var value = _data.Value;
            var result = fsResult.Success;
            if (_type == typeof(string) || _type == typeof(bool))
            {
                if (value.GetType() != _type)
                {
                    return Mismatch(_type, value);
                }
                _result = value;
            }
            else if (_type.IsEnum)
            {
                _result = Enum.Parse(_type, (string)value);
            }
            else if (_type.IsPrimitive)
            {
                if (value is string && (_type == typeof(float) || _type == typeof(double)))
                {
                    // NaN and the infinities are written as text.
                    value = double.Parse((string)value, CultureInfo.InvariantCulture);
                }
                if (!(value is long || value is double))
                {
                    return Mismatch(_type, value);
                }
                _result = Convert.ChangeType(value, _type, CultureInfo.InvariantCulture);
            }
            else if (_type == typeof(DateTimeOffset))
            {
                _result = DateTimeOffset.Parse((string)value, CultureInfo.InvariantCulture);
            }
            else if (typeof(IDictionary).IsAssignableFrom(_type))
            {
                var types = GenericArguments(_type, typeof(IDictionary<,>)) ?? new[] { typeof(object), typeof(object) };
                var dictionary = (IDictionary)CreateDefault(_type);
                var pairs = value is Dictionary<string, fsData> members
                    ? members.Select(_member => new KeyValuePair<fsData, fsData>(new fsData(_member.Key), _member.Value))
                    : value is List<fsData> list
                        ? list.Select(_item => new KeyValuePair<fsData, fsData>(Member(_item, "Key"), Member(_item, "Value")))
                        : null;
                if (pairs == null)
                {
                    return Mismatch(_type, value);
                }

                foreach (var pair in pairs)
                {
                    object key, item;
                    result += Deserialize(pair.Key, types[0], out key);
                    result += Deserialize(pair.Value, types[1], out item);
                    if (key != null)
                    {
                        dictionary[key] = item;
                    }
                }
                _result = dictionary;
            }
            else if (typeof(IEnumerable).IsAssignableFrom(_type))
            {
                var list = value as List<fsData>;
                if (list == null)
                {
                    return Mismatch(_type, value);
                }

                var elementType = _type.IsArray ? _type.GetElementType() : GenericArguments(_type, typeof(ICollection<>))?[0];
                if (elementType == null)
                {
                    return fsResult.Fail("Unable to fill collection " + _type);
                }

                var items = new object[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    result += Deserialize(list[i], elementType, out items[i]);
                }

                if (_type.IsArray)
                {
                    var array = Array.CreateInstance(elementType, list.Count);
                    for (int i = 0; i < items.Length; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    _result = array;
                }
                else
                {
                    _result = CreateDefault(_type);
                    var add = typeof(ICollection<>).MakeGenericType(elementType).GetMethod("Add");
                    foreach (var item in items)
                    {
                        add.Invoke(_result, new[] { item });
                    }
                }
            }
            else
            {
                var members = value as Dictionary<string, fsData>;
                if (members == null)
                {
                    return Mismatch(_type, value);
                }

                _result = CreateDefault(_type);
                foreach (var field in GetFields(_type))
                {
                    fsData fieldData;
                    if (!members.TryGetValue(field.Name, out fieldData))
                    {
                        continue;
                    }

                    object fieldValue;
                    result += Deserialize(fieldData, field.FieldType, out fieldValue);
                    if (fieldValue != null || !field.FieldType.IsValueType)
                    {
                        field.SetValue(_result, fieldValue);
                    }
                }
            }
            return result;
        }

        static fsResult Mismatch(Type _type, object _value)
        {
            return fsResult.Fail("Unable to read " + _type + " from JSON " + (_value == null ? "null" : _value.GetType().Name));
        }

        static fsData Member(fsData _data, string _name)
        {
            fsData member;
            var members = _data.Value as Dictionary<string, fsData>;
            return members != null && members.TryGetValue(_name, out member) ? member : fsData.Null;
        }

        static Type[] GenericArguments(Type _type, Type _genericInterface)
        {
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == _genericInterface)
            {
                return _type.GetGenericArguments();
            }
            var match = _type.GetInterfaces().FirstOrDefault(_i => _i.IsGenericType && _i.GetGenericTypeDefinition() == _genericInterface);
            return match?.GetGenericArguments();
        }

        internal static object CreateDefault(Type _type)
        {
            if (_type.IsValueType)
            {
                return Activator.CreateInstance(_type);
            }
            var constructor = _type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(_type);
        }

        static FieldInfo[] GetFields(Type _type)
        {
            // Only public instance fields count here; the real fsSerializer also writes public
            // auto-properties and private fields marked [SerializeField] or [fsProperty].
            return FIELDS.GetOrAdd(_type, _t => _t.GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(_f => !_f.IsDefined(typeof(NonSerializedAttribute), false) && !_f.IsDefined(typeof(fsIgnoreAttribute), true))
                .ToArray());
        }

        static Type FindType(string _name)
        {
            return TYPES.GetOrAdd(_name, _n => Type.GetType(_n)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(_a => _a.GetType(_n)).FirstOrDefault(_t => _t != null));
        }

        /// <summary>
        /// A registered converter for the type, else a generated Speedup converter whose version
        /// info still lists exactly the type's serialized fields.
        /// </summary>
        fsDirectConverter FindConverter(Type _type)
        {
            return converterCache.GetOrAdd(_type, _t =>
            {
                lock (converters)
                {
                    var registered = converters.LastOrDefault(_c => _c.ModelType == _t);
                    if (registered != null)
                    {
                        return registered;
                    }
                }

                if (_t.IsPrimitive || _t.IsEnum || _t.IsArray || _t.IsGenericType || _t == typeof(string))
                {
                    return null;
                }

                var generated = FindType("FullSerializer.Speedup." + _t.FullName.Replace('.', '_').Replace('+', '_') + "_DirectConverter");
                if (generated == null || !typeof(fsDirectConverter).IsAssignableFrom(generated) || !typeof(fsIAotConverter).IsAssignableFrom(generated))
                {
                    return null;
                }

                var converter = (fsDirectConverter)Activator.CreateInstance(generated);
                var members = ((fsIAotConverter)converter).VersionInfo.Members ?? new fsAotVersionInfo.Member[0];
                // Only member names are compared here; the real up-to-date check also compares
                // each member's JSON name and storage type, and whether the constructor is public.
                if (converter.ModelType != _t || !new HashSet<string>(members.Select(_m => _m.MemberName)).SetEquals(GetFields(_t).Select(_f => _f.Name)))
                {
                    return null;
                }
                converter.Serializer = this;
                return converter;
            });
        }
    }
}
