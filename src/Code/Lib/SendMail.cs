/*
 * Opens the platform's mail composer with a prepared subject and body. The Android path builds an
 * ACTION_SEND intent through Unity's Java bridge and starts it from the current Unity activity.
 * The cross-platform path builds a mailto URL with an escaped subject and body and hands it to
 * Application.OpenURL.
 */
using UnityEngine;

namespace Code.Lib
{
    public class SendMail
    {

        public static void SendMailAndroid(string subject, string body, bool useHTML)
        {
            using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"))
            {
                // The intent is built from the ACTION_SEND constant read from the Java Intent
                // class; this path adds no recipient.
                using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new System.Object[] { intentClass.GetStatic<string>("ACTION_SEND") }))
                {
                    if (useHTML)
                    {
                        intentObject.Call<AndroidJavaObject>("setType", new System.Object[] { "text/html" }); //set email type to HTML
                    }
                    else
                    {
                        intentObject.Call<AndroidJavaObject>("setType", new System.Object[] { "message/rfc822" }); //set email type to plain text
                    }

                    intentObject.Call<AndroidJavaObject>("putExtra", new System.Object[] { intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject });

                    if (useHTML)
                    {
                        using (AndroidJavaClass htmlClass = new AndroidJavaClass("android.text.Html"))
                        {
                            // In HTML mode the body goes through Html.fromHtml, so the extra
                            // carries styled text instead of the raw markup string.
                            AndroidJavaObject htmlObject = htmlClass.CallStatic<AndroidJavaObject>("fromHtml", new System.Object[] { body });
                            intentObject.Call<AndroidJavaObject>("putExtra", new System.Object[] { intentClass.GetStatic<string>("EXTRA_TEXT"), htmlObject });
                        }
                    }
                    else
                    {
                        intentObject.Call<AndroidJavaObject>("putExtra", new System.Object[] { intentClass.GetStatic<string>("EXTRA_TEXT"), body });
                    }

                    using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            currentActivity.Call("startActivity", new System.Object[] { intentObject });
                        }
                    }
                }
            }
        }

        public static void SendMailCrossplatform(string _email, string _subject, string _body)
        {
            _subject = MyEscapeUrl(_subject);
            _body = MyEscapeUrl(_body);
            // Only the subject and body are escaped; the address is inserted as given.
            Application.OpenURL("mailto:" + _email + "?subject=" + _subject + "&body=" + _body);
        }

        private static string MyEscapeUrl(string url)
        {
            // EscapeURL encodes spaces as '+', which a mailto body would show literally, so each
            // '+' becomes %20: "Hi there" turns into "Hi+there" and then "Hi%20there". A literal
            // plus in the input was already encoded as %2B, so it is not changed.
            return WWW.EscapeURL(url).Replace("+", "%20");
        }
    }
}
