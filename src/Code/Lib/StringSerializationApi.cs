/*
 * Extension methods that turn any value into FullSerializer JSON and back. They use one shared
 * serializer, and the static constructor registers a custom GridPoint2 converter on it before
 * first use. Both directions run under the same lock because they share that serializer.
 */
using System;
using System.Linq;
using Code.Tools;
using FullSerializer;
using FullSerializer.Internal;
using UnityEngine;

namespace Code.Lib
{
    public static class StringSerializationApi
    {
        private static readonly fsSerializer SERIALIZER = new fsSerializer();
        private static object lockobj = new object();

        static StringSerializationApi()
        {
            SERIALIZER.AddConverter(new GridPoint2Converter());
        }

        public static string Serialize<T>(this T _value, bool _compressed)
        {
            lock (lockobj)
            {
                fsData serializedData;
                // AssertSuccessWithoutWarnings throws if serialization fails, and also if it only
                // produces warnings.
                SERIALIZER.TrySerialize(typeof(T), _value, out serializedData).AssertSuccessWithoutWarnings();
                if (_compressed)
                    return fsJsonPrinter.CompressedJson(serializedData);

                return fsJsonPrinter.PrettyJson(serializedData);
            }
        }

        public static T Deserialize<T>(this string _serializedState)
        {
            lock (lockobj)
            {
                fsData data = fsJsonParser.Parse(_serializedState);
                object obj = null;
                fsResult fsResult = SERIALIZER.TryDeserialize(data, typeof(T), ref obj);
                // Warnings are accepted only when every message mentions AppVersion; any other
                // message throws with all the formatted messages.
                if (fsResult.HasWarnings && fsResult.RawMessages.Any(_message => !_message.Contains("AppVersion")))
                    throw new Exception(fsResult.FormattedMessages);

                fsDictionaryConverter.ChangeReminder();
                return (T)obj;
            }
        }
    }
}
