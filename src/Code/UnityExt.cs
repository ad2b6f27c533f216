using UnityEngine;

namespace Code
{
    /// <summary>
    /// Helpers on Unity types. They live in namespace Code, so inside the game's namespaces they
    /// are found before same-named helpers of imported libraries.
    /// </summary>
    public static class UnityExt
    {
        /// <summary>
        /// RRGGBB, as used in TextMeshPro colour tags ("&lt;#RRGGBB&gt;").
        /// </summary>
        public static string ToHexString(this Color _color)
        {
            return ToByte(_color.r).ToString("X2") + ToByte(_color.g).ToString("X2") + ToByte(_color.b).ToString("X2");
        }

        public static void DestroyChildren(this Transform _transform)
        {
            for (int i = _transform.childCount - 1; i >= 0; --i)
            {
                Object.Destroy(_transform.GetChild(i).gameObject);
            }
        }

        public static T EnsureComponent<T>(this GameObject _gameObject) where T : Component
        {
            var component = _gameObject.GetComponent<T>();
            if (component == null)
            {
                component = _gameObject.AddComponent<T>();
            }

            return component;
        }

        /// <summary>
        /// Places a screen-space UI element over a world point as seen by the main camera.
        /// </summary>
        public static void MoveToWorldpos(this RectTransform _rectTransform, Vector3 _worldPos)
        {
            var camera = Camera.main;
            if (camera == null)
            {
                return;
            }

            _rectTransform.position = camera.WorldToScreenPoint(_worldPos);
        }

        /// <summary>
        /// (x, y) on the ground plane: (x, 0, y).
        /// </summary>
        public static Vector3 To3DXZ(this Vector2 _vector)
        {
            return new Vector3(_vector.x, 0, _vector.y);
        }

        static int ToByte(float _channel)
        {
            return (int)System.Math.Round(Mathf.Clamp01(_channel) * 255f);
        }
    }
}
