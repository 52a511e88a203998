/*
 * Holds at most one tip object: a show event loads it only when none exists, and a hide event
 * destroys it only when one does, so repeated events change nothing. Its position is worked out
 * again on each screen-size change from the local player's seat.
 */
using UnityEngine;

namespace Fish
{
    // 自动开火中的提示: 自动开火打开时在自己炮台上方显示, 关闭时移除
    public class AutoFireTipView : MonoBehaviour
    {
        private GameObject tipGo;

        void OnEnable()
        {
            EventCenter.Listen("on_show_auto_fire", OnEventShowAutoFire);
            EventCenter.Listen("screen_size_changed", OnScreenSizeChanged);
        }

        void OnDisable()
        {
            EventCenter.Ignore("on_show_auto_fire", OnEventShowAutoFire);
            EventCenter.Ignore("screen_size_changed", OnScreenSizeChanged);
        }

        void OnEventShowAutoFire(params object[] arr)
        {
            bool show = (bool)arr[0];
            if (show && tipGo == null)
            {
                tipGo = Asset.LoadPrefab(transform, "ui_auto_fire", "auto_fire_tip");
                // Called at once with no arguments so the new tip is placed before the next
                // resize.
                OnScreenSizeChanged();
            }
            else if (!show && tipGo != null)
            {
                Destroy(tipGo);
                tipGo = null;
            }
        }

        void OnScreenSizeChanged(params object[] arr)
        {
            if (tipGo == null)
            {
                return;
            }
            Vector2 pos = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            // The tip sits 150 UI units above the seat position.
            pos.y += 150;
            tipGo.transform.localPosition = pos;
        }
    }
}
