/*
 * Each frame, shows the marks of the first anchor in the list whose position is on screen, and
 * hides the marks of every other anchor. If an anchor's transform is gone before any on-screen
 * anchor is found, the pass stops there and leaves the later anchors unchanged.
 */
using UnityEngine;

namespace Fish
{
    public class FishAnchorGroup : MonoBehaviour
    {
        public FishAnchor[] anchors;
        void Update()
        {
            bool attach = false;
            for (int i = 0, count = anchors.Length; i < count; i++)
            {
                FishAnchor anchor = anchors[i];
                if (attach)
                {
                    anchor.HideMark();
                    continue;
                }
                // A null check here catches anchors whose cachedTrans was cleared in
                // FishAnchor.OnDestroy.
                if (anchor.cachedTrans == null || anchor.cachedTrans.gameObject == null)
                {
                    return;
                }
                if (Position.CheckInScreenView(anchor.cachedTrans.position))
                {
                    attach = true;
                    anchor.ShowMark();
                    continue;
                }
                anchor.HideMark();
            }
        }
    }
}
