using System.Text.RegularExpressions;
using Xunit;

// The lobby from the program's start: the auto login reaches the lobby on the stand-in server with the
// lobby's script (stubs/Player/examples/lobby_jobs.server); the player runs in its own process.
[Collection("play")]
public class LobbyTests
{
    /// <summary>
    /// Every job first waits for btnQuickStart to appear, then 3 more seconds, so its own steps
    /// start from a lobby whose start-up requests and pop-ups have settled.
    /// </summary>
    const string Lobby = "until btnQuickStart 90\nwait 3\n";

    /// <summary>
    /// extra is appended to the lobby's server script, so its lines add rules to it; the LED job
    /// adds an "on menu_list" rule this way.
    /// </summary>
    static Play Run(string steps, string extra = "") => new Play(Play.Example("lobby_jobs.server") + extra).Run(Lobby + steps);

    /// <summary>
    /// Runs from the last "&gt; dump" to the end of the output, with carriage returns dropped so
    /// "\n"-joined expectations match. The output must hold a dump: otherwise LastIndexOf gives -1
    /// and Substring throws.
    /// </summary>
    static string Last(Play p) => Regex.Replace(p.Output.Substring(p.Output.LastIndexOf("> dump")), @"\r", "");

    // The lobby shows the player's name, VIP and gold; its start asks the server for the menu and hall notice.
    // The hall data sent at bind_user (first fish day, automatic hall notice) outlives the login scene: the
    // hall notice pops by itself.
    [Fact]
    public void LobbyShowsThePlayer()
    {
        using (var p = Run("dump\n"))
        {
            // The failure message carries both the player's output and the server log, so one
            // failing run shows both sides.
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("  Popup\n    notice\n", Last(p));
            Assert.Contains("textName Text \"Guest10001\"", p.Output);
            Assert.Contains("textVIP Text \"1\"", p.Output);
            Assert.Contains("textGold Text \"52000\"", p.Output);
            // Received counts only what the server got, so this proves the lobby asked for the
            // menu rather than the server pushing it.
            Assert.True(p.Received("\"menu_list\"") > 0, p.Log);
            Assert.True(p.Received("\"hallNotice\"") > 0);
        }
    }

    // The menu button opens the server's menu; its first entry (btn_music) opens the settings with
    // quality 1 and fps 1 selected from PlayerPrefs and the volume sliders; the high quality asks first. The
    // lobby's back button asks before it quits. The mail entry's red dot (ui_common/notice, module_tip
    // message 2) shows, the check-in's is off, and no hall notice web view is built under them.
    [Fact]
    public void MenuOpensTheSettings()
    {
        using (var p = Run("click lobby/btnMenu\nwait 0.5\nclick lobby/menu/btn0\nwait 1\ndump\nclick setting/groupQuality/high\nwait 0.5\ndump\n"
            + "click message_box/btnCancel\nclick setting/anchor/btnClose\nwait 0.5\nclick lobby/btnBack\nwait 0.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("tips Text \"上调画质可能导致游戏卡顿，确定上调吗？\"", p.Dump(1));
            Assert.Contains("tips Text \"确定要退出游戏吗？\"", p.Dump(2));
            // Dump 0 is the settings before "high" is clicked, dump 1 the confirmation it asks
            // for, and dump 2 the back button's question.
            var d = p.Dump(0);
            Assert.Contains("btn6 Button", d);
            Assert.Contains("mid Toggle on", d);
            Assert.Contains("low Toggle off", d);
            Assert.Contains("fps40 Toggle on", d);
            Assert.Contains("sliderMusic Slider 1", d);
            // Matches the dump's indented tree: btn2's notice has no dot child and btn3's has one.
            // The indentation is part of the match, so moving these nodes a level breaks it.
            Assert.Contains("btn2 Button\n          notice\n        btn3 Button\n          notice\n            dot\n        btn4", d);
            // Splitting on "WebView" gives one more piece than there are matches, so 2 means
            // exactly one web view in the dump.
            Assert.Equal(2, d.Split(new[] { "WebView" }, System.StringSplitOptions.None).Length); // the hall notice that pops only
        }
    }

