/*
 * Shows one click-finger effect per hint type. Show first removes any hint of the same type, then
 * loads the effect under the owner, places, scales and rotates it, stores it and triggers the show
 * event. Hide destroys the stored hint and triggers the hide event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 免费引导提示: 在按钮上显示点击手指, 发 evt_show_free_guide_hint / evt_hide_free_guide_hint
    // 手指挂在发起者(owner)下面, 发起者销毁时一起消失
    public class FreeGuideHintMgr
    {
        private static Dictionary<EFreeGuideHintType, GameObject> hints = new Dictionary<EFreeGuideHintType, GameObject>();

        public static void SendShowFreeGuideHintEvent(EFreeGuideHintType type, GameObject owner, Vector3 position, float scale = 1f, float angle = 0f)
        {
            // Hiding first keeps one hint per type, and it fires the hide event for the old hint
            // even if the new show then fails.
            SendHideFreeGuideHintEvent(type);
            if (owner == null)
            {
                return;
            }
            GameObject hint = Asset.LoadPrefab(owner.transform, "effect", "ui_yindao_click");
            if (hint == null)
            {
                return;
            }
            hint.name = "free_guide_hint_" + type;
            // position is in world space, while scale and angle are local to the owner.
            hint.transform.position = position;
            hint.transform.localScale = new Vector3(scale, scale, 1f);
            hint.transform.localEulerAngles = new Vector3(0f, 0f, angle);
            hints[type] = hint;
            EventCenter.Trigger("evt_show_free_guide_hint", type, owner, position);
        }

        public static void SendHideFreeGuideHintEvent(EFreeGuideHintType type)
        {
            GameObject hint;
            if (!hints.TryGetValue(type, out hint))
            {
                return;
            }
            hints.Remove(type);
            // The stored object may already be gone with its owner, so Unity's null check guards
            // Destroy; the hide event still fires.
            if (hint != null)
            {
                Object.Destroy(hint);
            }
            EventCenter.Trigger("evt_hide_free_guide_hint", type);
        }
    }
}
