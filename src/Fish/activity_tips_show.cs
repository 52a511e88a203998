/*
 * Tip popup driven by "activity_tips_show" and "activity_tips_hide" events. The show data is
 * object[]: [0] position, [1] title, [2] description, [3] click-to-close flag, [4] source name,
 * [5] keep this object's z. Tapping the same source twice in a row hides the tip instead of
 * showing it again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
public class ActivityClickTips : MonoBehaviour {
    public GameObject view;
    public Text title;
    public Text desc;

    /// <summary>
    /// When true, hide events are ignored and the next mouse press anywhere closes the view.
    /// </summary>
    private bool isClickClose = false;
    /// <summary>
    /// Name of the last source that opened the tip. It is set to "-1" after a toggle-off, so the
    /// next tap on that source shows the tip again.
    /// </summary>
    private string lastClickObjName = "";

    void OnEnable() {
        EventCenter.Listen("activity_tips_show", OnEvtShow);
        EventCenter.Listen("activity_tips_hide", OnEvtHide);
    }

    void OnDisable() {
        EventCenter.Ignore("activity_tips_show", OnEvtShow);
        EventCenter.Ignore("activity_tips_hide", OnEvtHide);
    }

    void OnEvtShow(params object[] arr) {
        StartCoroutine(DelayExe(arr));
    }

    void OnEvtHide(params object[] arr) {
        if (isClickClose) {
            return;
        }

        view.SetActive(false);
    }

    void Update() {
        if (Input.GetMouseButtonDown(0) == true) {
            if (isClickClose) {
                view.SetActive(false);
            }
        }
    }

    IEnumerator DelayExe(params object[] arr) {
        // Waits until the end of the frame, so the show is applied after any same-frame mouse
        // press handled in Update.
        yield return new WaitForEndOfFrame();

        // A second show from the same source closes the tip. ActivityMagicTipsPointer passes its
        // parent's name here.
        if ((arr.Length >= 5) && string.Equals((string)arr[4], lastClickObjName)) {
            view.SetActive(false);
            lastClickObjName = "-1";

            yield break;
        }

        view.SetActive(true);
        lastClickObjName = (string)arr[4];
        if ((arr.Length >= 6) && (bool)arr[5]) {
            Vector3 pos = (Vector3)arr[0];
            // Keeps the caller's x and y but uses this object's z, so the view stays on this
            // object's depth.
            view.transform.position = new Vector3(pos.x, pos.y, this.transform.position.z);
        } else {
            view.transform.position = (Vector3)arr[0];
        }

        title.text = (string)arr[1];
        desc.text = (string)arr[2];

        // Without a fourth argument, the tip falls back to closing on hide events.
        if (arr.Length >= 4) {
            isClickClose = ((bool)arr[3]);
        } else {
            isClickClose = false;
        }
    }
}
}
