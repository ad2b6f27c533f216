// Stand-in for Unity's UnityEngine.Time, Input (keys), Debug, Application, PlayerPrefs, Random, StackTraceUtility and
// WWW (URL escaping only), written from the game's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Advanced only by Engine.Step; realtimeSinceStartup is the sum of the steps too (not the wall
    /// clock), so runs are repeatable.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float _deltaTime)
        {
            frameCount++;
            deltaTime = _deltaTime;
            time += _deltaTime;
            realtimeSinceStartup += _deltaTime;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>
    /// There is no keyboard: the host calls Input.PressKey(key) and GetKeyDown(key) is true during
    /// the next Engine.Step only (Escape is Android's back button).
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static void PressKey(KeyCode _key)
        {
            s_Pressed.Add(_key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        internal static void NextFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Pressed);
            s_Pressed.Clear();
        }
    }

    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    /// <summary>
    /// Log goes to stdout; warnings, errors and exceptions to stderr. Each message is also passed to
    /// Application.logMessageReceived.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception);
        }

        static void Write(LogType _type, object _message)
        {
            string text = _message == null ? "Null" : _message.ToString();
            if (_type == LogType.Log)
            {
                Console.WriteLine(text);
            }
            else
            {
                Console.Error.WriteLine(_type + ": " + text);
            }
            Application.Raise(text, _type == LogType.Exception ? text : string.Empty, _type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string version
        {
            get { return "1.0"; }
        }

        /// <summary>
        /// Nothing is opened; the URL is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        internal static void Raise(string _condition, string _stackTrace, LogType _type)
        {
            logMessageReceived?.Invoke(_condition, _stackTrace, _type);
        }
    }

    /// <summary>
    /// Kept in ./PlayerPrefs.json (the working directory), read on first use and written by Save()
    /// (also called by Engine.Quit), so a later start sees what an earlier one saved.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FILE = "PlayerPrefs.json";
        static readonly object s_Lock = new object();
        static Dictionary<string, JsonElement> s_Values;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FILE)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FILE))
                        : new Dictionary<string, JsonElement>();
                }
                return s_Values;
            }
        }

        static void Set<T>(string _key, T _value)
        {
            lock (s_Lock)
            {
                Values[_key] = JsonSerializer.SerializeToElement(_value);
            }
        }

        static bool TryGet(string _key, JsonValueKind _kind, out JsonElement _value)
        {
            lock (s_Lock)
            {
                return Values.TryGetValue(_key, out _value) && _value.ValueKind == _kind;
            }
        }

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                return Values.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                Values.Remove(key);
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Values.Clear();
            }
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                File.WriteAllText(FILE, JsonSerializer.Serialize(Values));
            }
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return TryGet(key, JsonValueKind.String, out JsonElement v) ? v.GetString() : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return TryGet(key, JsonValueKind.Number, out JsonElement v) && v.TryGetInt32(out int i) ? i : defaultValue;
        }
    }

    public static class Random
    {
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return Environment.StackTrace;
        }
    }

    public class WWW : IDisposable
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public void Dispose()
        {
        }
    }
}
