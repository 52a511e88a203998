using Xunit;

// Issue 21: first-commit classes that nothing reached, joined to the prefabs the program loads (data/prefabs.txt).
[Collection("play")]
public class SweepTests
{
    // The login's privacy link opens Legal (its web view on the privacy page); in the lobby the assistant button
    // (BtnAssistant) shows the server's customer-service words, the lucky-strike button (BtnLuckyStrike) the activity centre,
    // and the Corsair map's level button the level panel (CorsairLevel, its CorsairLevelItems: level 1 open, the server's chips).
    [Fact]
    public void JoinedButtonsOpenTheirWindows()
    {
        using (var p = new Play(Play.Example("login.server")).Run("until privacytipView 60\nclick login/privacytipView/privacyBtn\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("webView WebView http://127.0.0.1:", p.Dump(0));
            Assert.Contains("/agreement/policy.html?t=", p.Dump(0));
        }
        var script = Play.Example("lobby_jobs.server").Replace("\"communicate\":\"\"", "\"communicate\":\"客服微信 fish\"") + Play.Example("corsair.server");
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 3\nclick lobby/btnAssistant\nwait 1\ndump\nclick lobby/btnLuckyStrike\nwait 4\ndump\n" +
            "click lobby/btnCorsair\nwait 2\nclick main/btnLevel\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("Text \"客服微信 fish\"", p.Dump(0));
            Assert.Contains("\n    activity\n      scrollView", p.Dump(1));
            var level = p.Dump(2).Substring(p.Dump(2).IndexOf("corsair_level"));
            Assert.Contains("level1\n            gainText Text \"100,000\"", level);
            Assert.Contains("levelRewardText Text \"1\"\n            stateIcon1", level);
            Assert.Contains("level6\n            gainText Text \"1,000,000\"", level);
        }
    }
}
