using Xunit;

// Issue 11 at the table from the program's start (tests/data/skills.server): the server's pushes drive the views.
public class BossTests
{
    // Job 36: boss_warning -> GameEffect.BossComing: the warning banner blinks on the effect root, then goes.
    [Fact]
    public void BossWarningBannerComesAndGoes()
    {
        var script = SkillsTests.Server + "on game:quick_start: after 3s send {\"cmd\":\"boss_warning\",\"result\":{\"gameId\":44,\"fishType\":1501}}\n";
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\nuntil boss_coming 30\ndump\nwait 3\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("    boss_coming\n      img\n", p.Output);
            Assert.DoesNotContain("boss_coming", SkillsTests.Last(p));
        }
    }

    // Job 39: lvup -> the level-up panel (level 4: 5 diamonds, 2 locks, 1 freeze); the server's chg pays the diamonds and
    // the get button closes the panel.
    [Fact]
    public void LevelUpPanelPaysOut()
    {
        var script = SkillsTests.Server + "on game:quick_start: after 3s send [{\"cmd\":\"lvup\",\"result\":{\"gameId\":44,\"userId\":10001,\"uLv\":4,\"gain\":{\"chip\":0,\"dmd\":5,\"item:13101\":2,\"item:13102\":1}}},"
            + "{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13101\":7,\"item:13102\":3},\"ud\":{\"diamond\":35}}}]\n";
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\nuntil level_up 30\nwait 0.5\ndump\nclick level_up/btnGet\nwait 2\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("textLevel Text \"4\"\n      count1 Text \"5\"\n      count2 Text \"2\"\n      count3 Text \"1\"", p.Output);
            var last = SkillsTests.Last(p);
            Assert.DoesNotContain("level_up", last);
            Assert.Contains("Text_Diamond Text \"35\"", last);
            Assert.Contains("lock Button\n        numText Text \"7\"", last);
        }
    }
}
