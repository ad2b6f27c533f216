// Stand-in for Entitas' EntitasException, EntitasCache and ObjectPool<T>, written from the game's callers.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public class EntitasException : Exception
    {
        public EntitasException(string _message, string _hint)
            : base(_hint != null ? _message + "\n" + _hint : _message)
        {
        }
    }

    /// <summary>
    /// Nothing is cached, so there is nothing to set up.
    /// </summary>
    public static class EntitasCache
    {
        public static void ThreadInit()
        {
        }
    }

    /// <summary>
    /// Hands out stored objects before making new ones with the factory.
    /// </summary>
    public class ObjectPool<T>
    {
        readonly Func<T> factory;
        readonly Action<T> reset;
        readonly Stack<T> objects = new Stack<T>();

        public ObjectPool(Func<T> _factory, Action<T> _reset)
        {
            factory = _factory;
            reset = _reset;
        }

        public T Get()
        {
            return objects.Count > 0 ? objects.Pop() : factory();
        }

        /// <summary>
        /// Resets the object (when a reset action was given) and stores it.
        /// </summary>
        public void Push(T _object)
        {
            reset?.Invoke(_object);
            objects.Push(_object);
        }
    }
}
