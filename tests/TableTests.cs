using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fish;
using Path = System.IO.Path;
using Player = StandIn.Player;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The fishing table (issue 9): boots the program, connects to the stand-in server as user 900001 with 100 gold and
// enters scene game, whose quick_start the server's script (tests/data/table.server) answers with table_info.
public class TableFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly StandInServer server;
    public readonly bool reached;

    public TableFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        var data = Path.Combine(root, "data");
        server = new StandInServer(Script.Load(Path.Combine(root, "tests/data/table.server")), 0, 0, data);
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.realTime = true; // fish and bullets move on the clock
        Player.Boot(data, Path.Combine(Path.GetTempPath(), "fish-table-" + Guid.NewGuid().ToString("N")), server.HttpPort);
        Player.Until("loginButtons", 60);
        Me.userId = 900001;
        Me.SetGold(100);
        NetMonitor.Inst.Connect("127.0.0.1", server.Port);
        Player.Until("socket", 0.5f);
        Logic.enterRoomId = 28001; // the room the lobby enters
        SceneLoading.LoadScene("game", "game");
        reached = Player.Until("player_property", 30);
    }

    public int Received(string what) { lock (log) return log.Count(l => l.Contains("recv") && l.Contains(what)); }

    // leaves as the game's own logout does (SceneGame.OnSDKLogout), for the next fixture's boot
    public void Dispose() { Game.Release(); NetMonitor.Inst.Close(); Me.ForceLogout(); server.Stop(); Player.realTime = false; }
}

[Collection("engine")]
public class TableTests : IClassFixture<TableFixture>
{
    readonly TableFixture f;
    public TableTests(TableFixture f) { this.f = f; }

    static string Sit(int uid, int seat, long chip) =>
        "{\"cmd\":\"sit\",\"result\":{\"gameId\":1,\"info\":{\"uid\":" + uid + ",\"sid\":" + seat + ",\"nm\":\"guest\",\"gLv\":2101,\"gLvNow\":2101,\"chip\":" + chip + ",\"crgId\":1,\"wingInfo\":{\"dress\":0}}}}";

    // Job 20: quick_start -> table_info -> Game.Init and the seat views; another player sits and leaves.
    [Fact]
    public void PlayersSitAndLeave()
    {
        Assert.True(f.reached, string.Join("\n", f.log) + ScreenDump.Dump());
        Assert.Equal(1, f.Received("quick_start"));
        Assert.Equal(900001, Game.players.me.userId);
        Assert.NotNull(Player.Find("player1/player_battery"));
        f.server.Broadcast(Sit(900002, 2, 4321));
        Assert.True(Player.Until("\"4321\"", 5), ScreenDump.Dump());
        Assert.NotNull(Player.Find("player2/player_battery"));
        f.server.Broadcast("{\"cmd\":\"leave\",\"result\":{\"gameId\":1,\"userId\":900002,\"seatId\":2}}");
        Player.Run(0.2f);
        Assert.Null(Game.players.Get(2));
        Assert.Null(Player.Find("player2/player_battery"));
        Assert.DoesNotContain("\"4321\"", ScreenDump.Dump());
    }

    // Job 21: the fish of the script's track swim along path 1.
    [Fact]
    public void FishSwimOnTheTrack()
    {
        Assert.True(f.reached);
        Assert.True(Player.Until("fishRoot/1101", 5) || Player.Find("fishRoot/1101") != null, ScreenDump.Dump());
        var fish = GameView.inst.GetFishByFishId(1) ?? GameView.inst.GetFishByFishId(2);
        Assert.NotNull(fish);
        float x = fish.transform.position.x;
        Player.Run(0.5f);
        Assert.True(fish.transform.position.x > x, "fish moved right: " + x + " -> " + fish.transform.position.x);
    }

    // Jobs 22 and 23: a touch fires a bullet (FireVerify to the server); its hit is verified and catch_success pays gold.
    [Fact]
    public void TouchFiresAndCatchPaysGold()
    {
        Assert.True(f.reached);
        int fired = f.Received("fire_verify");
        for (int i = 0; i < 6 && f.Received("catch_verify") == 0; i++)
        {
            // aim at a fish on the screen
            var fish = Player.Find("fishRoot/1101");
            Assert.NotNull(fish);
            var pt = Position.UI2Screen(Position.View2UI(fish.transform.position));
            Assert.True(Player.Do($"touch {pt.x} {pt.y} touch"));
            Player.Run(0.8f);
        }
        Assert.True(f.Received("fire_verify") > fired, string.Join("\n", f.log));
        Assert.True(f.Received("catch_verify") > 0, string.Join("\n", f.log) + ScreenDump.Dump());
        // the coins fly to the seat, then the seat's gold shows the catch: 99 (fire_response's total) + 30
        Assert.True(Player.Until("Text_Gold Text \"129\"", 5), ScreenDump.Dump());
        Assert.Equal(129, Me.HandlerGetGold());
    }

    // Job 24: the + button asks the server for the next multiple (gchg); its answer changes the cannon's multiple.
    [Fact]
    public void MultipleChangesThroughTheServer()
    {
        Assert.True(f.reached);
        int asked = f.Received("gchg");
        Game.players.me.curWeapon.Change(2101);
        Assert.True(Player.Do("click player_multiple/addBtn"));
        Assert.True(Player.Until("textMultiple Text \"2\"", 3), ScreenDump.Dump());
        Assert.Equal(asked + 1, f.Received("gchg"));
        Assert.Equal(2102, Game.players.me.curWeapon.weaponId);
    }

    // Logic.CanFire: without the gold a bullet costs, a touch fires nothing.
    [Fact]
    public void FireWithoutGoldIsRefused()
    {
        Assert.True(f.reached);
        long gold = Me.HandlerGetGold();
        Me.SetGold(0);
        HandlerPlayerProperty.inst.SyncUserData();
        int fired = f.Received("fire_verify");
        Assert.True(Player.Do("touch 640 500 touch"));
        Player.Run(0.5f);
        Assert.Equal(fired, f.Received("fire_verify"));
        Assert.Equal(0, Game.bulletManager.GetFireLength(Game.seatId));
        Me.SetGold(gold);
        HandlerPlayerProperty.inst.SyncUserData();
    }
}
