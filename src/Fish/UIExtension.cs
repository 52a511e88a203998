/*
 * Extension wrappers that pass graying and color restore of UI graphics to Utils, plus a setter
 * that changes a RectTransform's height while keeping its width.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // UI 扩展方法: image.SetGray() / text.SetNormal() / rect.SetSizeDeltaHeight(h)
    public static class UIExtension
    {
        public static void SetGray(this Graphic graphic)
        {
            Utils.SetGray(graphic);
        }

        public static void SetNormal(this Graphic graphic)
        {
            Utils.SetNormal(graphic);
        }

        public static void SetSizeDeltaHeight(this RectTransform rect, float height)
        {
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
        }
    }
}
