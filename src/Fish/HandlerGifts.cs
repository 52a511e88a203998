/*
 * Handles growth gifts, the growth fund, free coins, share rewards and rating replies. Several
 * features listen under both a "game_" and a "table_call2_" name that route to one handler. Info
 * replies overwrite fields on singleton data objects and raise an event. Reward replies show a
 * failure tip on a non-zero code, or show the rewards through GameReward. After a successful
 * growth-gift buy or claim, the info is requested again. A shop charge for the fund product marks
 * the fund unlocked and requests the list again.
 */
namespace Fish
{
    // 礼包与小功能: 成长礼包, 成长基金, 每日免费金币, 分享奖励, 评分
    public class HandlerGifts
    {
        public static void Register()
        {
            NetCenter.Listen("growth_gift_info", OnGrowthGiftInfo);
            // A buy passes null items, which is how OnGrowthGiftDone picks the purchase-failure
            // text. A claim passes its items.
            NetCenter.Listen("growth_gift_buy", obj => OnGrowthGiftDone(((MsgGrowthGiftInfoBuy)obj).code, null));
            NetCenter.Listen("growth_gift_get", obj => OnGrowthGiftDone(((MsgGrowthGiftInfoGet)obj).code, ((MsgGrowthGiftInfoGet)obj).items));
            NetCenter.Listen("game_grow_up_fund_list", OnGrowUpList);
            NetCenter.Listen("table_call2_grow_up_fund_list", OnGrowUpList);
            NetCenter.Listen("game_grow_up_fund_get_reward", OnGrowUpReward);
            NetCenter.Listen("table_call2_grow_up_fund_get_reward", OnGrowUpReward);
            NetCenter.Listen("game_get_free_coin_info", OnFreeCoinInfo);
            NetCenter.Listen("table_call2_get_free_coin_info", OnFreeCoinInfo);
            NetCenter.Listen("game_get_free_coin_rewards", OnFreeCoinReward);
            NetCenter.Listen("table_call2_get_free_coin_rewards", OnFreeCoinReward);
            NetCenter.Listen("get_share_info_share_complete_reward", OnShareReward);
            NetCenter.Listen("game_pop_tu_cao", obj => Rating.source = (Rating.Source)((MsgRatingPopup)obj).source);
            NetCenter.Listen("game_tu_cao", OnRatingResult);
            EventCenter.Listen("shop_charge_success", OnChargeSuccess);
        }

        static void OnGrowthGiftInfo(object obj)
        {
            var msg = (MsgGrowthGiftInfo)obj;
            GrowthGiftData.inst.packages = msg.packages;
            GrowthGiftData.inst.finished = msg.finished;
            EventCenter.Trigger("growth_gift_info");
        }

        // 购买/领取成功后刷新礼包; 失败提示
        static void OnGrowthGiftDone(int code, System.Collections.Generic.List<MsgGiftItem> items)
        {
            if (code != 0)
            {
                // The key is chosen by whether items is null, and the tip is shown with 2.
                MessageTip.Inst.Show(Config.Str(items == null ? "string_goumaishibai" : "string_lingqushibai"), 2);
                return;
            }
            if (items != null && items.Count > 0)
                GameReward.Inst.ShowReward(items);
            // Success always requests the gift info again, which comes back through
            // OnGrowthGiftInfo.
            NetSender.SendFishMsg("growth_gift", "info");
        }

        static void OnGrowUpList(object obj)
        {
            var msg = (MsgGrowUpUpdate)obj;
            // A failed list reply leaves the fund state unchanged.
            if (msg.code != 0)
                return;
            SetGrowUp(msg.isUnlock, msg.gunUpReward, msg.growUpFundReward);
        }

