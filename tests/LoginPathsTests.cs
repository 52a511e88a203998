using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Fish;
using Path = System.IO.Path;
using Player = StandIn.Player;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The login paths (issue 7): the program boots once; each test goes back to the login scene, puts its job's server
// script (stubs/Player/examples/login/<job>.server) in the stand-in server and plays <job>.play as a player would.
public class LoginPathsFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly List<string> dumps = new List<string>();
    public readonly StandInServer server;
    public readonly string dir;

    public LoginPathsFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        dir = Path.Combine(root, "stubs/Player/examples/login");
        server = new StandInServer(new Script { dir = dir }, 0, 8000, Path.Combine(root, "data"));
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.Boot(Path.Combine(root, "data"), Path.Combine(Path.GetTempPath(), "fish-login-" + Guid.NewGuid().ToString("N")));
        Player.Until("loginButtons", 60);
    }

    // A fresh login screen, signed out, with the job's server script; then the play script up to the lobby.
    public void Play(string job)
    {
        NetMonitor.Inst.Close();
        Me.ForceLogout();
        PlayerPrefs.DeleteKey("userAgreePrivacy");
        PlayerPrefs.DeleteKey("disable_auto_login");
        var s = Script.Load(Path.Combine(dir, job + ".server"));
        server.script.http.Clear();
        server.script.on.Clear();
        foreach (var kv in s.http) server.script.http[kv.Key] = kv.Value;
        foreach (var kv in s.on) server.script.on[kv.Key] = kv.Value;
        lock (log) log.Clear();
        dumps.Clear();
        SceneManager.LoadScene("login");
        Player.Step();
        foreach (var line in File.ReadAllLines(Path.Combine(dir, job + ".play")))
        {
            if (line == "dump") dumps.Add(ScreenDump.Dump());
            else if (line != "quit") Assert.True(Player.Do(line), line + "\n" + ScreenDump.Dump());
        }
    }

    public bool Until(Func<bool> done, float timeout = 30)
    {
        for (float t = 0; t < timeout && !done(); t += Player.Frame) { Player.Step(); System.Threading.Thread.Sleep(2); }
        return done();
    }

    public string Log() { lock (log) return string.Join("\n", log); }
    public int Http(params string[] parts) { lock (log) return log.Count(l => l.StartsWith("http ") && parts.All(l.Contains)); }
    public int Received(string what) { lock (log) return log.Count(l => l.Contains("] recv") && l.Contains(what)); }
    public int Sent(string cmd) { lock (log) return log.Count(l => l.Contains("] send {\"cmd\":\"" + cmd + "\"")); }

    public void Dispose() { NetMonitor.Inst.Close(); server.Stop(); }
}

[Collection("engine")]
public class LoginPathsTests : IClassFixture<LoginPathsFixture>
{
    readonly LoginPathsFixture f;
    public LoginPathsTests(LoginPathsFixture f) { this.f = f; }

    // Job 3: the account button before agreeing is refused; phone + password -> checkpd -> lbtoken -> bind_user.
    [Fact]
    public void PasswordLogin()
    {
        f.Play("password");
        Assert.Equal(1, f.Http("checkpd?", "mobile=13800138000", "password=abc123"));
        Assert.Equal(1, f.Received("\"bind_user\",\"params\":{\"userId\":10002"));
        Assert.Equal(10002, Me.userId);
        Assert.NotNull(Player.Find("dock_lobby"));
        Assert.Equal(13800138000L, Me.mobile);
    }

    // Job 4: a 5-digit phone is refused before any request; the code is sent once, the button counts down, the code logs in.
    [Fact]
    public void CodeLoginWithCountdown()
    {
        f.Play("vcode");
        Assert.Equal(1, f.Http("ssvc?"));
        Assert.Equal(0, f.Http("mobile=13900&"));
        Assert.Matches(new Regex("sendDisableTxt Text \"5\\d秒\""), f.dumps[0]);
        Assert.DoesNotContain("sendBtn", f.dumps[0]);
        Assert.Equal(1, f.Http("ssvc?", "mobile=13900139000"));
        Assert.Equal(1, f.Http("csvc?", "mobile=13900139000", "vcode=123456"));
        Assert.Equal(10003, Me.userId);
        Assert.NotNull(Player.Find("dock_lobby"));
    }

    // Job 7: a password without digits is refused; the new one is set with the code and then used to log in.
    [Fact]
    public void ResetPasswordThenLogin()
    {
        f.Play("reset");
        Assert.Equal(1, f.Http("ssvc?"));
        Assert.Equal(1, f.Http("changepd?", "mobile=13700137000", "password=abc1234", "vcode=654321"));
        Assert.Equal(0, f.Http("password=abcdefg"));
        Assert.Equal(1, f.Http("checkpd?", "mobile=13700137000", "password=abc1234"));
        Assert.Equal(10004, Me.userId);
        Assert.NotNull(Player.Find("dock_lobby"));
    }

    // Job 10: the socket drops; getUserInfo answers, the prompt's OK reconnects to the stored host/port and binds again.
    [Fact]
    public void DroppedSocketReconnects()
    {
        f.Play("reconnect");
        Assert.True(f.Until(() => f.Received("bind_user") == 2), f.Log());
        Assert.Equal(1, f.Http("getUserInfo"));
        Assert.Equal(2, f.Log().Split('\n').Count(l => l.Contains("] connect")));
        Assert.Equal(NetMonitor.serverPort, f.server.Port);
        Assert.True(NetMonitor.Inst.CheckState());
        Assert.True(f.Until(() => Player.Find("dock_lobby") != null && Player.Find("message_box") == null));
    }

    // Job 10: maintenance: getUserInfo 503 gives -2; the notice's OK closes and goes back to login (no reconnect).
    [Fact]
    public void MaintenanceGoesBackToLogin()
    {
        f.Play("maintenance");
        Assert.True(f.Received("bind_user") > 0);
        Assert.Contains("-> 503", f.Log());
        Assert.NotNull(Player.Find("login/loginButtons"));
        Assert.False(NetMonitor.Inst.CheckState());
    }

    // Job 10: the server's logout signs the player out, shows its reason and goes back to login.
    [Fact]
    public void ServerLogoutSignsOut()
    {
        f.Play("logout");
        Assert.Equal(1, f.Sent("logout"));
        Assert.Equal(0, Me.userId);
        Assert.Equal("", Global.token);
        Assert.NotNull(Player.Find("login/loginButtons"));
    }
}
