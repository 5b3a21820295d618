// Stand-in for the text package: a text graphic whose link tags are parsed, and a one-line layout for link hits.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get => _text;
            set => _text = value ?? "";
        }

        /// <summary>
        /// Each read parses the current text anew, while the text package fills textInfo when the
        /// text's mesh is generated.
        /// </summary>
        public TMP_TextInfo textInfo => new TMP_TextInfo(_text);
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo;

        // Tags take no room: visible indices count only the characters outside "<...>".
        internal TMP_TextInfo(string text)
        {
            var links = new List<TMP_LinkInfo>();
            int visible = 0;
            int open = -1;
            for (int i = 0; i < text.Length; i++)
            {
                int close = text[i] == '<' ? text.IndexOf('>', i) : -1;
                if (close < 0)
                {
                    visible++;
                    continue;
                }
                string tag = text.Substring(i + 1, close - i - 1);
                if (tag.StartsWith("link="))
                {
                    open = links.Count;
                    links.Add(new TMP_LinkInfo { id = tag.Substring(5).Trim('"'), firstVisibleIndex = visible });
                }
                else if (tag == "/link" && open >= 0)
                {
                    TMP_LinkInfo link = links[open];
                    link.length = visible - link.firstVisibleIndex;
                    links[open] = link;
                    open = -1;
                }
                i = close;
            }
            linkInfo = links.ToArray();
        }
    }

    public struct TMP_LinkInfo
    {
        internal string id;
        internal int firstVisibleIndex;
        internal int length;

        public string GetLinkID() => id;
    }

    public static class TMP_TextUtilities
    {
        // One line from the text's x position, each visible character one unit wide; y is ignored.
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            // The camera argument is ignored here, while the package uses it to map a screen point
            // onto the text.
            int index = (int)System.Math.Floor(position.x - text.transform.position.x);
            TMP_LinkInfo[] links = text.textInfo.linkInfo;
            for (int i = 0; i < links.Length; i++)
            {
                if (index >= links[i].firstVisibleIndex && index < links[i].firstVisibleIndex + links[i].length) return i;
            }
            return -1;
        }
    }
}