        static void OnGrowUpReward(object obj)
        {
            var msg = (MsgGrowUpReward)obj;
            if (msg.code != 0)
            {
                // The server's reason is used as a string key when present.
                MessageTip.Inst.Show(Config.Str(msg.reason ?? "string_lingqushibai"), 2);
                return;
            }
            SetGrowUp(msg.isUnlock, msg.gunUpReward, msg.growUpFundReward);
            var items = new System.Collections.Generic.List<MsgGiftItem>();
            // Example: "user:diamond" maps to ItemDef.Diamond and "user:chip" to ItemDef.Gold. Any
            // other name is mapped through Handler.GetItemIdInClient.
            foreach (var r in msg.rewardList)
                items.Add(new MsgGiftItem(r.name == "user:diamond" ? ItemDef.Diamond : r.name == "user:chip" ? ItemDef.Gold : Handler.GetItemIdInClient(r.name), r.count));
            // An empty reward list shows no reward panel.
            if (items.Count > 0)
                GameReward.Inst.ShowReward(items);
        }

        static void SetGrowUp(int isUnlock, System.Collections.Generic.List<MsgGrowUpItemData> up, System.Collections.Generic.List<MsgGrowUpItemData> fund)
        {
            var inst = ActivityGrowthBigGift.inst;
            // Only the value 1 counts as unlocked.
            inst.isUnlock = isUnlock == 1;
            inst.gunUpReward = up;
            inst.growUpFundReward = fund;
            EventCenter.Trigger("evt_grow_up_update");
        }

        // 成长基金发货后重新拉取列表
        static void OnChargeSuccess(object[] arr)
        {
            // Charges for any other product id are ignored.
            if ((string)arr[0] != GrowthBigGiftProdId)
                return;
            // The fund is marked unlocked locally before the refreshed list arrives.
            ActivityGrowthBigGift.inst.isUnlock = true;
            EventCenter.Trigger("evt_buy_grow_up_sucess");
            NetSender.SendFishMsg("game", "grow_up_fund_list");
        }

        public const string GrowthBigGiftProdId = "TY28TEXGUF0198001";

        static void OnFreeCoinInfo(object obj)
        {
            var msg = (MsgFreeCoinGetInfo)obj;
            var inst = ActivityFreeCoin.inst;
            inst.rouletteCounter = msg.rouletteCounter;
            inst.diceCounter = msg.diceCounter;
            // The server's freeCoinCounter is stored as coinSeconds.
            inst.coinSeconds = msg.freeCoinCounter;
            inst.coinGain = msg.freeCoinGain;
            EventCenter.Trigger("free_coin_info");
        }

        static void OnFreeCoinReward(object obj)
        {
            var msg = (MsgFreeCoinReward)obj;
            // On failure no field changes, so the previous reward data stays.
            if (msg.code != 0)
            {
                MessageTip.Inst.Show(Config.Str("string_lingqushibai"), 2);
                return;
            }
            var inst = ActivityFreeCoin.inst;
            inst.type = msg.type;
            inst.gain = msg.gain;
            inst.vipLevel = msg.vipLevel;
            inst.vipReward = msg.vipReward;
            inst.baseChip = msg.baseChip;
            inst.factor = msg.factor;
            inst.msgArtifactAddition = msg.artifactItem;
            inst.artifactChip = msg.artifactChip;
            // SetReward runs only after every field above is assigned.
            inst.SetReward();
            EventCenter.Trigger("free_coin_reward");
        }

        static void OnShareReward(object obj)
        {
            var msg = (MsgGetShareReward)obj;
            // The reward panel shows only for code 0 with a non-null gift list.
            if (msg.code == 0 && msg.giftItems != null)
                GameReward.Inst.ShowReward(msg.giftItems);
        }

        // 吐槽提交后的结果
        static void OnRatingResult(object obj)
        {
            // The flag is consumed, so only the first result after it is set shows a tip.
            if (!Rating.showMessageBox)
                return;
            Rating.showMessageBox = false;
            MessageTip.Inst.Show(Config.Str(((MsgRatingResult)obj).code == 0 ? "string_ganxiefankui" : "string_tijiaoshibai"), 2);
        }
    }
}
