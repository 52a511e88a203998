using StandIn;
using Xunit;

// Gifts and small features from the program's start: the guest's login reaches the lobby
// (lobby_jobs.server) and gifts.server answers the gifts' cmds; each job from its lobby or dock button.
public class GiftsTests
{
    /// <summary>
    /// The lobby rules come first; gifts.server's rules follow them.
    /// </summary>
    static readonly string Gifts = Play.Example("lobby_jobs.server") + Play.Example("gifts.server");

    // Runs the steps from the lobby; rule = "cmd:action" answered by send instead (a refusal, or the server's push).
    static Play Run(string steps, string rule = null, string send = null, string script = null, params string[] more)
    {
        var p = new Play(script ?? Gifts);
        // The rule is parsed under the dummy key x and stored under rule, replacing whatever the
        // scripts held for that cmd:action.
        if (rule != null) p.server.script.on[rule] = Script.Parse("on x: " + send).on["x"];
        // more holds key, rule pairs; an odd last item is ignored by the i + 1 bound.
        for (int i = 0; i + 1 < more.Length; i += 2) p.server.script.on[more[i]] = Script.Parse("on x: " + more[i + 1]).on["x"];
        // Steps start once the lobby is up; the final quit makes the run end with its exit code.
        return p.Run("until btnQuickStart 90\nwait 1\n" + steps + "quit\n");
    }

