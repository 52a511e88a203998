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

// The player's things (issue 14): boots the program, connects to the stand-in server (tests/data/things.server) as
// user 900001, VIP 2, with 100 diamonds, and opens each window where its lobby button does.
public class ThingsFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly StandInServer server;

    public ThingsFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        var data = Path.Combine(root, "data");
        server = new StandInServer(Script.Load(Path.Combine(root, "tests/data/things.server")), 0, 8000, data);
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.Boot(data, Path.Combine(Path.GetTempPath(), "fish-things-" + Guid.NewGuid().ToString("N")));
        Player.Until("loginButtons", 60);
        Me.userId = 900001;
        Me.name = "me";
        Me.vipLevel = 2;
        Me.vipExp = 300;
        Me.vipExpNext = 1000;
        Me.level = 1;
        Me.weaponId = 2136;
        Bag.tradeStatus = 1;
        HandlerPlayerProperty.inst.diamond = 100;
        NetMonitor.Inst.Connect("127.0.0.1", server.Port);
        Player.Until("socket", 0.5f);
        EventCenter.Trigger("login_finish");
        UnityEngine.SceneManagement.SceneManager.LoadScene("lobby");
        Player.Until("lobby_mode", 30);
        Player.Run(1);
    }

    public int Received(string what) { lock (log) return log.Count(l => l.Contains("recv") && l.Contains(what)); }

    public void Dispose() { server.Stop(); }
}

[Collection("engine")]
public class ThingsTests : IClassFixture<ThingsFixture>
{
    readonly ThingsFixture f;
    public ThingsTests(ThingsFixture f) { this.f = f; }

    static string Dump() => ScreenDump.Dump();

    // frames in real time, so that the server's answers arrive
    static void Wait() { for (int i = 0; i < 25; i++) { Player.Step(); System.Threading.Thread.Sleep(20); } }

    // Job 51: the lobby's bag button lists the server's items in the bag window.
    [Fact]
    public void BagWindowListsTheServersItems()
    {
        var lobby = Player.Find("lobby")?.GetComponent<LobbyUI>();
        Assert.True(lobby != null, "the lobby is not reached yet\n" + Dump());
        lobby.OnBtnPack();
        Assert.True(Player.Until("bag_item", 5), Dump());
        Assert.Equal(Bag.itemArr.Count, Player.Find("bag").GetComponentsInChildren<BagItem>().Length);
        UnityEngine.Object.Destroy(Player.Find("bag"));
        Player.Run(0.2f);
    }

    // The bag's rules: the server's list fills the model (give needs VIP 2 and trading on); a buy's chg sets the count.
    [Fact]
    public void BagModelFollowsTheServer()
    {
        NetSender.BagInfo();
        Wait();
        Assert.Equal(5, Bag.inst.GetItemInfoById(3101).count);
        Assert.Contains("give", Bag.inst.GetItemInfoById(3106).actions);
        NetSender.BagBuyItem(1, 13101);
        Wait();
        Assert.Equal(6, Bag.inst.GetItemInfoById(3101).count);
        Assert.Equal(1, f.Received("item_fish"));
    }

    // A give to an ID the server refuses is refused: verify_call_back carries its code.
    [Fact]
    public void GiveToARefusedIdIsRefused()
    {
        var codes = new List<int>();
        Action<object[]> cb = a => codes.Add((int)a[0]);
        EventCenter.Listen("verify_call_back", cb);
        var rule = f.server.script.on["game:verifyUserId"];
        f.server.script.on["game:verifyUserId"] = Script.Parse("on x: send {\"cmd\":\"game\",\"result\":{\"action\":\"verifyUserId\",\"code\":1}}").on["x"];
        NetSender.BagVerifyUserId(123);
        Wait();
        f.server.script.on["game:verifyUserId"] = rule;
        NetSender.BagVerifyUserId(900002);
        Wait();
        EventCenter.Ignore("verify_call_back", cb);
        Assert.Equal(new[] { 1, 0 }, codes);
    }

    // Job 54: a rename goes through and Me takes the name; a refused one leaves it.
    [Fact]
    public void RenameGoesThroughOrIsRefused()
    {
        NetSender.UserSetName("newname");
        Wait();
        Assert.Equal("newname", Me.name);
        var rule = f.server.script.on["user:setName"];
        f.server.script.on["user:setName"] = Script.Parse("on x: send {\"cmd\":\"user\",\"result\":{\"action\":\"setName\",\"code\":1,\"name\":\"\"}}").on["x"];
        NetSender.UserSetName("");
        Wait();
        f.server.script.on["user:setName"] = rule;
        Assert.Equal("newname", Me.name);
    }

    // Jobs 53, 55, 56: after login the VIP texts, shown wings and cannons come from the server; a wing is dressed.
    [Fact]
    public void ConfigsArriveAfterLoginAndAWingIsDressed()
    {
        Assert.Equal(9, GameConfig.inst.vipConfig.Count);
        Assert.Equal(new[] { 3901, 3902 }, Wing.inst.GetAllWingIds());
        Assert.True(Wing.inst.InEffect(3901));
        Assert.False(Wing.inst.InEffect(3902));
        NetSender.SendDressWingMsg(13901);
        Wait();
        Assert.Equal(3901, Wing.inst.dressedWingId);
    }

    // Job 55: the unlocked cannons come from activeGunCrg; a change is answered with the new cannon.
    [Fact]
    public void CannonsUnlockAndChange()
    {
        NetSender.WeaponUnclockHall();
        Wait();
        Assert.Equal(new[] { 1, 2 }, Weapon.inst._unLockList);
        NetSender.ChangeWeapon(2);
        Wait();
        Assert.Equal(2, Weapon.inst.gunCrgId);
    }
}
