// Stand-in for DOTween's DG.Tweening.Ease, LoopType and RotateMode (the easing curves and modes the game uses), written from the game's callers.
namespace DG.Tweening
{
    /// <summary>
    /// The easing curves the game names. OutQuad is the default of every new tween.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        InCubic,
        OutCubic,
        InOutQuad,
        InOutSine,
        OutBack,
        InOutBack,
        OutBounce
    }

    /// <summary>
    /// Yoyo: every second loop plays backwards.
    /// </summary>
    public enum LoopType
    {
        Yoyo
    }

    /// <summary>
    /// FastBeyond360: the rotation tween interpolates the euler angles (with SetRelative it turns by the given angles).
    /// </summary>
    public enum RotateMode
    {
        FastBeyond360
    }

    /// <summary>
    /// Maps the linear progress 0..1 of a tween to the eased progress; Back may leave 0..1 on the way.
    /// </summary>
    internal static class EaseCurve
    {
        private const float Back = 1.70158f;
        private const float BackInOut = Back * 1.525f;

        public static float Evaluate(Ease _ease, float _t)
        {
            switch (_ease)
            {
                case Ease.InCubic:
                    return _t * _t * _t;
                case Ease.OutCubic:
                {
                    var u = 1f - _t;
                    return 1f - u * u * u;
                }
                case Ease.InOutQuad:
                    return _t < 0.5f ? 2f * _t * _t : 1f - (2f - 2f * _t) * (2f - 2f * _t) / 2f;
                case Ease.InOutSine:
                    return (1f - (float)System.Math.Cos(System.Math.PI * _t)) / 2f;
                case Ease.OutBack:
                {
                    var u = _t - 1f;
                    return 1f + (Back + 1f) * u * u * u + Back * u * u;
                }
                case Ease.InOutBack:
                {
                    var u = 2f * _t;
                    if (u < 1f)
                    {
                        return u * u * ((BackInOut + 1f) * u - BackInOut) / 2f;
                    }
                    u -= 2f;
                    return (u * u * ((BackInOut + 1f) * u + BackInOut) + 2f) / 2f;
                }
                case Ease.OutBounce:
                    return OutBounce(_t);
                default:
                    return 1f - (1f - _t) * (1f - _t);
            }
        }

        private static float OutBounce(float _t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (_t < 1f / d)
            {
                return n * _t * _t;
            }
            if (_t < 2f / d)
            {
                _t -= 1.5f / d;
                return n * _t * _t + 0.75f;
            }
            if (_t < 2.5f / d)
            {
                _t -= 2.25f / d;
                return n * _t * _t + 0.9375f;
            }
            _t -= 2.625f / d;
            return n * _t * _t + 0.984375f;
        }
    }
}
