/*
 * Sign-in state lives in static fields behind a shared instance. InitGameData reads sign
 * availability and the start-video flag from game 9999, and the festival check-in flag from game
 * 28. SetSignData rebuilds the 30-day item list from an update message and opens the sign-in
 * popup. SetChectInData marks the current day received, advances the day count and shows the
 * rewards. The private helpers map item descriptors to ids, icons and display scales.
 */
using System;
using System.Collections.Generic;

namespace Fish
{
    //不要删除作用在Excel配置表里
    public class Sign
    {
        public static Sign inst = new Sign();

        //--------------------------------------------------

        public static int days = 0;

        public static bool canSign = false;

        public static List<SignInItemDate> data = new List<SignInItemDate>();

        public static bool isFromBtn = false;

        public static bool festivalCheckIn = false;

        public static bool showStartVideo = false;

        public void InitGameData(MsgGameData msg)
        {
            if (msg.gameId == 9999)
            {
                // A checkIn value of 0 is what allows signing.
                canSign = (msg.gdata.checkIn == 0);
                showStartVideo = msg.gdata.show_ad_video;
            }
            else if (msg.gameId == 28)
            {
                festivalCheckIn = msg.gdata.isNewYearCheckInOpen;
            }
        }

        public void SetSignData(MsgSiginUpdate result)
        {
            days = result.days;
            canSign = (result.isCheckined == 0);
            data.Clear();

            // Always builds exactly 30 entries, so result.items, count and especial must each hold
            // at least 30 elements.
            for (int i = 0; i < 30; i++)
            {

                int id = GetItemId(result.items[i]);
                string icon = GetIemIcon(result.items[i]);

                int value = result.count[i];

                if (result.items[i] != "user:medal" && result.items[i] != "user:coupon")
                {
                    // Ids 3901 to 3999 have their count divided by 24 with integer division; for
                    // example, 72 becomes 3 and 30 becomes 1.
                    if (id >= 3901 && id <= 3999)
                    {
                        value /= 24;
                    }
                }

                int mul = 0;
                // doubles is keyed by the 1-based day as a string, so index 0 looks up "1"; a
                // missing key leaves mul at 0.
                result.doubles.TryGetValue((i + 1) + "", out mul);

                float scale = GetItemScale(result.items[i]);

                // The received flag is days > i, so the first `days` entries are marked received.
                data.Add(new SignInItemDate(id, icon, value, result.especial[i], mul, (days > i), scale));
            }
            UIPopup.Load("ui_lobby", "sign_in");
        }

        /// <summary>
        /// Marks the entry at index days, then increments days, so days must be below the entry
        /// count from the last SetSignData.
        /// </summary>
        public void SetChectInData(MsgSigninCheckin msg)
        {
            //UI客户端集合更新领取状态
            data[days++].received = true;
            // Stays false until a later update message reports that signing is open again.
            canSign = false;
            //显示奖励
            GameReward.Inst.ShowReward(msg.items, msg.artifactAddition);
            EventCenter.Trigger("evt_refresh_signin");
        }

        /// <summary>
        /// Numeric descriptors above 10000 lose that offset, so "13901" becomes 3901 while "3901"
        /// stays 3901. Convert.ToInt32 throws for any other non-numeric descriptor.
        /// </summary>
        private int GetItemId(string id)
        {
            switch (id)
            {
                case "user:chip":
                    return 101;
                case "user:diamond":
                    return 102;
                case "user:medal":
                case "user:coupon":
                    return 103;
                default:
                    int idValue = Convert.ToInt32(id);
                    if (idValue > 10000)
                    {
                        return idValue - 10000;
                    }
                    return idValue;
            }
        }

        /// <summary>
        /// Currency descriptors display at 0.8; every other item displays at 0.5.
        /// </summary>
        private float GetItemScale(string id)
        {
            switch (id)
            {
                case "user:chip":
                case "user:diamond":
                    return 0.8f;
                case "user:medal":
                case "user:coupon":
                    return 0.8f;
                default:
                    return 0.5f;
            }
        }

        /// <summary>
        /// Matches the raw descriptor, including the 10000 offset that GetItemId removes; unmatched
        /// descriptors return an empty string.
        /// </summary>
        private string GetIemIcon(string id)
        {
            string str_icon = "";
            switch (id)
            {
                case "user:chip":
                    str_icon = "icon_gold";
                    break;
                case "user:diamond":
                    str_icon = "icon_diamond";
                    break;
                case "user:medal":
                case "user:coupon":
                    str_icon = "icon_medal";
                    break;

                //翅膀
                case "13901":
                    str_icon = "icon_wing_01";
                    break;
                case "13902":
                    str_icon = "icon_wing_02";
                    break;
                case "13903":
                    str_icon = "icon_wing_03";
                    break;
                case "13904":
                    str_icon = "icon_wing_04";
                    break;

                //炮台
                case "13101":
                    str_icon = "icon_lock";
                    break;
                case "13102":
                    str_icon = "icon_frozen";
                    break;
                case "13103":
                    str_icon = "icon_summon";
                    break;
                case "13104":
                    str_icon = "icon_fury_none";
                    break;
                case "13106":
                    str_icon = "icon_laser_1";
                    break;
                case "13107":
                    str_icon = "icon_laser_2";
                    break;
                case "13108":
                    str_icon = "icon_laser_3";
                    break;
                case "13109":
                    str_icon = "icon_laser_4";
                    break;
                case "13110":
                    str_icon = "icon_bomb";
                    break;
                case "13111":
                case "13112":
                case "13113":
                case "13114":
                    str_icon = "icon_crystal";
                    break;
                case "13115":
                    str_icon = "icon_crystal_raw";
                    break;

                case "13135":
                    str_icon = "icon_summon";
                    break;
            }
            return str_icon;
        }
    }
}
