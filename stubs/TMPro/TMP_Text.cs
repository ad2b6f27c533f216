// Stand-in for TextMeshPro's TMPro.TMP_Text, TextMeshProUGUI and TextMeshPro (text labels: the text, the colour from Graphic, a preferred width), written from the game's callers.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        /// <summary>
        /// Width of one visible character in the preferred width; there is no font here.
        /// </summary>
        private const float CharacterWidth = 10f;

        private static readonly Regex richTextTag = new Regex("<[^>]*>");

        [SerializeField] private string m_text = string.Empty;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }

        /// <summary>
        /// The width the text needs on one line: its visible characters (rich-text tags left out) times a fixed width.
        /// </summary>
        public float preferredWidth
        {
            get { return richTextTag.Replace(m_text, string.Empty).Length * CharacterWidth; }
        }
    }

    /// <summary>
    /// A text label on a canvas.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>
    /// A text label placed in the world.
    /// </summary>
    public class TextMeshPro : TMP_Text
    {
    }
}
