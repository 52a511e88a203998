/*
 * Drives the lobby's top bar and main buttons. It shows the player's name, VIP level, gold and
 * conch balances and head image, opens popups and shops from button handlers, and toggles the left
 * menu. Start fills the labels from Me and HandlerPlayerProperty and sends a batch of network
 * requests. Later changes arrive as EventCenter events, which OnEnable subscribes and OnDisable
 * releases; their handlers refresh single labels or the menu. When the notice-init event arrives,
 * the lobby notices are shown either at once or after the start video has played.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Newtonsoft.Json.Linq;
using UnityEngine.Video;

namespace Fish
{
    public class LobbyUI : MonoBehaviour
    {
        public Image head;
        public TextMeshProUGUI textName;
        public TextMeshProUGUI textVIP;
        public TextMeshProUGUI textGold;
        public TextMeshProUGUI textConch;
        public LobbyMenu menu;
        public bool isShowMenu;
        public Image forgeTip;
        public GameRedDot noticeMail;
        public GameRedDot noticeCheckIn;
        public GameRedDot noticeMenu;
        public GameRedDot noticeActivity;

        /// <summary>
        /// Public static flag, raised just before the start video plays; being static, it is shared
        /// by every lobby instance rather than reset with this component.
        /// </summary>
        public static bool hasPrepareVideo = false;
        /// <summary>
        /// Static gate for the start video; it starts true and this class only reads it.
        /// </summary>
        static bool showVideoState = true;
        private PlayMoviePopup _movie;
        /// <summary>
        /// Reads the current profile and balances once; later changes reach the labels through the
        /// events subscribed in OnEnable.
        /// </summary>
        void Start()
        {
            textName.text = Me.name;
            // The true argument lets GetComponentInChildren also find an inactive child, so the
            // movie popup can sit disabled in the hierarchy until OnReciveNoticeInit plays it.
            _movie = GetComponentInChildren<PlayMoviePopup>(true);
            textVIP.text = Me.vipLevel + "";

            long gold = HandlerPlayerProperty.inst.gold;
            long conch = HandlerPlayerProperty.inst.conch;
            textGold.text = Utils.MoneyFormat(gold, 9);
            textConch.text = Utils.MoneyFormat(conch, 9);

            NetSender.SendLoginBenefit();
            NetSender.SendFishMsg("game", "flap_your_face", "isPopup", false);
            NoticeFlapData.inst.isInitFlap = true;
            // Loads the head sprite for the current Me.headUrl right away; the same handler reruns
            // whenever user_chg_purl is raised.
            OnEventUserChgPurl();
            // The forge tip appears when the weapon id equals 2136 or when
            // Weapon.inst.isShowForgeGuide is set; clearing the flag first keeps that path from
            // showing it again. The tip shows, waits 3 seconds and then removes its own object.
            if (Me.weaponId == 2136 || Weapon.inst.isShowForgeGuide)
            {
                Weapon.inst.isShowForgeGuide = false;
                forgeTip.gameObject.RunAction(GAction.Sequence(GAction.Show(),GAction.DelayTime(3),GAction.RemoveSelf()));
            }
            NetMonitor.Inst.CheckState();
            NetSender.UpdateNotify();
            NetSender.GetMenuList();
            noticeMenu.SetDotName("lobby_menu");
            noticeActivity.SetDotName("activity_fish");
            
            ChannelUtil.Instance.BeginReport();

            NetSender.SendNewShopData();
        }
        /// <summary>
        /// Every event subscribed here has a matching Ignore in OnDisable; a Listen added without
        /// its Ignore would leave the handler attached after this component is disabled.
        /// </summary>
        void OnEnable()
        {
            NetSender.SendMsgMatchList();
            EventCenter.Listen("user_chg_purl", OnEventUserChgPurl);
            EventCenter.Listen("gold_info_change", OnEventGoldChange);
            EventCenter.Listen("conch_info_chg", OnEventConchChange);
            EventCenter.Listen("popup_mail_view", OnEvtPopupMailView);
            EventCenter.Listen("login_out_ret", OnSDKLogout);
            EventCenter.Listen("user_chg_name", OnEvtChangeName);
            EventCenter.Listen("user_info", OnEvtUserInfo);
            EventCenter.Listen("lobby_menu_list", OnEvtMenuList);
            EventCenter.Listen("evt_notice_init",OnReciveNoticeInit);
            EventCenter.Listen("socket_connect_success",OnSocketConnectSuccess);
            EventCenter.Listen("device_orientation",OnEventDeviceOrientation);
            // Applies the current UI.leftSpace at once, so the menu is placed correctly even if no
            // device_orientation event follows.
            OnEventDeviceOrientation();
        }



        void OnDisable()
        {
            // Resets LobbyPopNotice's VIP text to empty whenever the lobby becomes inactive.
            LobbyPopNotice.inst.isShowVipAddStr = "";
            EventCenter.Ignore("user_chg_purl",OnEventUserChgPurl);
            EventCenter.Ignore("gold_info_change", OnEventGoldChange);
            EventCenter.Ignore("conch_info_chg", OnEventConchChange);
            EventCenter.Ignore("popup_mail_view", OnEvtPopupMailView);
            EventCenter.Ignore("login_out_ret", OnSDKLogout);
            EventCenter.Ignore("lobby_menu_list", OnEvtMenuList);
            EventCenter.Ignore("user_chg_name", OnEvtChangeName);
            EventCenter.Ignore("user_info", OnEvtUserInfo);
            EventCenter.Ignore("evt_notice_init",OnReciveNoticeInit);
            EventCenter.Ignore("socket_connect_success",OnSocketConnectSuccess);
            EventCenter.Ignore("device_orientation",OnEventDeviceOrientation);
        }

        /// <summary>
        /// All five checks must pass for the video path: Sign.showStartVideo, showVideoState, a
        /// non-zero Me.exp, Sign.festivalCheckIn and Sign.canSign. On either path,
        /// LobbyPopNotice.Init runs before ShowNotice.
        /// </summary>
        private void OnReciveNoticeInit(params object[] arr)
        {
            if (Sign.showStartVideo && showVideoState && Me.exp != 0 && Sign.festivalCheckIn && Sign.canSign)
            {
                // Set before PlayFunc, so the callback is in place when the movie ends. It shrinks
                // the popup back to 0.1 over 0.2 seconds, then shows the notices, then removes the
                // popup's object.
                _movie.finishMovie = () =>
                {
                    _movie.gameObject.RunAction(GAction.Sequence(GAction.ScaleTo(0.2f, 0.1f, 0.1f, 0.1f), GAction.CallFunc(() =>
                    {
                        LobbyPopNotice.inst.Init();
                        LobbyPopNotice.inst.ShowNotice();
                    }), GAction.RemoveSelf()));
                };
                // Starts at a tenth of full size. After 0.3 seconds the mask and background
                // children are switched on, and the popup grows to full scale over 0.2 seconds.
                // The popup needs children at mask and anchor/side/img_bg, because Find returns
                // null otherwise.
                _movie.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                LobbyUI.hasPrepareVideo = true;
                _movie.PlayFunc();
                _movie.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(0.3f),
                    GAction.CallFunc(() =>
                    {
                        _movie.transform.Find("mask").gameObject.SetActive(true);
                        _movie.transform.Find("anchor/side/img_bg").gameObject.SetActive(true);
                    }),
                    GAction.ScaleTo(0.2f, 1, 1, 1)));
            }
            else
            {
                LobbyPopNotice.inst.Init();
                LobbyPopNotice.inst.ShowNotice();
            }

        }

        void OnSocketConnectSuccess(params object[] arr)
        {
            // Only a reconnect, as flagged by Ballinko.inst.isSocketReconnect, sends the heat
            // request again; a first connection does nothing here.
            if (Ballinko.inst.isSocketReconnect)
            {
                NetSender.SendBallInkoHeatProInfo(Ballinko.inst.isSocketReconnect);
            }
        }

        void OnEventDeviceOrientation(params object[] arr)
        {
            // Moves the menu right by UI.leftSpace and keeps it at zero vertically.
            menu.GetComponent<RectTransform>().anchoredPosition = new Vector2(UI.leftSpace, 0);
        }

        void OnSDKLogout(params object[] a)
        {
            // Clears the local login before asking the SDK to exit.
            Me.ForceLogout();
            GotoLogin();
        }
        
        void OnEvtChangeName(params object[] arr)
        {
            this.textName.text = Me.name;
        }

        void OnEvtUserInfo(params object[] arr)
        {
            this.textVIP.text = Me.vipLevel + "";
        }
        void OnEvtMenuList(params object[] arr)
        {
            this.menu.InitList();
        }

        public void OnBtnQuickStart()
        {
            Logic.EnterRoom(0, true);
        }

        public void OnBtnBack()
        {
            // GotoLogin runs only through the box's confirm callback, but CleanOldResource runs
            // immediately, while the box is still open.
            MessageBox.Inst.Show(GotoLogin, null, Config.Str("string_tuichuyouxi1"));
            Res.CleanOldResource();
        }

        void GotoLogin()
        {
            Framework4Unity.Instance.sdkInterface.sdkExit("plugin");
        }

        public void OnBtnHead()
        {
            UIPopup.Load("ui_lobby", "user_info");
        }
        public void OnBtnPack()
        {
            UIPopup.Load("ui_bag", "bag");
            BI.Inst.ReportBi(120093);
        }
        public void OnBtnMedal()
        {
            UIPopup.Load("ui_huanqu_shop", "huanqu_shop");
            BI.Inst.ReportBi(120091);
        }
        
        public void OnBtnMemberWeek()
        {
            UIPopup.Load("ui_lobby","member_week");
        }
        public void OnBtnShare()
        {
            UIPopup.Load("ui_lobby", "share");
        }
        void OnEventUserChgPurl(params object[] arr)
        {
            Utils.SetHeadSprite(Me.headUrl, head);
        }

        void OnEvtPopupMailView(object[] arr)
        {
            UIPopup.Load("ui_lobby", "mail");
        }

        public void OnBtnGun()
        {
            Equipment.showForge = true;
            NetSender.WeaponUnclockHall();
            BI.Inst.ReportBi(120094);
        }
        public void OnBtnGold()
        {
            Shop.ShowWindow("gift");
            BI.Inst.ReportBi(120071);
        }
        public void OnBtnConch()
        {
            if (GameNotify.Inst.GetNotifyShopGift())
            {
                Shop.ShowWindow("gift");
                BI.Inst.ReportBi(120071);
            }
            else
            {
                Shop.ShowWindow("gift");
                BI.Inst.ReportBi(120071);
            }
        }

        
        public void OnEventGoldChange(params object[] arr)
        {
            long gold = HandlerPlayerProperty.inst.gold;
            textGold.text = Utils.MoneyFormat(gold, 9);
        }
        public void OnEventConchChange(params object[] arr)
        {
            long conch = HandlerPlayerProperty.inst.conch;
            textConch.text = Utils.MoneyFormat(conch, 9);
        }

        /// <summary>
        /// Each press flips isShowMenu. Opening hides the menu red dot and broadcasts true; closing
        /// restores the dot's default visibility and broadcasts false.
        /// </summary>
        public void OnBtnMenu()
        {
            isShowMenu = !isShowMenu;
            menu.ShowMenu(isShowMenu);
            if (isShowMenu)
            {
                noticeMenu.SetDotVisible(false);
                EventCenter.Trigger("evt_show_lobby_left_menu",true);
            }
            else
            {
                noticeMenu.SetDotVisibleDefault();
                EventCenter.Trigger("evt_show_lobby_left_menu",false);
            }
            
        }
        
        public void OnBtnAuthentication()
        {
            UIPopup.Load("ui_login", "authentication");
        }
    }
}
