/*
 * Emails the stored save through the Android mail helper. Share loads the save through
 * SaveGameTools, which decompresses it and strips the hash, then recompresses the text to Base64
 * as the mail body. Pointer-down records the real time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Code.Lib;

namespace Code.Features.LoadSave
{
    public class ShareSaveGame : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        float downTime = float.MinValue;

        public void Share()
        {
            bool wasMig;
            var json = SaveGameTools.Load(out wasMig);

            var b64 = CompressionUtil.CompressToBase64(json);
            SendMail.SendMailAndroid("Savegame Dump", b64, false);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            downTime = Time.realtimeSinceStartup;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
