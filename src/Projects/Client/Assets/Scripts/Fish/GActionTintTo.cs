using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 颜色渐变到 (r, g, b)，透明度不变；作用于 UI 与精灵，含子节点
    public class GActionTintTo : GActionInterval
    {
        Color to;
        Graphic[] graphics;
        SpriteRenderer[] sprites;
        Color[] from;

        public GActionTintTo(float d, float r, float g, float b)
        {
            duration = d;
            to = new Color(r, g, b);
        }

        public override void StartWithTarget(GameObject go)
        {
            base.StartWithTarget(go);
            graphics = go.GetComponentsInChildren<Graphic>(true);
            sprites = go.GetComponentsInChildren<SpriteRenderer>(true);
            from = new Color[graphics.Length + sprites.Length];
            for (int i = 0; i < graphics.Length; i++)
                from[i] = graphics[i].color;
            for (int i = 0; i < sprites.Length; i++)
                from[graphics.Length + i] = sprites[i].color;
        }

        Color Lerp(Color c, float t)
        {
            return new Color(c.r + (to.r - c.r) * t, c.g + (to.g - c.g) * t, c.b + (to.b - c.b) * t, c.a);
        }

        protected override void OnUpdate(float t)
        {
            for (int i = 0; i < graphics.Length; i++)
                graphics[i].color = Lerp(from[i], t);
            for (int i = 0; i < sprites.Length; i++)
                sprites[i].color = Lerp(from[graphics.Length + i], t);
        }

        public override GAction Clone()
        {
            return CopyEase(new GActionTintTo(duration, to.r, to.g, to.b));
        }
    }
}
