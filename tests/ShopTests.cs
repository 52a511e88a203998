using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// Boots once to the lobby against stubs/Player/examples/shop.server (guest login, products, gift store, orders).
public class ShopFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly StandInServer server;
    public readonly bool reached;

    public ShopFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        var examples = Path.Combine(root, "stubs/Player/examples");
        server = new StandInServer(Script.Parse(File.ReadAllText(Path.Combine(examples, "shop.server")), examples), 0, 8000, Path.Combine(root, "data"));
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        System.Threading.ThreadPool.SetMinThreads(32, 32); // the client's downloads and this server share the pool
        Player.Boot(Path.Combine(root, "data"), Path.Combine(Path.GetTempPath(), "fish-shop-" + Guid.NewGuid().ToString("N")));
        reached = Player.Until("btnQuickStart", 120);
        Player.Run(2);
    }

    public int Received(string text) { lock (log) return log.Count(l => l.Contains("recv") && l.Contains(text)); }
    public long Gold => Fish.HandlerPlayerProperty.inst.gold;
    public bool Wait(Func<bool> ok) { for (int i = 0; i < 150 && !ok(); i++) { Player.Step(); System.Threading.Thread.Sleep(2); } return ok(); }

    // a click then frames until the server's answers are in
    public void Click(params string[] paths) { foreach (var p in paths) { Assert.True(Player.Do("click " + p), p + "\n" + ScreenDump.Dump()); Player.Run(1); } }
    public void CloseAll() { foreach (var p in new[] { "message_box/btnCancel", "charge/btnClose", "shop/btnClose", "huanqu_shop/btnClose", "code_view/btnCancel", "member_week/btnClose" }) while (Player.Find(p) != null) Click(p); }
    public void Dispose() { server.Stop(); }
}

[Collection("engine")]
public class ShopTests : IClassFixture<ShopFixture>
{
    readonly ShopFixture f;
    public ShopTests(ShopFixture f) { this.f = f; Assert.True(f.reached, ScreenDump.Dump()); f.CloseAll(); }

    // Job 43: the gold button (first charge not bought) -> the first-charge pack; closing it opens the shop, whose chip
    // tab lists the server's products; a chip pack paid in conch is exchanged (store_fish:buy) and credited by the chg.
    [Fact]
    public void ShopShowsServerProductsAndConchExchangeIsCredited()
    {
        f.Click("lobby/btnGold", "charge/btnClose", "shop/btnGold");
        Assert.Contains("20万金币", ScreenDump.Dump());
        Assert.Contains("20点券", ScreenDump.Dump());
        f.Click("shop_item/btnItem", "message_box/btnOk");
        Assert.True(f.Received("\"action\":\"buy\"") > 0);
        Assert.Equal(252000, f.Gold);
        Assert.Equal(80, Fish.HandlerPlayerProperty.inst.conch);
    }

    // Job 44: buying the first-charge pack goes to the SDK stand-in, which answers unpaid: no gold, still not bought.
    // Then the test (as the real server after a payment) pushes the delivery: the pack is bought and the gold credited.
    [Fact]
    public void FirstChargeIsUnpaidUntilTheServerDelivers()
    {
        long gold = f.Gold;
        f.Click("lobby/btnGold", "charge/btnBuy");
        Assert.True(f.Received("TY28P0000001") > 0);
        Assert.True(f.Wait(() => ScreenDump.Dump().Contains("支付未完成")), ScreenDump.Dump());
        Assert.Equal(gold, f.Gold);
        Assert.Equal(0, Fish.Store.inst.isPenny);
        f.server.Broadcast("{\"cmd\":\"prod_delivery\",\"result\":{\"prodId\":\"TY28P0000001\",\"orderId\":\"OD-TY28P0000001\",\"content2\":{\"chip\":10000}}}");
        f.server.Broadcast("{\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"ud\":{\"chip\":" + (gold + 10000) + "}}}");
        Player.Run(1);
        Assert.Equal(1, Fish.Store.inst.isPenny);
        Assert.Equal(gold + 10000, f.Gold);
        Fish.Store.inst.isPenny = Fish.ShopData.inst.isPenny = 0;
    }

    // Job 45: the gift tab shows the server's shelves; the free pack is taken and credited as the server answers.
    [Fact]
    public void FreeGiftStorePackIsCredited()
    {
        f.Click("lobby/btnGold", "charge/btnClose");
        Assert.NotNull(Player.Find("shop_gift/scrollView/item"));
        f.Click("shop_gift/scrollView/item/btn");
        Assert.True(f.Received("gift_store_free_get") > 0);
        Assert.True(f.Wait(() => f.Gold == 57000), "gold " + f.Gold);
        Assert.NotNull(Player.Find("reward_5"));
    }

    // Job 47: the medal shop lists the server's medal products; an exchange is confirmed and the medals drop.
    [Fact]
    public void MedalExchangeIsCreditedAsTheServerAnswers()
    {
        f.Click("lobby/btnMedal");
        Assert.Contains("锁定x5", ScreenDump.Dump());
        f.Click("medal_item", "message_box/btnOk");
        Assert.True(f.Received("TY28H0000101") > 0);
        Assert.Contains("勋章兑换成功", ScreenDump.Dump());
        Assert.Equal(30, Fish.HandlerPlayerProperty.inst.medal);
    }

    // Job 50: a wrong redeem code is refused as the server answers.
    [Fact]
    public void WrongRedeemCodeIsRefused()
    {
        f.Click("lobby/btnMenu", "lobby/menu/btn0");
        Assert.True(Player.Do("type code_view/input WRONG1"));
        f.Click("code_view/btnHuanqu");
        Assert.True(f.Received("fishExCode") > 0);
        Assert.Contains("兑换码无效", ScreenDump.Dump());
    }

    // Jobs 46, 48, 49: membership week window; the server's weapon privilege and push gift reach their models and events.
    [Fact]
    public void MembershipPrivilegeAndPushGiftMessages()
    {
        f.Click("lobby/btnMemberWeek");
        Assert.NotNull(Player.Find("member_week"));
        Fish.MsgWeaponPrivilege got = null;
        Fish.EventCenter.Listen("weapon_privilege", (object[] a) => got = (Fish.MsgWeaponPrivilege)a[0]);
        bool bought = false;
        Fish.EventCenter.Listen("weapon_gift_buy", (object[] a) => bought = true);
        f.server.Broadcast("{\"cmd\":\"game\",\"result\":{\"action\":\"weapon_privilege\",\"privilege_unlocked\":[\"a\"],\"privilege_not_unlocked\":[],\"privilege_loop_show\":[],\"product_info\":{\"product_items\":[],\"countdown_sec\":60,\"exchange_count\":30,\"product_id\":\"TY28W0001\"}}}");
        f.server.Broadcast("{\"cmd\":\"game\",\"result\":{\"action\":\"push_gift_info\",\"code\":0,\"res\":{\"state\":0,\"next_ts\":0,\"reward\":[]}}}");
        Player.Run(1);
        Assert.Equal("TY28W0001", got?.prodId);
        Assert.False(Fish.ActivityPushGiftModel.inst.IsGetReward());
        f.server.Broadcast("{\"cmd\":\"prod_delivery\",\"result\":{\"prodId\":\"TY28W0001\",\"orderId\":\"o\"}}");
        Player.Run(1);
        Assert.True(bought);
    }
}
