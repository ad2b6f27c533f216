// Stand-in for DOTween's DG.Tweening.DOTween (generic tweens, kill and complete by target or id) and its frame driver, written from the game's callers.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static TweenRunner runner;

        public static Tweener To(DOSetter<float> _setter, float _startValue, float _endValue, float _duration)
        {
            var tween = new TweenerCore<float>(null, null, _setter, _endValue, _duration, Interpolate.Lerp);
            tween.SetStart(_startValue);
            return tween;
        }

        public static TweenerCore<int> To(DOGetter<int> _getter, DOSetter<int> _setter, int _endValue, float _duration)
        {
            return new TweenerCore<int>(null, _getter, _setter, _endValue, _duration, Interpolate.Lerp);
        }

        /// <summary>
        /// Completes every live tween whose target or id is the given object; returns how many.
        /// </summary>
        public static int Complete(object _targetOrId, bool _withCallbacks = false)
        {
            var matching = Matching(_targetOrId);
            foreach (var tween in matching)
            {
                tween.Complete();
            }
            return matching.Count;
        }

        /// <summary>
        /// Stops every live tween whose target or id is the given object, completing it first when asked; returns how many.
        /// </summary>
        public static int Kill(object _targetOrId, bool _complete = false)
        {
            var matching = Matching(_targetOrId);
            foreach (var tween in matching)
            {
                tween.Kill(_complete);
            }
            return matching.Count;
        }

        private static List<Tween> Matching(object _targetOrId)
        {
            return tweens.FindAll(_t => _t.isActive && (Equals(_t.target, _targetOrId) || Equals(_t.id, _targetOrId)));
        }

        internal static void Add(Tween _tween)
        {
            // The runner is made on the first tween and again after a scene clean-up destroyed it.
            if (runner == null)
            {
                var host = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(host);
                runner = host.AddComponent<TweenRunner>();
            }
            tweens.Add(_tween);
        }

        internal static void Update(float _deltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                tween.Update(_deltaTime);
            }
            tweens.RemoveAll(_t => !_t.isActive);
        }

        internal static void Clear()
        {
            tweens.Clear();
        }
    }

    /// <summary>
    /// What a coroutine yields to wait for a tween: it resumes once the tween has completed or been killed.
    /// </summary>
    internal sealed class TweenCompletion : YieldInstruction
    {
        private readonly Tween tween;

        internal TweenCompletion(Tween _tween)
        {
            tween = _tween;
        }

        public override bool keepWaiting
        {
            get { return tween.isActive; }
        }
    }

    /// <summary>
    /// The hidden object that advances all tweens once a frame. Its end drops the tweens left.
    /// </summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }

        private void OnDestroy()
        {
            DOTween.Clear();
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// How each tweened value type moves between start and end (unclamped, since Back eases overshoot).
    /// </summary>
    public static class Interpolate
    {
        public static float Lerp(float _from, float _to, float _t)
        {
            return _from + (_to - _from) * _t;
        }

        public static int Lerp(int _from, int _to, float _t)
        {
            return (int)System.Math.Round(_from + (_to - _from) * (double)_t);
        }

        public static Vector2 Lerp(Vector2 _from, Vector2 _to, float _t)
        {
            return new Vector2(Lerp(_from.x, _to.x, _t), Lerp(_from.y, _to.y, _t));
        }

        public static Vector3 Lerp(Vector3 _from, Vector3 _to, float _t)
        {
            return new Vector3(Lerp(_from.x, _to.x, _t), Lerp(_from.y, _to.y, _t), Lerp(_from.z, _to.z, _t));
        }

        public static Color Lerp(Color _from, Color _to, float _t)
        {
            var color = _from;
            color.r = Lerp(_from.r, _to.r, _t);
            color.g = Lerp(_from.g, _to.g, _t);
            color.b = Lerp(_from.b, _to.b, _t);
            color.a = Lerp(_from.a, _to.a, _t);
            return color;
        }

        public static Vector3 Add(Vector3 _a, Vector3 _b)
        {
            return _a + _b;
        }
    }
}
