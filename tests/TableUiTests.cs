using System.IO;
using Xunit;

// Issue 10's table UI from the program's start (tests/data/skills.server + table_ui.server): the cannon upgrade, the menu,
// the fish book, the emoji, and the special kill effects (gold bomb, Buddha palm, dragon plate).
public class TableUiTests
{
    static readonly string Server = SkillsTests.Server + File.ReadAllText(Path.Combine(Play.Root, "tests", "data", "table_ui.server"));

    // Job 25: 30 diamonds >= 20 for 2105 -> 2110: the panel sends gup; the answer changes the cannon (10), the server's chg
    // takes the diamonds and pays 1000 gold; the next step (50 diamonds) is out of reach: a second click sends nothing.
    [Fact]
    public void CannonUpgradeSpendsDiamondsThenTooFewSendNothing()
    {
        using (var p = new Play(Server).Run(SkillsTests.AtTable + "dump\nclick dock_game/weapon_upgrade/panel\nwait 2\nclick dock_game/weapon_upgrade/panel\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("textDiamond Text \"30/20\"\n      textMulpitle Text \"10\"", p.Dump(0));
            Assert.Equal(1, p.Received("\"action\":\"gup\""));
            var last = SkillsTests.Last(p);
            Assert.Contains("reward Text \"1000\"", last);
            Assert.Contains("textMultiple Text \"10\"", last);
            Assert.Contains("Text_Gold Text \"53000\"\n        Text_Diamond Text \"10\"", last);
            Assert.Contains("textDiamond Text \"10/50\"\n      textMulpitle Text \"20\"", last);
        }
    }
}
