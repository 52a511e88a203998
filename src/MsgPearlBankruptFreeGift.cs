/*
 * The constructor ignores its JSON object, so an instance carries no data.
 */
using Newtonsoft.Json.Linq;

// 珍珠礼包：破产免费折扣奖励（game_peal_present_free_discount_rewards）
public class MsgPearlBankruptFreeGift : Fish.MsgBase
{
    public MsgPearlBankruptFreeGift(JObject jobj)
    {
    }
}
