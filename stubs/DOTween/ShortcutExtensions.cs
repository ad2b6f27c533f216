// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions, DOTweenModuleUI, DOTweenModuleSprite: the DOxxx tweens on Unity components), written from the game's callers.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random random = new System.Random();

        public static TweenerCore<Vector3> DOMove(this Transform _target, Vector3 _endValue, float _duration)
        {
            return new TweenerCore<Vector3>(_target, () => _target.position, _v => _target.position = _v, _endValue,
                _duration, Interpolate.Lerp);
        }

        public static TweenerCore<float> DOMoveY(this Transform _target, float _endValue, float _duration)
        {
            return new TweenerCore<float>(_target, () => _target.position.y, _v =>
            {
                var position = _target.position;
                position.y = _v;
                _target.position = position;
            }, _endValue, _duration, Interpolate.Lerp);
        }

        public static TweenerCore<Vector3> DOLocalMove(this Transform _target, Vector3 _endValue, float _duration)
        {
            return new TweenerCore<Vector3>(_target, () => _target.localPosition, _v => _target.localPosition = _v,
                _endValue, _duration, Interpolate.Lerp);
        }

        public static TweenerCore<Vector3> DOScale(this Transform _target, Vector3 _endValue, float _duration)
        {
            return new TweenerCore<Vector3>(_target, () => _target.localScale, _v => _target.localScale = _v,
                _endValue, _duration, Interpolate.Lerp);
        }

        /// <summary>
        /// Interpolates the local euler angles, so with SetRelative a (0, 360, 0) turns once around y.
        /// </summary>
        public static TweenerCore<Vector3> DOLocalRotate(this Transform _target, Vector3 _endValue, float _duration,
            RotateMode _mode)
        {
            // The mode argument is ignored here, and the local euler angles are always
            // interpolated component by component. That matches DOTween's FastBeyond360, but in
            // DOTween the other rotate modes take different paths.
            return new TweenerCore<Vector3>(_target, () => _target.localEulerAngles,
                _v => _target.localEulerAngles = _v, _endValue, _duration, Interpolate.Lerp, Interpolate.Add);
        }

        /// <summary>
        /// Swings the scale around its start by up to the punch, fading out, and ends on the start scale.
        /// </summary>
        public static Tweener DOPunchScale(this Transform _target, Vector3 _punch, float _duration, int _vibrato)
        {
            return new TweenerCore<Vector3>(_target, () => _target.localScale, _v => _target.localScale = _v, _punch,
                _duration, (_start, _strength, _t) =>
                    _start + _strength * ((float)Math.Sin(_t * _vibrato * Math.PI) * (1f - _t)));
        }

        /// <summary>
        /// Jumps the position to random offsets within the strength, _vibrato times over the tween, fading out,
        /// and ends on the start position.
        /// </summary>
        public static Tweener DOShakePosition(this Transform _target, float _duration, Vector3 _strength, int _vibrato)
        {
            var step = -1;
            var offset = Vector3.zero;
            return new TweenerCore<Vector3>(_target, () => _target.position, _v => _target.position = _v, _strength,
                _duration, (_start, _max, _t) =>
                {
                    if (_t >= 1f)
                    {
                        return _start;
                    }
                    var now = (int)(_t * _vibrato);
                    if (now != step)
                    {
                        step = now;
                        offset = new Vector3(_max.x * RandomSigned(), _max.y * RandomSigned(), _max.z * RandomSigned());
                    }
                    return _start + offset * (1f - _t);
                });
        }

        private static float RandomSigned()
        {
            return (float)(random.NextDouble() * 2.0 - 1.0);
        }

        public static TweenerCore<Vector2> DOAnchorPos(this RectTransform _target, Vector2 _endValue, float _duration)
        {
            return new TweenerCore<Vector2>(_target, () => _target.anchoredPosition,
                _v => _target.anchoredPosition = _v, _endValue, _duration, Interpolate.Lerp);
        }

        public static TweenerCore<Color> DOColor(this Image _target, Color _endValue, float _duration)
        {
            return new TweenerCore<Color>(_target, () => _target.color, _v => _target.color = _v, _endValue,
                _duration, Interpolate.Lerp);
        }

        public static TweenerCore<Color> DOColor(this SpriteRenderer _target, Color _endValue, float _duration)
        {
            return new TweenerCore<Color>(_target, () => _target.color, _v => _target.color = _v, _endValue,
                _duration, Interpolate.Lerp);
        }

        public static TweenerCore<float> DOFade(this Image _target, float _endValue, float _duration)
        {
            return new TweenerCore<float>(_target, () => _target.color.a, _v =>
            {
                var color = _target.color;
                color.a = _v;
                _target.color = color;
            }, _endValue, _duration, Interpolate.Lerp);
        }

        public static TweenerCore<float> DOFillAmount(this Image _target, float _endValue, float _duration)
        {
            return new TweenerCore<float>(_target, () => _target.fillAmount, _v => _target.fillAmount = _v,
                _endValue, _duration, Interpolate.Lerp);
        }

        public static TweenerCore<float> DOValue(this Slider _target, float _endValue, float _duration)
        {
            return new TweenerCore<float>(_target, () => _target.value, _v => _target.value = _v, _endValue,
                _duration, Interpolate.Lerp);
        }

        public static int DOComplete(this Component _target)
        {
            return DOTween.Complete(_target);
        }

        public static int DOKill(this Component _target, bool _complete = false)
        {
            return DOTween.Kill(_target, _complete);
        }
    }
}
