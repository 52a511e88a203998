using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fish;
using Path = System.IO.Path;
using Player = StandIn.Player;
using StandIn;
using UnityEngine;
using Xunit;

// The lobby (issue 8): boots the program; the auto login reaches the lobby with the lobby's server script
// (stubs/Player/examples/lobby_jobs.server); the player's steps are taken once and the screen recorded after each.
public class LobbyFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly StandInServer server;
    public readonly bool reached, inGame;
    public readonly string lobby, setting, activity, refused, game;

    public LobbyFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        var data = Path.Combine(root, "data");
        server = new StandInServer(Script.Load(Path.Combine(root, "stubs/Player/examples/lobby_jobs.server")), 0, 8000, data);
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.realTime = false;
        Player.Boot(data, Path.Combine(Path.GetTempPath(), "fish-lobby-" + Guid.NewGuid().ToString("N")));
        reached = Player.Until("btnQuickStart", 90);
        Player.Run(4);
        lobby = ScreenDump.Dump();
        Player.Do("click lobby/btnMenu");
        Player.Do("click lobby/menu/btn0");
        Player.Run(1);
        setting = ScreenDump.Dump();
        Player.Do("click lobby/btnGrowFund");
        Player.Run(2);
        activity = ScreenDump.Dump();
        Player.Do("click lobby_mode_new/room3");
        Player.Run(0.5f);
        refused = ScreenDump.Dump();
        Player.Do("click lobby_mode_new/room2");
        inGame = Player.Until("scene_game", 30);
        Player.Run(1);
        game = ScreenDump.Dump();
    }

    public int Received(string what) { lock (log) return log.Count(l => l.Contains("recv") && l.Contains(what)); }

    public void Dispose() { server.Stop(); }
}

[Collection("engine")]
public class LobbyTests : IClassFixture<LobbyFixture>
{
    readonly LobbyFixture f;
    public LobbyTests(LobbyFixture f) { this.f = f; }

    // Job 12: the lobby shows the player's name, VIP and gold; its start asks the server for the menu and red dots.
    [Fact]
    public void LobbyShowsThePlayer()
    {
        Assert.True(f.reached, string.Join("\n", f.log) + ScreenDump.Dump());
        Assert.Contains("textName Text \"Guest10001\"", f.lobby);
        Assert.Contains("textGold Text \"52000\"", f.lobby);
        Assert.True(f.Received("\"menu_list\"") > 0);
        Assert.True(f.Received("\"hallNotice\"") > 0);
        Assert.Equal("http://127.0.0.1:8000/notice.html", Hall.notice_url);
    }

    // Job 13 and 19: the menu button opens the server's menu; its first entry (btn_music) opens the settings with
    // quality 1 and fps 1 selected from PlayerPrefs and the volume sliders.
    [Fact]
    public void MenuOpensTheSettings()
    {
        Assert.Contains("btn6 Button", f.setting);
        Assert.Contains("mid Toggle on", f.setting);
        Assert.Contains("low Toggle off", f.setting);
        Assert.Contains("fps40 Toggle on", f.setting);
        Assert.Contains("sliderMusic Slider 1", f.setting);
    }

    // Job 14: the dock places the arena button (room 28010 listed) on the left and the first-charge button on top.
    [Fact]
    public void DockShowsItsIcons()
    {
        var dock = f.lobby.Substring(f.lobby.IndexOf("dock_lobby"));
        Assert.Contains("left01\n        arena_btn", dock.Replace("\r", ""));
        Assert.Contains("top01\n        btnCharge", dock.Replace("\r", ""));
    }

    // Job 15: room 3 needs cannon 2110 (10x) and is refused with a tip; room 2 loads scene game, which quick-starts.
    [Fact]
    public void RoomNeedsItsCannonThenLoadsTheGame()
    {
        Assert.Contains("需要10倍炮才能进入", f.refused);
        Assert.Contains("room3 Spine dark", f.lobby);
        Assert.True(f.inGame, f.game);
        Assert.True(f.Received("\"roomId\":28002") > 0);
    }

    // Job 17: module_tip_update lights the menu's dot (mail) and the activity dot (charge); a report is sent only for
    // a tip the server marked needReport.
    [Fact]
    public void RedDotsFollowTheModuleTips()
    {
        Assert.True(GameNotify.Inst.GetNotify("lobby_menu"));
        Assert.True(GameNotify.Inst.GetNotify("activity_fish"));
        Assert.False(GameNotify.Inst.GetNotify("checkin"));
        Assert.Contains("noticeMenu\n        dot", f.lobby.Replace("\r", ""));
        NetSender.ReportNotify("message");
        Assert.Equal(0, f.Received("\"report\""));
    }

    // Job 18 (and 16's LED): the activity centre lists the server's open activities that the config knows (magicbox
    // is not in cj_activity) and opens the tab the button asked for; an LED message becomes the marquee's text.
    [Fact]
    public void ActivityCentreListsTheOpenActivities()
    {
        Assert.Equal(new[] { "charge", "grow_up_fund" }, Activity.inst.infos.Select(i => i.id));
        Assert.Contains("label Text \"充值有礼\"", f.activity);
        Assert.Contains("item(Clone) Toggle on", f.activity);
        Assert.Contains("grow_up_fund", f.activity.Substring(f.activity.IndexOf("contentRoot")));
        string led = null;
        EventCenter.Listen("red_led", a => led = (string)a[0]);
        server.Broadcast("{\"cmd\":\"led\",\"result\":{\"scope\":\"hall\",\"text\":[{\"text\":\"金龙\"},{\"text\":\"来了\"}]}}");
        Player.Until("never", 1);
        Assert.Equal("金龙来了", led);
    }

    StandInServer server => f.server;
}
