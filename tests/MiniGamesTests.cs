using System.IO;
using Xunit;

// The prize-pool lottery, mini games and robots at the table from the program's start (tests/data/skills.server
// with the job's own lines).
public class MiniGamesTests
{
    static string Data(string name) => File.ReadAllText(Path.Combine(Play.Root, "tests", "data", name));

    // the table with the lottery task at fishNum/5 bonus fish and a pool of 150,000 (grade 2)
    static string Lottery(int fishNum) => SkillsTests.Server.Replace("\"seatNum\":4,", "\"seatNum\":4,\"lotteryFishNum\":" + fishNum + ",\"lotteryPool\":150000,")
        + "on table_call2:lottery_task: send [{\"cmd\":\"lottery_task\",\"result\":{\"gameId\":44,\"userId\":10001,\"seatId\":1,\"reason\":0,\"reward\":{\"level\":1,\"prize\":\"prize3\"}}},"
        + "{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"ud\":{\"chip\":62000}}}]\n";

    /// <summary>
    /// Opens the lottery from the table and dumps once; that dump is Dump(0) in both lottery jobs.
    /// </summary>
    const string OpenLottery = SkillsTests.AtTable + "click game_ui_lottery/btnLottery\nwait 1\ndump\nclick lottery_window/mainButton\nwait 0.5\n";

    // 5/5 bonus fish -> the window offers the grade-2 draw; its confirmation sends lottery_task, the picked card
    // shows the server's prize3 (10,000), the others the rest; continue leaves the prize card and the chg's gold.
    [Fact]
    public void LotteryCardIsDrawnAndPaid()
    {
        using (var p = new Play(Lottery(5)).Run(OpenLottery + "click message_box/btnOk\nwait 3\nclick lottery_window/card2\nwait 2\ndump\nclick lottery_window/btnContinue\nwait 3\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("mainBtnText Text \"点击抽奖\"", p.Dump(0));
            Assert.Equal(1, p.Received("\"action\":\"lottery_task\""));
            // Dump 1 is taken after card2 is picked, dump 2 after continue.
            Assert.Contains("card2 Button\n        name Text \"金币\"\n        ani\n        num Text \"10000\"", p.Dump(1));
            var last = p.Dump(2);
            Assert.DoesNotContain("lottery_window", last);
            Assert.Contains("lottery_card\n      name Text \"金币\"\n      ani\n      num Text \"10000\"", last);
            Assert.Contains("Text_Gold Text \"62000\"", last);
        }
    }

    // Lottery refused: with 3/5 bonus fish the main button only shows the bonus fish (fish book); no draw is asked for.
    [Fact]
    public void LotteryBeforeTheTaskIsCompleteIsNotDrawn()
    {
        using (var p = new Play(Lottery(3)).Run(OpenLottery + "click lottery_window/toggle4\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("fishSlideText Text \"3/5\"", p.Dump(0));
            Assert.Contains("mainBtnText Text \"查看奖金鱼\"", p.Dump(0));
            Assert.Contains("\n    fish_book", p.Dump(1));
            // Before the click, the pool's grade-2 tab is on. Afterwards only the clicked toggle4
            // is on, because the toggles form one group.
            Assert.Contains("toggle2 Toggle on", p.Dump(0)); // the pool's grade tab, then the one clicked (one group)
            Assert.Contains("toggle2 Toggle off\n      toggle3 Toggle off\n      toggle4 Toggle on", p.Dump(1).Replace("\r", ""));
            Assert.Equal(0, p.Received("\"action\":\"lottery_task\""));
        }
    }

    // A caught fish drops a mini game card; the card starts the mermaid game (8101), the picked coin shows the
    // server's 1,300 and the game ends in a big win of 1,300 paid by the server's chg.
    [Fact]
    public void MermaidGameIsPlayedToItsReward()
    {
        using (var p = new Play(SkillsTests.Server + Data("mini_game.server")).Run(SkillsTests.AtTable
            + "until minigame_card 10\nwait 4\nclick mini_game_card\nuntil mermaid 10\nwait 1\nclick mermaid/coins3\nwait 2\ndump\nuntil gold_bigwin 15\nwait 2.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // All miniGame requests minus the draws leaves exactly one: the request that starts
            // the game.
            Assert.Equal(1, p.Received("\"action\":\"miniGame\"") - p.Received("\"subAction\":\"draw\""));
            Assert.Equal(1, p.Received("\"subAction\":\"draw\",\"loc\":\"3\",\"cardId\":8101"));
            Assert.Contains("coins3 Button\n        ani\n        textReward Text \"+1300\"", p.Dump(0));
            Assert.Contains("gold_bigwin\n      text Text \"1,300\"", p.Dump(1));
            Assert.Contains("Text_Gold Text \"53330\"", p.Dump(1));
        }
    }

    // Seat 2 is this client's robot: told to fire, it shoots (fire_verify for seat 2), its broadcast shots fly and
    // the host verifies its catch (catch_verify for seat 2).
    [Fact]
    public void HostedRobotSeatFires()
    {
        using (var p = new Play(SkillsTests.Server + Data("robot.server")).Run(SkillsTests.AtTable + "wait 3.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // More than three shots in the 3.5 s wait shows the robot keeps firing, not just once.
            Assert.True(p.Received("\"cmd\":\"fire_verify\",\"userId\":10001,\"tableId\":77,\"seatId\":2") > 3, p.Log);
            Assert.True(p.Received("\"cmd\":\"catch_verify\",\"userId\":10001,\"tableId\":77,\"seatId\":2") > 0, p.Log);
            Assert.Contains("bulletRoot\n      bullet_node_1\n      bullet_1\n", p.Dump(0));
            Assert.Contains("Text_Gold Text \"80000\"", p.Dump(0));
        }
    }
}
