using DG.Tweening;
using UnityEngine;

namespace Code.UI
{
    /// <summary>
    /// Pulses its object's scale while happy (e.g. an affordable upgrade) and restores the scale
    /// when not.
    /// </summary>
    public class HappyButton : MonoBehaviour
    {
        private bool happy;
        private Vector3 normalScale;

        private void Awake()
        {
            normalScale = transform.localScale;
        }

        public void SetHappy(bool _happy)
        {
            if (_happy == happy)
            {
                return;
            }

            happy = _happy;
            transform.DOKill();
            transform.localScale = normalScale;
            if (happy)
            {
                transform.DOScale(normalScale * 1.1f, 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
            }
        }
    }
}
