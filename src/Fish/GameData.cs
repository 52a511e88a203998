/*
 * Turns server replies for a fish game into typed message objects. MsgGameData, MsgGameNotify,
 * MsgGameNotifyReport and MsgGchg each take a JObject, read its "result" member in their
 * constructors, and copy fields through the Int, Bool, String, Long and Double helpers inherited
 * from MsgBase. MsgGameData does most of the work: it builds a GData record from result.gdata, and
 * many nested objects and collections are created only when their key appears, so readers of GData
 * must null-check them. MsgGameData writes Me.laserSaleStatus, and MsgGchg reads Game.seatId, so
 * both depend on that shared static state at the moment the message is built.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



namespace Fish
{
    /// <summary>
    /// Login-time game data for one user. The constructor fills gameId and userId from result and
    /// builds the whole GData record from result.gdata in one pass.
    /// </summary>
    public class MsgGameData : MsgBase
    {
        public int gameId;
        public int userId;
        public GData gdata;

        /// <summary>
        /// gd and gdata point to the same GData object, assigned before any field is filled, so the
        /// nested objects set below through gdata.x are the same ones readers see through gd.x. If
        /// "result" or "gdata" is not a JSON object, the `as` cast yields null and the later
        /// indexing of that null reference throws instead of producing a partial message.
        /// </summary>
        public MsgGameData(JObject obj)
        {
            JObject result = obj["result"] as JObject;
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);

            JObject jgdata = result["gdata"] as JObject;
            GData gd = new GData();
            gdata = gd;

            // This is the pattern for optional keys: the indexer returns C# null only when the key
            // is absent, and then the field keeps its initializer value. A key present with a JSON
            // null value is a JValue, so it passes this check.
            if (jgdata["achievement_open"] != null)
            {
                gd.achievement_open = Bool(jgdata, "achievement_open", false);
                Debug.Log("gdata.chievement_open:" + Bool(jgdata, "achievement_open", false)); ;
            }

            // The "artifact" array is read twice. Here it is appended to curUseArtifact, which is
            // pre-initialized and so never null. At the second read it fills artifact, which stays
            // null when the key is absent.
            if (jgdata["artifact"] != null)
            {
                JArray jarr = jgdata["artifact"] as JArray;
                for (int i = 0; i < jarr.Count; i++)
                {
                    gd.curUseArtifact.Add((string)jarr[i]);
                }
            }

            // Copies every property of the artifact_detail object into a string-to-int map.
            // JObject property names are unique, so Add does not meet a duplicate key. Each value
            // goes through an explicit int conversion of the JToken.
            if (jgdata["artifact_detail"] != null)
            {
                gd.artifact_detail = new Dictionary<string, int>();
                IEnumerator<KeyValuePair<string, JToken>> enumerator = ((JObject)jgdata.GetValue("artifact_detail")).GetEnumerator();

                while (enumerator.MoveNext())
                {
                    KeyValuePair<string, JToken> variable = enumerator.Current;
                    gd.artifact_detail.Add(variable.Key, (int)variable.Value);

                }
            }

            // Appends to the list created by the field initializer, so an absent key leaves an
            // empty list rather than null.
            if (jgdata["present_limit_items"] != null)
            {
                JArray jarr = jgdata["present_limit_items"] as JArray;
                for (int i = 0; i < jarr.Count; i++)
                {
                    gd.present_limit_items.Add((int)jarr[i]);
                }
            }

            // firstRecharge stays null unless this key is present. Consumers have to check it
            // before reading isFirstRecharged or reward.
            if (jgdata["firstRecharge"] != null)
            {
                JObject jsonData = jgdata["firstRecharge"] as JObject;
                GData.FirstRecharge firstRecharge = new GData.FirstRecharge();
                gdata.firstRecharge = firstRecharge;
                firstRecharge.isFirstRecharged = Bool(jsonData, "isFirstRecharged", false);
                firstRecharge.reward = Int(jsonData, "reward", 0);
            }





            // rareGunLists is null when the key is absent and an empty list when the array is
            // empty, so the two cases can be told apart.
            if (jgdata["rareGunIds"] != null)
            {
                gd.rareGunLists = new List<int>();
                JArray jarr = jgdata["rareGunIds"] as JArray;
                for (int i = 0; i < jarr.Count; i++)
                {
                    gd.rareGunLists.Add((int)jarr[i]);
                }
            }

            // Same copy loop as artifact_detail: each key of rareGunLevelInfo maps to its value
            // converted to int. rareGunDict stays null when the key is missing.
            if (jgdata["rareGunLevelInfo"] != null)
            {
                gd.rareGunDict = new Dictionary<string, int>();

                IEnumerator<KeyValuePair<string, JToken>> enumerator = ((JObject)jgdata.GetValue("rareGunLevelInfo")).GetEnumerator();

                while (enumerator.MoveNext())
                {
                    KeyValuePair<string, JToken> variable = enumerator.Current;
                    string str = variable.Key;

                    gd.rareGunDict.Add(variable.Key, (int)variable.Value);

                }
            }



            // The JSON key "sell_items" fills the field sellLists. It is a dictionary despite its
            // name, and it is null when the key is absent.
            if (jgdata["sell_items"] != null)
            {
                gd.sellLists = new Dictionary<string, int>();

                IEnumerator<KeyValuePair<string, JToken>> enumerator = ((JObject)jgdata.GetValue("sell_items")).GetEnumerator();

                while (enumerator.MoveNext())
                {
                    KeyValuePair<string, JToken> variable = enumerator.Current;
                    string str = variable.Key;

                    gd.sellLists.Add(variable.Key, (int)variable.Value);

                }
            }

            // These reads have no presence check. The third argument is the fallback passed to the
            // MsgBase helper for this key.
            gd.memCard = Int(jgdata, "memCard", 0);
            gd.checkIn = Int(jgdata, "checkIn", 0);
            gd.isShowTravel = Int(jgdata, "isShowTravel", 0);
            gd.isShowTravelAll = Int(jgdata, "isShowTravelAll", 0);
            gd.penny = Int(jgdata, "penny", 0);
            // The JSON name differs from the field name here: "penny_type" becomes pennyType. The
            // same happens later with new_exp, new_level and new_total_exp.
            gd.pennyType = Int(jgdata, "penny_type", 0);
            gd.TY28T000102_bought = Int(jgdata, "TY28T000102_bought", 0);
            gd.push = Int(jgdata, "push", 0);
            gd.isnewshare = Bool(jgdata, "isnewshare", false);
            gd.BIShareState = Int(jgdata, "BIShareState", 0);
            // shareInfo is built only when the key exists. All ten counters use the same fallback
            // of 0.
            if (jgdata["shareInfo"] != null)
            {
                JObject jsonData = jgdata["shareInfo"] as JObject;
                GData.ShareInfo shareInfo = new GData.ShareInfo();
                gdata.shareInfo = shareInfo;
                shareInfo.cj = Int(jsonData, "cj", 0);
                shareInfo.dns = Int(jsonData, "dns", 0);
                shareInfo.dnsup = Int(jsonData, "dnsup", 0);
                shareInfo.dtfx = Int(jsonData, "dtfx", 0);
                shareInfo.fxzl = Int(jsonData, "fxzl", 0);
                shareInfo.hdfx = Int(jsonData, "hdfx", 0);
                shareInfo.hfs = Int(jsonData, "hfs", 0);
                shareInfo.hyyq = Int(jsonData, "hyyq", 0);
                shareInfo.jjc = Int(jsonData, "jjc", 0);
                shareInfo.xns = Int(jsonData, "xns", 0);
            }
            gd.autoHallNotice = Int(jgdata, "autoHallNotice", 0);
            gd.openUserUpgrade = Int(jgdata, "openUserUpgrade", 0);
            gd.login_auth_tip = Int(jgdata, "login_auth_tip", 0);
            gd.recharge_auth_tip = Int(jgdata, "recharge_auth_tip", 0);
            gd.game_adult = Int(jgdata, "game_adult", 0);
            gd.new_certification = Int(jgdata, "new_certification", 0);
            gd.login_out_show = Int(jgdata, "login_out_show", 0);
            // menuWords mixes two string fields with two int fields. It is null when the key is
            // absent.
            if (jgdata["menuWords"] != null)
            {
                JObject jsonData = jgdata["menuWords"] as JObject;
                GData.MenuWords menuWords = new GData.MenuWords();
                gdata.menuWords = menuWords;
                menuWords.communicate = String(jsonData, "communicate", "");
                menuWords.cs = String(jsonData, "cs", "");
                menuWords.cstype = Int(jsonData, "cstype", 0);
                menuWords.huanqu = Int(jsonData, "huanqu", 0);
            }
            gd.isShowLotteryPool = Bool(jgdata, "isShowLotteryPool", false);
            gd.certificationStatus = Bool(jgdata, "certificationStatus", false);
            gd.tradeStatus = Int(jgdata, "tradeStatus", 0);

            // laserSaleStatus is parsed only for the current game. The same value is also copied
            // into the shared static Me.laserSaleStatus. For any other gameId both keep their
            // previous values, so gd.laserSaleStatus stays false.
            if (gameId == Global.gameId)
            {
                gd.laserSaleStatus = Bool(jgdata, "laserSaleStatus", false);
                Me.laserSaleStatus = gd.laserSaleStatus;
            }

            gd.canChatWithFriends = Bool(jgdata, "canChatWithFriends", false);
            gd.gzh = Int(jgdata, "gzh", 0);
            gd.isNewWeaponForgeOpen = Int(jgdata, "isNewWeaponForgeOpen", 0);
            gd.memberCardAddRatio = Int(jgdata, "memberCardAddRatio", 0);

            // auto_fire_end_ts is read as a long and keeps 0 when the key is missing.
            if (jgdata["auto_fire_end_ts"] != null)
            {
                gd.auto_fire_end_ts = Long(jgdata, "auto_fire_end_ts", 0);
            }

            // All 17 sharePointIds entries are read as strings with an empty-string fallback. The
            // object itself is null when the key is absent.
            if (jgdata["sharePointIds"] != null)
            {
                JObject jsonData = jgdata["sharePointIds"] as JObject;
                GData.SharePointIds sharePointIds = new GData.SharePointIds();
                gdata.sharePointIds = sharePointIds;
                sharePointIds.cjfx = String(jsonData, "cjfx", "");
                sharePointIds.djfx = String(jsonData, "djfx", "");
                sharePointIds.hbfx = String(jsonData, "hbfx", "");
                sharePointIds.hdfx = String(jsonData, "hdfx", "");
                sharePointIds.hyyq = String(jsonData, "hyyq", "");
                sharePointIds.hyzh = String(jsonData, "hyzh", "");
                sharePointIds.jjj = String(jsonData, "jjj", "");
                sharePointIds.jjjgg = String(jsonData, "jjjgg", "");
                sharePointIds.scfx = String(jsonData, "scfx", "");
                sharePointIds.scgg = String(jsonData, "scgg", "");
                sharePointIds.sign = String(jsonData, "sign", "");
                sharePointIds.signgg = String(jsonData, "signgg", "");
                sharePointIds.sjfx = String(jsonData, "sjfx", "");
                sharePointIds.sjgg = String(jsonData, "sjgg", "");
                sharePointIds.sscs = String(jsonData, "sscs", "");
                sharePointIds.sslx = String(jsonData, "sslx", "");
                sharePointIds.table = String(jsonData, "table", "");
            }

            gd.authType = Int(jgdata, "authType", 0);
            gd.bigNianType = Int(jgdata, "bigNianType", 0);

            // startTime and endTime are stored exactly as the server sends them. No date parsing
            // happens here.
            if (jgdata["limitTimeInfo"] != null)
            {
                JObject jsonData = jgdata["limitTimeInfo"] as JObject;
                GData.LimitTimeInfo limitTimeInfo = new GData.LimitTimeInfo();
                gdata.limitTimeInfo = limitTimeInfo;
                limitTimeInfo.startTime = String(jsonData, "startTime", "");
                limitTimeInfo.endTime = String(jsonData, "endTime", "");
            }
            gd.isShowGrowUPFund = Bool(jgdata, "isShowGrowUPFund", false);
            gd.headUrl = String(jgdata, "headUrl", "");
            gd.fishFirst = Int(jgdata, "fishFirst", 0);
            gd.activityCheckin = Int(jgdata, "activityCheckin", 0);
            gd.unionId = Int(jgdata, "unionId", 0);
            gd.newFreeGold = Int(jgdata, "newFreeGold", 0);
            gd.lastlogin = String(jgdata, "lastlogin", "");
            gd.nslogin = Int(jgdata, "nslogin", 0);
            gd.exp = Int(jgdata, "exp", 0);
            gd.level = Int(jgdata, "level", 0);
            gd.master_point = Int(jgdata, "master_point", 0);
            gd.gunLevel = Int(jgdata, "gunLevel", 0);
            gd.lotteryFishNum = Int(jgdata, "lotteryFishNum", 0);
            gd.lotteryPool = Int(jgdata, "lotteryPool", 0);
            gd.userGuideStep = Int(jgdata, "userGuideStep", 0);
            gd.luckyTurntableTimes = Int(jgdata, "luckyTurntableTimes", 0);
            gd.dressWing = Int(jgdata, "dressWing", 0);
            gd.newshareCount = Int(jgdata, "newshareCount", 0);
            gd.newVersionNotify = String(jgdata, "newVersionNotify", "");
            gd.isNeedNewUserGuide = Bool(jgdata, "isNeedNewUserGuide", false);
            gd.hasLoginFromMyCollectGames = Bool(jgdata, "hasLoginFromMyCollectGames", false);
            gd.hasGotEveryDayReward = Bool(jgdata, "hasGotEveryDayReward", false);
            gd.curDayShareCount = String(jgdata, "curDayShareCount", "");
            // The float literal 0.0f is widened to double for the fallback. nowServerTime is the
            // only double in GData.
            gd.nowServerTime = Double(jgdata, "nowServerTime", 0.0f);
            gd.newExp = Long(jgdata, "new_exp", 0);
            gd.newLevel = Int(jgdata, "new_level", 0);
            gd.newTotalExp = Long(jgdata, "new_total_exp", 0);
            gd.gunCrgId = Int(jgdata, "gunCrgId", 0);
            // The next five keys are guarded by presence checks, so absent keys keep the field
            // initializers: 0, except is_show_cardbook_reward_in_lottery_task, which is
            // initialized to 1.
            if (jgdata["isConchStore"] != null)
            {
                gd.isConchStore = Int(jgdata, "isConchStore", 0);
            }

            if (jgdata["card_book_icon"] != null)
            {
                gd.card_book_icon = Int(jgdata, "card_book_icon", 0);
            }

            if (jgdata["is_show_cardbook_reward_in_lottery_task"] != null)
            {
                // The fallback 1 matches that field's initializer. A missing key and an unreadable
                // value therefore both leave the flag at 1.
                gd.is_show_cardbook_reward_in_lottery_task = Int(jgdata, "is_show_cardbook_reward_in_lottery_task", 1);
            }

            if (jgdata["card_book_season_open"] != null)
            {
                gd.card_book_season_open = Int(jgdata, "card_book_season_open", 0);
            }

            if (jgdata["conch_lottery_icon"] != null)
            {
                gd.conch_lottery_icon = Int(jgdata, "conch_lottery_icon", 0);
            }


            // jjjShare and signShare share the ShareConfig shape but are separate instances. Each
            // is null when its key is absent.
            if (jgdata["jjjShare"] != null)
            {
                JObject jsonData = jgdata["jjjShare"] as JObject;
                GData.ShareConfig jjjShare = new GData.ShareConfig();
                gdata.jjjShare = jjjShare;
                jjjShare.code = Int(jsonData, "code", 0);
                jjjShare.count = Int(jsonData, "count", 0);
                jjjShare.needShareGroup = Int(jsonData, "needShareGroup", 0);
            }
            if (jgdata["signShare"] != null)
            {
                JObject jsonData = jgdata["signShare"] as JObject;
                GData.ShareConfig signShare = new GData.ShareConfig();
                gdata.signShare = signShare;
                signShare.code = Int(jsonData, "code", 0);
                signShare.count = Int(jsonData, "count", 0);
                signShare.needShareGroup = Int(jsonData, "needShareGroup", 0);
            }
            gd.isRewardedWeekGift = Bool(jgdata, "isRewardedWeekGift", false);
            gd.canGetComeBackReward = Bool(jgdata, "canGetComeBackReward", false);
            gd.isShowGuideFlow = Bool(jgdata, "isShowGuideFlow", false);
            gd.isShowCmtbMatch = Int(jgdata, "isShowCmtbMatch", 0);
            gd.isNewYearCheckInOpen = Bool(jgdata, "isNewYearCheckInOpen", false);
            gd.newUser3GiftDays = Int(jgdata, "newUser3GiftDays", 0);

            gd.hw_customer_service = Int(jgdata, "hw_customer_service", 0);
            gd.is_need_new_user_guide = Int(jgdata, "is_need_new_user_guide", 0);
            gd.is_user_guide_fast_forward = Bool(jgdata, "is_user_guide_fast_forward", false);
            gd.is_need_lottery_guide = Int(jgdata, "is_need_lottery_guide", 0);
            // When the helper reads is_need_new_user_guide_v3 as the text "null", the v3 flag is
            // forced to 0 and new_user_guide_asset_info is not read at all. In that case
            // new_user_guide_chip keeps its initializer value of 4000.
            if (String(jgdata, "is_need_new_user_guide_v3", "").Equals("null"))
            {
                gd.is_need_new_user_guide_v3 = 0;
            }
            else
            {
                gd.is_need_new_user_guide_v3 = Int(jgdata, "is_need_new_user_guide_v3", 0);
                // HasValues is true only for an object with at least one property. For example,
                // "new_user_guide_asset_info": {} goes to the else branch, so chip stays 4000 and
                // diamond stays 0.
                if (jgdata.GetValue("new_user_guide_asset_info") != null && jgdata.GetValue("new_user_guide_asset_info").HasValues)
                {
                    var data = jgdata.GetValue("new_user_guide_asset_info") as JObject;
                    gd.new_user_guide_chip = Long(data, "chip", 0);
                    gd.new_user_guide_diamond = Long(data, "diamond", 0);
                    Debug.Log("------------new_user_data");
                }
                else
                {
                    Debug.Log("!_gdata.GetValue(new_user_guide_asset_info).HasValues");
                }
            }
            gd.novice_activity_flag = Int(jgdata, "novice_activity_flag", 0);
            // When present, card_book_send_card_info must contain a "product_descs" object. Every
            // value in it is converted to string and stored under its own key in productDescs.
            if (jgdata["card_book_send_card_info"] != null)
            {
                gd.shopSendCardInfo = new GData.CardBookSendCardInfo();
                gd.shopSendCardInfo.productDescs = new Dictionary<string, string>();
                JObject jsonData = jgdata["card_book_send_card_info"] as JObject;
                JObject jproductDescs = jsonData.GetValue("product_descs") as JObject;
                gd.shopSendCardInfo.send_open_state = Int(jsonData, "send_open_state", 0);
                IEnumerator<KeyValuePair<string, JToken>> enumerator = jproductDescs.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    KeyValuePair<string, JToken> variable = enumerator.Current;
                    string key = variable.Key;
                    string value = (string)variable.Value;
                    gd.shopSendCardInfo.productDescs.Add(key, value);
                }
            }
            // Builds the high-VIP return record: four scalar fields plus two maps keyed by day
            // number 1 to 7.
            if (jgdata["high_vip_come_back_info"] != null)
            {
                gd.highVipBack = new GData.HighVipBack();
                JObject hval = jgdata["high_vip_come_back_info"] as JObject;
                gd.highVipBack.uidType = Int(hval, "uidType", 0);
                gd.highVipBack.is_login_first = Int(hval, "is_login_first", 0);
                gd.highVipBack.leftSeconds = Int(hval, "leftSeconds", 0);
                gd.highVipBack.dayIndex = Int(hval, "dayIndex", 0);
                //----------------days
                gd.highVipBack.days = new Dictionary<int, MsgHighVipBackStatus.DayInfo>();
                // Expects "days" to hold objects under the string keys "1" through "7". Entry i is
                // stored under the integer key i.
                JObject jdays = (JObject)hval.GetValue("days");
                for (int i = 1; i <= 7; i++)
                {
                    JObject jv = (JObject)jdays.GetValue(i.ToString());
                    var dayInfo = new MsgHighVipBackStatus.DayInfo();
                    dayInfo.day = String(jv, "day", "");
                    dayInfo.value = Int(jv, "value", 0);
                    dayInfo.state = Int(jv, "state", 0);
                    dayInfo.target = Int(jv, "target", 0);
                    gd.highVipBack.days.Add(i, dayInfo);
                }

                //--------------------奖励列表
                gd.highVipBack.rewards = new Dictionary<int, List<MsgHighVipBackReward.RewardItem>>();
                // "rewards" must hold an array under each key "1" through "7". Each array becomes
                // that day's reward list.
                JObject jRewards1 = (JObject)hval.GetValue("rewards");
                for (int i = 1; i <= 7; i++)
                {
                    List<MsgHighVipBackReward.RewardItem> rewardList = new List<MsgHighVipBackReward.RewardItem>();
                    JArray jArray = (JArray)jRewards1.GetValue(i.ToString());
                    // hasCat is reset for each day, so the collapse below applies within a single
                    // day's list, not across the week.
                    bool hasCat = false;
                    for (int j = 0; j < jArray.Count; j++)
                    {
                        MsgHighVipBackReward.RewardItem item = new MsgHighVipBackReward.RewardItem();
                        JObject jObject = (JObject)jArray[j];
                        item.itemCount = Int(jObject, "count", 0);
                        string itemName = String(jObject, "name", "");
                        // The two user currency names map to the fixed ids 101 and 102. Any other
                        // name gets its id from the text after the first ":1".
                        if (itemName == "user:chip")
                        {
                            item.itemId = 101;
                        }
                        else if (itemName == "user:diamond")
                        {
                            item.itemId = 102;
                        }
                        else
                        {
                            // For example, "item:13111" splits on ":1" into "item" and "3111",
                            // giving itemId 3111. The leading 1 after the colon is consumed by the
                            // separator. A name with no ":1" has no element [1], and the indexing
                            // throws IndexOutOfRangeException.
                            item.itemId = int.Parse(itemName.Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                        }
                        // Ids 3111 to 3115 collapse into one entry per day. The first one found is
                        // kept, re-labelled 3511, and keeps its own count. Later ones that day are
                        // skipped by continue. For example, 3112×2 then 3114×5 gives a single
                        // 3511×2.
                        if (item.itemId >= 3111 && item.itemId <= 3115)
                        {
                            if (hasCat)
                            {
                                continue;
                            }
                            else
                            {
                                hasCat = true;
                                item.itemId = 3511;
                            }
                        }
                        rewardList.Add(item);
                    }
                    gd.highVipBack.rewards.Add(i, rewardList);
                }
            }
            gd.show_troy = Bool(jgdata, "show_troy", false);
            gd.show_chat = Int(jgdata, "show_chat", 0);
            // show_ad_video is true only when the value is exactly 1. A value of 2, for instance,
            // gives false.
            gd.show_ad_video = Int(jgdata, "show_ad_video", 0) == 1;
            gd.wx_share_multi_boss = Int(jgdata, "wx_share_multi_boss", 0);
            gd.wx_share_multi_caishen = Int(jgdata, "wx_share_multi_caishen", 0);
            gd.betTimes = Int(jgdata, "betTimes", 0);
            gd.unLockMap = Int(jgdata, "unLockMap", 0);
            gd.gain = Int(jgdata, "gain", 0);
            gd.artifactAddUp = Int(jgdata, "artifactAddUp", 0);
            gd.pieceCnt = Int(jgdata, "pieceCnt", 0);
            gd.pieceAddUp = Int(jgdata, "pieceAddUp", 0);
            gd.defFood = Int(jgdata, "defFood", 0);
            gd.isShowMap = Int(jgdata, "isShowMap", 0);
            // This is the second pass over "artifact", into a fresh list. It holds the same
            // strings as curUseArtifact when the key is present.
            if (jgdata["artifact"] != null)
            {
                gd.artifact = new List<string>();
                JArray jarr = jgdata["artifact"] as JArray;
                for (int i = 0; i < jarr.Count; i++)
                {
                    gd.artifact.Add((string)jarr[i]);
                }
            }
            // foods copies each key of the "foods" object to its int value. It is null when the
            // key is absent.
            if (jgdata["foods"] != null)
            {
                gd.foods = new Dictionary<string, int>();
                IEnumerator<KeyValuePair<string, JToken>> enumerator = ((JObject)jgdata.GetValue("foods")).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    KeyValuePair<string, JToken> variable = enumerator.Current;
                    string str = variable.Key;
                    gd.foods.Add(variable.Key, (int)variable.Value);
                }
            }
            // The JSON names here lack the "FireCount" suffix: "DockFreeNewbieTask" fills
            // DockFreeNewbieTaskFireCount, and so on for all five. When room_user_guide_steps is
            // absent, all five stay 0.
            if (jgdata["room_user_guide_steps"] != null)
            {
                var data = jgdata["room_user_guide_steps"] as JObject;
                gd.DockFreeNewbieTaskFireCount = Int(data, "DockFreeNewbieTask", 0);
                gd.DockFreePearlGiftFireCount = Int(data, "DockFreePearlGift", 0);
                gd.DockFreeAchievementFireCount = Int(data, "DockFreeAchievement", 0);
                gd.DockFreeSeasonFireCount = Int(data, "DockFreeSeason", 0);
                gd.DockFreeAutoFireFireCount = Int(data, "DockFreeAutoFire", 0);
            }
        }
        /// <summary>
        /// Flat record of the user's per-game state. Most fields are filled on every parse. Fields
        /// typed as nested classes, lists or dictionaries without an initializer stay null unless
        /// their JSON key was present.
        /// </summary>
        public class GData
        {
            public long auto_fire_end_ts;
            /// <summary>
            /// 4000 survives whenever the guide asset info is not read: the v3 flag was "null", the
            /// info was absent, or it was an empty object.
            /// </summary>
            public long new_user_guide_chip = 4000;
            public bool achievement_open;
            /// <summary>
            /// Pre-initialized so the constructor can append to it directly. It is never null,
            /// unlike artifact.
            /// </summary>
            public List<string> curUseArtifact = new List<string>();
            /// <summary>
            /// null when the message had no rareGunIds key. Check before iterating.
            /// </summary>
            public List<int> rareGunLists;
            public Dictionary<string, int> rareGunDict;
            public Dictionary<string, int> sellLists;
            public int gunCrgId;

            public FirstRecharge firstRecharge;

            public int memCard;
            public int checkIn;
            public int penny;
            public int pennyType;
            public int TY28T000102_bought;

            public int push;

            public int isShowTravel;
            public int isShowTravelAll;

            public bool isnewshare;
            public int BIShareState;

            public ShareInfo shareInfo;
            public int autoHallNotice;
            public int openUserUpgrade;
            public int login_auth_tip;
            public int recharge_auth_tip;
            public int game_adult;
            public int new_certification;
            public MenuWords menuWords;

            public int login_out_show;

            public bool certificationStatus;
            public int tradeStatus;
            public bool laserSaleStatus;
            public bool isShowLotteryPool;
            public bool canChatWithFriends;
            public int gzh;
            public int isNewWeaponForgeOpen;
            public int memberCardAddRatio;

            public SharePointIds sharePointIds;

            public int authType;
            public int bigNianType;

            public LimitTimeInfo limitTimeInfo;
            public bool isShowGrowUPFund;
            /// <summary>
            /// Pre-initialized and appended to by the constructor, so an absent key yields an empty
            /// list.
            /// </summary>
            public List<int> present_limit_items = new List<int>();
            public string headUrl;
            public int fishFirst;
            public int activityCheckin;
            public int unionId;
            public int newFreeGold;
            public string lastlogin;
            public int nslogin;
            public int exp;
            public int level;
            public int master_point;
            public int gunLevel;
            public int lotteryFishNum;
            public int lotteryPool;
            public int userGuideStep;
            public int luckyTurntableTimes;
            public int dressWing;
            public int newshareCount;
            public string newVersionNotify;
            public bool isNeedNewUserGuide;
            public bool hasLoginFromMyCollectGames;
            public bool hasGotEveryDayReward;
            public string curDayShareCount;
            public double nowServerTime;
            public int newUser3GiftDays;

            public ShareConfig jjjShare;
            public ShareConfig signShare;
            public bool isRewardedWeekGift;
            public bool canGetComeBackReward;
            public bool isShowGuideFlow;
            public int isShowCmtbMatch;
            public bool isNewYearCheckInOpen;
            public int hw_customer_service;
            public int is_need_new_user_guide;
            public bool is_user_guide_fast_forward;
            public int is_need_lottery_guide;
            public int novice_activity_flag;
            public int is_need_new_user_guide_v3;
            public long new_user_guide_diamond;
            public int DockFreeNewbieTaskFireCount;
            public int DockFreePearlGiftFireCount;
            public int DockFreeAchievementFireCount;
            public int DockFreeSeasonFireCount;
            public int DockFreeAutoFireFireCount;
            public int newLevel;
            public long newExp;
            public long newTotalExp;
            public int isConchStore;

            public int is_show_cardbook_reward_in_lottery_task = 1; //图鉴赛季任务里面的新手任务是否开启
            public int card_book_icon;
            public int card_book_season_open;
            public int conch_lottery_icon;
            public CardBookSendCardInfo shopSendCardInfo;
            public int betTimes;
            public int unLockMap;
            public int gain;
            public int artifactAddUp;
            public int pieceCnt;
            public int pieceAddUp;
            public int defFood;
            public int isShowMap;
            /// <summary>
            /// Filled from the same "artifact" array as curUseArtifact, but created only when the
            /// key is present.
            /// </summary>
            public List<string> artifact;
            public Dictionary<string, int> foods;
            public Dictionary<string, int> artifact_detail;
            /// <summary>
            /// null unless the message carried high_vip_come_back_info. When set, both its maps
            /// hold exactly seven entries.
            /// </summary>
            public HighVipBack highVipBack;
            public bool show_troy;
            public bool show_ad_video;
            public int wx_share_multi_boss;
            public int wx_share_multi_caishen;
            public int show_chat;
            /// <summary>
            /// send_open_state and productDescs come from card_book_send_card_info. productDescs
            /// maps keys taken from product_descs to their string values.
            /// </summary>
            public class CardBookSendCardInfo
            {
                public int send_open_state;
                public Dictionary<string, string> productDescs;
            }
            public class FirstRecharge
            {
                public bool isFirstRecharged;                
                public int reward;
            }

            public class ShareInfo
            {
                public int cj;
                public int dns;
                public int dnsup;
                public int dtfx;
                public int fxzl;
                public int hdfx;
                public int hfs;
                public int hyyq;
                public int jjc;
                public int xns;
            }

            public class MenuWords
            {
                public string communicate;
                public string cs;
                public int cstype;
                public int huanqu;
            }

            public class SharePointIds
            {
                public string cjfx;
                public string djfx;
                public string hbfx;
                public string hdfx;
                public string hyyq;
                public string hyzh;
                public string jjj;
                public string jjjgg;
                public string scfx;
                public string scgg;
                public string sign;
                public string signgg;
                public string sjfx;
                public string sjgg;
                public string sscs;
                public string sslx;
                public string table;
            }

            public class LimitTimeInfo
            {
                public string startTime;
                public string endTime;
            }

            public class ShareConfig
            {
                public int code;
                public int count;
                public int needShareGroup;
            }

            /// <summary>
            /// days and rewards are both keyed by day number 1 to 7. dayIndex and leftSeconds are
            /// stored as received.
            /// </summary>
            public class HighVipBack
            {
                public int uidType;
                public Dictionary<int, MsgHighVipBackStatus.DayInfo> days;
                public int is_login_first;
                public int leftSeconds;
                /// <summary>
                /// Each day's list has at most one entry with id 3511. The constructor drops the
                /// other items from the 3111 to 3115 range.
                /// </summary>
                public Dictionary<int, List<MsgHighVipBackReward.RewardItem>> rewards;
                public int dayIndex;
            }
        }
    }

    /// <summary>
    /// One module entry, shared by MsgGameNotify and MsgGameNotifyReport. _report is filled
    /// differently by the two parsers.
    /// </summary>
    public class NotifyBase
    {
        public string _name;
        public int _type;
        public int _count;
        public bool _report;
    } 
    
    /// <summary>
    /// Builds a name-keyed map from the result.modules array. needReport counts as true only when
    /// it equals 1.
    /// </summary>
    public class MsgGameNotify : MsgBase
    {
        public Dictionary<string, NotifyBase> notifyList;
        public MsgGameNotify(JObject obj)
        {
            JObject result = obj["result"] as JObject;
            JArray modules = result["modules"] as JArray;
            notifyList = new Dictionary<string, NotifyBase>();
            for (int i = 0; i < modules.Count; i++)
            {
                JObject module = modules[i] as JObject;
                NotifyBase notify = new NotifyBase();
                notify._name = String(module, "name", "");
                notify._type = Int(module, "type", 0);
                notify._count = Int(module, "count", 0);
                notify._report = Int(module, "needReport", 0) == 1;
                // Entries are keyed by module name. Two modules with the same name make
                // Dictionary.Add throw ArgumentException, and the message is not built.
                notifyList.Add(notify._name, notify);
            }
        }
        
    }

    /// <summary>
    /// Same shape as MsgGameNotify, but _report is read as a boolean from the "report" key instead
    /// of comparing needReport to 1.
    /// </summary>
    public class MsgGameNotifyReport: MsgBase
    {
        public Dictionary<string, NotifyBase> notifyList;
        public MsgGameNotifyReport(JObject obj)
        {
            JObject result = obj["result"] as JObject;
            JArray modules = result["modules"] as JArray;
            notifyList = new Dictionary<string, NotifyBase>();
            for (int i = 0; i < modules.Count; i++)
            {
                JObject module = modules[i] as JObject;
                NotifyBase notify = new NotifyBase();
                notify._name = String(module, "name", "");
                notify._type = Int(module, "type", 0);
                notify._count = Int(module, "count", 0);
                notify._report = Bool(module, "report", false);
                // The same duplicate-name rule applies here: a repeated name throws during
                // construction.
                notifyList.Add(notify._name, notify);
            }
        }

    }

    /// <summary>
    /// Message carrying gameId, gLv, seatId and reason from its result object.
    /// </summary>
    public class MsgGchg : MsgBase
    {
        public int gameId;
        public int gLv;
        public int seatId;
        public int reason;
        public MsgGchg(JObject obj)
        {
            JObject result = obj["result"] as JObject;
            gameId = Int(result, "gameId", 0);
            gLv = Int(result, "gLv", 0);
            reason = Int(result, "reason", 0);
            // seatId falls back to the shared Game.seatId when the server omits it. The result
            // then depends on that static value being current when the message is built.
            if (result["seatId"] != null)
            {
                seatId = Int(result, "seatId", 0);
            }
            else
            {
                seatId = Game.seatId;
            }
           
        }
    }
}
