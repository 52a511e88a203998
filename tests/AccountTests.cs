using System.IO;
using System.Linq;
using Xunit;

// From the program's start: the account choice after going back to the login screen signed in, the
// real-name certification (the lobby pop-up queue's form, the play-time limit) and the back key on the desktop.
[Collection("play")]
public class AccountTests
{
    static Play Run(string server, string play) => new Play(server).Run(Play.Example(play));

    // the lobby comes 1 s after the login's answers, as after a real loading: the real-name answer (HTTP) is in by then
    static string Lobby(string extra) => Play.Example("lobby.server").Replace("on bind_user: send {\"cmd\":\"room_list\"", "on bind_user: after 1s send {\"cmd\":\"room_list\"")
        + Play.Example(extra);

    /// <summary>
    /// Counts log lines that start with "http " and contain every part, so one request line must
    /// match all the given fragments.
    /// </summary>
    static int Http(Play p, params string[] parts) => p.Log.Split('\n').Count(l => l.StartsWith("http ") && parts.All(l.Contains));

    // Account choice: lbtoken lists two accounts; 10021's game server is down (getconn 500): back to the login
    // screen, still signed in; the start view's customer service button opens AIHelp; its other accounts lists
    // both with their names (the list's close only hides it: no sign-in starts); the second one's token signs in and
    // reaches the lobby as 10022.
    [Fact]
    public void ChoosesAnotherAccountAfterGoingBackToLogin()
    {
        // Points the choice script's "send @" lines at files under login/ before it runs.
        using (var p = Run(Play.Example("login/choice.server").Replace("send @", "send @login/"), "login/choice.play"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("AIhelpService: customer service for Xiaoyu (10021)", p.Output);
            Assert.DoesNotContain("accountPanel", p.Dump(0));
            Assert.Contains("otherBtn Button", p.Dump(0));
            Assert.Contains("userTxt Text \"10021 (Xiaoyu) Lv3\"", p.Dump(1));
            Assert.Contains("userTxt Text \"10022 (Dayu) Lv9\"", p.Dump(1));
            Assert.Equal(1, Http(p, "lbtoken?", "token=tk-10022"));
            // 10021 must never be bound: its game server answered getconn with 500, so the player
            // went back to the login screen.
            Assert.Equal(0, p.Received("\"bind_user\",\"params\":{\"userId\":10021"));
            Assert.Equal(1, p.Received("\"bind_user\",\"params\":{\"userId\":10022"));
            Assert.Contains("textName Text \"Player10022\"", p.Dump(2));
        }
    }

    // Certification and the pop-up queue: not certified -> after Ballinko the queue opens the certification form
    // (30 minutes left); a wrong ID number is refused before any request; the right one certifies, the reward cmd
    // closes the form, the dock's certification button goes and the queue goes on to the hall notice.
    [Fact]
    public void CertificationFormInThePopupQueue()
    {
        using (var p = Run(Lobby("certification.server"), "certification.play"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            // The countdown may have ticked once before the dump, so 29:xx passes as well as
            // 30:00.
            Assert.Matches("textLeftTime Text \"(30:00|29:[0-5][0-9])\"", p.Dump(0));
            Assert.Contains("btnCertification", p.Dump(0));
            // The wrong ID number must never reach HTTP; only the one ending in X is sent, with
            // the name URL-encoded.
            Assert.Equal(0, Http(p, "idcard=110105194912310021"));
            Assert.Equal(1, Http(p, "doCertification?", "idcard=11010519491231002X", "name=%E5%BC%A0%E4%B8%89"));
            Assert.Equal(1, p.Received("\"certificationReward\""));
            var last = p.Dump(1);
            Assert.Contains("webView WebView", last);
            Assert.DoesNotContain("certification", last);
            Assert.DoesNotContain("btnCertification", last);
        }
    }

    // In a room, not certified: the dock's button opens the form (its back button shown: new_certification); its
    // close asks first: "back" keeps the form, "exit" closes both; the back button closes it.
    [Fact]
    public void CertificationInARoomAsksBeforeClosing()
    {
        // Marks the table player as not certified with 1800 s left, and makes the server push
        // game_data with new_certification when the hall notice is asked for, so the form shows
        // its back button.
        var script = File.ReadAllText(Path.Combine(Play.Root, "tests", "data", "skills.server"))
            .Replace("\"verified\":true,\"is_adult\":true,\"age\":30,\"nextCheckTime\":600}", "\"verified\":false,\"is_adult\":false,\"age\":0,\"nextCheckTime\":600,\"remaining_time\":1800}")
            + "\non user:hallNotice: send {\"cmd\":\"game_data\",\"result\":{\"gameId\":9999,\"userId\":10001,\"gdata\":{\"new_certification\":1,\"menuWords\":{\"communicate\":\"\"}}}}\n";
        using (var p = new Play(script).Run(SkillsTests.AtTable + "click btnCertification\nuntil step1 5\nclick certification/btnClose\nwait 0.5\ndump\n" +
            "click auth_limit_tip1/loginLimit/btnBackAuth\nwait 0.5\ndump\nclick certification/btnClose\nwait 0.5\nclick auth_limit_tip1/loginLimit/btnExitGame\n" +
            "wait 0.5\ndump\nclick btnCertification\nuntil step1 5\nclick certification/btnBack\nwait 0.5\ndump\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("loginLimit", p.Dump(0));
            // After "back" the limit tip is gone but the form (step1) stays open.
            Assert.DoesNotContain("auth_limit_tip1", p.Dump(1));
            Assert.Contains("step1", p.Dump(1));
            // After "exit" both the tip and the form are gone.
            Assert.DoesNotContain("auth_limit_tip1", p.Dump(2));
            Assert.DoesNotContain("step1", p.Dump(2));
            Assert.DoesNotContain("step1", p.Dump(3));
        }
    }

    // The recharge limit: not certified and short of conch, a pack's conch prompt goes to the conch tab with the
    // certification tip, whose "certify now" opens the form.
    [Fact]
    public void ShortOfConchTheTipOpensCertification()
    {
        // Cuts conch from 100 to 10 so the pack cannot be afforded, and makes getCertificationInfo
        // answer "not certified" with 1800 s left.
        var script = Play.Example("shop.server").Replace("\"conch\":100,", "\"conch\":10,")
            + "\nhttp fish3d/user/getCertificationInfo: {\"result\":{\"code\":0,\"result\":{\"verified\":false,\"is_adult\":false,\"age\":0,\"nextCheckTime\":600,\"remaining_time\":1800}}}\n";
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 2\nclick lobby/btnGold\nclick charge/btnClose\nwait 1\nclick shop/btnGold\nwait 1\n" +
            "click shop_item/btnItem\nclick message_box/btnOk\nuntil rechargeLimit 5\nclick auth_limit_tip1/rechargeLimit/btnAuthNow\nwait 1\ndump\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("step1", p.Dump(0));
            Assert.DoesNotContain("auth_limit_tip1", p.Dump(0));
            // Opening the certification form must not buy anything.
            Assert.Equal(0, p.Received("store_fish"));
        }
    }

    // Limits: a certified minor out of today's time: the queue stops at the limit tip (no Ballinko step); its
    // exit closes the connection and goes back to the login screen.
    [Fact]
    public void PlayTimeLimitGoesBackToLogin()
    {
        using (var p = Run(Lobby("auth_limit.server"), "auth_limit.play"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("btnExit Button", p.Dump(0));
            // The server log goes into the failure message, since a stray get_pinball is a
            // server-side event.
            Assert.True(0 == p.Received("get_pinball"), p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("scene_login", p.Dump(1));
            Assert.DoesNotContain("lobby", p.Dump(1));
        }
    }

    // Back key: Escape closes the certification form (the queue goes on to the notice), then the notice;
    // Escape on the bare lobby does nothing on the desktop (no exitSdk) and the program runs on.
    [Fact]
    public void EscapeClosesTheTopWindowThenNothing()
    {
        using (var p = Run(Lobby("certification.server"), "backkey.play"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("webView WebView", p.Dump(0));
            Assert.DoesNotContain("step1", p.Dump(0));
            // Only the text before UIRoot is searched for "notice"; if UIRoot is absent, IndexOf
            // gives -1 and Substring throws.
            Assert.DoesNotContain("notice", p.Dump(1).Substring(0, p.Dump(1).IndexOf("UIRoot")));
            Assert.Contains("lobby_mode_new", p.Dump(1));
            // On the desktop Escape on the bare lobby must not quit the program.
            Assert.DoesNotContain("Application.Quit", p.Output);
            // Escape closed the form without submitting, so no certification request was made.
            Assert.Equal(0, Http(p, "doCertification"));
        }
    }
}
