using System.IO;
using System.Linq;
using Xunit;

// The arena from the program's start: the lobby's login (lobby_jobs.server, room 28010 listed: the dock
// shows the arena button) and tests/data/arena.server: the match list, today's ranking, the hall of fame, yesterday's
// ranking, the challenge, the table with 3 bullets whose catch scores 120, and the match result 14 s after entering.
[Collection("play")]
public class ArenaTests
{
    /// <summary>
    /// The lobby's own "on catch_verify" rules are dropped, so only arena.server's catch_verify
    /// rules answer at the table; extra goes last, after the arena rules.
    /// </summary>
    static string Script(string extra = "") =>
        string.Join("\n", Play.Example("lobby_jobs.server").Split('\n').Where(l => !l.StartsWith("on catch_verify")))
        + File.ReadAllText(Path.Combine(Play.Root, "tests", "data", "arena.server")) + extra;

    /// <summary>
    /// Waits up to 90 s for the lobby's quick start button, then opens the arena from the dock.
    /// </summary>
    const string Lobby = "until btnQuickStart 90\nwait 3\nclick arena_btn\nwait 1\n";

    /// <summary>
    /// Returns the dump from the node's line to the end, so later siblings are searched too; a
    /// missing node makes Substring(-1) throw instead of failing an assertion.
    /// </summary>
    static string Part(string dump, string name) => dump.Substring(dump.IndexOf("  " + name + "\n"));

    // The arena button opens the lobby (today's top 3 and score lines, the player's score and rank); its rule,
    // hall of fame and yesterday tabs; the match tab's rank 5 reward is claimed (match_reward); the challenge loads
    // scene game on the arena path (match_enter for room 28010); score and bullets show, the 3 bullets are spent (the
    // 4th touch does not fire), and match_result ends it with the rank's reward (stubs/Player/examples/arena.play).
    [Fact]
    public void ArenaFromTheDockToTheEnd()
    {
        using (var p = new Play(Script()).Run(Play.Example("arena.play")))
        {
            // The message carries the player's output and the server log, so a failed run shows
            // both.
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            var lobby = Part(p.Dump(0), "arena_main");
            // The three lines must be adjacent at these indents: one score line's score, name and
            // reward together.
            Assert.Contains("textScore Text \"9100\"\n              cellName Text \"鲨鱼王\"\n              textNum Text \"x500\"", lobby);
            Assert.Contains("cellName Text \"前10名所需积分\"", lobby);
            Assert.Contains("textRank Text \"57\"", lobby);
            Assert.Contains("text2", Part(p.Dump(1), "arena_rule"));
            Assert.DoesNotContain("text1", Part(p.Dump(1), "arena_rule"));
            Assert.Contains("textDate Text \"05.26-06.01\"", p.Dump(2));
            Assert.Contains("cellName Text \"昨日冠军\"", Part(p.Dump(3), "arena_yest"));
            Assert.Contains("reward Text \"3个锁定\"", p.Dump(4)); // yesterday's rank 5 claimed: match_reward shows 3 locks
            Assert.Contains("reward_5", p.Dump(4));
            Assert.Equal(1, p.Received("\"instId\":\"m-1\""));
            Assert.Contains("btnText Text \"挑战\"", p.Dump(4));
            // Exactly one match_enter for room 28010 reaches the server; a second challenge
            // request fails this.
            Assert.Single(p.Log.Split('\n'), l => l.Contains("] recv ") && l.Contains("\"match_enter\"") && l.Contains("\"roomId\":28010"));
            Assert.Contains("textBullet Text \"3\"", p.Dump(5));
            Assert.Contains("Text_Score Text \"880\"", p.Dump(5)); // the rival's score by his cannon
            Assert.Contains("arena_bullet_use_up", p.Dump(6));
            Assert.Contains("textScore Text \"120\"", p.Dump(6));
            Assert.Contains("textBullet Text \"0\"", p.Dump(6));
            // Three shots verified: the 4th touch after the bullets ran out sent nothing.
            Assert.Equal(3, p.Received("fire_verify"));
            var end = Part(p.Dump(7), "arena_end");
            Assert.Contains("rank Text \"8\"", end);
            Assert.Contains("rewardNum Text \"x100\"", end); // rank 4-10
        }
    }

    // The challenge checks the scene's minimum gold (ct_scene arena: 50000): with 30000 it is refused with a message
    // and match_enter is never sent.
    [Fact]
    public void ChallengeNeedsTheGold()
    {
        // The lobby's user_info line, copied with 30000 gold in place of 52000, is appended after
        // the arena rules.
        var poor = Play.Example("lobby_jobs.server").Split('\n').First(l => l.Contains("\"cmd\":\"user_info\""))
            .Replace("\"chip\":52000", "\"chip\":30000") + "\n";
        using (var p = new Play(Script(poor)).Run(Lobby + "click arena_main/btnMatch\nwait 1\nclick arena_reward_cell/btn#1\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("tips Text \"非常抱歉，您需要持有至少100000金币才能报名参加大奖赛哦~\"", p.Dump(0));
            // The refusal comes before any request: not one match_enter is sent.
            Assert.Equal(0, p.Received("match_enter"));
        }
    }
}
