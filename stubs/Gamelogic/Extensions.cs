// Stand-in for Gamelogic Extensions (Transform helpers, MaxBy) and the Gamelogic.Grids namespace, written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Extensions
{
    public static class TransformExtensions
    {
        public static void SetY(this Transform _transform, float _y)
        {
            var position = _transform.position;
            _transform.position = new Vector3(position.x, _y, position.z);
        }

        public static void SetLocalY(this Transform _transform, float _y)
        {
            var position = _transform.localPosition;
            _transform.localPosition = new Vector3(position.x, _y, position.z);
        }

        public static void SetLocalZ(this Transform _transform, float _z)
        {
            var position = _transform.localPosition;
            _transform.localPosition = new Vector3(position.x, position.y, _z);
        }

        /// <summary>
        /// Local position zero, rotation identity, scale one.
        /// </summary>
        public static void ResetLocal(this Transform _transform)
        {
            _transform.localPosition = Vector3.zero;
            _transform.localRotation = Quaternion.identity;
            _transform.localScale = Vector3.one;
        }

        public static void DestroyChildrenImmediate(this Transform _transform)
        {
            for (int i = _transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.DestroyImmediate(_transform.GetChild(i).gameObject);
            }
        }
    }
}

namespace Gamelogic.Extensions.Algorithms
{
    public static class AlgorithmExtensions
    {
        /// <summary>
        /// The first element with the largest key. Its key type is fixed to float so that it is
        /// picked over System.Linq's MaxBy where both namespaces are imported.
        /// </summary>
        public static T MaxBy<T>(this IEnumerable<T> _source, Func<T, float> _selector)
        {
            bool any = false;
            T best = default(T);
            float bestKey = 0;
            foreach (var item in _source)
            {
                float key = _selector(item);
                if (!any || key > bestKey)
                {
                    any = true;
                    best = item;
                    bestKey = key;
                }
            }
            if (!any)
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }
            return best;
        }
    }
}

namespace Gamelogic.Grids
{
    /// <summary>
    /// The game imports the first Grids version's namespace but uses nothing from it.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
