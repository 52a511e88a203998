using System.IO;
using Xunit;

// The skills at the table from the program's start: the guest login -> lobby -> room 1 -> table_info
// (tests/data/skills.server), then each skill's button; the server's answers (job lines below) drive it.
public class SkillsTests
{
    /// <summary>
    /// Read once when the class is first used; a missing file fails every test of the class at type
    /// initialisation.
    /// </summary>
    public static readonly string Server = File.ReadAllText(Path.Combine(Play.Root, "tests", "data", "skills.server"));
    /// <summary>
    /// room1 leads to the table; player_property shows the seat is drawn.
    /// </summary>
    public const string AtTable = "until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\nuntil player_property 30\nwait 1\n";

    // the dump after the last "> dump"
    public static string Last(Play p) => p.Output.Substring(p.Output.LastIndexOf("> dump"));

    // Lock (5101) -> focus_use and the bag's chg (5 -> 4 locks); a touched fish is locked (focus_fish), the cannon
    // fires at it and the catch is verified; focus_release ends the skill. The lock shows the seat's tip (atlas_game's tips_fire).
    [Fact]
    public void LockUsesAnItemAndFiresAtTheTouchedFish()
    {
        // A send with an array delivers its messages in order. ${params.fId} echoes the fId from
        // the client's request.
        var script = Server + "on table_call:skill:use: send [{\"cmd\":\"focus_use\",\"result\":{\"reason\":0,\"seatId\":1,\"useDmd\":0}},{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13101\":4}}}]\n"
            + "on table_call:skill:fish: send {\"cmd\":\"focus_fish\",\"result\":{\"seatId\":1,\"fId\":${params.fId}}}\n"
            + "on table_call:skill:fish: after 3s send {\"cmd\":\"focus_release\",\"result\":{\"seatId\":1}}\n";
        using (var p = new Play(script).Run(AtTable + "click skills/lock\nwait 0.5\ntouch 640 360 touch\nwait 1.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Equal(1, p.Received("\"subAction\":\"use\",\"skillId\":5101"));
            // The touched fish has to be fId 1.
            Assert.Equal(1, p.Received("\"subAction\":\"fish\",\"skillId\":5101,\"fId\":1"));
            Assert.True(p.Received("catch_verify") > 0, p.Log);
            // The count follows chg's item:13101 value of 4.
            Assert.Contains("lock Button\n        numText Text \"4\"", Last(p));
            Assert.Contains("player_tips\n      bg\n      tips Image sprite=tips_fire\n", Last(p));
            Assert.DoesNotContain("at Fish.PlayerTips", p.Output);
        }
    }

    // Freeze (5102) -> skill_freeze stops the fish lines and starts the cool-down (2 -> 1 freezes), during which a
    // second click only tips; freeze_release ends it.
    [Fact]
    public void FreezeStopsTheFishUntilReleased()
    {
        // The release comes 2 s after use, so the third dump, 3 s after the first click, is past
        // it.
        var script = Server + "on table_call:skill:use: send [{\"cmd\":\"skill_freeze\",\"result\":{\"reason\":0,\"seatId\":1,\"useDmd\":0,\"frozenTime\":1001}},{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13102\":1}}}]\n"
            + "on table_call:skill:use: after 2s send {\"cmd\":\"freeze_release\",\"result\":{\"releaseTime\":1003}}\n";
        using (var p = new Play(script).Run(AtTable + "click skills/freeze\nwait 1\ndump\nclick skills/freeze\nwait 0.3\ndump\nwait 1.7\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Equal(1, p.Received("\"subAction\":\"use\",\"skillId\":5102"));
            // frozen runs from the first dump on. "fill=0." needs a fraction, which only a running
            // cool-down gives. The last dump's "fill=0\n" shows it ended.
            var frozen = p.Output.Substring(p.Output.IndexOf("> dump"));
            Assert.Contains("freeze Button\n        numText Text \"1\"\n        maskImage Image fill=0.", frozen);
            Assert.Contains("Text \"技能正在冷却中\"", p.Dump(1));
            Assert.Contains("freeze Button\n        numText Text \"1\"\n        maskImage Image fill=0\n", Last(p));
        }
    }

    // Fury (5104) with no fury item and VIP 1 is refused by the client (VIP 3 needed to pay diamonds): nothing is sent.
    // A VIP change to 5 (game_vip_level_up) redraws the fury icon (icon_fury1 -> icon_fury2).
    [Fact]
    public void FuryWithoutItemNeedsVip3()
    {
        // The VIP change arrives 6 s after quick_start, after the refused click; until waits for
        // the redrawn icon.
        var script = Server + "on game:quick_start: after 6s send {\"cmd\":\"game_vip_level_up\",\"result\":{\"gameId\":28,\"userId\":10001,\"vipLevel\":5}}\n";
        using (var p = new Play(script).Run(AtTable + "click skills/fury\nwait 0.5\ndump\nuntil icon_fury2 10\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("tips Text \"需要VIP3才能购买狂暴技能哦\"", p.Dump(0));
            Assert.Contains("fury Button\n        iconImage Image sprite=icon_fury1\n", p.Dump(0));
            Assert.Equal(0, p.Received("\"action\":\"skill\""));
            Assert.Contains("fury Button\n        iconImage Image sprite=icon_fury2\n", Last(p));
        }
    }

    // Summon (5103) -> magicLamp uses the last lamp (the button then shows its diamond price) and the summoned group swims in.
    [Fact]
    public void SummonBringsAGroupIn()
    {
        var script = Server + "on table_call:skill:use: send [{\"cmd\":\"magicLamp\",\"result\":{\"reason\":0,\"seatId\":1,\"useDmd\":0,\"groupId\":\"track_2\"}},{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13103\":0}}},{\"cmd\":\"add_group\",\"result\":{\"gameId\":1,\"groups\":[{\"grpId\":\"track_2\",\"enT\":0,\"fStartId\":10}]}}]\n";
        using (var p = new Play(script).Run(AtTable + "click skills/summon\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Equal(1, p.Received("\"subAction\":\"use\",\"skillId\":5103"));
            Assert.Contains("summon Button\n        numText Text \"20\"", Last(p));
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Last(p), "\n      1101\n").Count);
        }
    }

    // Laser (5106, the bag's one laser) -> laser_use starts the beam effect; the touch fires it (shot), the beam
    // crosses the fish (penetrate, 500 gold: the laser's catch, whose drop holds no gold back for the coins' flight) and
    // laser_release shows the win; a second laser with none left is refused.
    [Fact]
    public void LaserCrossesTheFishThenNoneLeftIsRefused()
    {
        // penetrate is answered for each fish the beam crosses; release comes 3 s after the shot,
        // after the first dump at 2 s.
        var script = Server + "on table_call:skill:use: send [{\"cmd\":\"laser_use\",\"result\":{\"reason\":0,\"seatId\":1,\"skillId\":5106}},{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13106\":0}}}]\n"
            + "on table_call:skill:penetrate: send {\"cmd\":\"laser_penetrate\",\"result\":{\"seatId\":1,\"fId\":${params.fId},\"isCatched\":true,\"gain\":{\"chip\":500}}}\n"
            + "on table_call:skill:shot: after 3s send {\"cmd\":\"laser_release\",\"result\":{\"seatId\":1,\"win\":500}}\n";
        using (var p = new Play(script).Run(AtTable + "click skills/laser\nwait 0.5\ntouch 640 360 touch\nwait 2\ndump\nwait 3\nclick skills/laser\nwait 0.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Equal(1, p.Received("\"subAction\":\"use\",\"skillId\":5106"));
            Assert.Equal(1, p.Received("\"subAction\":\"shot\",\"skillId\":5106"));
            Assert.True(p.Received("\"subAction\":\"penetrate\",\"skillId\":5106,\"fId\":1") > 0, p.Log);
            Assert.Contains("    laser_1\n      e_shandian_leve01_mask\n", p.Output);
            // 52000 + 500 = 52500 before the release, and the same after it: the release's win
            // doesn't add the 500 again.
            Assert.Contains("Text_Gold Text \"52500\"", p.Dump(0));
            var last = Last(p);
            Assert.Contains("laser Button\n        numText Text \"0\"", last);
            Assert.Contains("gold_bigwin", last);
            Assert.Contains("Text_Gold Text \"52500\"", last);
            Assert.Contains("tips Text \"没有激光炮1，可在商城购买\"", last);
        }
    }

    // Nuclear bomb (5110, the bag's one bomb) -> nbomb_use waits for the touch (shot); the bomb falls, the client
    // names the fish in range (explode) and nbomb_explode kills them with the win. With none left, VIP 1 is refused the bomb
    // (VIP 2) and the super bomb (VIP 5): nothing more is sent.
    [Fact]
    public void NuclearBombKillsTheFishInRangeThenVipRefuses()
    {
        var script = Server + "on table_call:skill:use: send [{\"cmd\":\"nbomb_use\",\"result\":{\"reason\":0,\"seatId\":1,\"useDmd\":0}},{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13110\":0}}}]\n"
            + "on table_call:skill:shot: send {\"cmd\":\"nbomb_shot\",\"result\":{\"seatId\":1,\"loc\":${params.loc}}}\n"
            + "on table_call:skill:explode: send {\"cmd\":\"nbomb_explode\",\"result\":{\"seatId\":1,\"win\":800,\"catched\":{\"1\":800}}}\n";
        // message_box/btnOk closes the first refusal before super_nbomb is tried.
        using (var p = new Play(script).Run(AtTable + "click skills/nbomb\nwait 0.5\ntouch 640 360 touch\nwait 6\ndump\nclick skills/nbomb\nwait 0.3\ndump\nclick message_box/btnOk\nclick skills/super_nbomb\nwait 0.3\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // Only one use is ever sent; both refused buttons send nothing.
            Assert.Equal(1, p.Received("\"subAction\":\"use\""));
            Assert.Equal(1, p.Received("\"subAction\":\"shot\",\"skillId\":5110"));
            Assert.Equal(1, p.Received("\"subAction\":\"explode\",\"skillId\":5110,\"catched\":[1"));
            Assert.Equal(1, p.Received("\"catched\":[1]")); // the fish named once, though it covers several of the bomb's points
            // exploded holds the first dump and every later one, so the VIP2 tip from the second
            // dump is found in it, and fish 1101 must be absent from all of them.
            var exploded = p.Output.Substring(p.Output.IndexOf("> dump"));
            Assert.Contains("nbomb Button\n        numText Text \"0\"", exploded);
            Assert.Contains("    gold_bigwin\n", exploded);
            Assert.DoesNotContain("\n      1101\n", exploded);
            Assert.Contains("tips Text \"需要VIP2才能购买核弹技能哦\"", exploded);
            Assert.Contains("tips Text \"需要VIP5才能购买超级核弹技能哦\"", Last(p));
        }
    }

    // Auto fire from the dock's button: the window (auto fire on -> "start hanging up") starts it, and the cannon
    // fires by itself (fire_verify with no touch). Its choices: auto lock's slider takes 3 of the 5 locks (and the window
    // closes unstarted), auto fury with no fury item is refused with a tip, auto lock (turning fury off) takes 2 locks,
    // the month card button opens the card, and the start uses the lock (5101).
    [Fact]
    public void AutoFireFiresWithoutTouches()
    {
        // One month-card product, so btnMonthCard has something to show.
        var script = Server + "on game:u3d_prod_list: send {\"cmd\":\"game\",\"result\":{\"action\":\"u3d_prod_list\",\"tabs\":[{\"items\":[[\"月卡\",\"\",\"icon_member\",10301,\"\",\"\",\"\",0,\"TY28M0000301\",3,\"direct\",30,1]]}]}}\n";
        // Seven dumps: slider set; window closed unstarted; auto fire on; fury refused; lock at 2;
        // month card; after the start.
        using (var p = new Play(script).Run(AtTable + "click skill_auto\nuntil auto_fire 5\nclick auto_fire/groupAutoLock/on\nslide auto_fire/sliderLock 3\ndump\n"
            + "click auto_fire/btnClose\nwait 0.3\ndump\nclick skill_auto\nuntil auto_fire 5\nclick auto_fire/groupAutoFire/on\nwait 0.3\ndump\n"
            + "click auto_fire/groupAutoFury/on\nclick auto_fire/btnFuryAdd\nwait 0.3\ndump\nclick auto_fire/groupAutoLock/on\nclick auto_fire/btnLockAdd\nclick auto_fire/btnLockAdd\nwait 0.3\ndump\n"
            + "click auto_fire/btnMonthCard\nuntil member 5\nwait 0.5\ndump\nclick member/btnClose\nclick auto_fire/btnStart\nwait 2\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("sliderLock Slider 3", p.Dump(0));
            Assert.Contains("textLock Text \"锁定剩余:3\"", p.Dump(0));
            Assert.DoesNotContain("    auto_fire\n", p.Dump(1));
            Assert.Contains("btnText Text \"开始挂机\"", p.Output);
            Assert.Contains("textTips Text \"狂暴道具不足\"", p.Dump(3));
            // Turning auto lock on has to switch auto fury off.
            Assert.Contains("groupAutoLock\n        off Toggle off Text \"\"\n        on Toggle on Text \"\"\n      groupAutoFury\n        off Toggle on", p.Dump(4));
            Assert.Contains("    member\n      btnBuy Button", p.Dump(5));
            Assert.Equal(1, p.Received("\"subAction\":\"use\",\"skillId\":5101"));
            Assert.DoesNotContain("    auto_fire\n", Last(p));
            // At least 3 fire_verify within 2 s, with no touch.
            Assert.True(p.Received("fire_verify") >= 3, p.Log);
        }
    }

    // Drill: the crab (fish 50, caught and gone) gives a drill (drill_get); it flies to the seat and a touch before it is
    // set is not taken; once set, the touch fires it (drill_fire 5115), and drill_over then drill_explode show the gain on the turntable.
    [Fact]
    public void DrillFiresOnceSetAndPaysOnTheTurntable()
    {
        // drill_get comes 3 s after quick_start for fish 50; both answers echo the drill_fishId
        // the client sent.
        var script = Server + "on game:quick_start: after 3s send {\"cmd\":\"drill_get\",\"result\":{\"userId\":10001,\"seatId\":1,\"fishId\":50}}\n"
            + "on table_call:skill:drill_fire: after 1s send {\"cmd\":\"drill_over\",\"result\":{\"seatId\":1,\"drill_fishId\":${params.drill_fishId}}}\n"
            + "on table_call:skill:drill_fire: after 2s send {\"cmd\":\"drill_explode\",\"result\":{\"seatId\":1,\"gain\":800,\"drill_fishId\":${params.drill_fishId},\"loc\":[0,0],\"catchedFids\":{}}}\n";
        // The first touch comes before the drill is set and must send nothing; the second comes
        // once cannon_drill shows.
        using (var p = new Play(script).Run(AtTable + "until crab_ztp 20\ntouch 640 500 touch\nwait 0.3\ndump\nuntil cannon_drill 10\ntouch 640 500 touch\nwait 4.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // One drill_fire over two touches proves the early touch was ignored.
            Assert.Equal(1, p.Received("\"subAction\":\"drill_fire\",\"skillId\":5115,\"drill_fishId\":50"));
            Assert.Contains("    drill_1\n      drill_panel\n      crab_ztp\n", p.Output.Substring(p.Output.IndexOf("> dump")));
            Assert.Contains("gold_drill_turntable\n        num Text \"800\"", Last(p));
            Assert.DoesNotContain("drill_timer", Last(p)); // the touch's fire ends the countdown
        }
    }

    // Hammer: the caught crab (the table's fish) flies to the centre (drammer_get); when the hammer falls the client
    // names the fish on screen (drammer_fire) and the answer's gain shows on the turntable.
    [Fact]
    public void HammerNamesTheFishAndPaysOnTheTurntable()
    {
        // drammer_get names fish 1, the table's fish, which drammer_fire has to send back in fIds.
        var script = Server + "on game:quick_start: after 3s send {\"cmd\":\"drammer_get\",\"result\":{\"userId\":10001,\"seatId\":1,\"fishId\":1}}\n"
            + "on table_call:skill:drammer_fire: send {\"cmd\":\"drammer_fire\",\"result\":{\"seatId\":1,\"gain\":900,\"catchedFids\":{}}}\n";
        using (var p = new Play(script).Run(AtTable + "until hammer_1 20\nwait 3.5\ndump\nuntil gold_hammer_turntable 15\nwait 0.3\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("    hammer_1\n      hammer_panel\n      fishView\n", p.Output.Substring(p.Output.IndexOf("> dump")));
            // The hammer's request is sent with skillId 0.
            Assert.Equal(1, p.Received("\"subAction\":\"drammer_fire\",\"skillId\":0,\"fIds\":[1]"));
            Assert.Contains("gold_hammer_turntable\n        num Text \"900\"", Last(p));
        }
    }
}
