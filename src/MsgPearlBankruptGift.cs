/*
 * countdown is 0 when the message has no result object; otherwise MsgBase.Int reads it from
 * result.
 */
using Newtonsoft.Json.Linq;

// 珍珠礼包：破产折扣礼包信息（game_peal_present_discount_gift_info）
public class MsgPearlBankruptGift : Fish.MsgBase
{
    public int countdown;

    public MsgPearlBankruptGift(JObject jobj)
    {
        JObject result = (JObject)jobj.GetValue("result");
        countdown = result == null ? 0 : Int(result, "countdown", 0);
    }
}