    // The dole's 6 pack is ordered and left unpaid by the SDK; once the server delivers a paid pack (its push
    // after the order) the draw gives x2 x3.
    [Fact]
    public void DolePackUnpaidThenDrawn()
    {
        // The rule's second line, "on x: after 1s ...", parses under the same x, so the order
        // answer and the paid pack pushed 1 s later are one rule.
        using (var p = Run("click dock_lobby/left03/dole_btn\nuntil txtGold2 5\nclick dole_main/btnBuy2\nuntil 支付未完成 5\ndump\nuntil btnLottery 5\nclick dole_main/btnLottery\nwait 1\ndump\n",
            "store_fish:order_transaction", "send {\"cmd\":\"store_fish\",\"result\":{\"action\":\"order_transaction\",\"code\":0,\"orderId\":\"ord-1\",\"prodId\":\"TY28TDOLE06\"}}\non x: after 1s send {\"cmd\":\"game\",\"result\":{\"action\":\"discount_gift_bkrpt\",\"code\":0,\"gift_info\":{\"end_ts\":4102444800,\"show_type\":0,\"need_to_lottery\":true,\"prodId\":\"TY28TDOLE06\",\"prodPrice\":6,\"chips\":60000,\"max_multiple\":5}}}"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("txtGold2 Text \"60,000\"", p.Dump(0));
            Assert.Contains("textTips Text \"支付未完成\"", p.Dump(0));
            // Before the paid pack arrives, no lottery button is shown.
            Assert.DoesNotContain("btnLottery", p.Dump(0));
            Assert.Contains("txtMultiple Text \"x2 x3\"", p.Dump(1));
            // 60,000 × 2 × 3 = 360,000.
            Assert.Contains("360,000", p.Dump(1));
            // The pack's product id reaches the server only once.
            Assert.Equal(1, p.Received("TY28TDOLE06"));
        }
    }

    // An expired dole gift shows no dock button.
    [Fact]
    public void ExpiredDoleIsNotOffered()
    {
        // An end_ts of 1 is long past in Unix seconds, so the gift counts as expired.
        using (var p = Run("wait 1\ndump\n", "game:discount_gift_bkrpt", "send {\"cmd\":\"game\",\"result\":{\"action\":\"discount_gift_bkrpt\",\"code\":0,\"gift_info\":{\"end_ts\":1}}}"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            // The neighbouring three-day button still shows, so only the dole button is missing.
            Assert.Contains("3day_gift_btn", p.Dump(0));
            Assert.DoesNotContain("dole_btn", p.Dump(0));
        }
    }

    // Day 1 of the three-day gift is claimed from the dock button; the window then offers the next day.
    [Fact]
    public void ThreeDayGiftClaimed()
    {
        using (var p = Run("click dock_lobby/left02/3day_gift_btn\nuntil btnGetReward 5\nclick 3day_gift/btnGetReward\nwait 2\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("num Text \"50000\"", p.Dump(0));
            Assert.Contains("btnNextDay", p.Dump(0));
            Assert.DoesNotContain("btnGetReward", p.Dump(0));
            Assert.Equal(1, p.Received("get_new_user_3day_gift_reward"));
        }
    }

    // Today's gift already taken: nothing to claim.
    [Fact]
    public void ThreeDayGiftTakenTodayOffersNoClaim()
    {
        // today_state 1 replaces gifts.server's answer for this test.
        using (var p = Run("click dock_lobby/left02/3day_gift_btn\nuntil btnNextDay 5\nwait 1\ndump\n", "game:get_new_user_3day_gift_info",
            "send {\"cmd\":\"game\",\"result\":{\"action\":\"get_new_user_3day_gift_info\",\"code\":0,\"show_type\":0,\"reward_day\":0,\"today_state\":1}}"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.DoesNotContain("btnGetReward", p.Dump(0));
            Assert.Equal(0, p.Received("get_new_user_3day_gift_reward"));
        }
    }

    // Pack 1 (60 conch) is bought with the player's 300 conch and its gold claimed once.
    [Fact]
    public void GrowthGiftBoughtAndClaimed()
    {
        using (var p = Run("click lobby/btnGrowthGift\nuntil titlePrice 5\nwait 0.5\nclick growth_gift/btnBuy\nwait 1\nclick growth_gift/btnGet\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("txtGet Text \"已领取\"", p.Dump(0));
            Assert.Contains("num Text \"60000\"", p.Dump(0));
            // Buy and get are each sent exactly once.
            Assert.True(p.Received("\"action\":\"buy\"") == 1 && p.Received("\"action\":\"get\"") == 1, p.Log);
        }
    }

    // With 30 conch the 60 conch pack is refused before it is ordered.
    [Fact]
    public void GrowthGiftRefusedWithoutConch()
    {
        // Every "conch":300 in the script becomes 30, leaving less than the pack's 60.
        using (var p = Run("click lobby/btnGrowthGift\nuntil titlePrice 5\nwait 0.5\nclick growth_gift/btnBuy\nwait 1\ndump\n", script: Gifts.Replace("\"conch\":300", "\"conch\":30")))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("titlePrice Text \"60\"", p.Dump(0));
            Assert.Equal(0, p.Received("\"action\":\"buy\""));
        }
    }

    // The growth fund page of the activity centre: the list scrolls to the claimable cannon, the left arrow back to
    // the start, where the arrow goes (the list's scroll); the reached diamonds are claimed; the fund's coupon pack is
    // ordered and left unpaid by the SDK.
    [Fact]
    public void GrowthFundClaimedAndPurchaseLeftUnpaid()
    {
        // After the fund page, the claim-all reward window is closed, then the coupon pack is
        // bought and left unpaid.
        using (var p = Run("click lobby/btnGrowFund\nuntil btnGetAll 20\nwait 1\ndump\nclick grow_up_fund/btnLeft\nwait 1\ndump\nclick grow_up_fund/btnGetAll\nwait 1\nclick reward_5/btnClose\n" +
            "click grow_up_fund/btnBuy\nuntil buy 5\nclick buy/btnBuy\nuntil btnOk 5\nclick message_box/btnOk\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("label Text \"成长基金\"", p.Dump(0));
            Assert.Contains("btnUp Button", p.Dump(0)); // cannon 5 reached: its 20 diamonds claimable
            Assert.Contains("btnLeft Button", p.Dump(0));
            // Once the left arrow has scrolled back to the start, the arrow itself is hidden.
            Assert.DoesNotContain("btnLeft Button", p.Dump(1));
            // After claim-all the cannon's claim button is gone.
            Assert.DoesNotContain("btnUp Button", p.Dump(2));
            Assert.Contains("textTips Text \"支付未完成\"", p.Dump(2));
            Assert.Equal(1, p.Received("\"drawType\":2"));
            Assert.Equal(1, p.Received("TY28TCONCH200"));
        }
    }

    // the activity centre's list with the daily free coin
    const string Activities = "send {\"cmd\":\"activity_fish\",\"result\":{\"action\":\"update\",\"info\":[{\"Id\":\"charge\",\"isOpen\":1,\"info\":{}},{\"Id\":\"grow_up_fund\",\"isOpen\":1,\"info\":{}},{\"Id\":\"free_coin_lottery\",\"isOpen\":1,\"info\":{}}]}}";
    /// <summary>
    /// Opens the activity centre, waits for the free coin entry, and clicks the list item marked
    /// #1.
    /// </summary>
    const string FreeCoin = "click lobby/btnGrowFund\nuntil 每日免费金币 20\nclick activity/scrollView/item(Clone)#1\nuntil free_coin_lottery 5\nwait 1\n";

    // The activity centre's free coin tab: the dice is ready (5 of 5); a roll shows the server's 12,500 gold.
    [Fact]
    public void FreeCoinDiceRolled()
    {
        using (var p = Run(FreeCoin + "click free_coin_lottery/dice/btnGo\nuntil textGain 10\nwait 0.5\ndump\n", "activity_fish:update", Activities))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            // The comma is optional, so the gold matches with or without a thousands separator.
            Assert.Matches("textGain Text \"12,?500\"", p.Dump(0));
            Assert.Equal(1, p.Received("\"get_free_coin_rewards\""));
        }
    }

    // At 3 of 5 the dice shows its counter and cannot be rolled.
    [Fact]
    public void FreeCoinCounterBeforeTheDiceIsReady()
    {
        // script is passed as null to reach more: Gifts is used, with a second override for
        // get_free_coin_info.
        using (var p = Run(FreeCoin + "dump\n", "activity_fish:update", Activities, null, "game:get_free_coin_info",
            "send {\"cmd\":\"game\",\"result\":{\"action\":\"get_free_coin_info\",\"res\":{\"wheel\":{\"current\":0},\"dice\":{\"current\":3},\"left_seconds\":60,\"baseChip\":3000}}}"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("counterGo", p.Dump(0));
            Assert.Contains("countersGo2", p.Dump(0));
            Assert.DoesNotContain("countersGo3", p.Dump(0));
            // Dumps show names, not paths: a btnGo line at the dice's child depth is rewritten to
            // dice/btnGo so it is caught here.
            Assert.DoesNotContain("dice/btnGo", p.Dump(0).Replace("\n            btnGo", "dice/btnGo"));
        }
    }

    // The lobby's share asks the server; its picture share opens share_main with the link's QR code.
    [Fact]
    public void ShareMakesAQrCode()
    {
        using (var p = Run("click lobby/btnShare\nuntil btnShare 10\nclick share/btnShare\nuntil share_main 5\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("QRCodeImg RawImage", p.Dump(0));
            // One share request for this page reaches the server.
            Assert.Equal(1, p.Received("\"page\":\"wx_share_3d_activity\""));
        }
    }

    // The server's push-notification gift (pushed after login) in the activity centre; taking it needs the
    // notifications on, which the desktop SDK says are off: the player is asked to turn them on, nothing is claimed.
    [Fact]
    public void PushGiftAsksForNotifications()
    {
        using (var p = Run("click lobby/btnGrowFund\nuntil push_gift 20\nwait 1\nclick push_gift/GetButton\nwait 1\ndump\n", "activity_fish:update",
            "send {\"cmd\":\"activity_fish\",\"result\":{\"action\":\"update\",\"info\":[{\"Id\":\"push_gift\",\"isOpen\":1,\"info\":{}}]}}"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("GetButton Button", p.Dump(0));
            Assert.Contains("tips Text \"尚未开启推送通知，是否前往设置\"", p.Dump(0));
            // With notifications off, no reward request is sent.
            Assert.Equal(0, p.Received("get_push_gift_reward"));
        }
    }

    // the table of tests/data/skills.server with a boss (1502, track_3) that the server says is caught 4 s after sitting down
    static readonly string Boss = SkillsTests.Server.Replace("\"grpId\":\"track_2\"", "\"grpId\":\"track_3\"") +
        "on game:quick_start: after 4s send {\"cmd\":\"catch_boss\",\"result\":{\"gameId\":44,\"seatId\":1,\"fId\":1,\"rounds\":0,\"awake_round\":5,\"max_rounds\":1,\"wpId\":2105,\"gain\":[{\"itemId\":1,\"count\":200000}]}}\n" +
        "on game:five_star_praise: send {\"cmd\":\"game\",\"result\":{\"action\":\"tu_cao\",\"code\":0,\"userId\":10001}}\n";
    /// <summary>
    /// The steps from the lobby to the seat in room 1.
    /// </summary>
    const string AtBoss = "until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\n";

    // The server asks for a rating (pop_tu_cao); after the boss's big win the rating pops; the player's suggestion
    // (two ticked reasons and a text) reaches the server, whose answer thanks them.
    [Fact]
    public void RatingAfterABossSendsTheSuggestion()
    {
        // The rating request is pushed on bind_user, before the boss appears.
        using (var p = new Play(Boss + "on bind_user: send {\"cmd\":\"game\",\"result\":{\"action\":\"pop_tu_cao\",\"popType\":1}}\n").Run(AtBoss +
            "until rating_main 60\nwait 0.5\ndump\nclick rating_main/btnSuggest\nwait 1\nclick rating_suggest/toggles0\nclick rating_suggest/toggles2\ntype rating_suggest/suggest 太难了\nclick rating_suggest/btnSubmit\nwait 1\ndump\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("btnRating Button", p.Dump(0));
            // Ticks toggles0 and toggles2 arrive as index [0,2], type 2, with the typed text.
            Assert.Equal(1, p.Received("\"type\":2,\"index\":[0,2],\"suggestion\":\"太难了\""));
            Assert.Contains("textTips Text \"感谢您的反馈\"", p.Dump(1));
        }
    }

    // The server has not asked for a rating: the boss's big win pops none.
    [Fact]
    public void NoRatingUnlessTheServerAsks()
    {
        // Waiting 7 s past the big win gives an unrequested rating time to show up.
        using (var p = new Play(Boss).Run(AtBoss + "until gold_bigwin 60\nwait 7\ndump\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.DoesNotContain("rating", p.Dump(0));
            // Without the server's request, no five_star_praise is sent.
            Assert.Equal(0, p.Received("five_star_praise"));
        }
    }
}
