using Code.Lib;
using TMPro;
using UnityEngine;

namespace Code.UI
{
    /// <summary>
    /// Writes debug labels over world objects. Needs no scene setup, so the singleton may create
    /// itself.
    /// </summary>
    public class CellTextOverlayController : Singleton<CellTextOverlayController>
    {
        /// <summary>
        /// Adds a label as a child of _anchor, one unit above it, so it follows the anchor.
        /// </summary>
        public void ShowMessage(Transform _anchor, Color _color, string _message)
        {
            var label = new GameObject("Overlay " + _message).AddComponent<TextMeshPro>();
            label.transform.SetParent(_anchor, false);
            label.transform.localPosition = Vector3.up;
            label.color = _color;
            label.text = _message;
        }
    }
}
