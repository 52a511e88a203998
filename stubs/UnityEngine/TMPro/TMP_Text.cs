// Stand-in for TextMesh Pro's TMP_Text and TextMeshProUGUI: keeps the text and its settings, draws nothing; sizes are
// estimated from the characters and the font size. The screen dump shows the text.
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic, IDumpable
    {
        string m_Text = "";
        public virtual string text { get => m_Text; set { m_Text = value ?? ""; havePropertiesChanged = true; } }
        public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
        public float fontSize { get; set; } = 36f;
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public TMP_FontAsset font { get; set; }
        public Material fontMaterial { get; set; }
        public Material[] fontMaterials { get; set; }
        public Material fontSharedMaterial { get; set; }
        public Material[] fontSharedMaterials { get; set; }
        public TMP_SpriteAsset spriteAsset { get; set; }
        public VertexGradient colorGradient { get; set; }
        public TMP_ColorGradient colorGradientPreset { get; set; }
        public Color32 faceColor { get; set; }
        public Color32 outlineColor { get; set; }
        public float outlineWidth { get; set; }
        public FontStyles fontStyle { get; set; }
        public FontWeight fontWeight { get; set; } = FontWeight.Regular;
        public TextOverflowModes overflowMode { get; set; }
        public TextureMappingOptions horizontalMapping { get; set; }
        public TextureMappingOptions verticalMapping { get; set; }
        public TextRenderFlags renderMode { get; set; }
        public VertexSortingOrder geometrySortingOrder { get; set; }
        public TMP_Text linkedTextComponent { get; set; }
        public Vector4 margin { get; set; }
        public bool autoSizeTextContainer { get; set; }
        public bool enableAutoSizing { get; set; }
        public bool enableCulling { get; set; }
        public bool enableKerning { get; set; } = true;
        public bool enableVertexGradient { get; set; }
        public bool enableWordWrapping { get; set; } = true;
        public bool extraPadding { get; set; }
        public bool havePropertiesChanged { get; set; }
        public bool ignoreRectMaskCulling { get; set; }
        public bool ignoreVisibility { get; set; }
        public bool isLinkedTextComponent { get; set; }
        public bool isOrthographic { get; set; }
        public bool isOverlay { get; set; }
        public bool isRightToLeftText { get; set; }
        public bool isUsingLegacyAnimationComponent { get; set; }
        public bool isVolumetricText { get; set; }
        public bool overrideColorTags { get; set; }
        public bool parseCtrlCharacters { get; set; } = true;
        public bool richText { get; set; } = true;
        public bool tintAllSprites { get; set; }
        public bool useMaxVisibleDescender { get; set; } = true;
        public bool vertexBufferAutoSizeReduction { get; set; }
        public float characterSpacing { get; set; }
        public float characterWidthAdjustment { get; set; }
        public float fontSizeMax { get; set; } = 72f;
        public float fontSizeMin { get; set; } = 18f;
        public float lineSpacing { get; set; }
        public float lineSpacingAdjustment { get; set; }
        public float mappingUvLineOffset { get; set; }
        public float paragraphSpacing { get; set; }
        public float wordSpacing { get; set; }
        public float wordWrappingRatios { get; set; } = 0.4f;
        public int firstVisibleCharacter { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public int maxVisibleLines { get; set; } = 99999;
        public int maxVisibleWords { get; set; } = 99999;
        public int pageToDisplay { get; set; } = 1;

        public float preferredWidth => GetPreferredValues().x;
        public float preferredHeight => GetPreferredValues().y;
        public float renderedWidth => preferredWidth;
        public float renderedHeight => preferredHeight;
        public float minWidth => 0f;
        public float minHeight => 0f;
        public float maxWidth => preferredWidth;
        public float maxHeight => preferredHeight;
        public float flexibleWidth => -1f;
        public float flexibleHeight => -1f;
        public int layoutPriority => 0;
        public float fontScale => 1f;
        public float pixelsPerUnit => 1f;
        /// <summary>
        /// Fixed values: TMP reports overflow and truncation when the text exceeds its rect.
        /// </summary>
        public bool isTextOverflowing => false;
        public bool isTextTruncated => false;
        public bool isUsingBold => (fontStyle & FontStyles.Bold) != 0;
        public int firstOverflowCharacterIndex => -1;
        /// <summary>
        /// Centred at the origin with the estimated size; TMP takes the bounds from the generated
        /// mesh.
        /// </summary>
        public Bounds bounds => new Bounds { size = new Vector3(preferredWidth, preferredHeight, 0f) };
        public Bounds textBounds => bounds;
        public Mesh mesh { get; } = new Mesh();
        /// <summary>
        /// Counts the raw text with its tags included; TMP's characterCount counts only the parsed
        /// characters.
        /// </summary>
        public TMP_TextInfo textInfo => GetTextInfo(m_Text);

        /// <summary>
        /// Strips anything between angle brackets; TMP removes only tags it recognises and keeps
        /// the rest as text.
        /// </summary>
        public string GetParsedText() => richText ? Regex.Replace(m_Text, "<[^>]*>", "") : m_Text;
        public Vector2 GetPreferredValues() => Measure(GetParsedText());
        public Vector2 GetPreferredValues(string text) => Measure(text);
        /// <summary>
        /// The width and height are ignored, so nothing wraps; TMP fits the text within them.
        /// </summary>
        public Vector2 GetPreferredValues(float width, float height) => GetPreferredValues();
        public Vector2 GetPreferredValues(string text, float width, float height) => Measure(text);
        /// <summary>
        /// The argument is ignored and the estimate is returned; TMP measures the generated
        /// geometry.
        /// </summary>
        public Vector2 GetRenderedValues(bool onlyVisibleCharacters = true) => GetPreferredValues();
        public TMP_TextInfo GetTextInfo(string text) => new TMP_TextInfo { characterCount = (text ?? "").Length };

        Vector2 Measure(string s)
        {
            int cols = 0, lines = 0;
            foreach (var line in (s ?? "").Split('\n')) { lines++; if (line.Length > cols) cols = line.Length; }
            return new Vector2(cols * fontSize * 0.55f + characterSpacing * cols, lines * fontSize * 1.2f);
        }

        public void SetText(string text) => this.text = text;
        public void SetText(string text, bool syncTextInputBox) => this.text = text;
        public void SetText(StringBuilder text) => this.text = text.ToString();
        public void SetText(string text, float arg0) => this.text = Format(text, arg0);
        public void SetText(string text, float arg0, float arg1) => this.text = Format(text, arg0, arg1);
        public void SetText(string text, float arg0, float arg1, float arg2) => this.text = Format(text, arg0, arg1, arg2);
        public void SetCharArray(char[] sourceText) => text = new string(sourceText);
        public void SetCharArray(char[] sourceText, int start, int length) => text = new string(sourceText, start, length);
        public void SetCharArray(int[] sourceText, int start, int length)
        {
            var sb = new StringBuilder();
            for (int i = start; i < start + length; i++) sb.Append(char.ConvertFromUtf32(sourceText[i]));
            text = sb.ToString();
        }

        // TMP's "{0:2}" means the argument with 2 decimals.
        static string Format(string f, params float[] args) => Regex.Replace(f ?? "", @"\{(\d)(?::(\d))?\}",
            m => args[int.Parse(m.Groups[1].Value)].ToString("F" + (m.Groups[2].Success ? m.Groups[2].Value : "0")));

        /// <summary>
        /// Only clears the change flag; TMP regenerates the mesh and the text info here.
        /// </summary>
        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) => havePropertiesChanged = false;
        /// <summary>
        /// These mesh calls have empty bodies, unlike TMP's, which change the generated geometry.
        /// </summary>
        public void ClearMesh(bool uploadGeometry = true) { }
        public void ComputeMarginSize() { }
        public void SetVertices(Vector3[] vertices) { }
        public void UpdateGeometry(Mesh mesh, int index) { }
        public void UpdateMeshPadding() { }
        public void UpdateVertexData(TMP_VertexDataUpdateFlags flags = TMP_VertexDataUpdateFlags.All) { }

        public string Dump() => "Text \"" + m_Text.Replace("\n", "\\n") + "\"";
    }

    public class TextMeshProUGUI : TMP_Text { }
}
