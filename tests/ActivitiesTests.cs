using System;
using System.IO;
using System.Linq;
using Fish;
using Xunit;

// Issue 17 (jobs 73-78): each activity from the program's start (the player in its own process, lobby.server's login
// plus the activity's server script from stubs/Player/examples), then the rules the plays rest on.
public class ActivitiesTests
{
    static Play Run(string server, string steps) => new Play(Play.Example("lobby.server") + "\n" + Play.Example(server)).Run(steps);

    static string After(string output, int dump) // the text of the n-th dump (1-based)
    {
        var parts = output.Split(new[] { "> dump" }, StringSplitOptions.None);
        return parts[dump].Split(new[] { "\n> " }, StringSplitOptions.None)[0];
    }

    // Job 74: the lobby's pop-up queue opens Ballinko Pro with one free ball; a drop goes to the server, whose path
    // moves the ball and pays 8,000; a second drop while the ball moves is refused; the paid unlock then orders the
    // conch pack the player lacks, which the SDK stand-in leaves unpaid.
    [Fact]
    public void BallinkoProFreeBallThenPaidUnlockLeftUnpaid()
    {
        using (var p = Run("ballinko.server", "until ballinko_heat_pro 90\nclick ballinko_heat_pro/normal/ballinkoButtons1\nclick ballinko_heat_pro/normal/ballinkoButtons2\n" +
            "until ballinko_pro_reward 15\nwait 1\ndump\nclick ballinko_pro_reward/btnOK\nwait 5\nclick ballinko_heat_pro/ballinko_tip/btnOK\nwait 1\nclick message_box/btnOk\nwait 2\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            var dump = After(p.Output, 1);
            Assert.Contains("textBall Text \"0\"", dump);
            Assert.Contains("text Text \"8,000\"", dump);
            Assert.Equal(1, p.Received("get_pinball_v1_path"));
            Assert.True(p.Received("TY28TCONCH200") > 0, p.Log);
            Assert.Contains("unpaid", p.Output);
        }
    }

    // Job 73: in the table the server's ball info opens Ballinko; the drop's path ends in bucket 4 and pays 5,000.
    [Fact]
    public void BallinkoInTheTableDropsTheBallAndPays()
    {
        using (var p = Run("ballinko.server", "until ballinko_heat_pro 90\nclick lobby/btnQuickStart\nuntil ballinko_heat 40\nwait 1\ndump\n" +
            "click ballinko_heat/normal/ballinkoButtons0\nclick ballinko_heat/normal/ballinkoButtons1\nuntil ballinko_pro_reward 15\nwait 1\ndump\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("bucketTexts0 Text \"2万\"", After(p.Output, 1));
            Assert.Contains("textBall Text \"1\"", After(p.Output, 1));
            var dump = After(p.Output, 2);
            Assert.Contains("textGold Text \"5000\"", dump);
            Assert.Contains("text Text \"5,000\"", dump);
            Assert.Equal(1, p.Received("get_pinball_path"));
        }
    }

    // Ballinko's path rule: the server's replay bytes give the ball's positions (shorts /10) and its collisions.
    [Fact]
    public void BallTrackReadsTheReplay()
    {
        var s = new MemoryStream();
        var w = new BinaryWriter(s);
        foreach (var i in new[] { 1, 2, 7 }) w.Write(i);
        w.Write(1f); w.Write(300f);
        foreach (var i in new[] { 2, 0, 1, (int)EFixedBallType.RewardA, 0, 3, 1, (int)EFixedBallType.White, 5, 1, 2 }) w.Write(i);
        w.Write((short)15); w.Write((short)-20); w.Write((short)0); w.Write((short)100);
        var t = new BallTrack();
        t.Parse(s.ToArray());
        Assert.Equal(7, t.DeadIndex);
        Assert.Equal(3, t.GetRewardBallTriggerNum(EFixedBallType.RewardA));
        Assert.Equal(0, t.GetRewardBallTriggerNum(EFixedBallType.RewardB));
        Assert.Throws<ArgumentException>(() => t.GetRewardBallTriggerNum(EFixedBallType.ObstacleBall));
        Assert.Equal(EFixedBallType.White, t.TrackEvents.Single().BallType);
        Assert.Equal(1, t.TrackEvents[0].Frame);
        Assert.Equal(new UnityEngine.Vector2(1.5f, -2f), t.TrackPositions[0]);
        Assert.Equal(10f, t.TrackPositions[1].y);
    }
}
