using System.Text.RegularExpressions;
using Xunit;

// The fishing table from the program's start: auto login -> lobby -> room 2 -> scene game, whose quick_start
// the server (stubs/Player/examples/lobby_jobs.server) answers with table_info: the player (user 10001, 52000 gold) on
// seat 1, the fish of track 1 (two fish on path 1, entering at 0 and 4 s, leaving at 15 and 19 s).
[Collection("play")]
public class TableTests
{
    const string Table = "until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room2\nuntil player_battery 30\n";

    static Play Run(string steps, string extra = "", string script = null) =>
        new Play((script ?? Play.Example("lobby_jobs.server")) + extra).Run(Table + steps);

    // another player (10002, 4321 gold) sits on seat 2, 2 s after quick_start
    const string SitOnSeat2 = "on game:quick_start: after 2s send {\"cmd\":\"sit\",\"result\":{\"gameId\":1,\"info\":{\"uid\":10002,\"sid\":2,\"nm\":\"guest\",\"gLv\":2101,\"gLvNow\":2101,\"chip\":4321,\"crgId\":1,\"wingInfo\":{\"dress\":0}}}}\n";

    static string Last(Play p) => p.Output.Substring(p.Output.LastIndexOf("> dump"));

    // table_info seats the player; another player sits (sit) on seat 2 and leaves (leave).
    [Fact]
    public void PlayersSitAndLeave()
    {
        var others = SitOnSeat2
            + "on game:quick_start: after 5s send {\"cmd\":\"leave\",\"result\":{\"gameId\":1,\"userId\":10002,\"seatId\":2}}\n";
        using (var p = Run("until \"4321\" 10\ndump\nwait 4\ndump\n", others))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Equal(1, p.Received("quick_start"));
            var sat = p.Output.Substring(p.Output.IndexOf("> dump"));
            Assert.Contains("player1\n      player_battery", sat.Replace("\r", ""));
            Assert.Contains("player2\n      player_battery", sat.Replace("\r", ""));
            Assert.Contains("Text_Gold Text \"52000\"", sat);
            Assert.DoesNotContain("player2\n      player_battery", Last(p).Replace("\r", ""));
            Assert.DoesNotContain("\"4321\"", Last(p));
        }
    }

    // The fish swim track 1 to its end: 12 s into the track both fish swim; 4 s later the first has left (15 s).
    [Fact]
    public void FishSwimOnTheTrack()
    {
        var script = Play.Example("lobby_jobs.server").Replace("\"nowServerTime\":1000", "\"nowServerTime\":1012");
        using (var p = Run("dump\nwait 4\ndump\n", "", script))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            var first = p.Output.Substring(p.Output.IndexOf("> dump"));
            first = first.Substring(0, first.IndexOf("> wait"));
            Assert.Equal(2, Regex.Matches(first, @"\n +1101\r?\n").Count);
            Assert.Equal(1, Regex.Matches(Last(p), @"\n +1101\r?\n").Count);
        }
    }

    // The server's fish sync (its groups' end times in ms, as it sends them) names the fish that died: fish 2 leaves.
    [Fact]
    public void FishSyncRemovesTheDeadFish()
    {
        var sync = "on game:quick_start: after 6s send {\"cmd\":\"game\",\"result\":{\"action\":\"fish_sync\",\"nowServerTime\":1006,\"frozenTime\":0," +
            "\"groups\":[{\"grpId\":\"track_1\",\"enT\":1513254107890,\"fishesStartId\":1,\"died\":[2]}]}}\n";
        using (var p = Run("wait 8\ndump\n", sync))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Equal(1, Regex.Matches(Last(p), @"\n +1101\r?\n").Count);
        }
    }

    // A touch fires a bullet (fire_verify); its hit is verified (catch_verify) and catch_success pays
    // 30 gold that the seat shows once the coins have flown (52000 + 30 a catch; here fire_response's totalGold is 0:
    // no total, which the client ignores). The seat's cannon skin is 109: its bullets are ct_paotai's bullet_109.
    [Fact]
    public void TouchFiresAndCatchPaysGold()
    {
        var touches = "wait 3\n";
        for (int x = 600; x <= 850; x += 50) touches += $"touch {x} 360 touch\nwait 0.6\n"; // where fish 1 swims by then
        var script = Play.Example("lobby_jobs.server").Replace("\"crgId\":1,\"wingInfo\":{\"dress\":0,\"remain", "\"crgId\":109,\"wingInfo\":{\"dress\":0,\"remain")
            .Replace("\"totalGold\":51999", "\"totalGold\":0");
        using (var p = Run(touches + "dump\nwait 5\ndump\n", "", script))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("      bullet_109\n", p.Dump(0).Replace("\r", ""));
            Assert.True(p.Received("fire_verify") > 0, p.Log);
            Assert.True(p.Received("catch_verify") > 0, p.Log);
            Assert.Matches("Text_Gold Text \"520[3-9]0\"", Last(p));
        }
    }

    // The + button asks the server for the next multiple (gchg); its answer changes the cannon's multiple.
    [Fact]
    public void MultipleChangesThroughTheServer()
    {
        using (var p = Run("wait 1\ndump\nclick player_multiple/addBtn\nuntil textMultiple Text \"2\" 3\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("textMultiple Text \"1\"", p.Output);
            Assert.Equal(1, p.Received("gchg"));
        }
    }

    // At the player's highest cannon (2000x, 2138) the + shows the next one (2500x, not owned) at once, and the
    // next + asks for the room's lowest (Config.GetNextWeaponId walks ct_weapon up to PlayerInfo's 2149).
    [Fact]
    public void MultipleAtTheHighestCannonShowsTheNextThenWraps()
    {
        var script = Play.Example("lobby_jobs.server").Replace("\"gLv\":2105,\"gLvNow\":2101", "\"gLv\":2138,\"gLvNow\":2138");
        using (var p = Run("wait 1\nclick player_multiple/addBtn\nuntil textMultiple Text \"2500\" 3\nclick player_multiple/addBtn\nwait 1\n", script: script))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Equal(1, p.Received("\"gLv\":2101"));
        }
    }

    // Logic.CanFire: when the server's chg leaves the player without gold, a touch fires nothing.
    [Fact]
    public void FireWithoutGoldIsRefused()
    {
        var broke = "on game:quick_start: after 1s send {\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"ud\":{\"chip\":0}}}\n";
        using (var p = Run("wait 2\ntouch 640 360 touch\nwait 1\ndump\n", broke))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("Text_Gold Text \"0\"", Last(p));
            Assert.Equal(0, p.Received("fire_verify"));
            Assert.Contains("bulletRoot\n", Last(p).Replace("\r", ""));
            Assert.DoesNotContain("bullet_1", Last(p));
        }
    }

    // My own leave ends the table: a room change (the newbie reward's "go" button: Logic.EnterRoom(28002)) leaves,
    // returns to the lobby and goes on into room 28002; the menu's leave there returns to the lobby, which stays.
    [Fact]
    public void MyLeaveReturnsToTheLobbyAndOnIntoANewRoom()
    {
        var reward = "on game:quick_start: after 1s send {\"cmd\":\"new_user_envelopes\",\"result\":{\"action\":\"info\",\"rooms_order\":[28001,28002],\"info\":{\"fowfmpqft\":0,\"end_time\":600,\"show_type\":1,\"28001\":{\"lottery_count\":2,\"cost_chip\":0,\"cost_chip_conf\":[100,300],\"fowfmpqfts\":[0.3,0.5,1,2,5]}}}}\n";
        var steps = "until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\nuntil newbie_reward_title 30\nwait 1\nclick newbie_reward_title\nwait 1\n"
            + "click newbie_reward_view/btn\nuntil lobby_mode_new 10\nuntil player_battery 30\nwait 2\ndump\n"
            + "click dock_game/menu/btnShowMenu\nwait 0.5\nclick dock_game/menu/frame/btnLeave\nwait 0.5\nclick message_box/btnOk\nwait 5\ndump\n";
        using (var p = new Play(Play.Example("lobby_jobs.server") + reward).Run(steps))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Equal(2, p.Received("table_call\",\"params\":{\"action\":\"leave\""));
            Assert.Equal(2, p.Received("\"action\":\"quick_start\""));
            Assert.Equal(1, p.Received("\"roomId\":28002}}"));
            Assert.Contains("player_battery", p.Dump(0));
            Assert.Contains("lobby_mode_new", p.Dump(1));
            Assert.DoesNotContain("player_battery", p.Dump(1));
            Assert.DoesNotContain("xception", p.Output);
        }
    }

    // A leave for a user who is not at the table (99999 naming seat 2) leaves seat 2's player sitting.
    [Fact]
    public void LeaveOfAUserNotAtTheTableKeepsTheSeats()
    {
        var others = SitOnSeat2
            + "on game:quick_start: after 4s send {\"cmd\":\"leave\",\"result\":{\"gameId\":1,\"userId\":99999,\"seatId\":2}}\n";
        using (var p = Run("until \"4321\" 10\nwait 3\ndump\n", others))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("player2\n      player_battery", Last(p).Replace("\r", ""));
            Assert.Contains("\"4321\"", Last(p));
        }
    }

    // table_info with no table match ("cmTbMatch":null) seats the player; a player who moves to another seat (10002: seat 2,
    // then 3) frees his old one, where another player (10003, 777 gold) sits.
    [Fact]
    public void NoMatchSeatsThePlayerAndAChangedSeatIsFreed()
    {
        var script = Play.Example("lobby_jobs.server").Replace("\"seatNum\":4,", "\"seatNum\":4,\"cmTbMatch\":null,");
        var others = SitOnSeat2 + SitOnSeat2.Replace("after 2s", "after 3s").Replace("\"sid\":2", "\"sid\":3")
            + SitOnSeat2.Replace("after 2s", "after 4s").Replace("\"uid\":10002", "\"uid\":10003").Replace("4321", "777");
        using (var p = Run("until \"777\" 10\ndump\n", others, script))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("player2\n      player_battery", Last(p).Replace("\r", ""));
            Assert.DoesNotContain("xception", p.Output);
        }
    }

    // Each catch pays 30 gold, 5 diamonds, 2 locks and a settle box (id: the fish's): each box is asked for once
    // (get_settle_box), and the diamonds stay on the seat's counter (30 + 5 a catch) and the locks in the bag (5 + 2 a
    // catch) after the property model's syncs.
    [Fact]
    public void CatchWithABoxAsksForItOnceAndItsDiamondsStay()
    {
        var script = Play.Example("lobby_jobs.server").Replace("\"items\":[{\"itemId\":1,\"count\":30}]",
            "\"items\":[{\"itemId\":1,\"count\":30},{\"itemId\":2,\"count\":5},{\"itemId\":3101,\"count\":2},{\"itemId\":65535,\"count\":${fishId}}]");
        var touches = "wait 3\n";
        for (int x = 600; x <= 850; x += 50) touches += $"touch {x} 360 touch\nwait 0.6\n";
        using (var p = Run(touches + "wait 6\ndump\n", "", script))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            int catches = p.Received("catch_verify");
            Assert.True(catches > 0, p.Log);
            Assert.Equal(catches, p.Received("\"action\":\"get_settle_box\""));
            Assert.Contains($"Text_Diamond Text \"{30 + 5 * catches}\"", Last(p));
            Assert.Contains($"lock Button\n        numText Text \"{5 + 2 * catches}\"", Last(p).Replace("\r", ""));
        }
    }

    // The server's chgGunCrg puts skin 2 on my seat: the seat's cannon is reloaded as cannon_2.
    [Fact]
    public void CannonSkinChangeShowsTheNewCannon()
    {
        var skin = "on game:quick_start: after 2s send {\"cmd\":\"chgGunCrg\",\"result\":{\"gameId\":1,\"userId\":10001,\"seatId\":1,\"reason\":0,\"crgId\":2}}\n";
        using (var p = Run("dump\nwait 3\ndump\n", skin))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("weaponRoot\n          cannon_1\n", p.Dump(0).Replace("\r", ""));
            Assert.Contains("weaponRoot\n          cannon_2\n", p.Dump(1).Replace("\r", ""));
        }
    }

    // Seat 2 is this client's robot, told to fire locked on fish (fire_type 1). Its shots come back as broadcasts
    // with the fish's place as a screen fraction: its first shot flies from seat 2 to the locked fish 1 (9 s into track 1,
    // near the right edge; fish 2 swims near the centre) and hits it (catch_verify for seat 2); once the fish are gone it
    // shoots at (0,0), and none of its shots goes out as mine (no fire_verify for seat 1).
    [Fact]
    public void OtherSeatsShotsFlyFromTheirSeatTowardThePoint()
    {
        var script = Play.Example("lobby_jobs.server").Replace("\"nowServerTime\":1000", "\"nowServerTime\":1009")
            + "on game:quick_start: after 1s send {\"cmd\":\"sit\",\"result\":{\"gameId\":1,\"info\":{\"uid\":20001,\"sid\":2,\"nm\":\"Robot20001\",\"uLv\":5,\"gLv\":2105,\"gLvNow\":2105,\"chip\":80000,\"dmd\":0,\"crgId\":1,\"wingInfo\":{\"dress\":0,\"remain_seconds\":{}}}}}\n"
            + "on game:quick_start: after 1s send {\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_info\",\"gameId\":28,\"userId\":10001,\"robot_info\":[{\"robot_id\":20001,\"seat_id\":2}]}}\n"
            + "on game:quick_start: after 2s send {\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_fire_msg\",\"gameId\":28,\"userId\":20001,\"fire_type\":1,\"fire_interval\":6}}\n"
            + "on fire_verify: send {\"cmd\":\"fire_broadcast\",\"seatId\":${seatId},\"bulletId\":${bulletId},\"weaponId\":${weaponId},\"x\":${x},\"y\":${y},\"gold\":1}\n";
        using (var p = Run("wait 8\n", "", script))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Equal(1, p.Received("\"cmd\":\"catch_verify\",\"userId\":10001,\"tableId\":280020001,\"seatId\":2,\"bulletId\":1,\"weaponId\":2105,\"fishId\":1,"));
            Assert.True(p.Received("\"seatId\":2,\"weaponId\":2105,\"x\":0.0,\"y\":0.0") > 0, p.Log);
            Assert.Equal(0, p.Received("\"cmd\":\"fire_verify\",\"userId\":10001,\"tableId\":280020001,\"seatId\":1"));
        }
    }
}
