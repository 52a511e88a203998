using System.Text.RegularExpressions;
using Xunit;

// The fishing table (issue 9) from the program's start: auto login -> lobby -> room 2 -> scene game, whose quick_start
// the server (stubs/Player/examples/lobby_jobs.server) answers with table_info: the player (user 10001, 52000 gold) on
// seat 1, the fish of track 1 (two fish on path 1, entering at 0 and 4 s, leaving at 15 and 19 s).
[Collection("play")]
public class TableTests
{
    const string Table = "until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room2\nuntil player_battery 30\n";

    static Play Run(string steps, string extra = "", string script = null) =>
        new Play((script ?? Play.Example("lobby_jobs.server")) + extra).Run(Table + steps);

    static string Last(Play p) => p.Output.Substring(p.Output.LastIndexOf("> dump"));

    // Job 20: table_info seats the player; another player sits (sit) on seat 2 and leaves (leave).
    [Fact]
    public void PlayersSitAndLeave()
    {
        var others = "on game:quick_start: after 2s send {\"cmd\":\"sit\",\"result\":{\"gameId\":1,\"info\":{\"uid\":10002,\"sid\":2,\"nm\":\"guest\",\"gLv\":2101,\"gLvNow\":2101,\"chip\":4321,\"crgId\":1,\"wingInfo\":{\"dress\":0}}}}\n"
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

    // Job 21: the fish swim track 1 to its end: 12 s into the track both fish swim; 4 s later the first has left (15 s).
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

    // Jobs 22 and 23: a touch fires a bullet (fire_verify); its hit is verified (catch_verify) and catch_success pays
    // 30 gold that the seat shows once the coins have flown (52000 + 30 a catch; here fire_response's totalGold is 0:
    // no total, which the client ignores).
    [Fact]
    public void TouchFiresAndCatchPaysGold()
    {
        var touches = "wait 3\n";
        for (int x = 600; x <= 850; x += 50) touches += $"touch {x} 360 touch\nwait 0.6\n"; // where fish 1 swims by then
        using (var p = Run(touches + "wait 5\ndump\n", script: Play.Example("lobby_jobs.server").Replace("\"totalGold\":51999", "\"totalGold\":0")))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.True(p.Received("fire_verify") > 0, p.Log);
            Assert.True(p.Received("catch_verify") > 0, p.Log);
            Assert.Matches("Text_Gold Text \"520[3-9]0\"", Last(p));
        }
    }

    // Job 24: the + button asks the server for the next multiple (gchg); its answer changes the cannon's multiple.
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
}
