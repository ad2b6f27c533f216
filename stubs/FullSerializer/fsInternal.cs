// Stand-in for FullSerializer.Internal helpers (GetDeclaredFields, fsDictionaryConverter), written from the game's callers.
using System;
using System.Reflection;

namespace FullSerializer.Internal
{
    public static class fsTypeExtensions
    {
        /// <summary>
        /// Every field declared on the type itself (public or not, static or instance), in
        /// declaration order.
        /// </summary>
        public static FieldInfo[] GetDeclaredFields(this Type _type)
        {
            return _type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        }
    }

    public static class fsDictionaryConverter
    {
        /// <summary>
        /// Called after every load; dictionaries need no follow-up here, so it does nothing.
        /// </summary>
        public static void ChangeReminder()
        {
        }
    }
}
