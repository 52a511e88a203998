/*
 * Time-based colour change for every UI Graphic under the target, inactive ones included. Start
 * colours are captured per graphic at start. Each frame interpolates RGB from them toward the
 * target, and writes back each graphic's start alpha unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 颜色渐变到 (r, g, b)，透明度不变；作用于 UI Graphic，含子节点
    public class GActionTintTo : GActionInterval
    {
        Color to;
        Graphic[] graphics;
        Color[] from;

        public GActionTintTo(float d, float r, float g, float b)
        {
            duration = d;
            // Only the RGB channels of this colour are used.
            to = new Color(r, g, b);
        }

        public override void StartWithTarget(GameObject go)
        {
            base.StartWithTarget(go);
            graphics = go.GetComponentsInChildren<Graphic>(true);
            from = new Color[graphics.Length];
            for (int i = 0; i < graphics.Length; i++)
                from[i] = graphics[i].color;
        }

        protected override void OnUpdate(float t)
        {
            for (int i = 0; i < graphics.Length; i++)
            {
                Color c = from[i];
                graphics[i].color = new Color(c.r + (to.r - c.r) * t, c.g + (to.g - c.g) * t, c.b + (to.b - c.b) * t, c.a);
            }
        }

        public override GAction Clone()
        {
            return CopyEase(new GActionTintTo(duration, to.r, to.g, to.b));
        }
    }
}
