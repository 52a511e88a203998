// Stand-in for TextMesh Pro's assets, enums and small types: plain values, nothing rendered.
using UnityEngine;
using Object = UnityEngine.Object;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516, BottomLeft = 1025, Bottom = 1026, BottomRight = 1028 }
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }
    public enum FontWeight { Thin = 100, Light = 300, Regular = 400, Medium = 500, SemiBold = 600, Bold = 700, Black = 900 }
    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }
    public enum TextureMappingOptions { Character, Line, Paragraph, MatchAspect }
    public enum TextRenderFlags { DontRender = 0, Render = 255 }
    public enum VertexSortingOrder { Normal, Reverse }
    public enum TMP_VertexDataUpdateFlags { None = 0, Vertices = 1, Uv0 = 2, Uv2 = 4, Uv4 = 8, Colors32 = 16, All = 255 }

    public struct VertexGradient
    {
        public Color topLeft, topRight, bottomLeft, bottomRight;
    }

    public class TMP_TextInfo
    {
        /// <summary>
        /// Only the count is kept; TMP's TMP_TextInfo also holds per-character, word and line data.
        /// </summary>
        public int characterCount;
    }

    public abstract class TMP_Asset : Object { }
    public class TMP_FontAsset : TMP_Asset { }
    public class TMP_SpriteAsset : TMP_Asset { }
    public class TMP_ColorGradient : Object { }
}
