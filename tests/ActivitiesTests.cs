using System;
using System.IO;
using System.Linq;
using Fish;
using Xunit;

// Each activity from the program's start (the player in its own process, lobby.server's login
// plus the activity's server script from stubs/Player/examples), then the rules the plays rest on.
public class ActivitiesTests
{
    /// <summary>
    /// A given text replaces the activity's example script entirely. The lobby script always comes
    /// first, followed by "\n".
    /// </summary>
    static Play Run(string server, string steps, string text = null) => new Play(Play.Example("lobby.server") + "\n" + (text ?? Play.Example(server))).Run(steps);

    // The lobby's pop-up queue opens Ballinko Pro with one free ball; a drop goes to the server, whose path
    // moves the ball and pays 8,000; a second drop while the ball moves is refused; the paid unlock then orders the
    // conch pack the player lacks, which the SDK stand-in leaves unpaid; the board's close button closes it.
    [Fact]
    public void BallinkoProFreeBallThenPaidUnlockLeftUnpaid()
    {
        // The second drop is clicked right after the first, while the ball is still moving. Only
        // one get_pinball_v1_path may reach the server.
        using (var p = Run("ballinko.server", "until ballinko_heat_pro 90\nclick ballinko_heat_pro/normal/ballinkoButtons1\nclick ballinko_heat_pro/normal/ballinkoButtons2\n" +
            "until ballinko_pro_reward 15\nwait 1\ndump\nclick ballinko_pro_reward/btnOK\nwait 5\nclick ballinko_heat_pro/ballinko_tip/btnOK\nwait 1\nclick message_box/btnOk\nwait 2\n" +
            "click ballinko_heat_pro/normal/btnClose\nwait 0.5\ndump\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            // Dump(0) is the reward window, Dump(1) after the board's close.
            var dump = p.Dump(0);
            Assert.Contains("textBall Text \"0\"", dump);
            Assert.Contains("text Text \"8,000\"", dump);
            Assert.Equal(1, p.Received("get_pinball_v1_path"));
            // The pack order may be sent more than once, so only its presence is checked.
            Assert.True(p.Received("TY28TCONCH200") > 0, p.Log);
            Assert.Contains("unpaid", p.Output);
            Assert.DoesNotContain("ballinkoButtons1", p.Dump(1));
        }
    }

    // In the table the server's ball info opens Ballinko; the drop's path ends in bucket 4 and pays 5,000. Its
    // paid unlock, bought with the player's 100 conch and delivered by the server, takes the unlock offer away.
    [Fact]
    public void BallinkoInTheTableDropsTheBallAndPays()
    {
        // The extra lines grant 100 conch at login and answer any order with a delivery for the
        // same prodId. This lets the unlock complete and hide ballinko_tip.
        using (var p = Run("ballinko.server", "until ballinko_heat_pro 90\nclick lobby/btnQuickStart\nuntil ballinko_heat 40\nwait 1\ndump\n" +
            "click ballinko_heat/normal/ballinkoButtons0\nclick ballinko_heat/normal/ballinkoButtons1\nuntil ballinko_pro_reward 15\nwait 1\ndump\n" +
            "click ballinko_pro_reward/btnOK\nuntil ballinko_tip 10\nclick ballinko_heat/ballinko_tip/btnOK\nuntil btnOk 5\nclick message_box/btnOk\nwait 1\ndump\nquit\n",
            Play.Example("ballinko.server") + "\non bind_user: send {\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"ud\":{\"conch\":100}}}\n" +
            "on store_fish:order_transaction: send {\"cmd\":\"prod_delivery\",\"result\":{\"prodId\":\"${params.prodId}\",\"orderId\":\"ord-1\",\"content2\":{}}}\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            // Dump(0) is the board before any drop, Dump(1) the reward window, Dump(2) after the
            // unlock.
            Assert.Contains("bucketTexts0 Text \"2万\"", p.Dump(0));
            Assert.Contains("textBall Text \"1\"", p.Dump(0));
            var dump = p.Dump(1);
            Assert.Contains("textGold Text \"5000\"", dump);
            Assert.Contains("text Text \"5,000\"", dump);
            Assert.Equal(1, p.Received("get_pinball_path"));
            Assert.Contains("\"prodId\":\"TY28TPINBALL6\"", p.Log);
            Assert.DoesNotContain("ballinko_tip", p.Dump(2));
        }
    }

    // The lobby's Monopoly button opens the board of level 2 (the server's map, one dice); the roll goes to the
    // server, whose 3 moves the token 1 -> 4 onto a reward cell paying 20,000; with no dice left the next roll is refused.
    // The level button lists both levels' rewards, the current level 2 first. The roll ends the daily task (3/3), whose
    // window opens by itself; taking its 3 dice shows them with their count; its button opens it again, a level's enter
    // closes the level list.
    [Fact]
    public void MonopolyRollMovesTheTokenAndPaysThenNoDiceRefused()
    {
        // mission_id 2 selects level 2. A second level reward list (800,000) is added, and the
        // task reward becomes 3 of item 13564 instead of 30,000 chips. Dumps: 0 board, 1 reward, 2
        // refused roll, 3 level list, 4 task reward, 5 after a level's enter.
        using (var p = Run("monopoly.server", "until btnQuickStart 90\nwait 1\nclick lobby/btnMonopoly\nwait 2\ndump\nclick monopoly/board/button\nuntil monopoly_reward 10\n" +
            "dump\nclick monopoly_reward/btnGet\nwait 1\nclick monopoly_less_item/btnClose\nclick monopoly/board/button\nwait 1\ndump\nclick monopoly/btnLevel\nwait 1\ndump\n" +
            "click monopoly_level/btnClose\nclick monopoly_treasure/button\nuntil monopoly_reward 5\nwait 1\ndump\nclick monopoly_reward/btnGet\nclick monopoly_treasure/btnClose\n" +
            "click monopoly/btnDailyReward\nclick monopoly/btnLevel\nwait 1\nclick monopoly_level/content/item/btnEnter\nwait 1\ndump\nquit\n",
            Play.Example("monopoly.server").Replace("\"mission_id\":1,", "\"mission_id\":2,")
                .Replace("\"count\":500000}]]", "\"count\":500000}],[{\"name\":\"user:chip\",\"count\":800000}]]")
                .Replace("\"code\":0,\"reward\":[{\"name\":\"user:chip\",\"count\":30000}]}}\n", "\"code\":0,\"reward\":[{\"name\":\"item:13564\",\"count\":3}]}}\n")))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("monopoly_map_2", p.Dump(0));
            Assert.Contains("itemText Text \"剩余次数：1\"", p.Dump(0));
            Assert.Contains("pointer_12", p.Dump(0));
            Assert.Contains("goldText Text \"20,000\"", p.Dump(1));
            Assert.Contains("monopoly_less_item", p.Dump(2));
            // 800,000 (level 2) must come before 500,000 (level 1); (.|\n)* allows any rows
            // between them.
            Assert.Matches("content\n +item\n +btnEnter Button\n +oneGo\n +levelRewardText_one Text \"800,000\"(.|\n)*item\n +btnEnter Button\n +oneGo\n +levelRewardText_one Text \"500,000\"", p.Dump(3).Replace("\r", ""));
            Assert.Equal(1, p.Received("monopoly_move"));
            Assert.Contains("dailyRewardtext Text \"3/3\"\n        itemText Text \"30,000\"\n        getRewardImage", p.Dump(0).Replace("\r", ""));
            Assert.Contains("tomorrowImage", p.Dump(4));
            Assert.Matches("item1 Text \"3\"\n +frame\n +Image Image sprite=icon_monopoly_dice", p.Dump(4).Replace("\r", ""));
            Assert.Equal(1, p.Received("monopoly_task_get"));
            Assert.Contains("monopoly_treasure", p.Dump(5));
            Assert.DoesNotContain("monopoly_level", p.Dump(5));
        }
    }

    // The lobby's Corsair button opens the treasure map (the server's cells); a move spins the compass, sails to
    // cell 1 and pays its 5,000 gold; with no compass left the next move is refused. The server's compass cap tip shows
    // on the lobby's button; the daily exchange (3/3, not taken) opens from its button and pays 20 diamonds, 2 compasses
    // and 30,000, each with its icon and count.
    [Fact]
    public void CorsairMoveSailsAndPaysThenNoCompassRefused()
    {
        // Prepends 20 diamonds and 2 of item 13559 to the daily exchange's rewards. Dumps: 0
        // lobby, 1 map, 2 move reward, 3 refused move, 4 treasure window, 5 its reward.
        using (var p = Run("corsair.server", "until btnQuickStart 90\nwait 1\ndump\nclick lobby/btnCorsair\nwait 2\ndump\nclick main/moveBtn\nuntil corsair_reward 10\n" +
            "dump\nclick corsair_reward/btnClose\nclick main/moveBtn\nwait 1\ndump\n" +
            "click corsair_message_lessitem/btnClose\nclick main/btnDailyReward\nwait 1\ndump\nclick corsair_treasure/button\nuntil corsair_reward 5\ndump\nquit\n",
            Play.Example("corsair.server").Replace("\"code\":0,\"res\":{\"rewards\":[", "\"code\":0,\"res\":{\"rewards\":[{\"name\":\"user:diamond\",\"count\":20},{\"name\":\"item:13559\",\"count\":2},")))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("gold_small", p.Dump(1));
            Assert.Contains("counterText Text \"1\"", p.Dump(1));
            // The cap tip shows only after the map's data has arrived, not on the first lobby
            // dump.
            Assert.DoesNotContain("shangxianGo", p.Dump(0));
            Assert.Contains("shangxianGo", p.Dump(1));
            Assert.Contains("dailyRewardtext Text \"3/3\"", p.Dump(1));
            Assert.Contains("item1 Image sprite=haidao_coin Text \"x5,000\"", p.Dump(2));
            Assert.Contains("corsair_message_lessitem", p.Dump(3));
            Assert.DoesNotContain("shangxianGo", p.Dump(3));
            Assert.Equal(1, p.Received("pirate_move"));
            Assert.Contains("corsair_treasure\n        button Button\n        btnClose Button\n        dailyRewardSlider\n        dailyRewardtext Text \"3/3\"\n        totalCountText Text \"3\"\n        itemIcon Image sprite=haidao_coin\n        getRewardImage", p.Dump(4).Replace("\r", ""));
            Assert.Contains("item1 Image sprite=icon_diamond4 Text \"x20\"", p.Dump(5));
            Assert.Contains("item2 Image sprite=haidao_icon_zhinanzhen_l@2x Text \"x2\"", p.Dump(5));
            Assert.Contains("item3 Image sprite=haidao_coin Text \"x30,000\"", p.Dump(5));
            Assert.Contains("tomorrowImage", p.Dump(5));
        }
    }

