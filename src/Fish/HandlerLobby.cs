/*
 * Handles lobby messages: menus, notices, red-dot tips, activities, profile edits, mail, check-in,
 * benefits, newbie rewards, wings and the dole gift. Most listeners hand the typed message to a
 * singleton's setter or re-raise it as an EventCenter event. The rest store fields and raise an
 * event. Notices and the pinball info tie into LobbyPopNotice's popup queue. The notice handler
 * re-initialises that queue from the hall game_data that HandlerLogin kept.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    // 大厅: 菜单, 公告, 红点, 用户资料, 邮件, 签到, 救济金, 新手红包, 认证, 翅膀
    public class HandlerLobby
    {
        public static void Register()
        {
            NetCenter.Listen("menu_list", OnMenuList);
            NetCenter.Listen("user_hallNotice", OnHallNotice);
            NetCenter.Listen("game_flap_your_face", OnFlapYourFace);
            NetCenter.Listen("activity_fish_update", OnActivityUpdate);
            NetCenter.Listen("game_get_pinball_v1_info", OnBallinkoProInfo);
            // All thirteen marquee message names share OnLed.
            foreach (var led in new[] { "led", "led_killboss", "led_grabingEvlp", "led_prepareGrabEvlp", "led_severRestart", "led_killPhonefareBoss",
                "led_phonefareBossStart", "led_cmTbMatchAdvNotice", "led_shuihuReward", "led_chineseNewYear", "led_zhounianLed", "led_smallNianComing", "led_fortune_king_led" })
                NetCenter.Listen(led, OnLed);
            NetCenter.Listen("module_tip_update", obj => GameNotify.Inst.OnMsgGameNotify((MsgGameNotify)obj));
            NetCenter.Listen("module_tip_report", obj => GameNotify.Inst.OnMsgGameNotifyUpdate((MsgGameNotifyReport)obj));
            NetCenter.Listen("new_activity_update", OnNewActivityUpdate);
            NetCenter.Listen("user_setName", OnSetName);
            NetCenter.Listen("user_freeSetName", obj => EventCenter.Trigger("user_free_chg_name", ((MsgUserFreeSetName)obj).code));
            NetCenter.Listen("user_setSex", OnSetSex);
            NetCenter.Listen("user_setPurl", OnSetPurl);
            NetCenter.Listen("message_list", obj => Mail.inst.SetMailData((MsgMail)obj));
            // Both list and read replies replace the mail data through the same setter.
            NetCenter.Listen("message_read", obj => Mail.inst.SetMailData((MsgMail)obj));
            NetCenter.Listen("month_checkin_fish_update_new", obj => Sign.inst.SetSignData((MsgSiginUpdate)obj));
            NetCenter.Listen("month_checkin_fish_checkin_new", OnSignCheckin);
            NetCenter.Listen("fish_benefits_useup", obj => Benefit.inst.HandleBenefitUseUpMsg((MsgBenefitsUseUp)obj));
            NetCenter.Listen("fish_benefits_countdown", obj => Benefit.inst.HandleBenefitCountDownMsg((MsgBenefitsCountDown)obj));
            NetCenter.Listen("fish_benefits_yesterday_send", obj => Benefit.inst.HandleBenefitYestodayMsg((MsgBenefitsYesterday)obj));
            NetCenter.Listen("fish_benefits_get", obj => Benefit.inst.HandleBenefitGetMsg((MsgBenefitsGet)obj));
            NetCenter.Listen("fish_benefits_timesLeft", obj => Benefit.inst.HandleBenefitTimesLeftMsg((MsgBenefitsLeftTime)obj));
            NetCenter.Listen("new_user_envelopes_info", obj => NewbieReward.inst.SetNewbieReward((MsgNewBieRewardInfo)obj));
            NetCenter.Listen("game_new_user_fowfmpqft_lottery", obj => NewbieReward.inst.SetNewbieRewardLottery((MsgNewBieRewardLottery)obj));
            NetCenter.Listen("game_new_user_fowfmpqft_huanqu", obj => NewbieReward.inst.SetNewbieRewardHuanqu((MsgNewBieRewardHuanqu)obj));
            NetCenter.Listen("get_share_info_get", obj => ShareMgr.inst.OnMsgGetShareInfo((MsgGetShareInfo)obj));
            NetCenter.Listen("game_certificationReward", obj => EventCenter.Trigger("certification_reward", obj));
            NetCenter.Listen("game_bindPhoneReward", obj => EventCenter.Trigger("bind_phone_reward", obj));
            NetCenter.Listen("game_dressWing", obj => Wing.inst.SetWingDress((MsgWingDress)obj));
            NetCenter.Listen("game_discount_gift_bkrpt", OnDoleUpdate);
            NetCenter.Listen("table_call2_discount_gift_bkrpt", OnDoleUpdate);
            NetCenter.Listen("game_discount_gift_lottery", OnDoleLottery);
            NetCenter.Listen("table_call2_discount_gift_lottery", OnDoleLottery);
        }

        static void OnMenuList(object obj)
        {
            LobbyMenu.menuLists = ((MsgMenuList)obj).menus;
            EventCenter.Trigger("lobby_menu_list");
        }

        static void OnHallNotice(object obj)
        {
            var msg = (MsgLobbyNotice)obj;
            // An empty notice keeps the previous URL.
            if (msg.notice != "")
                Hall.notice_url = msg.notice;
            // hallData is null until a game_data with gameId 9999 has arrived.
            if (HandlerLogin.hallData != null)
                LobbyPopNotice.inst.InitGameData(HandlerLogin.hallData);
            EventCenter.Trigger("evt_notice_init", msg);
        }

        // 甩脸页: 服务器说要不要弹、有几条公告; 大厅弹窗队列和活动中心读它
        static void OnFlapYourFace(object obj)
        {
            var msg = (MsgFlapYourFace)obj;
            NoticeFlapData.inst.needFlapFace = msg.needFlapFace;
            NoticeFlapData.inst.noticeCount = msg.noticeCount;
        }

        // 活动中心的页签: 服务器开放的活动, 页面的 bundle/prefab 取自 cj_activity
        static void OnActivityUpdate(object obj)
        {
            // The tab list is rebuilt from scratch on every update.
            Activity.inst.infos.Clear();
            foreach (var item in ((MsgActivityUpdate)obj).info)
            {
                var cfg = Activity.inst.config.ContainsKey(item.Id) ? Activity.inst.config[item.Id] : null;
                // Closed activities, and ids missing from the local config, are skipped.
                if (item.isOpen == 0 || cfg == null)
                    continue;
                // A non-empty server name overrides the config name. data is null when info is not
                // a JObject.
                Activity.inst.infos.Add(new Activity.ActivityInfo { id = item.Id, isNew = item.isNew != 0, name = item.name != "" ? item.name : cfg.name,
                    icon = item.icon, bundle = cfg.bundle, prefab = cfg.prefab, data = item.info as JObject });
            }
            EventCenter.Trigger("evt_update_activity");
        }

        // 大厅弹窗队列的弹珠一步: 有球时弹出弹珠(关闭时弹下一个), 否则直接弹下一个
        static void OnBallinkoProInfo(object obj)
        {
            var msg = (MsgBallinkoProInfo)obj;
            // The pinball data is stored even when no popup follows.
            HandlerActivity.SetBallinkoPro(msg);
            // Nothing pops outside the lobby scene or on a reconnect.
            if (Global.currentScene != SceneLobby.SCENE_LOBBY || msg.isReconnect)
                return;
            if (msg.ballNum > 0)
                UIPopup.Load("ui_ballinko_heat", "ballinko_heat_pro");
            else
                LobbyPopNotice.inst.ShowNotice();
        }

        // 跑马灯: 文本段拼成一句
        static void OnLed(object obj)
        {
            var msg = (MsgLedData)obj;
            // Example: with an empty text_shuihu and segments {"text":"A"} and {"x":"B","y":"C"},
            // the result is "ABC". The second segment is joined from its values because it has no
            // "text" key.
            string text = msg.text_shuihu;
            foreach (var seg in msg.text)
                text += seg.ContainsKey("text") ? seg["text"] : string.Join("", seg.Values);
            if (text != "")
                EventCenter.Trigger("red_led", text);
        }

        static void OnNewActivityUpdate(object obj)
        {
            Hall.SetActivity((MsgNewActivityUpdate)obj);
            EventCenter.Trigger("evt_new_activity_update");
        }

        static void OnSetName(object obj)
        {
            var msg = (MsgUserSetName)obj;
            // The name changes only on success. The event always fires, with the code, so the UI
            // can report a failure.
            if (msg.code == 0)
                Me.name = msg.name;
            EventCenter.Trigger("user_chg_name", msg.code, msg.name, msg.isFree);
        }

        static void OnSetSex(object obj)
        {
            var msg = (MsgUserSex)obj;
            // The sex changes only on success. The event carries the code either way.
            if (msg.code == 0)
                Me.sex = msg.sex;
            EventCenter.Trigger("user_chg_sex", msg.code, msg.sex);
        }

        static void OnSetPurl(object obj)
        {
            var msg = (MsgUserSetPurl)obj;
            // The avatar URL changes only on success.
            if (msg.code == 0)
                Me.headUrl = msg.purl;
            EventCenter.Trigger("user_chg_purl", msg.code, msg.purl);
        }

        static void OnSignCheckin(object obj)
        {
            var msg = (MsgSigninCheckin)obj;
            // The check-in is applied only when the server accepted it and Sign.canSign is set;
            // every other case shows the already-claimed tip.
            if (msg.code == 0 && Sign.canSign)
                Sign.inst.SetChectInData(msg);
            else
                MessageTip.Inst.Show(Config.Str("string_yilingqu"));
        }

        static void OnDoleUpdate(object obj)
        {
            var msg = (MsgDoleUpdate)obj;
            // Failed updates leave DoleData unchanged.
            if (msg.code != 0)
                return;
            DoleData.inst.info = msg;
            DoleData.inst.showType = msg.showType;
            EventCenter.Trigger("dole_update");
        }

        static void OnDoleLottery(object obj)
        {
            // The lottery result is stored without a code check.
            DoleData.inst.win = (MsgDoleLottery)obj;
            EventCenter.Trigger("dole_end");
        }
    }
}
