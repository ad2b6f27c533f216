// Stand-in for DOTween's tween classes (DG.Tweening.Tween, Tweener, TweenCallback; DG.Tweening.Core.TweenerCore, DOGetter, DOSetter), written from the game's callers.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// One running animation. It waits out its delay, takes its start value, then moves towards the end
    /// value each frame (driven by DOTween's hidden runner with Time.deltaTime). At the end it sets the end
    /// value, stops and calls OnComplete. Loops of -1 never end.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal bool yoyo;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative;
        internal TweenCallback onComplete;

        internal bool isActive = true;
        internal bool isPaused;
        private bool started;
        // Seconds played since the delay ran out.
        private float position;

        internal Tween(object _target, float _duration)
        {
            target = _target;
            duration = _duration;
            DOTween.Add(this);
        }

        /// <summary>
        /// Takes the start value once the delay is over.
        /// </summary>
        protected abstract void Startup();

        /// <summary>
        /// Sets the value for the eased progress: 0 is the start, 1 the end.
        /// </summary>
        protected abstract void Apply(float _easedProgress);

        internal void Update(float _deltaTime)
        {
            if (!isActive || isPaused)
            {
                return;
            }
            // A tween whose target was destroyed dies quietly.
            if (target is UnityEngine.Object unityObject && unityObject == null)
            {
                isActive = false;
                return;
            }
            if (delay > 0f)
            {
                delay -= _deltaTime;
                if (delay > 0f)
                {
                    return;
                }
                _deltaTime = -delay;
                delay = 0f;
            }
            EnsureStarted();
            position += _deltaTime;
            if (loops >= 0 && position >= duration * loops)
            {
                Complete();
                return;
            }
            var loop = duration > 0f ? (int)(position / duration) : 0;
            var progress = duration > 0f ? position / duration - loop : 1f;
            if (yoyo && loop % 2 == 1)
            {
                progress = 1f - progress;
            }
            Apply(EaseCurve.Evaluate(ease, progress));
        }

        /// <summary>
        /// Jumps to the end value (the start value after an even number of yoyo loops), stops and calls OnComplete.
        /// </summary>
        internal void Complete()
        {
            if (!isActive)
            {
                return;
            }
            EnsureStarted();
            Apply(yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f);
            isActive = false;
            onComplete?.Invoke();
        }

        private void EnsureStarted()
        {
            if (!started)
            {
                started = true;
                Startup();
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(object _target, float _duration) : base(_target, _duration)
        {
        }

        /// <summary>
        /// Swaps the ends: the given end value becomes the start, set at once, and the current value the end.
        /// </summary>
        internal abstract void MakeFrom();
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T _newValue);

    /// <summary>
    /// A tween of one value read through a getter and written through a setter. The evaluate function gives
    /// the value between start and end for an eased progress; at progress 1 it gives the value the tween ends on.
    /// </summary>
    public sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> evaluate;
        private readonly Func<T, T, T> add;
        private T startValue;
        private T endValue;
        private bool hasStart;

        internal TweenerCore(object _target, DOGetter<T> _getter, DOSetter<T> _setter, T _endValue, float _duration,
            Func<T, T, float, T> _evaluate, Func<T, T, T> _add = null) : base(_target, _duration)
        {
            getter = _getter;
            setter = _setter;
            endValue = _endValue;
            evaluate = _evaluate;
            add = _add;
        }

        /// <summary>
        /// Fixes the start value instead of reading it when the tween starts.
        /// </summary>
        internal void SetStart(T _startValue)
        {
            startValue = _startValue;
            hasStart = true;
        }

        protected override void Startup()
        {
            if (hasStart)
            {
                return;
            }
            startValue = getter();
            // SetRelative: the end value is an offset from the start.
            if (isRelative && add != null)
            {
                endValue = add(startValue, endValue);
            }
        }

        protected override void Apply(float _easedProgress)
        {
            setter(evaluate(startValue, endValue, _easedProgress));
        }

        internal override void MakeFrom()
        {
            var from = endValue;
            endValue = getter();
            SetStart(from);
            setter(from);
        }
    }
}
