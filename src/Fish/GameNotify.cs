/*
 * Tracks notification counts by name. Both message handlers merge incoming entries into
 * _notifyList, overwriting names already present, and then raise the game_notify event. GetNotify
 * answers for one name and falls back to fixed groups of names for a few combined entries; has is
 * the count check shared by those groups.
 */
using System.Collections.Generic;

namespace Fish
{
    public class GameNotify
    {
        /// <summary>
        /// Keyed by notification name. An entry counts as active when its _count is above zero.
        /// </summary>
        public Dictionary<string, NotifyBase> _notifyList;
        private List<string> _noticeName;

        private static GameNotify _inst;
        /// <summary>
        /// Created on first access; the private constructor makes this the only way to get an
        /// instance.
        /// </summary>
        public static GameNotify Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GameNotify();
                }
                return _inst;
            }
        }

        private GameNotify()
        {
            Init();
        }

        public void Init()
        {
            // Only a list of names; nothing is put into _notifyList here, which starts empty.
            _noticeName = new List<string>()
            {
                "actDailyTk",//活动-每日任务
                "checkin",//签到
                "message",//邮件
                "charge",//活动-充值
                "dailyTask",//活动.每日挑战
                "free_coin_lottery",
                "wx_share_3d_activity",
                "achievement_system_1",//成就达人、酱油贵人、水仙豪饮
                "achievement_system_2",
                "achievement_system_3",
                "rechargeGifts", //充值有礼
                "magicbox", //魔法宝箱
                "grow_up_fund", //成长基金
                "new_year_checkin", //新春嘉年华 签到
                "gan_nian_shou",//感恩季档期活动红点
                "theme_task",
                "theme_exchange",
            };
            _notifyList = new Dictionary<string, NotifyBase>();
        }

        public void OnMsgGameNotify(MsgGameNotify notify)
        {
            // Names already present are overwritten and new ones are added. Names absent from the
            // message keep their old value.
            foreach (var _n in notify.notifyList)
            {
                if (_notifyList.ContainsKey(_n.Key))
                {
                    _notifyList[_n.Key] = _n.Value;
                }
                else
                {
                    _notifyList.Add(_n.Key, _n.Value);
                }
            }

            EventCenter.Trigger("game_notify");
        }

        public void OnMsgGameNotifyUpdate(MsgGameNotifyReport notify)
        {
            // Same merge as OnMsgGameNotify, applied to the update message.
            foreach (var _n in notify.notifyList)
            {
                if (_notifyList.ContainsKey(_n.Key))
                {
                    _notifyList[_n.Key] = _n.Value;
                }
                else
                {
                    _notifyList.Add(_n.Key, _n.Value);
                }
            }

            EventCenter.Trigger("game_notify");
        }

        public bool GetNotify(string name)
        {
            // A name stored directly takes precedence. If "lobby_menu" itself arrives in a
            // message, its own count is used rather than the combined check.
            if (_notifyList.ContainsKey(name))
            {
                return _notifyList[name]._count > 0;
            }
            else
            {
                if (name == "lobby_menu")
                {
                    return GetNotifyLobbySetting();
                }
                else if (name == "activity_fish")
                {
                    return GetNotifyActivity();
                }
                else if (name == "gift_store")
                {
                    return GetNotifyShopGift();
                }
                else if (name == "achievement_system")
                {
                    return GetNotifyAchievement();
                }
            }
            // A name that is neither stored nor one of the combined names gives false.
            return false;
        }

        public int GetNotifyCount(string name)
        {
            if (_notifyList.ContainsKey(name))
            {
                return _notifyList[name]._count;
            }
            // Gives 0 for names never received.
            return 0;
        }

        public bool GetNotifyLobbySetting()
        {
            return has("message") || has("checkin");
        }

        public bool GetNotifyActivity()
        {
            // True if any of the listed names has a positive count.
            return has("charge")
                   || has("dailyTask")
                   || has("grow_up_fund")
                   || has("free_coin_lottery")
                   || has("wx_share_3d_activity")
                   || has("second_anniversary_lottery")
                    || has("theme_task")
                    || has("theme_exchange")
                    || has("rechargeGifts") //充值有礼
                    || has("magicbox") //魔法宝箱
                    ;
        }

        public bool GetNotifyShopGift()
        {
            return has("gift_store_TY28GIFTSTORE12001")
                || has("gift_store_TY28GIFTSTORE12101")
                || has("gift_store_TY28GIFTSTORE12202")
                || has("gift_store_TY28GIFTSTORE12203")
                || has("gift_store_TY28GIFTSTORE12204")
                || has("gift_store_TY28GIFTSTORE12205")
                || has("gift_store_TY28GIFTSTORE12206")
                || has("gift_store_TY28GIFTSTORE12207")
                || has("gift_store_TY28GIFTSTORE1220");
        }
        private bool has(string name)
        {
            // A missing name counts as no notification.
            return _notifyList.ContainsKey(name) && _notifyList[name]._count > 0;
        }

        private bool GetNotifyAchievement()
        {
            return has("achievement_system_1") || has("achievement_system_2") || has("achievement_system_3");
        }
    }
}
