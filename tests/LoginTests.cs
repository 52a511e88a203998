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

// Issue 7's main path from the start: the login screen's auto login (guest: creategt, lbtoken) -> fish3d/getconn ->
// NetMonitor.Connect -> bind_user -> the server's user_info, game_data, item_list, room_list -> login_finish -> lobby
// (stubs/Player/examples/lobby.server).
public class LoginFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly StandInServer server;
    public readonly bool reached;

    public LoginFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        var data = Path.Combine(root, "data");
        server = new StandInServer(Script.Load(Path.Combine(root, "stubs/Player/examples/lobby.server")), 0, 8000, data);
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.Boot(data, Path.Combine(Path.GetTempPath(), "fish-login-" + Guid.NewGuid().ToString("N")));
        reached = Player.Until("Guest10001", 90) && Player.Until("dock_lobby", 10);
    }

    public int Count(string what) { lock (log) return log.Count(l => l.Contains(what)); }

    public void Dispose() { server.Stop(); }
}

[Collection("engine")]
public class LoginTests : IClassFixture<LoginFixture>
{
    readonly LoginFixture f;
    public LoginTests(LoginFixture f) { this.f = f; }

    // Jobs 2, 5, 10: the guest sign-in, the connection and the bind reach the lobby; Me and RoomList hold what the server sent.
    [Fact]
    public void GuestLoginReachesTheLobby()
    {
        Assert.True(f.reached, string.Join("\n", f.log) + ScreenDump.Dump());
        Assert.True(f.Count("creategt") > 0 && f.Count("lbtoken") > 0 && f.Count("fish3d/getconn") > 0);
        Assert.Equal(1, f.Count("recv {\"cmd\":\"bind_user\""));
        Assert.Equal(10001, Me.userId);
        Assert.Equal("Guest10001", Me.name);
        Assert.Equal(52000, Me.HandlerGetGold());
        Assert.Equal(10, RoomList.inst.GetRoomInfo(28002).minWeapon);
        Assert.NotNull(Player.Find("UI/lobby").GetComponent<LobbyUI>());
        Assert.NotNull(Player.Find("UI/lobby_mode_new").GetComponent<LobbyModeNew>());
        Assert.Contains("textGold Text \"52000\"", ScreenDump.Dump());
    }

    // Job 10: heart_beat every 5 s keeps the connection; a later user_info updates Me and the lobby's VIP level.
    [Fact]
    public void HeartbeatKeepsTheConnectionAndUserInfoUpdatesTheLobby()
    {
        Assert.True(f.reached);
        int beats = f.Count("recv {\"cmd\":\"heart_beat\"");
        Assert.True(Enumerable.Range(0, 120).Any(_ => { Player.Run(0.1f); return f.Count("recv {\"cmd\":\"heart_beat\"") >= beats + 2; }));
        Assert.Equal(1, f.Count("recv {\"cmd\":\"bind_user\"")); // no reconnect
        f.server.Broadcast("{\"cmd\":\"user_info\",\"result\":{\"gameId\":9999,\"userId\":10001,\"udata\":{\"name\":\"Renamed\",\"chip\":52000,\"vipInfo\":{\"level\":3},\"memberInfo\":{},\"weekMemberInfo\":{}}}}");
        Assert.True(Player.Until("textVIP Text \"3\"", 5), ScreenDump.Dump());
        Assert.Equal("Renamed", Me.name);
    }
}
