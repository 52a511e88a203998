/*
 * Drives the lobby's side menu. The static menuLists holds menu keys, and InitList styles the
 * button at each index with the matching icon, adding a red-dot marker for check-in and mail.
 * OnClickButton maps the same index back through menuLists to open a popup, send a request or show
 * help, so the order of buttons in menus must match the list order. ShowMenu passes the entry
 * count to the animator as the value that picks the opening animation, and because menuLists is
 * static it is shared by every LobbyMenu instance.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class LobbyMenu : MonoBehaviour
    {

        public Image board;
        public Animator ani;
        public Button[] menus;
        /// <summary>
        /// Shared across instances and must be filled before InitList or ShowMenu run, since both
        /// return early while it is empty.
        /// </summary>
        public static List<string> menuLists = new List<string>();
        public int menuCount;

        public void InitList()
        {
            if (menuLists.Count <= 0)
            {
                return;
            }

            // Each list index needs a button at the same index in menus; a list longer than the
            // array throws IndexOutOfRangeException.
            for (int i = 0; i < menuLists.Count; i++)
            {
                Button tempmenu = menus[i];
                SetMenu(tempmenu, menuLists[i]);
			
            }
            // Kept for ShowMenu, which feeds this count to the animator as aniType.
            menuCount = menuLists.Count;
        }

        /// <summary>
        /// 设置菜单上小红点显示
        /// </summary>
        /// <param name="dot"></param>
        /// <param name="menuName"></param>
        public void SetNotice(GameRedDot dot, string menuName)
        {

            // Only check-in and mail have a red dot; any other name leaves the dot's name as it
            // was.
            switch (menuName)
            {
                case "btn_checkin":
                        dot.SetDotName("checkin");
                    break;
                case "btn_mail":
                    dot.SetDotName("message");
                    break;
            }
        }

        /// <summary>
        /// 设置菜单的显示
        /// </summary>
        public void SetMenu(Button btn, string menuName)
        {
            switch (menuName)
            {
                case "btn_music":
                    btn.image.sprite = Asset.LoadSprite("atlas_lobby", "lobby_btn_music");
                    break;
                case "btn_notice":
                    btn.image.sprite = Asset.LoadSprite("atlas_lobby", "lobby_btn_notice");
                    break;
                case "btn_checkin":
                    btn.image.sprite = Asset.LoadSprite("atlas_lobby", "lobby_btn_checkin");
                    // The notice prefab is parented under the button, bound to the "checkin" flag
                    // and placed at local (20, 20).
                    GameRedDot dot = Asset.LoadPrefab<GameRedDot>(btn.transform, "ui_common", "notice");
                    dot.SetDotName("checkin");
                    dot.transform.localPosition = new Vector3(20, 20);
                    break;
                case "btn_mail":
                    btn.image.sprite = Asset.LoadSprite("atlas_lobby", "lobby_btn_mailbox");
                    GameRedDot gameRedDot = Asset.LoadPrefab<GameRedDot>(btn.transform, "ui_common", "notice");
                    gameRedDot.SetDotName("message");
                    gameRedDot.transform.localPosition = new Vector3(20, 20);
                    break;
                case "btn_help":
                    btn.image.sprite = Asset.LoadSprite("atlas_lobby", "lobby_btn_help");
                    break;
                case "btn_code":
                    // Unlike the other icons, this one comes from a separate atlas.
                    btn.image.sprite = Asset.LoadSprite("atlas_lobby_none_ios", "lobby_btn_code");
                    break;
                case "btn_huanqu":
                    btn.image.sprite = Asset.LoadSprite("atlas_lobby", "lobby_btn_huanqu");
                    break;
            }
        }

        /// <summary>
        /// 菜单点击触发事件
        /// </summary>
        /// <param name="btnIdx"> 按钮的序号</param>
        public void OnClickButton(int btnIdx)
        {
            // btnIdx indexes menuLists, the same index InitList used to style menus[btnIdx].
            string btnName = menuLists[btnIdx];
            switch (btnName)
            {
                case "btn_music":
                    UIPopup.Load("ui_common", "setting");
                    break;
                case "btn_notice":
                    UIPopup.Load("ui_lobby", "notice");
                    break;
                case "btn_checkin":
                    // Check-in and mail send a server request here rather than opening a window
                    // directly.
                    NetSender.SignInInfo();
                    break;
                case "btn_mail":
                    NetSender.RequestMailInfo();
                    break;
                case "btn_help":
                    ShowHelp();
                    break;
                case "btn_code":
                    UIPopup.Load("ui_lobby", "code_view");
                    break;
                case "btn_huanqu":
                    UIPopup.Load("ui_huanqu_shop", "huanqu_shop");
                    BI.Inst.ReportBi(120091);
                    break;
            }
        }
        public void ShowHelp()
        {
            // The help flag is "1" when super_vip is positive, or when super_vip is -1 and
            // vipLevel is at least 3; for example, super_vip -1 with vipLevel 2 gets "0".
            if (Me.super_vip > 0 || (Me.super_vip == -1 && Me.vipLevel >= 3))
            {
                Framework4Unity.Instance.sdkInterface.ShowElva("1", Me.vipLevel);
            }
            else
            {
                Framework4Unity.Instance.sdkInterface.ShowElva("0", Me.vipLevel);
            }
        }

        /// <summary>
        /// 收起菜单
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowMenu(bool isShow)
        {
            if (menuLists.Count <= 0)
            {
                return;
            }
            // Showing activates the object first so the animator can run; hiding only sets aniType
            // to 0 and leaves the object active.
            if (isShow == true)
            {
                gameObject.SetActive(true);
                ani.SetInteger("aniType", menuCount);
            }
            else
            {
                ani.SetInteger("aniType", 0);
            }
        }

    }
}