    // The dock places the arena button (room 28010 listed) on the left and the first-charge button on top.
    // module_tip_update lights the menu's dot (mail) and the activity dot (charge), not the check-in's.
    [Fact]
    public void DockIconsAndRedDots()
    {
        using (var p = Run("dump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            var d = Last(p);
            // Searching from dock_lobby onward keeps left01 and top01 matched inside the dock and
            // not elsewhere in the tree.
            var dock = d.Substring(d.IndexOf("dock_lobby"));
            Assert.Contains("left01\n        arena_btn", dock);
            Assert.Contains("top01\n        btnCharge", dock);
            Assert.Contains("noticeMenu\n        dot", d);
            Assert.Contains("noticeActivity\n        dot", d);
            // noticeCheckIn is followed straight by its sibling noticeMenu, so it has no dot
            // child.
            Assert.Contains("noticeCheckIn\n      noticeMenu", d);
        }
    }

    // Room 3 needs cannon 2110 (10x; the player has 2105) and is refused with a tip; room 2 loads scene game,
    // whose quick_start the server answers with the table.
    [Fact]
    public void RoomNeedsItsCannonThenLoadsTheGame()
    {
        using (var p = Run("click lobby_mode_new/room3\nwait 0.5\ndump\nclick lobby_mode_new/room2\nuntil player_battery 30\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("room3 Spine dark", p.Output);
            Assert.Contains("textTips Text \"需要10倍炮才能进入\"", p.Output);
            // No request with room 28003 was sent, so room 3 is refused on the client before it
            // asks the server.
            Assert.Equal(0, p.Received("\"roomId\":28003"));
            Assert.True(p.Received("\"roomId\":28002") > 0, p.Log);
        }
    }

    // The growth fund button opens the activity centre with the server's open activities that the config
    // knows (magicbox is not in cj_activity) as tabs, on the tab the button asked for (grow_up_fund) with its page;
    // the charge tab's page is filled from its activity data (ActivityBase.Init). The charge tab's red dot shows
    // (module_tip charge 1), the growth fund's does not (0).
    [Fact]
    public void ActivityCentreListsTheOpenActivities()
    {
        using (var p = Run("click lobby/btnGrowFund\nwait 4\ndump\nclick activity/scrollView/item\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            // Runs from the first dump to the end, so both dumps are searched.
            var d = p.Output.Substring(p.Output.IndexOf("> dump"));
            Assert.Contains("label Text \"充值有礼\"", d);
            Assert.Contains("item(Clone) Toggle on", d);
            Assert.Contains("grow_up_fund", d.Substring(d.IndexOf("contentRoot")));
            // The raw output keeps carriage returns, unlike Last, so they are stripped before
            // multi-line matches.
            Assert.Contains("label Text \"充值有礼\"\n          new\n          notice\n            dot\n", d.Replace("\r", ""));
            Assert.Contains("label Text \"成长基金\"\n          notice\n      anchor", d.Replace("\r", ""));
            Assert.DoesNotContain("magicbox", d);
            // Last is the dump taken after the tab click, where the charge page is filled.
            Assert.Contains("percent Text \"12/35\"", Last(p));
            Assert.Contains("date Text \"05.01-05.31\"", Last(p));
        }
    }

    // game_data asks for the start video (show_ad_video, check-in and festival check-in open) and the hall notice
    // is answered at once: the video plays, then the pop-up queue runs (Ballinko's step, then the festival check-in).
    [Fact]
    public void StartVideoThenThePopUpQueue()
    {
        // These Replace calls need the exact substrings in lobby_jobs.server. If that text
        // changes, Replace does nothing and the job silently runs the plain script.
        var script = Play.Example("lobby_jobs.server").Replace("\"gunLevel\":2105}", "\"gunLevel\":2105,\"isNewYearCheckInOpen\":true}")
            .Replace("\"autoHallNotice\":1,", "\"autoHallNotice\":1,\"checkIn\":0,\"show_ad_video\":1,");
        using (var p = new Play(script).Run(Lobby + "dump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.DoesNotContain("NullReferenceException", p.Output);
            // Exactly one request: Ballinko's step in the queue asks once.
            Assert.Equal(1, p.Received("get_pinball_v1_info"));
            Assert.Contains("Popup\n    festival_main", Last(p));
        }
    }

    // The pop-up queue (tests/data/queue.server): the festival check-in pops first; closing it pops the sign-in,
    // closing that pops the flap-face page that the server's flap_your_face answer asks for (its notice part), once.
    [Fact]
    public void PopUpQueueGoesFromTheFestivalCheckInToTheFlapFacePage()
    {
        var script = System.IO.File.ReadAllText(System.IO.Path.Combine(Play.Root, "tests", "data", "queue.server"));
        using (var p = new Play(script).Run(Lobby + "dump\nclick festival_main/btnClose\nwait 1\ndump\nclick sign_in/btnClose\nwait 2\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("  Popup\n    festival_main\n", p.Dump(0));
            Assert.Contains("  Popup\n    sign_in\n", p.Dump(1));
            Assert.Contains("  Popup\n    activity\n", p.Dump(2));
            Assert.Contains("      anchor_notice\n", p.Dump(2));
            // The flap-face page is asked for only once across all three pop-ups.
            Assert.Equal(1, p.Received("\"isPopup\":true"));
        }
    }

    // An LED message from the server becomes the lobby marquee's text.
    [Fact]
    public void LedShowsTheServersMessage()
    {
        // The rule sends the LED one second after menu_list. The two text parts are expected
        // joined with no separator.
        var led = "on menu_list: after 1s send {\"cmd\":\"led\",\"result\":{\"scope\":\"hall\",\"text\":[{\"text\":\"金龙\"},{\"text\":\"来了\"}]}}\n";
        using (var p = Run("wait 1\ndump\n", led))
        {
            Assert.True(p.ExitCode == 0, p.Output + "\nSERVERLOG\n" + p.Log);
            Assert.Contains("Text \"金龙来了\"", Last(p));
        }
    }
}
