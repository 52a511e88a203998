// Stand-in for Unity UI's Text: keeps its string and font; the screen dump shows the string.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, IDumpable
    {
        /// <summary>
        /// Null is stored as null here; Unity's Text turns it into an empty string.
        /// </summary>
        public virtual string text { get; set; } = "";
        public Font font { get; set; } = new Font(); // a Text always has a font (Unity gives new ones Arial)
        public string Dump() => "Text \"" + (text ?? "").Replace("\n", "\\n") + "\"";
    }
}
