// Stand-in for Unity UI's Image and RawImage: keep the sprite / texture and fill; the screen dump shows their names
// (an Image with no sprite and full fill shows nothing).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, IDumpable
    {
        float m_Fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => m_Fill; set => m_Fill = Mathf.Clamp01(value); }
        public float alphaHitTestMinimumThreshold { get; set; }

        public override void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }

        public string Dump() => sprite == null && m_Fill >= 1f ? "" : "Image" + (sprite != null ? " sprite=" + sprite.name : "") + (m_Fill < 1f ? " fill=" + m_Fill.ToString("0.##") : "");
    }

    public class RawImage : MaskableGraphic, IDumpable
    {
        public Texture texture { get; set; }
        public string Dump() => "RawImage" + (texture != null ? " texture=" + texture.name : "");
    }
}
