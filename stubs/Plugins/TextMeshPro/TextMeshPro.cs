// Stand-in for TextMesh Pro (TMPro): text components holding their string, with <link> tags parsed into textInfo.linkInfo; nothing is drawn.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public struct TMP_LinkInfo
    {
        public int linkIdFirstCharacterIndex;
        public int linkIdLength;
        internal string linkId;

        public string GetLinkID() => linkId ?? string.Empty;
    }

    public class TMP_TextInfo
    {
        public int linkCount;
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        private static readonly Regex LinkTag = new Regex("<link=\"?([^\">]*)\"?>(.*?)</link>", RegexOptions.Singleline);

        [SerializeField] protected string m_text = string.Empty;

        public virtual string text { get => m_text; set => m_text = value ?? string.Empty; }
        public void SetText(string text) => this.text = text;
        public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
        public TMP_TextInfo textInfo => Parse();

        // Parsed from the current text on each read; indices are positions in the text as written.
        private TMP_TextInfo Parse()
        {
            var info = new TMP_TextInfo();
            var links = new List<TMP_LinkInfo>();
            foreach (Match m in LinkTag.Matches(m_text))
                links.Add(new TMP_LinkInfo { linkIdFirstCharacterIndex = m.Groups[1].Index, linkIdLength = m.Groups[1].Length, linkId = m.Groups[1].Value });
            info.linkInfo = links.ToArray();
            info.linkCount = links.Count;
            return info;
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public static class TMP_TextUtilities
    {
        // No layout exists: the text's links are taken to split the screen's width into equal strips,
        // left to right, and the strip under position.x is the link hit (-1 if there are none).
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            int count = text == null ? 0 : text.textInfo.linkCount;
            if (count == 0 || position.x < 0) return -1;
            int width = Screen.width;
            if (width <= 0) return 0;
            int index = (int)(position.x / width * count);
            return index < count ? index : count - 1;
        }
    }
}
