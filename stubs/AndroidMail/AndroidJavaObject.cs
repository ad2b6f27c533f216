// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass as the game's mail intent uses them (SendMail.SendMailAndroid), written from the game's callers.
//
// There is no Java here. An object records the calls made on it; starting an activity prints the
// intent that would be sent (action, type, subject, text) as one line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;
        private readonly object[] args;
        private readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string _className, params object[] _args)
        {
            className = _className;
            args = _args ?? new object[0];
        }

        /// <summary>
        /// Records the call (setType, putExtra, ...) and returns this object, as the intent's builder calls do.
        /// </summary>
        public T Call<T>(string _methodName, params object[] _args)
        {
            calls.Add(_methodName + "(" + string.Join(", ", _args) + ")");
            return (T)(object)this;
        }

        public void Call(string _methodName, params object[] _args)
        {
            Debug.Log("[Android] " + className + "." + _methodName + ": " +
                      string.Join("; ", _args.Select(_a => _a is AndroidJavaObject o ? o.Describe() : Convert.ToString(_a))));
        }

        /// <summary>
        /// A static method's result: an object of the class holding the arguments (Html.fromHtml keeps its text).
        /// </summary>
        public T CallStatic<T>(string _methodName, params object[] _args)
        {
            return (T)(object)new AndroidJavaObject(className + "." + _methodName, _args);
        }

        /// <summary>
        /// A static field: its qualified name for a string, or an object of that name.
        /// </summary>
        public T GetStatic<T>(string _fieldName)
        {
            var name = className + "." + _fieldName;
            if (typeof(T) == typeof(string))
            {
                return (T)(object)name;
            }
            return (T)(object)new AndroidJavaObject(name);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return args.Length > 0 ? string.Join(", ", args) : className;
        }

        private string Describe()
        {
            return ToString() + (calls.Count > 0 ? " " + string.Join(" ", calls) : string.Empty);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string _className) : base(_className)
        {
        }
    }
}
