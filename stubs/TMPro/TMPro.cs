// Stand-in for TextMeshPro (TMPro): text components as plain values (text, size, colour); nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] float m_fontSize = 36;

        public string text { get { return m_text; } set { m_text = value; } }
        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
        public void SetText(string sourceText) { m_text = sourceText; }
    }

    /// <summary>Text in the world (a mesh), as the damage numbers use.</summary>
    public class TextMeshPro : TMP_Text { }
}
