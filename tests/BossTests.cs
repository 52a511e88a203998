using Xunit;

// The bosses and the level-up at the table from the program's start (tests/data/skills.server): the server's pushes drive the views.
public class BossTests
{
    // boss_warning -> GameEffect.BossComing: the warning banner blinks on the effect root, then goes.
    [Fact]
    public void BossWarningBannerComesAndGoes()
    {
        // The warning is pushed 3 s after quick_start, so it lands once the player is at the
        // table.
        var script = SkillsTests.Server + "on game:quick_start: after 3s send {\"cmd\":\"boss_warning\",\"result\":{\"gameId\":44,\"fishType\":1501}}\n";
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\nuntil boss_coming 30\ndump\nwait 3\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // The first dump must show the banner with its img child at this depth.
            Assert.Contains("    boss_coming\n      img\n", p.Output);
            // Three seconds later the banner is gone from the later dump.
            Assert.DoesNotContain("boss_coming", SkillsTests.Last(p));
        }
    }

    // My hit on the big monster (big_nian_lose_hp naming fish 1: 800 gold, 4 diamonds) drops its rewards from
    // the fish as a catch does (big_monster_drop): the coins and diamonds fly to the seat and are paid.
    [Fact]
    public void BigMonsterHitDropsItsRewards()
    {
        // The hit names the player (catchUserId 10001) and fish 1; the rewards list is what gets
        // dropped and paid.
        var script = SkillsTests.Server + "on game:quick_start: after 3s send {\"cmd\":\"game\",\"result\":{\"action\":\"big_nian_lose_hp\",\"gameId\":2011,\"catchUserId\":10001,"
            + "\"lose\":20000,\"fishId\":1,\"leftHp\":980000,\"rewards\":[{\"name\":\"user:chip\",\"count\":800},{\"name\":\"user:diamond\",\"count\":4}]}}\n";
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\nuntil gold_fly 30\ndump\nwait 4\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // Both flying effects sit side by side, gold first, in the first dump.
            Assert.Contains("    gold_fly\n    diamond_fly\n", p.Dump(0));
            // 52800 and 34 are the totals once the 800 gold and 4 diamonds land, adjacent at these
            // indents.
            Assert.Contains("Text_Gold Text \"52800\"\n        Text_Diamond Text \"34\"", SkillsTests.Last(p));
        }
    }

    // lvup -> the level-up panel (level 4: 5 diamonds, 2 locks, 1 freeze); the server's chg pays the diamonds and
    // the get button closes the panel.
    [Fact]
    public void LevelUpPanelPaysOut()
    {
        // lvup and chg are pushed together as one array: the panel shows lvup's gain (5, 2, 1)
        // while the counters take chg's totals (35 diamonds, 7 locks, 3 freezes).
        var script = SkillsTests.Server + "on game:quick_start: after 3s send [{\"cmd\":\"lvup\",\"result\":{\"gameId\":44,\"userId\":10001,\"uLv\":4,\"gain\":{\"chip\":0,\"dmd\":5,\"item:13101\":2,\"item:13102\":1}}},"
            + "{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13101\":7,\"item:13102\":3},\"ud\":{\"diamond\":35}}}]\n";
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\nuntil level_up 30\nwait 0.5\ndump\nclick level_up/btnGet\nwait 2\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // The panel's level and its three counts, in this order and adjacent.
            Assert.Contains("textLevel Text \"4\"\n      count1 Text \"5\"\n      count2 Text \"2\"\n      count3 Text \"1\"", p.Output);
            var last = SkillsTests.Last(p);
            // The get button has closed the panel.
            Assert.DoesNotContain("level_up", last);
            Assert.Contains("Text_Diamond Text \"35\"", last);
            Assert.Contains("lock Button\n        numText Text \"7\"", last);
        }
    }

    /// <summary>
    /// boss.server's rules are appended after skills.server's.
    /// </summary>
    public static readonly string Server = SkillsTests.Server + System.IO.File.ReadAllText(System.IO.Path.Combine(Play.Root, "tests", "data", "boss.server"));

    // Boss 1502 swims in (add_group boss_1502) and is caught in 2 rounds (+1): each round's wave is shown to the
    // server (boss_round_show), whose round_catch_gain rolls on the boss's round gain panel; then the big win shows the gain.
    [Fact]
    public void BossRoundsRollTheGainThenBigWin()
    {
        using (var p = new Play(Server).Run("until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\nuntil panel_round_rolling_number 40\nwait 4\ndump\nuntil gold_bigwin 20\nwait 2.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            var rounds = p.Dump(0);
            // The round panel hangs under panel_1502 and has rolled to 1,500 by this dump.
            Assert.Contains("panel_1502\n        panel_round_rolling_number\n          text \"1,500\"", rounds);
            // No node named 1502 sits at this depth in the round dump.
            Assert.DoesNotContain("\n      1502\n", rounds);
            // Two rounds plus one: three boss_round_show reports reach the server.
            Assert.Equal(3, p.Received("\"action\":\"boss_round_show\""));
            Assert.Contains("gold_bigwin\n      text Text \"3,000\"", p.Dump(1));
        }
    }
}
