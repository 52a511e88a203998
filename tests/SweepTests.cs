using Xunit;

// First-commit classes that nothing reached, joined to the prefabs the program loads (data/prefabs.txt).
[Collection("play")]
public class SweepTests
{
    // The login's privacy link opens Legal (its web view on the privacy page); in the lobby the assistant button
    // (BtnAssistant) shows the server's customer-service words, the lucky-strike button (BtnLuckyStrike) the activity centre,
    // and the Corsair map's level button the level panel (CorsairLevel, its CorsairLevelItems: level 1 open, the server's chips);
    // the authentication button opens Authentication, whose ID form is certified by the SDK's doCertification.
    [Fact]
    public void JoinedButtonsOpenTheirWindows()
    {
        // The privacy link is clicked here, not agree.
        using (var p = new Play(Play.Example("login.server")).Run("until privacytipView 60\nclick login/privacytipView/privacyBtn\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("webView WebView http://127.0.0.1:", p.Dump(0));
            Assert.Contains("/agreement/policy.html?t=", p.Dump(0));
        }
        // lobby_jobs.server's empty communicate text is filled in so the assistant has words to
        // show; the appended http line answers doCertification with code 0.
        var script = Play.Example("lobby_jobs.server").Replace("\"communicate\":\"\"", "\"communicate\":\"客服微信 fish\"") + Play.Example("corsair.server")
            + "http fish3d/user/doCertification: {\"result\":{\"code\":0}}\n";
        // Dumps are numbered in order: Dump(0) is the assistant, 1 the lucky strike, 2 the Corsair
        // levels, 3 the state after certification.
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 3\nclick lobby/btnAssistant\nwait 1\ndump\nclick lobby/btnLuckyStrike\nwait 4\ndump\n" +
            "click lobby/btnCorsair\nwait 2\nclick main/btnLevel\nwait 1\ndump\nclick corsair_level/btnClose\nclick main/btnClose\nwait 2\n" +
            "click lobby/btnAuthentication\nwait 1\ntype authentication/user_name 张三\ntype authentication/icard 11010519491231002X\nclick authentication/card_panel/btnOk\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("Text \"客服微信 fish\"", p.Dump(0));
            Assert.Contains("\n    activity\n      scrollView", p.Dump(1));
            // The dump is cut at corsair_level so the level texts cannot match something earlier
            // in it.
            var level = p.Dump(2).Substring(p.Dump(2).IndexOf("corsair_level"));
            Assert.Contains("level1\n            gainText Text \"100,000\"", level);
            Assert.Contains("levelRewardText Text \"1\"\n            stateIcon1", level);
            Assert.Contains("level6\n            gainText Text \"1,000,000\"", level);
            // The typed ID goes out exactly once.
            Assert.Equal(1, p.Received("idcard=11010519491231002X"));
            Assert.Contains("tips Text \"恭喜您实名认证通过，奖励已发送至您的邮箱，请注意查收！\"", p.Dump(3));
            Assert.DoesNotContain("authentication", p.Dump(3));
        }
    }

    // The mini game card 8201 opens the phantom chief's chest game (PhantomChief, its five PhantomChiefBoxes): the picked box
    // asks the server (draw, loc 2) and shows its 800, the others their shares; the spin button spins to the big win.
    [Fact]
    public void PhantomChiefChestGameIsPlayed()
    {
        // mini_game.server's card becomes 8201, and its draw answer becomes an unfinished 800
        // (isEnd 0) instead of a finished 1300, so the spin is still to come.
        var script = SkillsTests.Server + System.IO.File.ReadAllText(System.IO.Path.Combine(Play.Root, "tests", "data", "mini_game.server"))
            .Replace("\"cardId\":8101", "\"cardId\":8201").Replace("\"win\":1300,\"totalWin\":1300,\"reward\":1,\"isEnd\":1", "\"win\":800,\"totalWin\":800,\"reward\":80,\"isEnd\":0")
            + "on table_call2:miniGame:spin: send {\"cmd\":\"miniGame_spin\",\"result\":{\"gameId\":44,\"seatId\":1,\"reason\":0,\"reward\":2,\"win\":1600,\"totalWin\":2400}}\n";
        using (var p = new Play(script).Run(SkillsTests.AtTable + "until minigame_card 10\nwait 4\nclick mini_game_card\nuntil phantom_chief 10\nwait 1\n" +
            "click phantom_chief/boxes2\nwait 7\ndump\nclick phantom_chief/btnStart\nuntil gold_bigwin 40\nwait 2.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Equal(1, p.Received("\"subAction\":\"draw\",\"loc\":\"2\",\"cardId\":8201"));
            Assert.Contains("boxes2 Button\n        ani\n        textScore Text \"+800\"\n      boxes3", p.Dump(0));
            Assert.Contains("btnStart Button\n      textScore Text \"800\"", p.Dump(0));
            Assert.Equal(1, p.Received("\"subAction\":\"spin\""));
            // The big win shows the spin's totalWin: 800 drawn + 1600 spun = 2400.
            Assert.Contains("gold_bigwin\n      text Text \"2,400\"", p.Dump(1));
        }
    }
}
