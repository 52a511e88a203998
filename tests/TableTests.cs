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
        server = new StandInServer(Script.Load(Path.Combine(root, "tests/data/table.server")), 0, 8000, data);
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.Boot(data, Path.Combine(Path.GetTempPath(), "fish-table-" + Guid.NewGuid().ToString("N")));
        Player.Until("loginButtons", 60);
        Me.userId = 900001;
        Me.SetGold(100);
        NetMonitor.Inst.Connect("127.0.0.1", server.Port);
        Player.Until("socket", 0.5f);
        SceneManager.LoadScene("game");
        reached = Player.Until("player_property", 30);
    }

    public int Received(string what) { lock (log) return log.Count(l => l.Contains("recv") && l.Contains(what)); }

    public void Dispose() { server.Stop(); }
}

[Collection("engine")]
public class TableTests : IClassFixture<TableFixture>
{
    readonly TableFixture f;
    public TableTests(TableFixture f) { this.f = f; }

    // Job 20: quick_start -> table_info -> Game.Init; the player's seat shows its cannon, gold and multiple.
    [Fact]
    public void QuickStartSeatsThePlayer()
    {
        Assert.True(f.reached, string.Join("\n", f.log) + ScreenDump.Dump());
        Assert.Equal(1, f.Received("quick_start"));
        Assert.Equal(77, Game.tableId);
        Assert.Equal(900001, Game.players.me.userId);
        Console.WriteLine(ScreenDump.Dump());
    }
}
