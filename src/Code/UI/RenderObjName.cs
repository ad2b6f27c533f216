/*
 * On Start, asks the CellTextOverlayController singleton to show this object's name in grey at its
 * transform.
 */
using Code.Lib;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.UI
{
    public class RenderObjName : UnityEngine.MonoBehaviour
    {
        private Text text;

        public void Start()
        {
            Singleton<CellTextOverlayController>.Instance.ShowMessage(transform, Color.grey, name);
        }
    }
}
