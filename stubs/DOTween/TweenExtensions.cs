// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions and TweenExtensions (chained settings and control of a tween), written from the game's callers.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T _tween, TweenCallback _action) where T : Tween
        {
            _tween.onComplete = _action;
            return _tween;
        }

        public static T SetDelay<T>(this T _tween, float _delay) where T : Tween
        {
            _tween.delay = _delay;
            return _tween;
        }

        public static T SetEase<T>(this T _tween, Ease _ease) where T : Tween
        {
            _tween.ease = _ease;
            return _tween;
        }

        public static T SetId<T>(this T _tween, object _id) where T : Tween
        {
            _tween.id = _id;
            return _tween;
        }

        /// <summary>
        /// Plays the tween the given number of times (-1: endlessly, it never completes).
        /// </summary>
        public static T SetLoops<T>(this T _tween, int _loops, LoopType _loopType) where T : Tween
        {
            _tween.loops = _loops;
            _tween.yoyo = _loopType == LoopType.Yoyo;
            return _tween;
        }

        public static T SetRelative<T>(this T _tween) where T : Tween
        {
            _tween.isRelative = true;
            return _tween;
        }

        /// <summary>
        /// Plays from the given value to the current one; the target takes the given value at once.
        /// </summary>
        public static T From<T>(this T _tween) where T : Tweener
        {
            _tween.MakeFrom();
            return _tween;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T _tween) where T : Tween
        {
            _tween.isPaused = true;
            return _tween;
        }

        /// <summary>
        /// For a coroutine: yield it to wait until the tween has completed or been killed.
        /// </summary>
        public static YieldInstruction WaitForCompletion(this Tween _tween)
        {
            return new TweenCompletion(_tween);
        }

        public static bool IsPlaying(this Tween _tween)
        {
            return _tween.isActive && !_tween.isPaused;
        }

        /// <summary>
        /// Stops the tween where it is, or first completes it (end value and OnComplete) when asked.
        /// </summary>
        public static void Kill(this Tween _tween, bool _complete = false)
        {
            if (_complete)
            {
                _tween.Complete();
            }
            _tween.isActive = false;
        }
    }
}
