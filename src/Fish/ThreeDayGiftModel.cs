/*
 * Holds client state for a three-day new-user gift and a small priority queue of popup windows.
 * ThreeDayGiftModel is a lazily created singleton whose first access registers three network
 * handlers. The Req methods send requests, and the replies reach those handlers, which update the
 * day, claim state, display flags and queued LED messages, then trigger EVT_REFRESH_THREE_DAY_UI.
 * A reward reply shows the rewards and asks for activity info again. An activity reply asks for
 * LED messages while fewer than four are queued. PopUpQueue keeps pending popups sorted by
 * priority and opens one per StartPopTask call.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Each reply name is the matching request command from the Req methods with game_ in front of
    /// it.
    /// </summary>
    public class ThreeDayGiftConst
    {
        public static string MSG_ON_REWARD_INFO_BACK = "game_get_new_user_3day_gift_reward";
        public static string MSG_ON_ACT_INFO_BACK = "game_get_new_user_3day_gift_info";
        public static string MSG_ON_LED_INFO_BACK = "game_get_new_user_3day_gift_leds";
        public static string EVT_REFRESH_THREE_DAY_UI = "EVT_REFRESH_THREE_DAY_UI";
    }

    public class PopUpQueue
    {
        private static List<PopWinInfo> popWinList = new List<PopWinInfo>();

        /// <summary>
        /// Lower numbers open first. Show looks up by prefab name, so a name missing here makes the
        /// indexer throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, int> popPrority = new Dictionary<string, int>()
        {
            {"3day_gift",1},
            {"sign_in",2},
        };


        /// <summary>
        /// The comparer sits on the item type itself so that a throwaway instance can be passed to
        /// List.Sort; the order is ascending prority.
        /// </summary>
        private class PopWinInfo : IComparer<PopWinInfo>
        {
            public int prority;
            public string bundleName;
            public string prefabName;

            public PopWinInfo(string bundleName, string prefabName, int prority)
            {
                this.prority = prority;
                this.bundleName = bundleName;
                this.prefabName = prefabName;
            }

            int IComparer<PopWinInfo>.Compare(PopWinInfo x, PopWinInfo y)
            {
                return x.prority - y.prority;
            }
        }

        public static void Show(string bundleName, string prefabName)
        {
            int pTmp = popPrority[prefabName];
            PopWinInfo popTmp = new PopWinInfo(bundleName, prefabName, pTmp);
            popWinList.Add(popTmp);
            // List.Sort is not stable, so two popups with equal priority may come out in either
            // order.
            popWinList.Sort(new PopWinInfo("", "", 0));
        }

        public static void ContinuePopTask()
        {
            StartPopTask();
        }

        /// <summary>
        /// Opens the front entry and removes it, and does nothing on an empty list; the remaining
        /// entries wait for another StartPopTask or ContinuePopTask call.
        /// </summary>
        public static void StartPopTask()
        {
            if (popWinList.Count == 0)
            {
                return;
            }
            PopWinInfo popInf = popWinList[0];
            UIPopup.Load(popInf.bundleName, popInf.prefabName, false);
            popWinList.RemoveAt(0);
        }
    }

    public class ThreeDayGiftModel
    {
        /// <summary>
        /// Cleared and refilled on each LED reply; its count decides whether OnActInfoBack asks for
        /// more.
        /// </summary>
        public Queue<LedItem> ledItems = new Queue<LedItem>();

        static ThreeDayGiftModel _inst;
        /// <summary>
        /// The network handlers are registered in Init, which runs only when the first access
        /// creates the instance.
        /// </summary>
        public static ThreeDayGiftModel inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new ThreeDayGiftModel();
                    _inst.Init();
                }
                return _inst;
            }
        }

        public int reward_day;
        public bool isRewardGeted;
        public bool isEndorse;

        public bool canShow;// 网络返回字段

        public string nextPopType;


        void Init()
        {
            NetCenter.Listen(ThreeDayGiftConst.MSG_ON_REWARD_INFO_BACK, OnRewardInfoBack);
            NetCenter.Listen(ThreeDayGiftConst.MSG_ON_ACT_INFO_BACK, OnActInfoBack);
            NetCenter.Listen(ThreeDayGiftConst.MSG_ON_LED_INFO_BACK, OnLedInfoBack);
        }

        /// <summary>
        /// Expects a JObject whose result holds a msgs array. Each entry's show_type, user_name and
        /// reward_name become one LedItem, and a missing key or wrong type throws from the casts.
        /// </summary>
        void OnLedInfoBack(object obj)
        {
            ledItems.Clear();
            JObject result = (JObject)((JObject)obj).GetValue("result");
            JArray msgs = (JArray)result.GetValue("msgs");
            for (int i = 0; i < msgs.Count; i++)
            {
                JObject item = (JObject)msgs[i];
                int show_type = (int)item.GetValue("show_type");
                string user_name = (string)item.GetValue("user_name");
                string reward_name = (string)item.GetValue("reward_name");
                ledItems.Enqueue(new LedItem(user_name, reward_name, show_type));
            }
            EventCenter.Trigger(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI);
        }

        public void Reset()
        {
        }

        /// <summary>
        /// A non-zero code sets canShow false and leaves the other fields as they were. Example of
        /// a successful reply: reward_day 0 and today_state 1 give reward_day 1 and isRewardGeted
        /// true.
        /// </summary>
        void OnActInfoBack(object obj)
        {
            JObject result = (JObject)((JObject)obj).GetValue("result");
            int code = (int)result.GetValue("code");
            if (code != 0)
            {
                canShow = false;
                EventCenter.Trigger(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI);
                return;
            }

            canShow = true;

            int show_type = (int)result.GetValue("show_type");
            isEndorse = (show_type == 1) ? true : false;

            reward_day = (int)result.GetValue("reward_day") + 1;

            int today_state = (int)result.GetValue("today_state");
            isRewardGeted = (today_state == 1) ? true : false;

            if (ledItems.Count < 4)
            {
                ReqLedInfo();
            }
            EventCenter.Trigger(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI);
        }

        /// <summary>
        /// A non-zero code shows nothing. Each reward name is mapped to a client item id.
        /// artifact_addition is read only when it is present and has an itemId; otherwise null goes
        /// to ShowReward. Activity info is then requested again to refresh the day and claim state.
        /// </summary>
        void OnRewardInfoBack(object obj)
        {
            JObject result = (JObject)((JObject)obj).GetValue("result");
            int code = (int)result.GetValue("code");
            if (code != 0)
            {
                return;
            }

            JArray rewardsArr = (JArray)result.GetValue("rewards");
            List<MsgGiftItem> items = new List<MsgGiftItem>();
            for (int i = 0; i < rewardsArr.Count; i++)
            {
                JObject item = (JObject)rewardsArr[i];
                MsgGiftItem gItem = new MsgGiftItem(Handler.GetItemIdInClient((string)item.GetValue("name")), (int)item.GetValue("count"), -1);
                items.Add(gItem);
            }

            MsgArtifactAddition artifactAddition = null;
            if (result["artifact_addition"] != null)
            {
                JObject artifact_addition = (JObject)result.GetValue("artifact_addition");
                if (artifact_addition["itemId"] != null)
                {
                    artifactAddition = new MsgArtifactAddition();
                    artifactAddition.itemId = Config.GetItemId((string)artifact_addition.GetValue("itemId"));
                    artifactAddition.ratio = (int)artifact_addition.GetValue("ratio");
                }
            }

            GameReward.Inst.ShowReward(items, artifactAddition);
            ReqActInfo();
        }

        public void ReqGetReward()
        {
            NetSender.SendFishMsg("game", "get_new_user_3day_gift_reward");
        }

        public void ReqActInfo()
        {
            NetSender.SendFishMsg("game", "get_new_user_3day_gift_info");
        }

        public void ReqLedInfo()
        {
            NetSender.SendFishMsg("game", "get_new_user_3day_gift_leds");
        }

        public class LedItem
        {
            public string strLed;

            /// <summary>
            /// A reward that contains digits followed by the coin suffix in the pattern is
            /// rewritten with the localized string_Xwanjinbi format and those digits, so a 50 there
            /// passes 50. Type 1 uses one template and any other type the second, both filled with
            /// name and reward.
            /// </summary>
            public LedItem(string name, string reward, int type)
            {
                if (Regex.IsMatch(reward, @"(\d+)万金币"))
                {
                    Match match = Regex.Match(reward, @"(\d+)万金币");
                    reward = string.Format(Config.Str("string_Xwanjinbi"), match.Groups[1].Value);
                }
                if (type == 1)
                {
                    strLed = string.Format(Config.Str("string_nvshenbaoxiang"), name, reward);
                }
                else
                {
                    strLed = string.Format(Config.Str("string_kaifubaoxiang"), name, reward);
                }
            }
        }
    }
}
