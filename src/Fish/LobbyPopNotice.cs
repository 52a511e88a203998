/*
 * Builds and drains a queue of lobby popups, reached through the static inst instance. Init clears
 * the static pops list and fills it with string keys in priority order, based on login-limit,
 * sign-in, gift, membership and activity state. ShowNotice opens the popup for the first key and
 * in most cases removes it. Game data for game id 9999 sets isFirstFish and autoHallNotice, and
 * several one-shot flags stop a popup from being queued again until Release resets them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class LobbyPopNotice
    {
        public static LobbyPopNotice inst = new LobbyPopNotice();

        /// <summary>
        /// Static list whose keys ShowNotice consumes from the front.
        /// </summary>
        private static List<string> pops = new List<string>();

        public static bool isFirstFish = false;
        private bool isPop = true;
        /// <summary>
        /// One-shot flags like this one are set when their popup is queued and restored only by
        /// Release.
        /// </summary>
        private bool isThreeDayGiftPoped = false;
        private bool isFestivalCheckinCanPoped = true;
        public bool autoHallNotice = false;
        public string isShowVipAddStr = "";
        public bool isFirstFlap = true;

        public void Release()
        {
            isFirstFish = false;
            isPop = true; 
            isThreeDayGiftPoped = false;
            isFestivalCheckinCanPoped = true;
            autoHallNotice = false;
            isShowVipAddStr = "";
            isFirstFlap = true;
        }

        /// <summary>
        /// Only game id 9999 is read; other ids leave the flags unchanged.
        /// </summary>
        public void InitGameData(MsgGameData msg)
        {
            switch (msg.gameId)
            {
                case 9999:
                    isFirstFish = msg.gdata.fishFirst != 0;
                    autoHallNotice = msg.gdata.autoHallNotice != 0;
                    break;
            }
        }

        public void Init()
        {
            Debug.Log(" Init LobbyPopNotice");
            // Cleared first, so each Init replaces the queue instead of appending to it.
            pops.Clear();
            // Login limit codes return early: 30003 queues only certification, and 30004 or 30005
            // queues only auth_limit, with no other popups.
            if (Certificate.inst.loginLimitCode == 30003)
            {
                pops.Add("certification");
                return;
            }

            if (Certificate.inst.loginLimitCode == 30004 || Certificate.inst.loginLimitCode == 30005)
            {
                pops.Add("auth_limit");
                return;
            }

            // Queued first on every Init that passes the limit checks, so it is the first key
            // ShowNotice handles.
            pops.Add("ballinko_heat_pro");

            // The VIP message is shown directly through MessageBox rather than queued.
            if (inst.isShowVipAddStr !="")
            {
                MessageBox.Inst.Show(inst.isShowVipAddStr);
            }

            if (Sign.canSign && Me.exp != 0 && isFestivalCheckinCanPoped && Sign.festivalCheckIn)
            {
                isFestivalCheckinCanPoped = false;
                pops.Add("festivalCheckIn");
            }

            // && binds tighter than ||, so isShowLobbyFirst alone queues certification. Otherwise
            // it needs nonzero exp, no certification, and isFirstFish.
            if (Me.exp != 0 && !Certificate.inst.isCertification && isFirstFish || Certificate.inst.isShowLobbyFirst)
            {
                pops.Add("certification");
            }

            if (isFirstFish && Me.exp != 0 && autoHallNotice)
            {
                pops.Add("notice");
            }

            if (ThreeDayGiftModel.inst.canShow && !isThreeDayGiftPoped && Me.exp != 0 && !ThreeDayGiftModel.inst.isRewardGeted)
            {
                isThreeDayGiftPoped = true;
                pops.Add("3day_gift");
            }

            if (Sign.canSign && isPop && Me.exp!=0)
            {
                isPop = false;
                pops.Add("sign");
            }

            if (Me.monthMemCanCheckin && Me.exp!=0)
            {
                pops.Add("member_reward");
            }

            // showType is reset to 0, so the dole popup is queued once for each time it is set
            // above zero.
            if (DoleData.inst.showType > 0)
            {
                DoleData.inst.showType = 0;
                pops.Add("dole");
            }

            // A player with zero exp who isn't certified gets isShowLobbyFirst set, so the next
            // Init queues certification by the rule above.
            if (Me.exp == 0 && !Certificate.inst.isCertification)
            {
                Certificate.inst.isShowLobbyFirst = true;
            }

            if(NoticeFlapData.inst.FlapUserId != Me.userId && NoticeFlapData.inst.needFlapFace && Me.exp != 0 && isFirstFlap)
            {
                pops.Add("flap_face");
            }

        }

        /// <summary>
        /// Each call handles only the head key; an empty list does nothing.
        /// </summary>
        public void ShowNotice()
        {
            if(pops.Count <= 0)
            {
                return;
            }

            string key = pops[0];
            switch (key)
            {
                case "notice":
                    UIPopup.Load("ui_lobby", "notice", false); pops.Remove("notice"); break;
                case "sign":
                    NetSender.SignInInfo(); pops.Remove("sign"); break;
                case "member_reward":
                    // The key is removed only when the player can still check in at show time.
                    if (Me.monthMemCanCheckin)
                    {
                        UIPopup.Load("ui_shop", "member_reward", false); pops.Remove("member_reward");
                    }
                    break; 
                case "certification":
                    EventCenter.Trigger("certification_open", 0); Certificate.inst.isShowLobbyFirst = false; pops.Remove("certification");break;
                case "dole":
                    UIPopup.Load("ui_dole", "dole_main", false); pops.Remove("dole"); break;
                case "auth_limit":
                    // auth_limit is never removed, so every call loads the limit tip again.
                    CertificationTip authObj = UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1", false);
                    if (authObj != null)
                    {
                        authObj.ShowAdultLimit();
                    }
                    break;
                case "3day_gift": UIPopup.Load("ui_lobby", "3day_gift", false); pops.Remove("3day_gift"); break;
                case "flap_face":
                    // Conditions are rechecked at show time, and the activity group is downloaded
                    // first. The key is removed only in the success callback, after FlapUserId is
                    // set so Init won't queue it again for this user.
                    if (NoticeFlapData.inst.FlapUserId != Me.userId && !Game.playing && NoticeFlapData.inst.noticeCount != 0)
                    {
                        Res.SyncGroups(delegate (float p) { }, delegate (bool success) {
                            if (success)
                            {

                                NoticeFlapData.inst.FlapUserId = Me.userId; isFirstFlap = false;
                                NetSender.SendFishMsg("game", "flap_your_face", "isPopup", true);
                                Activity.inst.showTab = "";
                                // Opens the activity popup with its anchor_notice child shown in
                                // place of anchor; both children are looked up by name.
                                GameObject obj = UIPopup.Load("ui_activity", "activity", false);
                                GameObject anchor = obj.transform.Find("anchor").gameObject;
                                GameObject notice = obj.transform.Find("anchor_notice").gameObject;
                                anchor.SetActive(false);
                                notice.SetActive(true);
                                pops.Remove("flap_face");
                            }
                        }, "activity");
                        
                    }
                    break;
                case "festivalCheckIn":
                    UIPopup.Load("ui_festival_checkin", "festival_main", false);pops.Remove("festivalCheckIn");
                    break;
                case "ballinko_heat":
                    NetSender.SendBallInkoHeatInfo(); pops.Remove("ballinko_heat"); break;
                case "ballinko_heat_pro":
                    NetSender.SendBallInkoHeatProInfo(false); pops.Remove("ballinko_heat_pro"); break;
            }
        }
    }
}
