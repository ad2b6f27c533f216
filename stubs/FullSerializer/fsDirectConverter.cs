// Stand-in for FullSerializer's fsDirectConverter, fsIAotConverter and fsAotVersionInfo, written from the game's callers and its Speedup converters.
using System;
using System.Collections.Generic;

namespace FullSerializer
{
    /// <summary>
    /// A converter for exactly one type, registered with fsSerializer.AddConverter or found by
    /// name as FullSerializer.Speedup.&lt;type full name with '.' and '+' as '_'&gt;_DirectConverter.
    /// </summary>
    public abstract class fsDirectConverter
    {
        internal fsSerializer Serializer;

        internal abstract Type ModelType { get; }

        internal abstract fsResult TrySerialize(object _instance, out fsData _data);

        internal abstract fsResult TryDeserialize(fsData _data, ref object _instance);

        /// <summary>
        /// The object that deserializing fills; by default the parameterless constructor's result.
        /// </summary>
        public virtual object CreateInstance(fsData _data, Type _storageType)
        {
            return fsSerializer.CreateDefault(_storageType);
        }
    }

    /// <summary>
    /// Writes T as a JSON object whose members the subclass names.
    /// </summary>
    public abstract class fsDirectConverter<T> : fsDirectConverter
    {
        internal override Type ModelType => typeof(T);

        protected abstract fsResult DoSerialize(T _model, Dictionary<string, fsData> _serialized);

        protected abstract fsResult DoDeserialize(Dictionary<string, fsData> _data, ref T _model);

        /// <summary>
        /// Writes one member through the owning serializer. The override converter type is not
        /// supported; the game always passes null.
        /// </summary>
        protected fsResult SerializeMember<TMember>(Dictionary<string, fsData> _data, Type _overrideConverterType, string _name, TMember _value)
        {
            fsData memberData;
            var result = Serializer.Serialize(typeof(TMember), _value, out memberData);
            _data[_name] = memberData;
            return result;
        }

        /// <summary>
        /// Reads one member; a missing member gives default and a warning that names it.
        /// </summary>
        protected fsResult DeserializeMember<TMember>(Dictionary<string, fsData> _data, Type _overrideConverterType, string _name, out TMember _value)
        {
            fsData memberData;
            if (!_data.TryGetValue(_name, out memberData))
            {
                _value = default(TMember);
                return fsResult.Warn("Unable to find member \"" + _name + "\"");
            }

            object result;
            var outcome = Serializer.Deserialize(memberData, typeof(TMember), out result);
            _value = result == null ? default(TMember) : (TMember)result;
            return outcome;
        }

        internal override fsResult TrySerialize(object _instance, out fsData _data)
        {
            var serialized = new Dictionary<string, fsData>();
            var result = DoSerialize((T)_instance, serialized);
            _data = new fsData(serialized);
            return result;
        }

        internal override fsResult TryDeserialize(fsData _data, ref object _instance)
        {
            var dictionary = _data.Value as Dictionary<string, fsData>;
            if (dictionary == null)
            {
                return fsResult.Fail(typeof(T) + " expects a JSON object");
            }

            var model = (T)_instance;
            var result = DoDeserialize(dictionary, ref model);
            _instance = model;
            return result;
        }
    }

    /// <summary>
    /// A generated converter that states which members it was generated for; it is only used
    /// while those are still the type's serialized fields.
    /// </summary>
    public interface fsIAotConverter
    {
        fsAotVersionInfo VersionInfo { get; }
    }

    public struct fsAotVersionInfo
    {
        public struct Member
        {
            public string MemberName;
            public string JsonName;
            public string StorageType;
        }

        public bool IsConstructorPublic;
        public Member[] Members;
    }
}
