using System.IO;
using Xunit;

// Issue 10's skills at the table from the program's start: the guest login -> lobby -> room 1 -> table_info
// (tests/data/skills.server), then each skill's button; the server's answers (job lines below) drive it.
public class SkillsTests
{
    public static readonly string Server = File.ReadAllText(Path.Combine(Play.Root, "tests", "data", "skills.server"));
    public const string AtTable = "until btnQuickStart 90\nwait 2\nclick lobby_mode_new/room1\nuntil player_property 30\nwait 1\n";

    // the dump after the last "> dump"
    public static string Last(Play p) => p.Output.Substring(p.Output.LastIndexOf("> dump"));

    // Job 27: lock (5101) -> focus_use and the bag's chg (5 -> 4 locks); a touched fish is locked (focus_fish), the cannon
    // fires at it and the catch is verified; focus_release ends the skill.
    [Fact]
    public void LockUsesAnItemAndFiresAtTheTouchedFish()
    {
        var script = Server + "on table_call:skill:use: send [{\"cmd\":\"focus_use\",\"result\":{\"reason\":0,\"seatId\":1,\"useDmd\":0}},{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13101\":4}}}]\n"
            + "on table_call:skill:fish: send {\"cmd\":\"focus_fish\",\"result\":{\"seatId\":1,\"fId\":${params.fId}}}\n"
            + "on table_call:skill:fish: after 3s send {\"cmd\":\"focus_release\",\"result\":{\"seatId\":1}}\n";
        using (var p = new Play(script).Run(AtTable + "click skills/lock\nwait 0.5\ntouch 640 360 touch\nwait 1.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Equal(1, p.Received("\"subAction\":\"use\",\"skillId\":5101"));
            Assert.Equal(1, p.Received("\"subAction\":\"fish\",\"skillId\":5101,\"fId\":1"));
            Assert.True(p.Received("catch_verify") > 0, p.Log);
            Assert.Contains("lock Button\n        numText Text \"4\"", Last(p));
        }
    }

    // Job 28: freeze (5102) -> skill_freeze stops the fish lines and starts the cool-down (2 -> 1 freezes); freeze_release ends it.
    [Fact]
    public void FreezeStopsTheFishUntilReleased()
    {
        var script = Server + "on table_call:skill:use: send [{\"cmd\":\"skill_freeze\",\"result\":{\"reason\":0,\"seatId\":1,\"useDmd\":0,\"frozenTime\":1001}},{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"itm\":{\"item:13102\":1}}}]\n"
            + "on table_call:skill:use: after 2s send {\"cmd\":\"freeze_release\",\"result\":{\"releaseTime\":1003}}\n";
        using (var p = new Play(script).Run(AtTable + "click skills/freeze\nwait 1\ndump\nwait 2\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Equal(1, p.Received("\"subAction\":\"use\",\"skillId\":5102"));
            var frozen = p.Output.Substring(p.Output.IndexOf("> dump"));
            Assert.Contains("freeze Button\n        numText Text \"1\"\n        maskImage Image fill=0.", frozen);
            Assert.Contains("freeze Button\n        numText Text \"1\"\n        maskImage Image fill=0\n", Last(p));
        }
    }

    // Job 29: fury (5104) with no fury item and VIP 1 is refused by the client (VIP 3 needed to pay diamonds): nothing is sent.
    [Fact]
    public void FuryWithoutItemNeedsVip3()
    {
        using (var p = new Play(Server).Run(AtTable + "click skills/fury\nwait 0.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("tips Text \"string_xuyaoVIP3cainenggoumaikuangbaojinengo\"", Last(p));
            Assert.Equal(0, p.Received("\"action\":\"skill\""));
        }
    }

    // Job 30: summon (5103) -> magicLamp uses the last lamp (the button then shows its diamond price) and the summoned group swims in.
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
}
