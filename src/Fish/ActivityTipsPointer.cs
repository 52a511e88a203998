/*
 * A press sends the world position, title, description, a keep-open flag that is the opposite of
 * autoHide, and the object's name. A release sends a hide only when autoHide is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fish {
// 活动奖励图标: 按下时显示物品说明(ActivityClickTips), autoHide 时松开即隐藏, 否则点击别处关闭
public class ActivityTipsPointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public string title;
    public string desc;
    public bool autoHide = true;

    public void OnPointerDown(PointerEventData eventData) {
        EventCenter.Trigger("activity_tips_show", transform.position, title, desc, !autoHide, name);
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (autoHide) {
            EventCenter.Trigger("activity_tips_hide");
        }
    }
}
}
