/*
 * Popup listing up to six of yesterday's damage-rank entries, built from
 * ActivityHuntShark.inst.yesterday each time the window starts.
 */
namespace Fish {
    public class HuntSharkYesterday : WindowBase {
        public UIScrollView scrooView;


        void Start() {
            for (int i = 0; i < 10; i++) {
                scrooView.Copy(i);
            }

            // The list is cleared before being refilled, so only the entries copied in the loop
            // below remain.
            scrooView.Clear();
            for (int i = 0, cnt = ActivityHuntShark.inst.yesterday.Count; i < cnt; i++) {
                if (i >= 6) break;
                scrooView.Copy(i).GetComponent<HuntSharkYesterdayItem>().Init(ActivityHuntShark.inst.yesterday[i]);
            }
        }
    }
}
