using System.IO;
using Xunit;

// The table UI from the program's start (tests/data/skills.server + table_ui.server): the cannon upgrade, the menu,
// the fish book, the emoji, and the special kill effects (gold bomb, Buddha palm, dragon plate).
public class TableUiTests
{
    static readonly string Server = SkillsTests.Server + File.ReadAllText(Path.Combine(Play.Root, "tests", "data", "table_ui.server"));

    // From cannon 2110 with 60 diamonds >= 50 for 2110 -> 2114: the panel sends gup; the answer changes the cannon
    // (15), the server's chg takes the diamonds and pays 2000 gold; 2114 unlocks the 300 room: its window pops (times_300show)
    // and its close button closes it. The next step (2114 -> 2120, 80 diamonds) is out of reach: a second click sends nothing.
    [Fact]
    public void CannonUpgradeSpendsDiamondsThenTooFewSendNothing()
    {
        var script = Server.Replace("\"diamond\":30,", "\"diamond\":60,").Replace("\"gLv\":2105,\"gLvNow\":2105,\"chip\":52000,\"dmd\":30", "\"gLv\":2110,\"gLvNow\":2110,\"chip\":52000,\"dmd\":60")
            .Replace("\"gLv\":2110,\"reason\":0,\"seatId\":1,\"gain\":{\"chip\":1000},\"consume\":{\"dmd\":20}}},{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"ud\":{\"diamond\":10,\"chip\":53000}",
                "\"gLv\":2114,\"reason\":0,\"seatId\":1,\"gain\":{\"chip\":2000},\"consume\":{\"dmd\":50}}},{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"ud\":{\"diamond\":10,\"chip\":54000}");
        using (var p = new Play(script).Run(SkillsTests.AtTable + "dump\nclick dock_game/weapon_upgrade/panel\nwait 2\ndump\nclick unlock_fishroom/closeBtn\nwait 0.5\nclick dock_game/weapon_upgrade/panel\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("textDiamond Text \"60/50\"\n      textMulpitle Text \"15\"", p.Dump(0));
            Assert.Equal(1, p.Received("\"action\":\"gup\""));
            Assert.Contains("    unlock_fishroom\n      closeBtn Button\n      goBtn Button\n      times_300show\n      anchor\n", p.Dump(1));
            var last = SkillsTests.Last(p);
            Assert.DoesNotContain("unlock_fishroom", last);
            Assert.Contains("reward Text \"2000\"", last);
            Assert.Contains("textMultiple Text \"15\"", last);
            Assert.Contains("Text_Gold Text \"54000\"\n        Text_Diamond Text \"10\"", last);
            Assert.Contains("textDiamond Text \"10/80\"\n      textMulpitle Text \"20\"", last);
        }
    }

