/*
 * Shows an activity tip while this image is pressed and hides it on release, by raising events for
 * a tips view to handle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fish {
public class ActivityMagicTipsPointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public string title;
    public string desc;

    void Awake() {
        // Clicks on pixels with alpha below 0.1 are ignored, so the transparent parts of the
        // sprite do not open a tip.
        transform.GetComponent<Image>().alphaHitTestMinimumThreshold = 0.1f;
    }

    public void OnPointerDown(PointerEventData eventData) {
        EventCenter.Trigger("activity_tips_show", transform.position, title, desc, true, transform.parent.name, true);
    }

    public void OnPointerUp(PointerEventData eventData) {
        EventCenter.Trigger("activity_tips_hide");
    }
}
}
