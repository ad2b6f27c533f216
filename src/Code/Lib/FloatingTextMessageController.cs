using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Code.Lib
{
    /// <summary>
    /// Short world-space text popups such as "Storage Full". Needs no scene setup, so the
    /// singleton may create itself.
    /// </summary>
    public class FloatingTextMessageController : Singleton<FloatingTextMessageController>
    {
        private const float RISE_SECONDS = 1.5f;

        /// <summary>
        /// Shows _message one unit above _worldPosition, lying flat like the transfer sprites; it
        /// rises one more unit and is then removed.
        /// </summary>
        public void ShowStationaryMessage(Vector3 _worldPosition, Color _color, string _message)
        {
            var label = new GameObject("FloatingText " + _message).AddComponent<TextMeshPro>();
            label.transform.SetParent(transform, false);
            label.transform.localRotation = Quaternion.Euler(90, 0, 0);
            label.transform.position = _worldPosition + Vector3.up;
            label.color = _color;
            label.text = _message;
            label.transform.DOMove(_worldPosition + Vector3.up * 2f, RISE_SECONDS)
                .OnComplete(() => Destroy(label.gameObject));
        }
    }
}
