// Stand-in for Unity's rendering-side types UnityEngine.Camera, Canvas, Renderer, MeshRenderer,
// SpriteRenderer, LineRenderer, MaterialPropertyBlock, Shader (globals), CullingGroup and AnimationCurve, written from the game's callers.
// Nothing is drawn; values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Perspective camera on a 1080 x 1920 screen; main is the first enabled camera tagged
    /// "MainCamera" on an active object, else the first enabled camera.
    /// </summary>
    public class Camera : Behaviour
    {
        [SerializeField] private float m_FieldOfView = 60f;

        public int pixelWidth
        {
            get { return 1080; }
        }

        public int pixelHeight
        {
            get { return 1920; }
        }

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Component c in Engine.LiveComponents(typeof(Camera), false))
                {
                    Camera cam = (Camera)c;
                    if (!cam.enabled)
                    {
                        continue;
                    }
                    if (cam.gameObject.tag == "MainCamera")
                    {
                        return cam;
                    }
                    first = first ?? cam;
                }
                return first;
            }
        }

        float TanHalfFov
        {
            get { return Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad); }
        }

        float Aspect
        {
            get { return pixelWidth / (float)pixelHeight; }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = Math.Abs(local.z) > 1E-06f ? local.z : 1E-06f;
            float ndcX = local.x / (depth * TanHalfFov * Aspect);
            float ndcY = local.y / (depth * TanHalfFov);
            return new Vector3((ndcX + 1f) * 0.5f * pixelWidth, (ndcY + 1f) * 0.5f * pixelHeight, local.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float ndcX = pos.x / pixelWidth * 2f - 1f;
            float ndcY = pos.y / pixelHeight * 2f - 1f;
            Vector3 direction = new Vector3(ndcX * TanHalfFov * Aspect, ndcY * TanHalfFov, 1f);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private bool m_OverrideSorting;
        [SerializeField] private int m_SortingOrder;

        public bool overrideSorting
        {
            get { return m_OverrideSorting; }
            set { m_OverrideSorting = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public void Clear()
        {
            m_Values.Clear();
        }

        public void SetColor(string name, Color value)
        {
            m_Values[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Values[name] = value;
        }

        internal void CopyTo(MaterialPropertyBlock _dest)
        {
            _dest.m_Values.Clear();
            foreach (KeyValuePair<string, object> pair in m_Values)
            {
                _dest.m_Values[pair.Key] = pair.Value;
            }
        }
    }

    /// <summary>
    /// Only the global values are kept.
    /// </summary>
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, float> s_Floats = new Dictionary<string, float>();

        public static void SetGlobalFloat(string name, float value)
        {
            s_Floats[name] = value;
        }
    }

    /// <summary>
    /// bounds is a unit box at the object's position scaled by its lossyScale.
    /// </summary>
    public abstract class Renderer : Component
    {
        [SerializeField] private int m_SortingOrder;
        readonly MaterialPropertyBlock m_Block = new MaterialPropertyBlock();

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        /// <summary>
        /// The box ignores rotation and any mesh or sprite shape, so a child rotated 45 degrees
        /// keeps exactly its lossyScale as size, while Unity's bounds is the world-space box around
        /// the rotated geometry.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.lossyScale); }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.CopyTo(m_Block);
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] private bool m_UseWorldSpace = true;
        [SerializeField] private Vector3[] m_Positions = new Vector3[0];

        public bool useWorldSpace
        {
            get { return m_UseWorldSpace; }
            set { m_UseWorldSpace = value; }
        }

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, value); }
        }

        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
        }
    }

    public struct CullingGroupEvent
    {
        public int index { get; internal set; }
        public bool isVisible { get; internal set; }
    }

    /// <summary>
    /// Nothing is culled: every sphere counts as visible, QueryIndices(true, ...) lists them all and
    /// onStateChanged is never raised.
    /// </summary>
    public class CullingGroup : IDisposable
    {
        public delegate void StateChanged(CullingGroupEvent sphere);

        int m_Count;

        public StateChanged onStateChanged { get; set; }

        public Camera targetCamera { get; set; }

        /// <summary>
        /// Only the length is kept, so later edits to the array or its spheres change nothing here,
        /// whereas Unity keeps a reference to the array and reads the spheres from it.
        /// </summary>
        public void SetBoundingSpheres(BoundingSphere[] array)
        {
            m_Count = array.Length;
        }

        public void SetBoundingSphereCount(int count)
        {
            m_Count = count;
        }

        public int QueryIndices(bool visible, int[] result, int firstIndex)
        {
            int n = 0;
            for (int i = firstIndex; visible && i < m_Count && n < result.Length; i++)
            {
                result[n++] = i;
            }
            return n;
        }

        public void Dispose()
        {
            onStateChanged = null;
        }
    }

    /// <summary>
    /// Unlike Unity's Keyframe, which has a (time, value) constructor and settable time and value,
    /// this one has neither, so keys built in code are default keys at time 0 with value 0.
    /// </summary>
    [Serializable]
    public struct Keyframe
    {
        [SerializeField] private float m_Time;
        [SerializeField] private float m_Value;

        public float time
        {
            get { return m_Time; }
        }

        public float value
        {
            get { return m_Value; }
        }
    }

    /// <summary>
    /// Evaluate interpolates linearly between keys (no tangents) and holds the end values.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys ?? new Keyframe[0];
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0)
            {
                return 0f;
            }
            if (time <= m_Keys[0].time)
            {
                return m_Keys[0].value;
            }
            for (int i = 1; i < m_Keys.Length; i++)
            {
                if (time <= m_Keys[i].time)
                {
                    Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                    return Mathf.LerpUnclamped(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}