    // The map's ship stands on a live pirate shark with one cannon shot left; the shot, held 0.3 s (the needle
    // swings from 350° down to 260°: 良, attack type 2), goes to the server, whose answer shows that prompt and lowers the
    // shark's blood; the shark lives, so the failure message shows and its OK button closes it.
    [Fact]
    public void CorsairHuntLastShotLeavesTheSharkAliveShowsTheFailure()
    {
        // pos 4 puts the ship on a cell, and the replacement after ",8]" attaches a live pirate
        // with totalBlood 10000, hurt 4000 and hitTimes 9. Dumps: 0 after the shot, 1 failure
        // message, 2 after OK.
        using (var p = Run("corsair.server", "until btnQuickStart 90\nwait 1\nclick lobby/btnCorsair\nuntil hunting_game 10\nwait 1\nhold hunting_game/attackBtn 0.3\nwait 1.5\ndump\n" +
            "until corsair_message_faild 5\ndump\nclick corsair_message_faild/btnOk\nwait 1\ndump\nquit\n",
            Play.Example("corsair.server").Replace("\"pos\":0,", "\"pos\":4,").Replace(",8]}}}", ",8],\"pirate\":{\"isOver\":false,\"totalBlood\":10000," +
                "\"hurt\":4000,\"hitTimes\":9,\"leftSeconds\":600,\"killRewards\":[{\"name\":\"user:chip\",\"count\":50000},{\"name\":\"user:chip\",\"count\":100000}]}}}}")))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            // 10000 - 4000 already taken - 2500 from this shot = 3500.
            Assert.Contains("bloodText Text \"3500/10000\"", p.Dump(0));
            Assert.Contains("attackBloodText Text \"-2500\"", p.Dump(0));
            Assert.Contains("prompting_images2", p.Dump(0));
            Assert.Contains("\"attackType\":2", p.Log);
            Assert.Contains("corsair_message_faild\n          btnClose Button\n          btnOk Button", p.Dump(1).Replace("\r", ""));
            Assert.DoesNotContain("corsair_message_faild", p.Dump(2));
            Assert.Equal(1, p.Received("attack_pirate"));
        }
    }

    // A move onto a pirate shark starts the hunt with the move's pirate: its blood and the shots it has taken.
    [Fact]
    public void CorsairMoveOntoAPirateStartsItsHunt()
    {
        // From cell 3 the move lands on cell 4 with the pirate attached. Its rewards are emptied,
        // so no reward window comes before the hunt.
        using (var p = Run("corsair.server", "until btnQuickStart 90\nwait 1\nclick lobby/btnCorsair\nwait 2\nclick main/moveBtn\nuntil hunting_game 10\nwait 2\ndump\nquit\n",
            Play.Example("corsair.server").Replace("\"pos\":0,", "\"pos\":3,").Replace("\"nextPos\":1,\"moveType\":1,\"dir\":[1,0],\"rewards\":[{\"name\":\"user:chip\",\"count\":5000}]",
                "\"nextPos\":4,\"moveType\":1,\"dir\":[1,0],\"rewards\":[],\"pirate\":{\"isOver\":false,\"totalBlood\":8000,\"hurt\":1000,\"hitTimes\":4,\"leftSeconds\":600," +
                "\"killRewards\":[{\"name\":\"user:chip\",\"count\":40000},{\"name\":\"user:chip\",\"count\":90000}]}")))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            // 8000 - 1000 = 7000.
            Assert.Contains("bloodText Text \"7000/8000\"", p.Dump(0));
            // hitTimes 4 shows 6 shots here, and hitTimes 9 leaves one shot in the hunt test
            // above. Both fit 10 - hitTimes.
            Assert.Contains("attackCounterText Text \"6\"", p.Dump(0));
        }
    }

    // The lobby's Hunt Shark button opens the activity centre on the hunt (the server's activity entry and
    // shark); a torpedo hit goes to the server, whose answer shows the damage (a click on the locked centre meanwhile
    // says the activity is running), lowers the shark's hp and pays 30000;
    // with no torpedo left the next hit is refused (the torpedo window opens instead, on 10 for 600 conch), where 19 torpedoes (10 +10 -1) are
    // bought for 1140 conch and the server's count shows. Its rank tab then takes the shark tab's place (one group) with
    // the server's hero rank, and the damage rank tab the server's rank of Feb 12; a chg of the torpedoes meanwhile shows on the shark tab.
    [Fact]
    public void HuntSharkTorpedoHitsThenNoTorpedoRefused()
    {
        // The extra line sends a chg of item:13122 = 7 one second after getCNYRank, so it arrives
        // while the rank tabs are open. Dumps: 0 before, 1 after the refused hit, 2 bought, 3 hero
        // rank, 4 damage rank, 5 shark tab.
        using (var p = Run("hunt_shark.server", "until btnQuickStart 90\nwait 1\nclick lobby/btnHuntShark\nuntil tab1 20\nwait 1\ndump\n" +
            "click tab1/btnAttack1\nwait 0.5\nclick activity/lockMask\nuntil 活动进行中 1\nuntil reward_5 10\nclick tab1/btnAttack1\nwait 1\ndump\nwait 3\nclick get_torpedo/btnAdd10\nclick get_torpedo/btnSub\n" +
            "click get_torpedo/btnBuy\nuntil btnOk 5\nclick message_box/btnOk\nwait 1\ndump\nclick hunt_shark/rank1\nwait 1\ndump\nclick hunt_shark/rank2\nwait 1\ndump\n" +
            "click hunt_shark/shark\nwait 1\ndump\nquit\n", Play.Example("hunt_shark.server") +
            "\non game:getCNYRank: after 1s send {\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13122\":7}}}"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            var before = p.Dump(0);
            Assert.Contains("torpedo Text \"1\"", before);
            Assert.Contains("progress Text \"1000000/1000000\"", before);
            var after = p.Dump(1);
            Assert.Contains("txtDamage Text \"120000\"", after);
            Assert.Contains("progress Text \"880000/1000000\"", after);
            Assert.Contains("num Text \"30000\"", after);
            Assert.Contains("get_torpedo", after);
            Assert.Contains("couponCount Text \"600\"", after); // 10 torpedoes at 60 conch when it opens
            Assert.Equal(1, p.Received("hitNian"));
            var bought = p.Dump(2);
            // The window opens on 10; +10 gives 20 and -1 gives 19, at 60 conch each = 1140.
            Assert.Contains("\"buyCount\":19", p.Log);
            Assert.Contains("torpedo Text \"19\"", bought);
            Assert.Contains("tips Text \"飞弹购买成功\"", bought);
            Assert.DoesNotContain("get_torpedo", bought);
            var hero = p.Dump(3).Replace("\r", "");
            Assert.Contains("shark Toggle off\n          rank1 Toggle on\n          rank2 Toggle off\n          tab\n            tab2\n", hero);
            Assert.Contains("name Text \"SharkKing\"\n                  vip Text \"VIP6\"", hero);
            Assert.Contains("myScore Text \"120000\"", hero);
            Assert.Contains("descs0 Text \"月卡30天\"\n              descs1 Text \"5\"", hero);
            var hurt = p.Dump(4).Replace("\r", "");
            Assert.Contains("count Text \"x3\"\n                  userName Text \"Reef\"\n                  score Text \"180000\"", hurt);
            Assert.Contains("month Text \"2\"\n              day Text \"12\"\n              maxHurt Text \"120000\"\n              rank Text \"3\"", hurt);
            Assert.Contains("torpedo Text \"7\"", p.Dump(5)); // a chg of the torpedo item (3122) while the window is open
        }
    }

    // In the table the server's pig event start shows the pig coming with this room's pool; my catch of the pig
    // (fish 1509) opens the slot and the server's answer drops the pool; the reels stop on 5,4,5 with their coins and
    // the lucky window pays 110,000. When another seat catches it, its slot flies there and I get no lucky window; the
    // title's intro button opens the intro, its close closes it.
    [Fact]
    public void GoldenPigCaughtSpinsTheSlotAndPaysOnlyTheCatcher()
    {
        // Shared by both runs. In the first run the catch and the slot belong to this seat.
        const string steps = "until btnQuickStart 90\nclick lobby/btnQuickStart\nuntil pig_coming 40\nwait 1\ntouch 660 360 touch\nuntil pig_slot 10\nwait 1.5\ndump\n";
        // Dumps: 0 slot just opened, 1 reels stopped, 2 lucky window.
        using (var p = Run("golden_pig.server", steps + "wait 6\ndump\nuntil pig_lucky 10\nwait 0.5\ndump\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("textPool Text \"1,200,000\"", p.Dump(0));
            Assert.Contains("fntPool Text \"1,0", p.Dump(0)); // 1,200,000 rolls down to this room's 1,090,000
            var slot = p.Dump(1).Replace("\r", "");
            Assert.Contains("slotMovie2\n        ani\n        icon1 Image sprite=golden_pig_tortoise", slot);
            Assert.Contains("slotMovie3\n        ani\n        icon1 Image sprite=golden_pig_puffer", slot);
            Assert.Contains("coin1 Text \"30000\"\n        coin2 Text \"30000\"\n        coin3 Text \"50000\"", slot);
            Assert.Contains("pig_lucky\n      textPool Text \"110,000\"", p.Dump(2).Replace("\r", ""));
            Assert.True(p.Received("catch_verify") > 0, p.Log);
        }
        // Reports the catch for seat 2, so the slot and the payout go to another seat.
        var other = new Play(Play.Example("lobby.server") + "\n" + Play.Example("golden_pig.server").Replace("\"catch_success\",\"seatId\":1", "\"catch_success\",\"seatId\":2"));
        using (var p = other.Run(steps + "click pig_title/btnIntro\nuntil pig_intro 2\nclick pig_intro/btnClose\nwait 12\ndump\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.DoesNotContain("pig_intro", p.Dump(1));
            Assert.DoesNotContain("pig_slot", p.Dump(1));
            // Only the output after the 12 s wait is searched, which leaves time for the slot to
            // finish.
            Assert.DoesNotContain("pig_lucky", p.Output.Substring(p.Output.IndexOf("> wait 12")));
        }
    }

    // Monopoly's board rule: cells run in a serpentine of 10 columns from the bottom row; cell 0 is the start pad.
    [Fact]
    public void MonopolyCellsRunInASerpentine()
    {
        // No constructor runs, so GetPt is checked as pure arithmetic on the index. Columns are
        // 105 apart: (472.5 - -472.5) / 9 = 105, rows likewise (-262.5 -> -157.5). Cell 0 is one
        // column left of cell 1.
        var map = (MonopolyMap)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MonopolyMap));
        Assert.Equal(new UnityEngine.Vector2(-472.5f, -262.5f), map.GetPt(1));
        Assert.Equal(new UnityEngine.Vector2(472.5f, -262.5f), map.GetPt(10));
        Assert.Equal(new UnityEngine.Vector2(472.5f, -157.5f), map.GetPt(11)); // row 2 runs back
        Assert.Equal(new UnityEngine.Vector2(-472.5f, -157.5f), map.GetPt(20));
        Assert.Equal(new UnityEngine.Vector2(-577.5f, -262.5f), map.GetPt(0));
    }

    // Ballinko's path rule: the server's replay bytes give the ball's positions (shorts /10) and its collisions.
    [Fact]
    public void BallTrackReadsTheReplay()
    {
        // BinaryWriter writes little-endian ints, floats and shorts in the order Parse reads them:
        // three int fields, two floats, the event ints, then x/y shorts.
        var s = new MemoryStream();
        var w = new BinaryWriter(s);
        foreach (var i in new[] { 1, 2, 7 }) w.Write(i);
        w.Write(1f); w.Write(300f);
        foreach (var i in new[] { 2, 0, 1, (int)EFixedBallType.RewardA, 0, 3, 1, (int)EFixedBallType.White, 5, 1, 2 }) w.Write(i);
        // Two positions as shorts: (15, -20) -> (1.5, -2) and (0, 100) -> (0, 10) after /10.
        w.Write((short)15); w.Write((short)-20); w.Write((short)0); w.Write((short)100);
        var t = new BallTrack();
        t.Parse(s.ToArray());
        Assert.Equal(7, t.DeadIndex);
        Assert.Equal(3, t.GetRewardBallTriggerNum(EFixedBallType.RewardA));
        Assert.Equal(0, t.GetRewardBallTriggerNum(EFixedBallType.RewardB));
        // Only reward ball types have a trigger count. Other types throw rather than return 0.
        Assert.Throws<ArgumentException>(() => t.GetRewardBallTriggerNum(EFixedBallType.ObstacleBall));
        Assert.Equal(EFixedBallType.White, t.TrackEvents.Single().BallType);
        Assert.Equal(1, t.TrackEvents[0].Frame);
        Assert.Equal(new UnityEngine.Vector2(1.5f, -2f), t.TrackPositions[0]);
        Assert.Equal(10f, t.TrackPositions[1].y);
    }
}