    // The unlock window's go button sends the player to the 300 room: the table is left and the lobby quick-starts
    // into room 28002.
    [Fact]
    public void UnlockedRoomWindowGoesToTheNewRoom()
    {
        var script = Server.Replace("\"gLv\":2110,\"reason\"", "\"gLv\":2114,\"reason\"").Replace("\"diamond\":30,", "\"diamond\":90,")
            .Replace("\"gLv\":2105,\"gLvNow\":2105,\"chip\":52000,\"dmd\":30", "\"gLv\":2110,\"gLvNow\":2110,\"chip\":52000,\"dmd\":90")
            + "on table_call:leave: send {\"cmd\":\"leave\",\"result\":{\"gameId\":1,\"userId\":10001,\"seatId\":1}}\n";
        using (var p = new Play(script).Run(SkillsTests.AtTable + "click dock_game/weapon_upgrade/panel\nwait 2\nclick unlock_fishroom/goBtn\nuntil lobby_mode_new 10\nuntil player_battery 30\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Equal(1, p.Received("\"action\":\"leave\""));
            Assert.Equal(1, p.Received("\"roomId\":28002,\"isUnlockNewRoom\":1}}"));
        }
    }

    // The side menu opens the fish book (fish tab on, its page for rooms below 6; the boss tab switches pages);
    // an emoji goes out (table_chat isFace 1) and the server's echo plays it above the seat; a second one within 3 s is
    // refused with a tip (nothing sent); a typed line comes back as a bubble.
    [Fact]
    public void MenuFishBookAndEmojiAtTheSeat()
    {
        var steps = SkillsTests.AtTable + "click dock_game/menu/btnShowMenu\nwait 0.5\nclick dock_game/menu/frame/btnFishBook\nwait 1\ndump\n"
            + "click fish_book/group/tabBoss\nwait 0.3\ndump\nclick fish_book/btnClose\nwait 1\n"
            + "click dock_game/emoji/button\nwait 0.5\nclick dock_game/emoji/panel/emoji1\nwait 1\ndump\n"
            + "click dock_game/emoji/button\nwait 0.5\nclick dock_game/emoji/panel/emoji2\ntype dock_game/emoji/chatContent hello\nclick dock_game/emoji/panel/btnSend\nwait 1\ndump\n";
        using (var p = new Play(Server).Run(steps))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("fish_book\n      btnClose Button\n      group\n        tabFish Toggle on\n        tabBoss Toggle off\n      fish\n        normal\n", p.Dump(0));
            Assert.Contains("tabFish Toggle off\n        tabBoss Toggle on\n      boss\n", p.Dump(1));
            Assert.Contains("  EffectRoot\n    goTurntable\n    emojiPrefab(Clone)\n", p.Dump(2));
            Assert.Equal(1, p.Received("\"isFace\":1"));
            Assert.Equal(1, p.Received("\"msg\":\"hello\",\"isFace\":0"));
            Assert.Contains("textTips Text \"发言太频繁了\"", p.Dump(3));
            Assert.Contains("msgPrefab(Clone)\n      text Text \"hello\"", p.Dump(3));
        }
    }

    // Another player (seat 2): the info panel is hidden until his seat's button shows his name, id and cannon;
    // an expression from it is thrown at seat 2 (table_call:smile) and the server's echo flies it there.
    [Fact]
    public void PlayerInfoPanelThrowsAnExpression()
    {
        var script = Server.Replace("\"crgId\":1,\"wingInfo\":{\"dress\":0,\"remain_seconds\":{}}}]", "\"crgId\":1,\"wingInfo\":{\"dress\":0,\"remain_seconds\":{}}},"
            + "{\"uid\":10002,\"sid\":2,\"nm\":\"Fisher2\",\"uLv\":7,\"gLv\":2110,\"gLvNow\":2110,\"chip\":8000,\"dmd\":0,\"crgId\":1,\"wingInfo\":{\"dress\":0,\"remain_seconds\":{}}}]")
            + "on table_call:smile: send {\"cmd\":\"table_smile\",\"result\":{\"gameId\":1,\"code\":0,\"seatId\":1,\"toSeatId\":${params.toSeatId},\"smileId\":${params.smileId}}}\n";
        using (var p = new Play(script).Run(SkillsTests.AtTable + "dump\nclick player/btn2\nwait 0.5\nclick player/panel/expression1\nwait 0.3\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.DoesNotContain("    panel\n      expression1", p.Dump(0));
            Assert.DoesNotContain("btn3 Button", p.Dump(0)); // an empty seat has no button
            Assert.Contains("name Text \"Fisher2\"\n      level Text \"7\"\n      weapon Text \"10\"\n      uid Text \"10002\"", p.Dump(1));
            Assert.Equal(1, p.Received("\"smileId\":11301,\"toSeatId\":2"));
            Assert.Contains("    expression_11301\n", p.Dump(1));
        }
    }

    // The fish of track_special (1402 gold bomb crab 20, 1409 Buddha 21, 1410 dragon 22) on the still path, 2 s after the table
    const string Specials = "on game:quick_start: after 1s send {\"cmd\":\"add_group\",\"result\":{\"gameId\":1,\"groups\":[{\"grpId\":\"track_special\",\"enT\":0,\"fStartId\":20}]}}\n";

    // Gold bomb: the caught crab (sbomb_get, one burst) counts down where it is, explodes and names the fish in range
    // (sbomb_burst 5116, last place 0); the answer kills them and pays: the turntable shows the gain and the gold goes up.
    // The special fish came on screen with their entrance banners (special_fish_coming: boss_coming_1402 ...).
    [Fact]
    public void GoldBombKillsTheFishInRangeAndPays()
    {
        var script = Server + Specials + "on game:quick_start: after 3s send {\"cmd\":\"sbomb_get\",\"result\":{\"userId\":10001,\"seatId\":1,\"fishId\":20,\"burstTimes\":1}}\n"
            // another seat's bomb bursts meanwhile: mine goes on
            + "on game:quick_start: after 4s send {\"cmd\":\"sbomb_burst\",\"result\":{\"userId\":10003,\"seatId\":3,\"loc\":0,\"wpId\":2105,\"gain\":{\"chip\":0},\"catchedFids\":{}}}\n"
            + "on table_call:skill:sbomb_burst: send {\"cmd\":\"sbomb_burst\",\"result\":{\"userId\":10001,\"seatId\":1,\"loc\":${params.loc},\"wpId\":2105,\"gain\":{\"chip\":600},\"catchedFids\":{\"1\":600,\"20\":0}}}\n";
        using (var p = new Play(script).Run(SkillsTests.AtTable + "until sbomb_1 10\nwait 1\ndump\nwait 4.5\ndump\nwait 4\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("    sbomb_1\n      fishView\n", p.Dump(0));
            Assert.Contains("effect_warningcircle", p.Dump(0));
            Assert.Contains("  EffectUpperRoot\n    boss_coming_", p.Dump(0));
            Assert.Contains("    boss_coming_1402\n", p.Dump(0));
            Assert.Equal(1, p.Received("\"subAction\":\"sbomb_burst\",\"skillId\":5116,\"fIds\":[1],\"loc\":0"));
            Assert.Contains("gold_bomb_turntable Text \"600\"", p.Dump(1));
            Assert.Contains("Text_Gold Text \"52600\"", p.Dump(1));
            Assert.DoesNotContain("\n      1101\n", p.Dump(2));
            Assert.DoesNotContain("\n      1402\n", p.Dump(2));
        }
    }

    // Buddha palm: the caught 1409 (rulaishenzhang_get, 2 rounds, 900) flies to the centre, the palm falls and names the
    // fish on screen (rulaishenzhang_fire 5121); the answer kills them, the panel counts up to 900 and the gold is paid at the end.
    [Fact]
    public void BuddhaPalmKillsTheScreenAndPaysAtTheEnd()
    {
        var script = Server + Specials + "on game:quick_start: after 3s send {\"cmd\":\"rulaishenzhang_get\",\"result\":{\"userId\":10001,\"seatId\":1,\"gameId\":1,\"fishId\":21,\"rounds\":2,\"chip\":900}}\n"
            + "on table_call:skill:rulaishenzhang_fire: send {\"cmd\":\"rulaishenzhang_fire\",\"result\":{\"userId\":10001,\"seatId\":1,\"gain\":900,\"wpId\":2105,\"catchedFids\":{\"1\":900,\"21\":0}}}\n";
        using (var p = new Play(script).Run(SkillsTests.AtTable + "until rulaishenzhang_1 10\nwait 1\ndump\nwait 10\ndump\nwait 7\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("    rulaishenzhang_1\n      panel_1409 \"\"\n      fishView\n", p.Dump(0));
            Assert.Equal(1, p.Received("\"subAction\":\"rulaishenzhang_fire\",\"skillId\":5121,\"fIds\":[1]"));
            Assert.Contains("panel_1409 \"900\"", p.Dump(1));
            Assert.Contains("Text_Gold Text \"52000\"", p.Dump(1));
            Assert.DoesNotContain("rulaishenzhang_1", p.Dump(2));
            Assert.DoesNotContain("\n      1101\n", p.Dump(2));
            Assert.Contains("Text_Gold Text \"52900\"", p.Dump(2));
        }
    }

    // Dragon plate: the caught 1410 (dragonplate_get: prize 2 of the list, 700) dies; its plate flies to the seat with the
    // server's scores, turns and stops on the prize (its blue mark), then the gold is paid and the plate goes.
    [Fact]
    public void DragonPlateStopsOnThePrizeAndPays()
    {
        var script = Server + Specials + "on game:quick_start: after 3s send {\"cmd\":\"dragonplate_get\",\"result\":{\"userId\":10001,\"seatId\":1,\"gameId\":1,\"fishId\":22,\"choice_index\":2,\"gain\":700,"
            + "\"score_list\":[[100],[200],[700],[400],[500],[600],[800],[900],[1000],[1100],[5000]]}}\n";
        using (var p = new Play(script).Run(SkillsTests.AtTable + "until dragonplate_1 10\nwait 13\ndump\nwait 8\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            var stopped = p.Dump(0);
            Assert.Contains("    dragonplate_1\n      1410_plate\n        textBlueEffect0\n", stopped);
            Assert.Contains("titleText Text \"5000\"", stopped);
            Assert.Contains("texts2 Text \"700\"", stopped);
            Assert.DoesNotContain("\n      1410\n", stopped);
            Assert.Contains("Text_Gold Text \"52000\"", stopped);
            Assert.DoesNotContain("dragonplate_1", p.Dump(1));
            Assert.Contains("Text_Gold Text \"52700\"", p.Dump(1));
        }
    }
}
