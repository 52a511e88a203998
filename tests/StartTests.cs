using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// Boots the program once from scene boot (the player's Boot/Step) against the stand-in server and CDN (data/).
public class StartFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly StandInServer server;
    public readonly string run;
    public readonly bool reached;

    public StartFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        var data = Path.Combine(root, "data");
        run = Path.Combine(Path.GetTempPath(), "fish-start-" + Guid.NewGuid().ToString("N"));
        // settings.json points the client's HTTP (SDK, CDN) at 127.0.0.1:8000
        server = new StandInServer(Script.Parse(File.ReadAllText(Path.Combine(root, "stubs/Player/examples/login.server"))), 0, 8000, data);
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.Boot(data, run);
        // LoginUI.Start shows the version and hides the login buttons for 5 s while its auto login (guest, refused
        // by login.server) runs
        reached = Player.Until("v1.0.0", 60) && Wait(() => Player.Find("login/loginButtons/autoLoginBtn") != null);
    }

    // Runs frames until cond holds (the HTTP and socket threads answer meanwhile).
    public static bool Wait(Func<bool> cond, float seconds = 10)
    {
        for (float t = 0; t < seconds && !cond(); t += Player.Frame) { Player.Step(); System.Threading.Thread.Sleep(2); }
        return cond();
    }

    public int Requests(string path) { lock (log) return log.Count(l => l.Contains(path)); }

    public void Dispose() { server.Stop(); }
}

[Collection("engine")]
public class StartTests : IClassFixture<StartFixture>
{
    readonly StartFixture f;
    public StartTests(StartFixture f) { this.f = f; }

    // Job 1: boot -> loading (status.txt, manifest and the login group's bundles from the CDN) -> login with LoginUI.
    [Fact]
    public void BootSyncsFromTheCdnAndShowsTheLoginView()
    {
        Assert.True(f.reached, ScreenDump.Dump());
        Assert.True(f.Requests("/cdn/1.0.0/windows/status.txt") > 0);
        Assert.True(f.Requests("/cdn/1.0.0/windows/manifest.txt") > 0);
        Assert.True(File.Exists(Path.Combine(f.run, "persistent", "1.0.0", "ui_login")));
        Assert.Equal("login", Player.Find("UIRoot/login").name);
        Assert.NotNull(Player.Find("UIRoot/login").GetComponent(Player.GameType("LoginUI")));
        Assert.Contains("leftLoginBtn", ScreenDump.Dump()); // settings.json: left tyAccount, auto tyGuest
    }

    // Job 2: the privacy prompt on first start; agreeing stores it and restores the last login type (the guest login).
    [Fact]
    public void PrivacyPromptThenLastLoginTypeRestored()
    {
        Assert.True(f.reached);
        Assert.NotNull(Player.Find("login/privacytipView"));
        Assert.Equal("tyGuest", PlayerPrefs.GetString("last_login_type", ""));
        int guestLogins = f.Requests("creategt");
        Assert.True(Player.Do("click login/privacytipView/agreeBtn"));
        Assert.True(StartFixture.Wait(() => f.Requests("creategt") > guestLogins));
        Assert.Equal(1, PlayerPrefs.GetInt("userAgreePrivacy", 0));
        Assert.Null(Player.Find("login/privacytipView"));
    }
}
