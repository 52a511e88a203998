/*
 * Checks that MsgBase.Convert turns a command action and a wrapped JSON result into the expected
 * message class, and that high-VIP back data inside a game_data message ends up in Me. The theory
 * gives every row the same cmd, so the action alone must pick the class. The fact builds its
 * payload in code, passes the converted message to Me.SetGameData, and reads the values back from
 * Me.highVipBack.
 */
using System.Linq;
using Fish;
using Newtonsoft.Json.Linq;
using Xunit;

// The protocol-only features' messages decode through MsgBase.Convert to their classes (they have no
// view or model in C#); high-VIP back, which comes inside game_data, reaches Me as HandlerLogin joins it.
[Collection("engine")]
public class ProtocolTests
{
    /// <summary>
    /// Each row gives the action, the expected class name, an optional public field with its
    /// expected text, and the raw result; rows with a null field and an empty result only check
    /// that the class is chosen.
    /// </summary>
    [Theory]
    [InlineData("game_egg_active_info", "MsgChristmasEggActInfo", "userId", "7", "{'userId':7,'info':{'Id':'e1','info':{'task':[{'id':5,'finished':1}]}}}")]
    [InlineData("game_duanwu_active_info", "MsgDuanWuActiveInfo", "boxCount", "2", "{'info':{'info':{'vipLevel':3,'boxCount':2}}}")]
    [InlineData("fish_union_unionInfo", "MsgUnionInfo", "unionName", "海盗", "{'unionId':9,'unionBaseInfo':'9#海盗#Bob#1#12#3','membersInfo':[{'name':'Bob','userId':1}],'msgs':[]}")]
    [InlineData("unionHorn", "MsgUnionHornSummon", null, null, "{}")]
    [InlineData("cmptt_task_start", "MsgTreasureTask", null, null, "{}")]
    [InlineData("game_mt_get_total", "MsgMoneyTreeTotal", "code", "0", "{'res':{'self_rank':4,'ranks':[{'userName':'Amy','rank':1,'score':90}]}}")]
    [InlineData("friends_read_friends", "MsgFriendsReadFriends", "maxCount", "50", "{'maxCount':50,'friends':[{'name':'Amy','userId':3}]}")]
    [InlineData("friends_inviteReward", "MsgInviteRewardInfo", null, null, "{}")]
    [InlineData("game_money_cat_act_info", "MsgMoneyCatInfo", "action", "money_cat_act_info", "{'action':'money_cat_act_info','actInfo':{'leftTime':60,'myLotteryNumberList':[12,34]}}")]
    [InlineData("card_book_send_extra_card", "MsgSendCardInfo", "userId", "7", "{'userId':7,'cards':[101,102]}")]
    [InlineData("game_getBossSlotLeftTimes", "MsgGetBossSlotLeftTimes", null, null, "{}")]
    [InlineData("game_getGunTaskInfo", "MsgFishTaskInfo", "progress", "5", "{'res':{'id':3,'progress':5,'total':10}}")]
    [InlineData("fish_ranking", "MsgLobbyRanking", "rankKey", "gold", "{'rankKey':'gold','tabs':[{'rankId':'1','type':{},'myself':{'rank':2},'rankDatas':[{'rank':1,'userId':8,'detail':{'name':'Bob'}}]}]}")]
    [InlineData("cmTbMatch_rank", "MsgRoomTournamentRank", "len", "1", "{'len':1,'ranks':[[0,1,300]]}")]
    [InlineData("cmtb_match_info", "MsgLobbyMatchInfo", null, null, "{}")]
    public void ProtocolOnlyMessagesDecode(string cmdAction, string type, string field, string value, string result)
    {
        // cmd is 'x' for every row, so a class picked from cmd instead of cmdAction would fail;
        // JObject.Parse accepts the single-quoted JSON.
        var msg = MsgBase.Convert(cmdAction, JObject.Parse("{'cmd':'x','result':" + result + "}"));
        Assert.Equal(type, msg.GetType().Name);
        // GetField sees only public fields, and ToString lets numbers compare as text, e.g. userId
        // 7 becomes "7".
        if (field != null) Assert.Equal(value, msg.GetType().GetField(field).GetValue(msg).ToString());
    }

    [Fact]
    public void HighVipBackReachesMe()
    {
        // Days are keyed "1" to "7", and only day 1 gets state 1.
        var days = new JObject(Enumerable.Range(1, 7).Select(i => new JProperty(i.ToString(), new JObject { ["day"] = "d" + i, ["state"] = i == 1 ? 1 : 0 })));
        // Day i's reward is one user:chip item worth 1000 * i, so day 7 holds 7000.
        var rewards = new JObject(Enumerable.Range(1, 7).Select(i => new JProperty(i.ToString(), new JArray(new JObject { ["name"] = "user:chip", ["count"] = 1000 * i }))));
        var info = new JObject { ["dayIndex"] = 1, ["leftSeconds"] = 3600, ["days"] = days, ["rewards"] = rewards };
        var msg = (MsgGameData)MsgBase.Convert("game_data", new JObject { ["cmd"] = "game_data", ["result"] = new JObject { ["gameId"] = 28, ["gdata"] = new JObject { ["high_vip_come_back_info"] = info } } });
        Me.SetGameData(msg);
        Assert.Equal(3600, Me.highVipBack.leftSeconds);
        Assert.Equal(1, Me.highVipBack.days[1].state);
        // The item named user:chip is expected to come back as item id 101.
        Assert.Equal(101, Me.highVipBack.rewards[7][0].itemId);
        Assert.Equal(7000, Me.highVipBack.rewards[7][0].itemCount);
    }
}
