/*
 * Slides the in-game side menu in and out and opens its popups. A touch listener is enabled only
 * while the menu is open, so any tap closes it. In the arena, seats 1 and 3 mirror the button and
 * swap the slide positions so the menu comes from the other side.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    public class GameUIMenu : MonoBehaviour
    {
        public GameObject btnShowMenu;
        public Transform frame;
        /// <summary>
        /// Default layout: hidden at x -290 and shown at x 0. The mirrored arena layout swaps the
        /// two.
        /// </summary>
        private float panelHideX = -290f;

        private bool menuVisible;

        TouchListener listener;

        private float panelShowX;

        void Start()
        {
            menuVisible = false;

            listener = new TouchListener();
            // Not swallowing lets the tap that closes the menu still reach whatever is under it.
            listener.swallow = false;
            // Stays off until the menu opens, so taps do nothing while the menu is closed.
            listener.enable = false;
            listener.onTouchBegin += OnTouchBegin;
            TouchEngine.Add(listener);
            if (Arena.inArena && (Game.seatId == 1 || Game.seatId == 3)) {
                btnShowMenu.transform.localScale = new Vector3(-1,1,1);
                frame.transform.localPosition = new Vector3(0, 0, 0);
                panelHideX = 0f;

                panelShowX = -290f;
            }
        }

        void OnDestroy()
        {
            TouchEngine.Remove(listener);
        }

        //点击空白处收起菜单
        public bool OnTouchBegin(Vector2 ptUI)
        {
            if (menuVisible)
            {
                btnShowMenu.SetActive(true);
                // The frame is only deactivated after the 0.1 s slide has finished, so the slide
                // stays visible.
                frame.DOLocalMoveX(panelHideX, 0.1f).SetEase(Ease.Linear).onComplete = () =>
                {
                    frame.gameObject.SetActive(false);
                };
                menuVisible = false;
                listener.enable = false;
                EventCenter.Trigger("hide_game_ui_menu");
            }
            // Always false, so the touch is never consumed.
            return false;
        }

        //滑出菜单
        public void OnBtnShowMenu()
        {
            if (!menuVisible)
            {
                btnShowMenu.SetActive(false);
                frame.gameObject.SetActive(true);
                // The frame is activated before moving so the slide-in is visible.
                frame.DOLocalMoveX(panelShowX, 0.1f).SetEase(Ease.Linear);
                menuVisible = true;
                listener.enable = true;
                EventCenter.Trigger("show_game_ui_menu");
            }
        }

        //魔炮升级
        public void OnBtnChangeWeapon()
        {
            Equipment.showForge = false;
            NetSender.WeaponUnclockHall();
        }

        //鱼图鉴
        public void OnBtnFishBook()
        {
            UIPopup.Load("ui_game", "fish_book");
        }

        //设置
        public void OnBtnSetting()
        {
            UIPopup.Load("ui_common", "setting");
        }

        public void OnBtnLeave()
        {
            // Opens a confirmation box; NetSender.LeaveGame is passed in as the handler to run.
            MessageBox.Inst.Show(NetSender.LeaveGame, null, Config.Str("string_likaifangjian"));
        }
    }
}
