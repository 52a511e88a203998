/*
 * Builds client requests as JSON of the form {"cmd": ..., "params": {"action": ..., ...}} and
 * passes each one to NetCenter.Send. JObjectWrapper holds that envelope. The Wrap methods fill in
 * identity fields read from the static Me, Global and Game state: hall and fish messages carry
 * user, game and client ids, and table messages also carry room, table and seat. Most request
 * methods pick a wrapper, add their own keys through SetParam, then send at once. Several switch
 * between a table command and a lobby command depending on Game.playing. The fire and catch checks
 * skip the wrapper and hand raw values straight to NetCenter.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class NetSender
    {
        /// <summary>
        /// Holds one outgoing request: jobj is the whole envelope given to NetCenter, and param is
        /// the inner object under "params" that every SetParam overload writes to. Keys cannot be
        /// replaced, because JObject.Add throws an ArgumentException when the property name already
        /// exists. So adding "userId" again after a Wrap method has set it would throw.
        /// </summary>
        public class JObjectWrapper
        {
            /// <summary>
            /// The full message that gets sent; callers read it only after all parameters are added
            /// and pass it to NetCenter.Send.
            /// </summary>
            public JObject jobj;
            /// <summary>
            /// Private, so parameters can only be added through the SetParam overloads. It is the
            /// object placed under "params" in jobj, so keys added to it appear in the sent
            /// message.
            /// </summary>
            private JObject param;

            /// <summary>
            /// Creates {"cmd": cmd, "params": {}} and puts "action" inside params only when action
            /// is not null. For example, ("game", "quick_start") yields
            /// {"cmd":"game","params":{"action":"quick_start"}}, while ("table_chat", null) yields
            /// params with no action key.
            /// </summary>
            public JObjectWrapper(string cmd, string action = null)
            {
                jobj = new JObject();
                jobj.Add("cmd", cmd);
                param = new JObject();
                jobj.Add("params", param);
                if (action != null)
                {
                    param.Add("action", action);
                }
            }

            /// <summary>
            /// Adds one key whose value is already a JToken or converts to one implicitly, such as
            /// int, long, float, bool, string, or a JArray built by the caller. Values with no
            /// implicit conversion, such as string[], List&lt;int&gt; or a Dictionary, do not bind
            /// here; those calls fall through to the params overload below.
            /// </summary>
            public void SetParam(string key, JToken val)
            {
                param.Add(key, val);
            }

            /// <summary>
            /// Has the same effect as SetParam with an int, because the int converts implicitly to
            /// a JToken before Add.
            /// </summary>
            public void SetParamInt(string key, int val)
            {
                param.Add(key,val);
            }

            /// <summary>
            /// Takes alternating key/value pairs; for example, ("authorCode", code, "device_id",
            /// id) adds two keys. Each key must be a string or the cast throws. Each value goes
            /// through JToken.FromObject, so lists and arrays become JSON arrays and dictionaries
            /// become nested objects. A call like SetParam("locs", someList) also lands here in
            /// expanded form, with args = ["locs", someList].
            /// </summary>
            public void SetParam(params object[] args)
            {
                // With an odd count nothing is added, not even the complete pairs. An empty array
                // passes the check and the loop runs zero times.
                if (args.Length % 2 == 0)
                {
                    for (int i = 0, max = args.Length; i < max; i += 2)
                    {
                        // i steps by two, so args[i] is the key and args[i + 1] is its value.
                        param.Add((string)args[i], JToken.FromObject(args[i + 1]));
                    }
                }
            }
        }

        /// <summary>
        /// Sends a wrapper that was built elsewhere; it does the same thing as the inline
        /// NetCenter.Send(wrapper.jobj) calls in the request methods.
        /// </summary>
        public static void Send(JObjectWrapper wrapper)
        {
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Builds a hall-routed message and sends it at once, for requests whose extra keys fit in
        /// a pair list. With no extra arguments C# passes an empty array, not null, so the null
        /// check only matters when a caller passes null explicitly.
        /// </summary>
        public static void SendHallMsg(string cmd, string action = null, params object[] args)
        {
            JObjectWrapper wrapper = WrapHallMsg(cmd, action);
            if (args != null)
            {
                wrapper.SetParam(args);
            }
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Works like SendHallMsg, but routes through WrapFishMsg, so the message carries
        /// Global.fishGameId.
        /// </summary>
        public static void SendFishMsg(string cmd, string action = null, params object[] args)
        {
            JObjectWrapper wrapper = WrapFishMsg(cmd, action);
            if (args != null)
            {
                wrapper.SetParam(args);
            }
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Follows the same pattern with the table envelope. The seat is always the local
        /// Game.seatId, because no seat argument reaches WrapTableMsg from here.
        /// </summary>
        public static void SendTableMsg(string cmd,string action = null,params object[] args)
        {
            JObjectWrapper wrapper = WrapTableMsg(cmd, action);
            if (args != null)
            {
                wrapper.SetParam(args);
            }
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Base envelope for hall requests: user id, Global.gameId and client id. WrapFishMsg
        /// differs only in using Global.fishGameId, so the choice of Wrap method decides which game
        /// id the server receives.
        /// </summary>
        public static JObjectWrapper WrapHallMsg(string cmd, string action)
        {
            JObjectWrapper wrapper = new JObjectWrapper(cmd, action);
            wrapper.SetParam("userId", Me.userId);
            wrapper.SetParam("gameId", Global.gameId);
            wrapper.SetParam("clientId", Global.clientId);
            return wrapper;
        }

        /// <summary>
        /// Base envelope for lobby-side fish requests. It carries no room, table or seat.
        /// </summary>
        public static JObjectWrapper WrapFishMsg(string cmd, string action)
        {
            JObjectWrapper wrapper = new JObjectWrapper(cmd, action);
            wrapper.SetParam("userId", Me.userId);
            wrapper.SetParam("gameId", Global.fishGameId);
            wrapper.SetParam("clientId", Global.clientId);
            return wrapper;
        }

        /// <summary>
        /// Adds room, table and seat to the fish identity. A negative seatId, including the default
        /// -1, means the local Game.seatId; 0 or higher is sent as given. So DrillFire(..., 2)
        /// reports seat 2, while DrillFire(...) reports the player's own seat.
        /// </summary>
        public static JObjectWrapper WrapTableMsg(string cmd, string action, int seatId = -1)
        {
            int realSeatId = seatId < 0 ? Game.seatId : seatId;

            JObjectWrapper wrapper = new JObjectWrapper(cmd, action);
            wrapper.SetParam("userId", Me.userId);
            wrapper.SetParam("gameId", Global.fishGameId);
            wrapper.SetParam("clientId", Global.clientId);
            wrapper.SetParam("roomId", Game.roomId);
            wrapper.SetParam("tableId", Game.tableId);
            wrapper.SetParam("seatId", realSeatId);
            return wrapper;
        }

        /// <summary>
        /// Like WrapTableMsg, but the seat is always the argument, with no negative fallback, so -1
        /// would be sent as -1.
        /// </summary>
        public static JObjectWrapper WrapTableMsgWithSeat(string cmd, string action, int seatId)
        {

            JObjectWrapper wrapper = new JObjectWrapper(cmd, action);
            wrapper.SetParam("userId", Me.userId);
            wrapper.SetParam("gameId", Global.fishGameId);
            wrapper.SetParam("clientId", Global.clientId);
            wrapper.SetParam("roomId", Game.roomId);
            wrapper.SetParam("tableId", Game.tableId);
            wrapper.SetParam("seatId", seatId);
            return wrapper;
        }

        /// <summary>
        /// Sends the caller's lottery type on the fish route; the action string is fixed.
        /// </summary>
        public static void LuckyStrikeDraw(int type)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "second_anniversary_lottery_reward");
            wrapper.SetParam("lottery_type", type);
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// hitType is always "big" here; only the number of hits varies.
        /// </summary>
        public static void HuntShark(int times)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "hitNian");
            wrapper.SetParam("hitType", "big");
            wrapper.SetParam("hitTimes", times);
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Sends the package and level ids on the fish route as two int keys.
        /// </summary>
        public static void GrowthGiftGet(int packageId, int levelId)
        {
            JObjectWrapper wrapper = WrapFishMsg("growth_gift", "get");
            wrapper.SetParam("packageId", packageId);
            wrapper.SetParam("levelId", levelId);
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// At a table the request goes out as table_call2 with seat details; otherwise it is a
        /// lobby game command with the same action. drawType is fixed at 1 here and 2 in
        /// GrowthBigGiftGetAll. Because of ToString, wpId is sent as a JSON string, not a number.
        /// </summary>
        public static void GrowthBigGiftGet(int weaponId,int type)
        {
            JObjectWrapper wrapper;
            if(Game.playing)
            {
                wrapper = WrapTableMsg("table_call2", "grow_up_fund_get_reward");
            }
            else
            {
                wrapper = WrapFishMsg("game", "grow_up_fund_get_reward");
            }
            wrapper.SetParam("drawType", 1);
            wrapper.SetParam("growRewardType", type);
            wrapper.SetParam("wpId", weaponId.ToString());
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Always uses the fish route, even during play, and sends no weapon or reward type.
        /// </summary>
        public static void GrowthBigGiftGetAll()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "grow_up_fund_get_reward");
            wrapper.SetParam("drawType", 2);
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Uses the same table-versus-lobby switch as GrowthBigGiftGet, with no extra parameters.
        /// </summary>
        public static void FreeCoinInfo()
        {
            JObjectWrapper wrapper;
            if(Game.playing)
            {
                wrapper = WrapTableMsg("table_call2", "get_free_coin_info");
            }
            else
            {
                wrapper = WrapFishMsg("game", "get_free_coin_info");
            }
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// type is added after the branch, so both routes carry it.
        /// </summary>
        public static void FreeCoinGet(int type)
        {
            JObjectWrapper wrapper;
            if(Game.playing)
            {
                wrapper = WrapTableMsg("table_call2", "get_free_coin_rewards");
            }
            else
            {
                wrapper = WrapFishMsg("game", "get_free_coin_rewards");
            }
            wrapper.SetParam("type", type);
            NetCenter.Send(wrapper.jobj);
        }

        //获取海盗区域数据
        public static void CorsairUpdateMap()
        {
            // Sends nothing beyond the fish identity. CorsairMove and CorsairGetDailyReward have
            // the same shape and differ only in action.
            JObjectWrapper wrapper = WrapFishMsg("game", "get_pirate_mission");
            NetCenter.Send(wrapper.jobj);
        }

        //更新转盘游戏
        public static void UpdateLotteryTypes()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "update_lottery_types");
            // The four names are sent as a JSON array. A string[] has no implicit JToken
            // conversion, so this call binds to the pair-list SetParam, and JToken.FromObject
            // turns the array into a JArray.
            wrapper.SetParam("types", new string[4] { "lottery", "pirate", "monopoly", "peal_present" });
            // The room id is read from Game even though this is a lobby-route message, and it goes
            // under the lowercase key "roomid".
            wrapper.SetParam("roomid", Game.roomId);
            NetCenter.Send(wrapper.jobj);
        }

        //通知服务器可以移动地图
        public static void CorsairMove()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "pirate_move");
            NetCenter.Send(wrapper.jobj);
        }

        public static void CorsairHuntingAttack(int type)
        {
            // attackType is passed through unchanged from the caller.
            JObjectWrapper wrapper = WrapFishMsg("game", "attack_pirate");
            wrapper.SetParam("attackType", type);
            NetCenter.Send(wrapper.jobj);
        }

        public static void CorsairGetDailyReward()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "get_pirate_daily_reward");
            NetCenter.Send(wrapper.jobj);
        }

        //完成珍珠任务
        public static void FinishPearlTask(string cmd,string action,string taskId)
        {
            // Unlike most senders, cmd and action come from the caller; this method only adds
            // task_id.
            JObjectWrapper wrapper = WrapFishMsg(cmd, action);
            wrapper.SetParam("task_id",taskId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void FinishPearlBkrpFreeGift(string cmd, string action, string productId)
        {
            // cmd and action come from the caller here too; only product_id is added.
            JObjectWrapper wrapper = WrapFishMsg(cmd, action);

            wrapper.SetParam("product_id", productId);

            NetCenter.Send(wrapper.jobj);
        }

        //查看魔盒抽奖道具赠送信息
        public static void RequestMagicInfo()
        {
            // The three magic box requests send only the fish identity and differ in action; none
            // of them carries an item or a count.
            JObjectWrapper wrapper = WrapFishMsg("game", "get_magicbox_info");
            NetCenter.Send(wrapper.jobj);
        }

        public static void RequestMagicRewardList()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "get_magicbox_rewards");
            NetCenter.Send(wrapper.jobj);
        }

        public static void RequestMagicSlotResult()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "magicbox_slot");
            NetCenter.Send(wrapper.jobj);
        }

        //请求快速开始
        public static void QuickStart(int roomId = 0)
        {
            // roomId is sent only when it is positive; with the default 0 the key is left out
            // entirely.
            JObjectWrapper wrapper = WrapFishMsg("game", "quick_start");
            if(roomId > 0)
            {
                wrapper.SetParam("roomId", roomId);
            }

            // A one-shot flag: it is cleared before sending, so only the first quick start after
            // it is set carries isUnlockNewRoom = 1. Later calls omit the key until something sets
            // the flag again.
            if (UnlockFishRoomBox.isUnlockNewRoom)
            {
                UnlockFishRoomBox.isUnlockNewRoom = false;
                wrapper.SetParam("isUnlockNewRoom",1);
            }

            NetCenter.Send(wrapper.jobj);
        }

        public static void GetSettleBox(int boxId)
        {
            // Room, table and seat are read from Game when the wrapper is built, so they reflect
            // whatever table Game holds at that moment.
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "get_settle_box");
            wrapper.SetParam("boxId", boxId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void LotteryTask()
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "lottery_task");
            NetCenter.Send(wrapper.jobj);
        }

        public static void RequestSubsidyGame()
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "get_benefits");
            NetCenter.Send(wrapper.jobj);
        }

        public static void StartMiniGame()
        {
            // StartMiniGame, MermaidDraw, OpenChest and PhantomChief all use the miniGame action;
            // the server tells them apart by subAction.
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "miniGame");
            wrapper.SetParam("subAction", "start");
            NetCenter.Send(wrapper.jobj);
        }

        public static void MermaidDraw(string loc,int cardId)
        {
            // Unlike OpenChest, the card id here comes from the caller rather than from
            // MiniGame.Inst.
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "miniGame");
            wrapper.SetParam("subAction", "draw");
            wrapper.SetParam("loc", loc);
            wrapper.SetParam("cardId", cardId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendEmoji(string msg)
        {
            // table_chat is built with a null action, so params has no action key. isFace is 1
            // here and 0 in SendChatMsg; otherwise the two messages are identical.
            JObjectWrapper wrapper = WrapTableMsg("table_chat", null);
            wrapper.SetParam("msg", msg);
            wrapper.SetParam("isFace", 1);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendChatMsg(string msg)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_chat", null);
            wrapper.SetParam("msg", msg);
            wrapper.SetParam("isFace", 0);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendInteractive(int smileId,int toSeatId)
        {
            // Uses the smile action on table_call, aimed at toSeatId. The sender's own seat still
            // comes from Game.seatId.
            JObjectWrapper wrapper = WrapTableMsg("table_call", "smile");
            wrapper.SetParam("smileId", smileId);
            wrapper.SetParam("toSeatId", toSeatId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void OpenChest(string loc)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "miniGame");
            wrapper.SetParam("subAction", "draw");
            wrapper.SetParam("loc", loc);
            // cardId is read from the MiniGame.Inst singleton at send time, so that instance must
            // already exist and hold the card.
            wrapper.SetParam("cardId", MiniGame.Inst.cardId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void PhantomChief()
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "miniGame");
            // Uses the spin subAction and, unlike the draw requests, sends no loc.
            wrapper.SetParam("subAction", "spin");
            wrapper.SetParam("cardId", MiniGame.Inst.cardId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void NewbieRewardLottery()
        {
            // The three newbie reward calls share the table route and differ only in action
            // suffix.
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "new_user_fowfmpqft_lottery");
            NetCenter.Send(wrapper.jobj);
        }

        public static void NewbieRewardHuanqu()
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "new_user_fowfmpqft_huanqu");
            NetCenter.Send(wrapper.jobj);
        }

        public static void NewbieRewardInfo()
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "new_user_fowfmpqft_info");
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Both routes use the same action. show_type is fixed at 6 and added after the branch, so
        /// either route carries it.
        /// </summary>
        public static void DoleUpdate()
        {
            JObjectWrapper wrapper;
            if(Game.playing)
            {
                wrapper = WrapTableMsg("table_call2", "discount_gift_bkrpt");
            }
            else
            {
                wrapper = WrapFishMsg("game", "discount_gift_bkrpt");
            }
            wrapper.SetParam("show_type", 6);

            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Uses the same route switch as DoleUpdate, with no extra parameters.
        /// </summary>
        public static void DoleLottery()
        {
            JObjectWrapper wrapper;
            if (Game.playing)
            {
                wrapper = WrapTableMsg("table_call2", "discount_gift_lottery");
            }
            else
            {
                wrapper = WrapFishMsg("game", "discount_gift_lottery");
            }
            
            NetCenter.Send(wrapper.jobj);
        }


        /// <summary>
        /// The date string is sent as dtStr without any parsing or formatting here.
        /// </summary>
        public static void RequestHistoryRankingInfo(string date)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "big_nian_rank_info");
            wrapper.SetParam("dtStr", date);
            NetCenter.Send(wrapper.jobj);
        }

        public static void RequestMonsterIntro() {
            JObjectWrapper wrapper = WrapFishMsg("game", "get_bigNianInfo");
            NetCenter.Send(wrapper.jobj);
        }

        public static void RequestMonsterReward(string rewardType)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "server_big_nian_get_reward");
            wrapper.SetParam("rewardType", rewardType);
            // bigNianVersion is held as a string and parsed here. A non-numeric or null value
            // makes int.Parse throw before anything is sent.
            wrapper.SetParam("bigNianVersion", int.Parse( NianMonster.inst.bigNianVersion));
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendShareInfo(string tag, string from, int bossId = 0)
        {
            // Stores the share source on ShareMgr before sending, so SendShareReward can later
            // send the same from value. If SendShareReward runs first, it sends whatever value
            // curShareFrom already holds.
            ShareMgr.inst.curShareFrom = from;
            JObjectWrapper wrapper = WrapFishMsg("get_share_info", "get_share_info");
            wrapper.SetParam("page", tag);
            wrapper.SetParam("shareType", 0);
            wrapper.SetParam("isNewShare", 1);
            wrapper.SetParam("bossId", bossId);
            wrapper.SetParam("from", from);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendShareReward(string tag)
        {
            // Same cmd as SendShareInfo with a different action; from is read back from ShareMgr
            // rather than passed in.
            JObjectWrapper wrapper = WrapFishMsg("get_share_info", "share_complete");
            wrapper.SetParam("page", tag);
            wrapper.SetParam("shareType", 0);
            wrapper.SetParam("from", ShareMgr.inst.curShareFrom);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendNewShopData()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "u3d_prod_list");
            NetCenter.Send(wrapper.jobj);
        }

        //绑定账号客户端登陆
        public static void BindUser()
        {
            // A hall message built from a pair list of two keys, authorCode and device_id. It has
            // no action key, because action is null.
            SendHallMsg("bind_user", null, "authorCode", Global.authorCode, "device_id", Global.originalDeviceId);
        }

        public static void ChangeHead(string purl)
        {
            // isUpload is fixed at 0; the picture address is sent as given.
            JObjectWrapper wrapper = WrapHallMsg("user", "setPurl");
            wrapper.SetParam("purl", purl);
            wrapper.SetParam("isUpload", 0);
            NetCenter.Send(wrapper.jobj);
        }

        public static void ChangeSex(int sex = 0)
        {
            // The pair list ("sex", sex) makes one pair, so with the default argument the value 0
            // is sent.
            SendHallMsg("user", "setSex", "sex", sex);
        }

        public static void FreeSetName()
        {
            SendHallMsg("user", "freeSetName");
        }

        public static void UserSetName(string text)
        {
            SendHallMsg("user", "setName", "name", text);
        }

        public static void BagInfo()
        {
            // Listing items uses the hall route, while BagBuyItem and BagItemRecycle use cmd
            // item_fish on the fish route.
            SendHallMsg("item", "list");
        }

        public static void BagBuyItem(int count, int itemId)
        {
            JObjectWrapper wrapper = WrapFishMsg("item_fish", "buy");
            wrapper.SetParam("count", count);
            wrapper.SetParam("itemId", itemId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void GetWingInfo()
        {
            SendFishMsg("game", "update_wing_info");
        }


        public static void SetWingSkill(int wingId, int state)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "set_wing_state");
            wrapper.SetParam("wingId", wingId);
            wrapper.SetParam("state", state);
            NetCenter.Send(wrapper.jobj);
        }

        public static void ComboNbomb()
        {
            // Uses the hall route with no parameters besides identity.
            SendHallMsg("game", "synthetic_bomb");
        }

        public static void BagItemRecycle(int count, int itemId)
        {
            JObjectWrapper wrapper = WrapFishMsg("item_fish", "recycle");
            wrapper.SetParam("count", count);
            wrapper.SetParam("itemId", itemId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void BagItemUseCard(int itemId,string phoneNum)
        {
            JObjectWrapper wrapper = WrapFishMsg("item_fish", "exchange");
            wrapper.SetParam("itemId", itemId);
            // The dictionary goes through the pair-list overload and becomes a nested object, so
            // the phone number ends up at params.params.phoneNumber in the message.
            wrapper.SetParam("params", new Dictionary<string,string>() { { "phoneNumber",phoneNum} });
            NetCenter.Send(wrapper.jobj);
        }

        public static void BagVerifyUserId(int toUserId)
        {
            // Sends the other user's id as verifyUserId on the hall route; nothing here depends on
            // BagItemGive or is shared with it.
            JObjectWrapper wrapper = WrapHallMsg("game", "verifyUserId");
            wrapper.SetParam("verifyUserId", toUserId);
            NetCenter.Send(wrapper.jobj);
        }
        public static void BagItemGive(int count, int itemId, int toUserId)
        {
            JObjectWrapper wrapper = WrapHallMsg("game", "present");
            wrapper.SetParam("count", count);
            wrapper.SetParam("itemId", itemId);
            wrapper.SetParam("itemCount", count);
            wrapper.SetParam("toUserId", toUserId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void WeaponUseFromBag(int itemId)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "batteryItemUse");
            wrapper.SetParam("itemId", itemId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void BagUseLaserBox(string boxName, int itemId)
        {
            string boxType = "";
            // Maps the four known box item names to laser1 through laser4. Any other name leaves
            // boxType at its initial value, which is still sent.
            switch (boxName)
            {
                case "jiguangbaoxiang1":
                    boxType = "laser1";
                    break;
                case "jiguangbaoxiang2":
                    boxType = "laser2";
                    break;
                case "jiguangbaoxiang3":
                    boxType = "laser3";
                    break;
                case "jiguangbaoxiang4":
                    boxType = "laser4";
                    break;
            }
            JObjectWrapper wrapper = WrapHallMsg("game", "user_laser_box");
            wrapper.SetParam("itemId", itemId);
            wrapper.SetParam("boxType", boxType);
            NetCenter.Send(wrapper.jobj);
        }

        public static void RequestStoreConfig()
        {
            // Two separate requests go out back to back: the hall product list with is_new 1, then
            // the fish gift shelves.
            SendHallMsg("game", "prod_list", "is_new", 1);
            SendFishMsg("game", "get_gift_store_shelves");
        }

        public static void OrderTransaction(string prodId)
        {
            // The store state is reset before the order request is sent, so the reset always
            // happens ahead of any reply to this order.
            StoreEx.inst.Reset();
            JObjectWrapper objWrapper = WrapHallMsg("store_fish", "order_transaction");
            objWrapper.SetParam("count", 1);
            objWrapper.SetParam("prodId", prodId);

            NetCenter.Send(objWrapper.jobj);
        }

        /// <summary>
        /// 购买的时候发送的协议
        /// </summary>
        public static void StoreFishBuy(string prodId, string orderId)
        {
            // Uses the hall route, like OrderTransaction, and sends the caller's orderId alongside
            // prodId. count is always 1.
            JObjectWrapper objWrapper = WrapHallMsg("store_fish", "buy");
            objWrapper.SetParam("count", 1);
            objWrapper.SetParam("prodId", prodId);
            objWrapper.SetParam("orderId", orderId);

            NetCenter.Send(objWrapper.jobj);
        }

        public static void RequestMailInfo()
        {
            // The mail calls use cmd message. List, read and receive always send typeid 1, while
            // DeleteMail takes it from the caller.
            JObjectWrapper wrapper = WrapFishMsg("message", "list");
            wrapper.SetParam("typeid", 1);
            NetCenter.Send(wrapper.jobj);
        }

        public static void ReadMailInfo(int msgId)
        {
            JObjectWrapper wrapper = WrapFishMsg("message", "read");
            wrapper.SetParam("typeid", 1);
            wrapper.SetParam("msgid", msgId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void ReceiveAttach(int msgId)
        {
            JObjectWrapper wrapper = WrapFishMsg("message", "receive");
            wrapper.SetParam("typeid", 1);
            wrapper.SetParam("msgid", msgId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void DeleteMail(int msgId,int typeId)
        {
            JObjectWrapper wrapper = WrapFishMsg("message", "del");
            wrapper.SetParam("typeid", typeId);
            wrapper.SetParam("msgid", msgId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void DeleteAllMail()
        {
            // Same message shape as DeleteMail, with typeid 1 and msgid 0 fixed.
            JObjectWrapper wrapper = WrapFishMsg("message", "del");
            wrapper.SetParam("typeid", 1);
            wrapper.SetParam("msgid", 0);
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// Lobby variant; WeaponForgeFish sends the same action and spar value on the table route.
        /// </summary>
        public static void WeaponForge(int isUseRawCrystal)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "wpForge");
            wrapper.SetParam("spar", isUseRawCrystal);
            NetCenter.Send(wrapper.jobj);
        }

        public static void WeaponForgeFish(int isUseRawCrystal)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "wpForge");
            wrapper.SetParam("spar", isUseRawCrystal);
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// WeaponUnclockHall uses the lobby route and WeaponUnclockGame the table route, with the
        /// same action and no parameters.
        /// </summary>
        public static void WeaponUnclockHall()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "activeGunCrg");
            NetCenter.Send(wrapper.jobj);
        }
        public static void WeaponUnclockGame()
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "activeGunCrg");
            NetCenter.Send(wrapper.jobj);
        }

        public static void ChangeWeapon(int gunId)
        {
            // Routing here depends on Game.roomId being positive, not on Game.playing as in the
            // other dual-route methods. Both branches send crgId with the same action.
            if (Game.roomId > 0)
            {
                JObjectWrapper wrapper = WrapTableMsg("table_call2", "chgGunCrg");
                wrapper.SetParam("crgId", gunId);
                NetCenter.Send(wrapper.jobj);
            }
            else
            {
                JObjectWrapper wrapper = WrapFishMsg("game", "chgGunCrg");
                wrapper.SetParam("crgId", gunId);
                NetCenter.Send(wrapper.jobj);
            }
        }
        //穿戴翅膀
        public static void SendDressWingMsg(int wingId)
        {
            // Same dual route keyed on Game.playing; the key is spelled wingID in both branches.
            if (Game.playing)
            {
                JObjectWrapper wrapper = WrapTableMsg("table_call2", "dressWing");
                wrapper.SetParam("wingID", wingId);
                NetCenter.Send(wrapper.jobj);
            }
            else
            {
                JObjectWrapper wrapper = WrapFishMsg("game", "dressWing");
                wrapper.SetParam("wingID", wingId);
                NetCenter.Send(wrapper.jobj);
            }
            
        }

        //大厅登陆补助
        public static void SendLoginBenefit()
        {
            // Both benefit requests use cmd fish_benefits on the fish route and send nothing
            // beyond identity.
            JObjectWrapper wrapper = WrapFishMsg("fish_benefits", "login");
            NetCenter.Send(wrapper.jobj);
        }

        public static void RequestSubsidyLobby()
        {
            JObjectWrapper wrapper = WrapFishMsg("fish_benefits", "get");
            NetCenter.Send(wrapper.jobj);
        }

        public static void RequestResolve(int itemId)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "crystalResolve");
            wrapper.SetParam("itemId", itemId);
            NetCenter.Send(wrapper.jobj);
        }

        //签到相关
        public static void SignInInfo()
        {
            // Check-in info uses the fish route, while Sign uses the hall route with the same cmd.
            JObjectWrapper wrapper = WrapFishMsg("month_checkin_fish", "update_new");
            NetCenter.Send(wrapper.jobj);
        }
        //签到
        public static void Sign()
        {
            JObjectWrapper wrapper = WrapHallMsg("month_checkin_fish", "checkin_new");
            NetCenter.Send(wrapper.jobj);
        }


        public static void SendMsgMatchList()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "match_list");
            NetCenter.Send(wrapper.jobj);
        }

        public static void MatchInfo()
        {
            JObjectWrapper wrapper = WrapFishMsg("room", "match_info");
            // roomId comes from the first entry of Arena.inst.matchList, so that list must already
            // hold at least one entry or the index fails. ArenaFishFamous, ArenaFishRanking,
            // ArenaRewardList, GetArenaReward, GetGotoArena and ArenaQuickStart read the same
            // entry.
            wrapper.SetParam("roomId",Arena.inst.matchList[0].rid);
            NetCenter.Send(wrapper.jobj);
        }

        public static void ArenaFishFamous()
        {
            JObjectWrapper wrapper = WrapFishMsg("room", "match_famous");
            wrapper.SetParam("roomId", Arena.inst.matchList[0].rid);
            NetCenter.Send(wrapper.jobj);
        }

        public static void ArenaFishRanking()
        {
            JObjectWrapper wrapper = WrapFishMsg("room", "match_info_ystd");
            wrapper.SetParam("roomId", Arena.inst.matchList[0].rid);
            NetCenter.Send(wrapper.jobj);
        }

        public static void ArenaRewardList()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "match_reward_list");
            wrapper.SetParam("roomId", Arena.inst.matchList[0].rid);
            // type is sent as the string "0", not as a number.
            wrapper.SetParam("type", "0");
            NetCenter.Send(wrapper.jobj);
        }

        public static void GetArenaReward(int stime, int times, string instId, string type)
        {
            // stime, times and instId are passed through from the caller along with the match
            // type.
            JObjectWrapper wrapper = WrapFishMsg("game", "match_reward");
            wrapper.SetParam("roomId", Arena.inst.matchList[0].rid);
            wrapper.SetParam("type", type);
            wrapper.SetParam("stime", stime);
            wrapper.SetParam("times", times);
            wrapper.SetParam("instId", instId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void GetGotoArena(string type)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "match_enter");
            wrapper.SetParam("roomId", Arena.inst.matchList[0].rid);
            wrapper.SetParam("type", type);
            NetCenter.Send(wrapper.jobj);
        }
        /// <summary>
        /// 竞技场快速开始
        /// </summary>
        public static void ArenaQuickStart()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "match_enter");
            wrapper.SetParam("roomId", Arena.inst.matchList[0].rid);
            // An empty arena type is replaced by "0". For example, type "" sends "0" and type "1"
            // sends "1".
            wrapper.SetParam("type", Arena.inst.arenaInfo.type == "" ? "0" : Arena.inst.arenaInfo.type);
            NetCenter.Send(wrapper.jobj);
        }

        public static void UpdateNotify()
        {
            JObjectWrapper wrapper = WrapHallMsg("module_tip", "update");
            // An empty string[] goes through the pair-list overload and is sent as an empty JSON
            // array.
            wrapper.SetParam("modules", new string[0]);
            NetCenter.Send(wrapper.jobj);
        }

        public static void ReportNotify(string name)
        {
            // Reports only modules known to GameNotify whose _report flag is set. Checking
            // ContainsKey first keeps the indexer from running on a missing name.
            if(GameNotify.Inst._notifyList.ContainsKey(name) && GameNotify.Inst._notifyList[name]._report)
            {
                JObjectWrapper wrapper = WrapHallMsg("module_tip", "report");
                wrapper.SetParam("modules", new string[]{ name });
                // time is DateTime.Now.Second, the seconds part of the local clock, so it always
                // lies between 0 and 59.
                wrapper.SetParam("time", System.DateTime.Now.Second);
                NetCenter.Send(wrapper.jobj);
            }
        }

        public static void SendCmtbMatchInfo()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "cmtb_match_info");
            NetCenter.Send(wrapper.jobj);
        }

        public static void GetGameConfig(string type)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "get_game_config");
            // config_type is sent as given, so each config type needs its own request.
            wrapper.SetParam("config_type", type);
            NetCenter.Send(wrapper.jobj);
        }

        /// <summary>
        /// 领取会员每日奖励
        /// </summary>
        public static void GetMemberReward()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "member_daily_reward");
            NetCenter.Send(wrapper.jobj);
        }

        //获取菜单列表
        public static void GetMenuList()
        {
            // Uses the hall route with an empty action string; unlike null, this still writes an
            // action key.
            JObjectWrapper wrapper = WrapHallMsg("menu_list", "");
            NetCenter.Send(wrapper.jobj);
        }

        //请求礼品码礼包
        public static void CodeGift(string codeStr)
        {
            // The code text is sent under the key giftsId.
            JObjectWrapper wrapper = WrapFishMsg("user", "fishExCode");
            wrapper.SetParam("giftsId", codeStr);
            NetCenter.Send(wrapper.jobj);
        }

        //认证实名申请奖励
        public static void CertificationReward()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "certificationReward");
            NetCenter.Send(wrapper.jobj);
        }

        //绑定手机号申请奖励
        public static void BindPhoneReward()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "bindPhoneReward");
            NetCenter.Send(wrapper.jobj);
        }

        //炮台升级
        public static void BatteryUpgrade(int itemId, int gunId)
        {
            // The gun id is sent under rareGunId, next to the item id.
            JObjectWrapper wrapper = WrapFishMsg("game", "deal_new_battery_level_up");
            wrapper.SetParam("itemId", itemId);
            wrapper.SetParam("rareGunId", gunId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendUseWingBox(int itemId)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "use_wing_box");
            wrapper.SetParam("itemId", itemId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendGetAchievementInfo(int mainId, int subId, int active_sub_id)
        {
            // All three ids are always sent as ints, including active_sub_id.
            JObjectWrapper wrapper = WrapFishMsg("game", "get_achievement_info");
            wrapper.SetParam("main_id", mainId);
            wrapper.SetParam("sub_id", subId);
            wrapper.SetParam("active_sub_id", active_sub_id);
            NetCenter.Send(wrapper.jobj);
        }

        //领取成就奖励
        public static void SendGetAchievementReward(long achievementId, int mainId = 0)
        {
            // achievementId is a long, and main_id is sent as 0 when the caller omits it.
            JObjectWrapper wrapper = WrapFishMsg("game", "get_achievement_reward");
            wrapper.SetParam("achievement_id", achievementId);
            wrapper.SetParam("main_id", mainId);
            NetCenter.Send(wrapper.jobj);
        }

        //彈珠游戏请求游戏配置
        public static void SendBallInkoHeatInfo()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "get_pinball_info");
            NetCenter.Send(wrapper.jobj);
        }

        //彈珠游戏发射
        public static void SendBallInkoHeat(int ball)
        {
            // The original pinball calls use get_pinball_info and get_pinball_path, while the v1
            // calls use their own actions. Both path requests send the caller's ball value as
            // b_pos.
            JObjectWrapper wrapper = WrapFishMsg("game", "get_pinball_path");
            wrapper.SetParam("b_pos", ball);
            NetCenter.Send(wrapper.jobj);
        }

        //彈珠游戏请求路径信息
        public static void SendBallInkoHeatProInfo(bool isReconnect = false)
        {
            JObjectWrapper wrapper = WrapFishMsg("game","get_pinball_v1_info");
            // isReconnect is a bool and is sent as JSON true or false.
            wrapper.SetParam("isReconnect",isReconnect);
            NetCenter.Send(wrapper.jobj);
        }

        //彈珠游戏点击发射
        public static void SendBallInkoHeatPro(int ball)
        {
            JObjectWrapper wrapper = WrapFishMsg("game","get_pinball_v1_path");
            wrapper.SetParam("b_pos",ball);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendBallInkoHeatProNoFree(string productId)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "pinball_v1_refresh_nofree_game");
            wrapper.SetParam("productId", productId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendFestivalCheckIn()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "new_year_checkin_info");
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendFestivalCheckInReward(int tag)
        {
            // tag is sent as checkin_id.
            JObjectWrapper wrapper = WrapFishMsg("game", "new_year_checkin_reward");
            wrapper.SetParam("checkin_id", tag);
            NetCenter.Send(wrapper.jobj);
        }

        //请求战契详细信息
        public static void SendWarcraftInfo(bool isPop = false)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "get_season_card_info");
            // isPop is a bool, sent as JSON true or false; it defaults to false.
            wrapper.SetParam("isPop", isPop);
         
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendWarcraftFreeLottery()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "season_card_daily_free_lottery");

            NetCenter.Send(wrapper.jobj);
        }

        public static void SendWarcraftExtendCardTime(int card_id)
        {
            // Every season card request that takes card_id sends it as an int under that same key.
            JObjectWrapper wrapper = WrapFishMsg("game", "increase_season_card_time");
            wrapper.SetParam("card_id", card_id);

            NetCenter.Send(wrapper.jobj);
        }

        public static void SendWarcraftCardUpgrade(int card_id)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "upgrade_season_card");
            wrapper.SetParam("card_id", card_id);

            NetCenter.Send(wrapper.jobj);
        }

        public static void SendWarcraftRankList()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "get_season_card_rank_list");
            NetCenter.Send(wrapper.jobj);
        }

        public static void SendWarcraftGetReward(int card_id)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "get_season_card_daily_reward");
            wrapper.SetParam("card_id", card_id);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SyncGuideStep(int missionId, long chip, long diamond)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "commit_user_guide_mission");
            wrapper.SetParam("missionId", missionId);
            // The asset counts go out as a nested object {"chip": ..., "diamond": ...} through the
            // pair-list overload, while ForceGuideFinish sends the same two values as flat keys.
            wrapper.SetParam("asset_info", new Dictionary<string, long>() { { "chip", chip }, { "diamond", diamond } });
            NetCenter.Send(wrapper.jobj);
        }

        public static void ForceGuideFinish(long chip, long diamond)
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "new_user_guide_finish");
            wrapper.SetParam("chip", chip);
            wrapper.SetParam("diamond", diamond);
            NetCenter.Send(wrapper.jobj);
        }

        public static void GetUserOnlineData()
        {
            JObjectWrapper wrapper = WrapFishMsg("game", "user_online_data");
            NetCenter.Send(wrapper.jobj);
        }

        //--------------------------游戏相关协议--------------------

        public static void FireVerify(int weaponId, float x, float y, int bulletId)
        {
            // Skips JObjectWrapper: user, table and seat are read from Me and Game and passed with
            // the shot data to NetCenter.FireVerify as separate values.
            NetCenter.FireVerify(Me.userId, Game.tableId, Game.seatId, weaponId, x, y, bulletId);
        }

        public static void CatchVerify(int bulletId, int weaponId, int fishId,float dirx,float diry)
        {
            // Passes the same identity values as FireVerify, plus the bullet, weapon, hit fish and
            // a direction.
            NetCenter.CatchVerify(Me.userId, Game.tableId, Game.seatId, bulletId, weaponId, fishId, dirx, diry);
        }

        /// <summary>
        /// 卡顿导致客户端丢失的子弹信息的网络包
        /// </summary>
        public static void CatchVerify2(int bulletId, int weaponId, int fishId, float dirx, float diry)
        {
            // Takes the same arguments as CatchVerify but sends them through
            // NetCenter.CatchVerify2.
            NetCenter.CatchVerify2(Me.userId, Game.tableId, Game.seatId, bulletId, weaponId, fishId, dirx, diry);
        }

        public static void LeaveGame()
        {
            // Leaves the table through the pair-list sender with no extra keys; the seat is the
            // local Game.seatId.
            SendTableMsg("table_call", "leave");
        }

        public static void LockFish(int fishId)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill");
            wrapper.SetParam("subAction", "fish");
            // The skill id depends on Game.play.isSkillFury at send time, so a lock sent while
            // that flag is set carries the other id.
            wrapper.SetParam("skillId", Game.play.isSkillFury ? 5104 : 5101);
            wrapper.SetParam("fId", fishId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void ChangeMultiple(int weaponId)
        {
            // weaponId is sent as gLv on table_call2.
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "gchg");
            wrapper.SetParam("gLv", weaponId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void WeaponUpgrade()
        {
            SendTableMsg("table_call2", "gup");
        }

        public static void BulletHitPiton(int pitonId, int weaponId)
        {
            // Uses table_call with the same gchg action as ChangeMultiple, but adds subAct shot
            // and the piton id. weaponId goes under both gLv and wpId.
            JObjectWrapper wrapper = WrapTableMsg("table_call", "gchg");
            wrapper.SetParam("gLv", weaponId);
            wrapper.SetParam("subAct", "shot");
            wrapper.SetParam("pitonId", pitonId);
            wrapper.SetParam("wpId", weaponId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void UseSkill(int skillId, int useDmd)
        {
            // useDmd is passed through from the caller as an int.
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill");
            wrapper.SetParam("subAction", "use");
            wrapper.SetParam("skillId", skillId);
            wrapper.SetParam("useDmd", useDmd);
            NetCenter.Send(wrapper.jobj);
        }

        public static void LaserFire(Vector2 pt)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill");
            wrapper.SetParam("subAction", "shot");
            // The laser skill id comes from Game.players.me, so the local player's laser skill
            // must be set before firing.
            wrapper.SetParam("skillId", Game.players.me.laserSkillId);
            // loc is a two-element array [x, y] built from the Vector2; the floats become JSON
            // numbers.
            JArray array = new JArray();
            array.Add(pt.x);
            array.Add(pt.y);
            wrapper.SetParam("loc", array);
            NetCenter.Send(wrapper.jobj);
        }

        public static void LaserHitFish(int fishId)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill");
            wrapper.SetParam("subAction", "penetrate");
            wrapper.SetParam("skillId", Game.players.me.laserSkillId);
            wrapper.SetParam("fId", fishId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void FreezeBattery(int seatId)
        {
            // seatId goes to WrapTableMsg, so a value of 0 or more is sent as the message's seat,
            // while a negative one falls back to the local seat.
            JObjectWrapper wrapper = WrapTableMsg("table_call", "iceDrg", seatId);
            wrapper.SetParam("subAct", "frozen");
            NetCenter.Send(wrapper.jobj);
        }

        public static void SpecialFishDie(int fishId, string type, List<int> fishes)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "specialFish");
            wrapper.SetParam("fId", fishId);
            wrapper.SetParam("fType", type);
            // The list is copied into a JArray under struck; an empty list sends [].
            wrapper.SetParam("struck", new JArray(fishes));
            NetCenter.Send(wrapper.jobj);
        }

        public static void DrillFire(Vector2 pt, int drillFishId,int skillId, int seatid = -1)
        {
            // seatid defaults to -1, which reports the local seat. Passing a seat of 0 or more
            // sends that seat instead.
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill",seatid);
            wrapper.SetParam("subAction", "drill_fire");
            wrapper.SetParam("skillId", skillId);
            wrapper.SetParam("drill_fishId", drillFishId);
            JArray array = new JArray();
            array.Add(pt.x);
            array.Add(pt.y);
            wrapper.SetParam("loc", array);
            NetCenter.Send(wrapper.jobj);
        }

        public static void DrillHit(int fishId, int drillFishId, int skillId, int seatId = -1)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill", seatId);
            wrapper.SetParam("subAction", "drill_hit");
            wrapper.SetParam("skillId", skillId);
            wrapper.SetParam("fId", fishId);
            wrapper.SetParam("drill_fishId", drillFishId);
            NetCenter.Send(wrapper.jobj);
        }

        public static void DrillExplode(List<int> fishId, Vector2 pt, int drillFishId,int skillId, int seatId = -1)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill", seatId);
            wrapper.SetParam("subAction", "drill_explode");
            wrapper.SetParam("skillId", skillId);
            wrapper.SetParam("drill_fishId", drillFishId);
            // fIds is built from the list as a JArray and loc as [x, y]. drill_fishId is sent in
            // the fire, hit and explode messages alike.
            JArray array1 = new JArray(fishId);
            wrapper.SetParam("fIds", array1);
            JArray array = new JArray();
            array.Add(pt.x);
            array.Add(pt.y);
            wrapper.SetParam("loc", array);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SbombLocs(List<int> locs, int skillId, int seatId = -1)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call2", "sbomb_locs", seatId);
            // locs is a List<int>, so it binds to the pair-list overload and becomes a JSON array.
            wrapper.SetParam("locs", locs);
            NetCenter.Send(wrapper.jobj);
        }

        public static void SbombExplode(List<int> fishId, int ptIndex, int skillId, int seatId = -1)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill", seatId);
            wrapper.SetParam("subAction", "sbomb_burst");
            wrapper.SetParam("skillId", skillId);
            JArray array1 = new JArray(fishId);
            wrapper.SetParam("fIds", array1);
            // loc here is the integer ptIndex, not an [x, y] pair as in the drill and laser
            // messages.
            wrapper.SetParam("loc", ptIndex);
            NetCenter.Send(wrapper.jobj);
        }

        public static void DrammerFire(List<int> fishId,int skillId, int seatId = -1)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill", seatId);
            wrapper.SetParam("subAction", "drammer_fire");
            wrapper.SetParam("skillId", skillId);
            JArray array1 = new JArray(fishId);
            wrapper.SetParam("fIds", array1);
            NetCenter.Send(wrapper.jobj);
        }

        public static void RuLaiShenZhangFire(List<int> fishId, int seatId = -1)
        {
            // The skill id is fixed in code rather than passed by the caller.
            int skillId = 5121;
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill", seatId);
            wrapper.SetParam("subAction", "rulaishenzhang_fire");
            wrapper.SetParam("skillId", skillId);
            JArray array1 = new JArray(fishId);
            wrapper.SetParam("fIds", array1);
            NetCenter.Send(wrapper.jobj);
        }

        public static void NbombFire(int skillId, Vector2 pt)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill");
            wrapper.SetParam("subAction", "shot");
            wrapper.SetParam("skillId", skillId);
            Debug.Log("netSender.skillId:"+ skillId);
            JArray array = new JArray();
            array.Add(pt.x);
            array.Add(pt.y);
            wrapper.SetParam("loc", array);
            NetCenter.Send(wrapper.jobj);
        }

        public static void NbombExplode(int skillId, List<int> fishIds, int seatId = -1)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "skill", seatId);
            wrapper.SetParam("subAction", "explode");
            wrapper.SetParam("skillId", skillId);
            // The caught fish ids go under catched as a JSON array through the pair-list overload.
            wrapper.SetParam("catched", fishIds);
            NetCenter.Send(wrapper.jobj);
        }


        //通知服务器BOSS死亡引爆boss的冲击波技能，并传递范围内的鱼id
        public static void BossExplode(int fishId, List<int> fIds, float roundTime, int seatId = -1)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "boss_round_show", seatId);
            wrapper.SetParam("fishId", fishId);
            wrapper.SetParam("fIds", fIds);
            // roundTime is a float, sent as effect_interval.
            wrapper.SetParam("effect_interval", roundTime);
            NetCenter.Send(wrapper.jobj);
        }

        //通知服务器凤凰上的冲击波技能，把范围内的鱼发送过去
        public static void PloenixExplode(int fishId, List<int> fIds, int seatId = -1)
        {
            // Same shape as BossExplode without the interval, on the fire_phoenix_dead action.
            JObjectWrapper wrapper = WrapTableMsg("table_call", "fire_phoenix_dead", seatId);
            wrapper.SetParam("fishId", fishId);
            wrapper.SetParam("fIds", fIds);
            NetCenter.Send(wrapper.jobj);
        }

        public static void TestCrackShot()
        {
            // The two testCrackShot calls differ only in whether subAction set is present.
            JObjectWrapper wrapper = WrapTableMsg("table_call", "testCrackShot");
            wrapper.SetParam("subAction", "set");
            NetCenter.Send(wrapper.jobj);
        }
        public static void TestCloseCrackShot()
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "testCrackShot");
            NetCenter.Send(wrapper.jobj);
        }
        public static void TestGroup(string groupId)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "test_tide");
            // groupId goes under groupType for test_tide, while TestGroup2 sends it as groupId for
            // testGroup.
            wrapper.SetParam("groupType", groupId);
            NetCenter.Send(wrapper.jobj);
        }
        public static void TestGroup2(string groupId)
        {
            JObjectWrapper wrapper = WrapTableMsg("table_call", "testGroup");
            wrapper.SetParam("groupId", groupId);
            NetCenter.Send(wrapper.jobj);
        }

        //通知兑换 productId
        public static void RequestStoreTransaction(string productId)
        {
            // The hall pair-list form of an order, with two pairs: prodId and count 1.
            // OrderTransaction sends the same action but resets store state first.
            SendHallMsg("store_fish", "order_transaction", "prodId", productId, "count", 1);
        }
        public static void RequestStoreTransactionAutoExchange(string recommendProductId, string autoExchangeProdId)
        {
            // Sends the recommended product as prodId and the auto exchange product as exProdId,
            // with count fixed at 1.
            JObjectWrapper wrapper = WrapHallMsg("store_fish", "order_transaction_auto_exchange");
            wrapper.SetParam("prodId", recommendProductId);
            wrapper.SetParam("exProdId", autoExchangeProdId);
            wrapper.SetParam("count", 1);
            NetCenter.Send(wrapper.jobj);
        }
    }
}
