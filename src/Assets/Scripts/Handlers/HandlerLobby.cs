namespace Fish
{
    // 大厅: 菜单, 公告, 红点, 用户资料, 邮件, 签到, 救济金, 新手红包, 认证, 翅膀
    public class HandlerLobby
    {
        public static void Register()
        {
            NetCenter.Listen("menu_list", OnMenuList);
            NetCenter.Listen("user_hallNotice", obj => EventCenter.Trigger("evt_notice_init", obj));
            NetCenter.Listen("module_tip_update", obj => GameNotify.Inst.OnMsgGameNotify((MsgGameNotify)obj));
            NetCenter.Listen("module_tip_report", obj => GameNotify.Inst.OnMsgGameNotifyUpdate((MsgGameNotifyReport)obj));
            NetCenter.Listen("new_activity_update", OnNewActivityUpdate);
            NetCenter.Listen("user_setName", OnSetName);
            NetCenter.Listen("user_freeSetName", obj => EventCenter.Trigger("user_free_chg_name", ((MsgUserFreeSetName)obj).code));
            NetCenter.Listen("user_setSex", OnSetSex);
            NetCenter.Listen("user_setPurl", OnSetPurl);
            NetCenter.Listen("message_list", obj => Mail.inst.SetMailData((MsgMail)obj));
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

        static void OnNewActivityUpdate(object obj)
        {
            Hall.SetActivity((MsgNewActivityUpdate)obj);
            EventCenter.Trigger("evt_new_activity_update");
        }

        static void OnSetName(object obj)
        {
            var msg = (MsgUserSetName)obj;
            if (msg.code == 0)
                Me.name = msg.name;
            EventCenter.Trigger("user_chg_name", msg.code, msg.name, msg.isFree);
        }

        static void OnSetSex(object obj)
        {
            var msg = (MsgUserSex)obj;
            if (msg.code == 0)
                Me.sex = msg.sex;
            EventCenter.Trigger("user_chg_sex", msg.code, msg.sex);
        }

        static void OnSetPurl(object obj)
        {
            var msg = (MsgUserSetPurl)obj;
            if (msg.code == 0)
                Me.headUrl = msg.purl;
            EventCenter.Trigger("user_chg_purl", msg.code, msg.purl);
        }

        static void OnSignCheckin(object obj)
        {
            var msg = (MsgSigninCheckin)obj;
            if (msg.code == 0 && Sign.canSign)
                Sign.inst.SetChectInData(msg);
            else
                MessageTip.Inst.Show(Config.Str("string_yilingqu"));
        }

        static void OnDoleUpdate(object obj)
        {
            var msg = (MsgDoleUpdate)obj;
            if (msg.code != 0)
                return;
            DoleData.inst.info = msg;
            DoleData.inst.showType = msg.showType;
            EventCenter.Trigger("dole_update");
        }

        static void OnDoleLottery(object obj)
        {
            DoleData.inst.win = (MsgDoleLottery)obj;
            EventCenter.Trigger("dole_end");
        }
    }
}
