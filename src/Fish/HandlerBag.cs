/*
 * Handles the bag and mail replies. Buy, recycle, exchange, battery item use and crystal resolve
 * only report failures through OnItemResult. Some replies arrive typed, while others are raw
 * JObjects read through Code. Verify and present raise events for their views, and a claimed mail
 * attachment is shown and followed by a new mail info request.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    // 背包: 购买, 出售, 赠送(验证玩家ID), 兑换话费卡, 晶石拆解; 邮件附件领取
    public class HandlerBag
    {
        public static void Register()
        {
            NetCenter.Listen("item_fish_buy", obj => OnItemResult(((MsgBagItemBuy)obj).code));
            NetCenter.Listen("item_fish_recycle", obj => OnItemResult(Code(obj)));
            NetCenter.Listen("item_fish_exchange", obj => OnItemResult(((MsgBagCardUse)obj).code));
            NetCenter.Listen("game_verifyUserId", OnVerifyUserId);
            NetCenter.Listen("game_present", OnPresent);
            NetCenter.Listen("game_batteryItemUse", obj => OnItemResult(((MsgBatteryItemUse)obj).code));
            NetCenter.Listen("crystalResolve", obj => OnItemResult(((MsgCrystalResolve)obj).reason));
            NetCenter.Listen("message_receive", OnMailReceive);
        }

        /// <summary>
        /// Reads result.code from a raw reply. A missing result object gives -1, and a result
        /// without a code gives 0. For example, {"result":{"code":5}} gives 5.
        /// </summary>
        static int Code(object obj)
        {
            var result = ((JObject)obj)["result"] as JObject;
            return result == null ? -1 : (int?)result["code"] ?? 0;
        }

        // 成功时道具数量由服务器随后推送的 chg 更新
        static void OnItemResult(int code)
        {
            if (code != 0)
                MessageTip.Inst.Show(Config.Str("string_caozuoshibai"), 2);
        }

        static void OnVerifyUserId(object obj)
        {
            var result = (JObject)((JObject)obj)["result"];
            // A missing userId defaults to 0 and a missing name to an empty string before they are
            // passed on with the code.
            EventCenter.Trigger("verify_call_back", Code(obj), (int?)result["userId"] ?? 0, (string)result["name"] ?? "");
        }

        static void OnPresent(object obj)
        {
            if (Code(obj) != 0)
            {
                MessageTip.Inst.Show(Config.Str("string_zengsongshibai"), 2);
                return;
            }
            EventCenter.Trigger("present_call_back");
        }

        static void OnMailReceive(object obj)
        {
            var msg = (MsgMailReceive)obj;
            if (msg.code != 0)
                return;
            // On success the attachments are shown and the mail info is requested again. A failure
            // is silent.
            GameReward.Inst.ShowReward(msg.msgGiftItems);
            NetSender.RequestMailInfo();
        }
    }
}
