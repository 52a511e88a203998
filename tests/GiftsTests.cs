using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fish;
using StandIn;
using Path = System.IO.Path;
using Player = StandIn.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 66-72 (gifts and small features): the program booted by the player logs in as a guest and reaches the lobby
// on the stand-in server with lobby_jobs.server + gifts.server; each job starts from its lobby button or caller.
public class GiftsFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly StandInServer server;
    public readonly bool lobby;

    public GiftsFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        var examples = Path.Combine(root, "stubs/Player/examples");
        var text = File.ReadAllText(Path.Combine(examples, "lobby_jobs.server")) + File.ReadAllText(Path.Combine(examples, "gifts.server"));
        server = new StandInServer(Script.Parse(text, examples), 0, 8000, Path.Combine(root, "data"));
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.Boot(Path.Combine(root, "data"), Path.Combine(Path.GetTempPath(), "fish-gifts-" + Guid.NewGuid().ToString("N")));
        lobby = Player.Until("btnQuickStart", 900); // frame time: the CDN downloads take real time
        Player.Run(1);
    }

    public int Received(params string[] parts) { lock (log) return log.Count(l => l.Contains(" recv ") && parts.All(l.Contains)); }

    public void Dispose() { NetCenter.Close(); server.Stop(); }
}

[Collection("engine")]
public class GiftsTests : IClassFixture<GiftsFixture>
{
    readonly GiftsFixture f;
    public GiftsTests(GiftsFixture f)
    {
        this.f = f;
        Assert.True(f.lobby, ScreenDump.Dump());
        foreach (Transform w in Player.Find("Canvas/Popup").transform) UnityEngine.Object.Destroy(w.gameObject); // windows a failed test left
        Player.Run(0.2f);
    }

    static bool Until(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds && !done(); t += Player.Frame) { Player.Step(); System.Threading.Thread.Sleep(2); }
        return done();
    }

    static bool Shows(string text, float seconds = 10) => Until(() => ScreenDump.Dump().Contains(text), seconds);

    static void Close(params string[] paths)
    {
        foreach (var p in paths)
            if (Player.Find(p) != null) Player.Do("click " + p);
        Player.Run(0.3f);
    }

    // the activity group's bundles are synced when the lobby's growth fund button opens the activity centre
    static void SyncActivity()
    {
        Player.realTime = true; // the downloads take real time: frames at their real pace
        if (Player.Find("activity") == null) Player.Do("click lobby/btnGrowFund");
        bool shown = Until(() => Player.Find("activity") != null, 20);
        Player.realTime = false;
        Assert.True(shown, ScreenDump.Dump());
        Close("activity/anchor/frame/btnClose");
    }

    static string Text(string path) => Player.Find(path).GetComponent<Text>().text;

    // Job 66: the dole pack from its dock button; the SDK leaves it unpaid, nothing is delivered and no draw is offered;
    // once the server delivers a paid pack (the test's own push), the draw gives x2 x3.
    [Fact]
    public void DolePackUnpaidThenPaidAndDrawn()
    {
        Assert.True(Player.Do("click dock_lobby/left03/dole_btn"));
        Assert.True(Shows("60,000"), ScreenDump.Dump());
        Assert.Null(Player.Find("dole_main/btnLottery"));
        Player.Do("click dole_main/btnBuy2");
        Assert.True(Shows("支付未完成"), ScreenDump.Dump());
        Assert.Equal(1, f.Received("order_transaction", "TY28TDOLE06"));
        Assert.False(DoleData.inst.info.needLottery);
        f.server.Broadcast("{\"cmd\":\"game\",\"result\":{\"action\":\"discount_gift_bkrpt\",\"code\":0,\"gift_info\":{\"end_ts\":4102444800,\"show_type\":0,\"need_to_lottery\":true,\"prodId\":\"TY28TDOLE06\",\"prodPrice\":6,\"chips\":60000,\"max_multiple\":5}}}");
        Assert.True(Until(() => Player.Find("dole_main/btnLottery") != null), ScreenDump.Dump());
        Player.Do("click dole_main/btnLottery");
        Assert.True(Shows("360,000"), ScreenDump.Dump());
        Assert.Equal("x2 x3", Text("dole_main/txtMultiple"));
        Close("dole_main/btnClose");
    }

    // Job 66 rules: a refused dole update changes nothing; an expired one closes the window and hides the dock button.
    [Fact]
    public void DoleRefusedOrExpired()
    {
        var info = DoleData.inst.info;
        f.server.Broadcast("{\"cmd\":\"game\",\"result\":{\"action\":\"discount_gift_bkrpt\",\"code\":1,\"gift_info\":{\"end_ts\":1}}}");
        Player.Run(0.5f);
        Assert.Same(info, DoleData.inst.info);
        Player.Do("click dock_lobby/left03/dole_btn");
        Assert.True(Until(() => Player.Find("dole_main") != null));
        f.server.Broadcast("{\"cmd\":\"game\",\"result\":{\"action\":\"discount_gift_bkrpt\",\"code\":0,\"gift_info\":{\"end_ts\":1}}}");
        Assert.True(Until(() => Player.Find("dole_main") == null && Player.Find("dock_lobby/left03/dole_btn") == null), ScreenDump.Dump());
        NetSender.DoleUpdate();
        Assert.True(Until(() => Player.Find("dock_lobby/left03/dole_btn") != null), ScreenDump.Dump());
    }

    // Job 67: day 1 of the three-day gift is claimed from the dock button; the window then offers the next day.
    [Fact]
    public void ThreeDayGiftClaimed()
    {
        Assert.True(Player.Do("click dock_lobby/left02/3day_gift_btn"));
        Assert.True(Until(() => Player.Find("3day_gift/btnGetReward") != null), ScreenDump.Dump());
        Assert.True(Player.Do("click 3day_gift/btnGetReward"));
        Assert.True(Shows("50000"), ScreenDump.Dump());
        Assert.True(Until(() => ThreeDayGiftModel.inst.isRewardGeted), ScreenDump.Dump());
        Assert.True(Until(() => Player.Find("3day_gift/btnNextDay") != null && Player.Find("3day_gift/btnGetReward") == null));
        Close("reward_5/btnClose", "3day_gift/btnNextDay");
    }

    // Job 68: pack 1 (60 conch) is bought with the player's 300 conch and its gold claimed once; pack 2 (980) is refused.
    [Fact]
    public void GrowthGiftBoughtClaimedAndDearerPackRefused()
    {
        Assert.True(Player.Do("click lobby/btnGrowthGift"));
        Assert.True(Until(() => GrowthGiftData.inst.packages != null && Player.Find("growth_gift/titlePrice") != null));
        Player.Run(0.3f);
        Assert.Equal("60", Text("growth_gift/titlePrice"));
        Assert.Equal(300, HandlerPlayerProperty.inst.conch);
        Player.Do("click growth_gift/btnBuy");
        Assert.True(Until(() => GrowthGiftData.inst.packages[0].bought), string.Join("\n", f.log.Skip(f.log.Count - 30)));
        Player.Do("click growth_gift/btnGet");
        Assert.True(Shows("已领取"), string.Join("\n", f.log.Skip(f.log.Count - 12)));
        Assert.Equal(2, GrowthGiftData.inst.packages[0].levels[0].stat);
        Close("reward_5/btnClose");
        var second = Player.Find("growth_gift/packageRoot").GetComponentsInChildren<Toggle>().Last();
        second.isOn = true;
        Assert.Equal("980", Text("growth_gift/titlePrice"));
        Player.Do("click growth_gift/btnBuy");
        Player.Run(0.5f);
        Assert.Equal(0, f.Received("growth_gift", "\"buy\"", "\"packageId\":2"));
        Assert.Equal(1, f.Received("growth_gift", "\"buy\""));
        Close("growth_gift/btnClose");
    }

    // Job 69: the growth fund's reached rewards are claimed; buying the fund needs coupons, whose pack the SDK leaves
    // unpaid: the fund stays locked.
    [Fact]
    public void GrowthFundClaimedAndPurchaseLeftUnpaid()
    {
        SyncActivity();
        UIPopup.Load("ui_activity", "grow_up_fund");
        Assert.True(Until(() => ActivityGrowthBigGift.inst.gunUpReward != null && ActivityGrowthBigGift.inst.gunUpReward.Count == 3), ScreenDump.Dump());
        Assert.Equal(1, ActivityGrowthBigGift.inst.gunUpReward[1].state);
        Player.Do("click grow_up_fund/btnGetAll");
        Assert.True(Until(() => ActivityGrowthBigGift.inst.gunUpReward[1].state == 2), ScreenDump.Dump());
        Assert.Equal(1, f.Received("grow_up_fund_get_reward", "\"drawType\":2"));
        Close("reward_5/btnClose");
        Player.Do("click grow_up_fund/btnBuy");
        Assert.True(Until(() => Player.Find("buy/btnBuy") != null), ScreenDump.Dump());
        Player.Do("click buy/btnBuy");
        Assert.True(Until(() => Player.Find("message_box/btnOk") != null), ScreenDump.Dump());
        Player.Do("click message_box/btnOk");
        Assert.True(Shows("支付未完成"), ScreenDump.Dump());
        Assert.Equal(1, f.Received("order_transaction", "TY28TCONCH200"));
        Assert.False(ActivityGrowthBigGift.inst.isUnlock);
        Assert.NotNull(Player.Find("buy/btnBuy"));
        Close("buy/btnClose");
        UnityEngine.Object.Destroy(Player.Find("grow_up_fund"));
    }

    // Job 70: the free dice is ready (5 of 5); a roll opens the dice window with the server's 4 and 12,500 gold.
    [Fact]
    public void FreeCoinDiceRolled()
    {
        SyncActivity();
        UIPopup.Load("ui_activity", "free_coin_lottery");
        Assert.True(Until(() => Player.Find("free_coin_lottery/dice/btnGo") != null && Player.Find("free_coin_lottery/dice/counterGo") == null), ScreenDump.Dump());
        Player.Do("click free_coin_lottery/dice/btnGo");
        Assert.True(Until(() => Player.Find("dice/textGain") != null), ScreenDump.Dump());
        Player.Run(0.2f);
        Assert.Equal(Utils.MoneyFormat(12500, 15), Text("dice/textGain"));
        Assert.Equal(2, ActivityFreeCoin.inst.type);
        Assert.Equal(4, ActivityFreeCoin.inst.factor);
        Assert.Equal(Utils.MoneyFormat(4, 15), Text("dice/textDice"));
        UnityEngine.Object.Destroy(Player.Find("dice"));
        UnityEngine.Object.Destroy(Player.Find("free_coin_lottery"));
        Player.Run(0.2f);
    }

    // Job 70 rules: the dice shows its counter until 5 catches; a refused roll changes nothing.
    [Fact]
    public void FreeCoinCounterAndRefusedRoll()
    {
        SyncActivity();
        var page = UIPopup.Load("ui_activity", "free_coin_lottery");
        Player.Run(0.5f);
        f.server.Broadcast("{\"cmd\":\"game\",\"result\":{\"action\":\"get_free_coin_info\",\"res\":{\"wheel\":{\"current\":0},\"dice\":{\"current\":3},\"left_seconds\":60,\"baseChip\":3000}}}");
        Assert.True(Until(() => Player.Find("free_coin_lottery/dice/counterGo") != null), ScreenDump.Dump());
        Assert.Null(Player.Find("free_coin_lottery/dice/btnGo"));
        Assert.NotNull(Player.Find("free_coin_lottery/dice/countersGo2"));
        Assert.Null(Player.Find("free_coin_lottery/dice/countersGo3"));
        ActivityFreeCoin.inst.type = 0;
        f.server.Broadcast("{\"cmd\":\"game\",\"result\":{\"action\":\"get_free_coin_rewards\",\"code\":1,\"type\":2}}");
        Player.Run(0.5f);
        Assert.Equal(0, ActivityFreeCoin.inst.type);
        Assert.Null(Player.Find("dice"));
        UnityEngine.Object.Destroy(page);
        Player.Run(0.2f);
    }

    // Job 71: the lobby's share asks the server; its picture share opens share_main with the QR code of the link, and a
    // finished share (the SDK's event) is rewarded.
    [Fact]
    public void ShareMakesAQrCodeAndIsRewarded()
    {
        Assert.True(Player.Do("click lobby/btnShare"));
        Assert.True(Until(() => Player.Find("share/btnShare") != null));
        Player.Do("click share/btnShare");
        Assert.True(Until(() => Player.Find("share_main") != null), ScreenDump.Dump());
        var qr = Player.Find("share_main").GetComponent<ShareQRCode>();
        Assert.True(Until(() => qr.image.texture != null && Player.Find("share_main/btnSave") != null), ScreenDump.Dump());
        Assert.Equal("http://127.0.0.1:8000/share?u=10001", qr.QrCodeStr);
        var tex = (Texture2D)qr.image.texture;
        var px = (Color32[])typeof(Texture2D).GetField("pixels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tex);
        var rgba = px.SelectMany(c => new[] { c.r, c.g, c.b, c.a }).ToArray();
        var source = new ZXing.RGBLuminanceSource(rgba, tex.width, tex.height, ZXing.RGBLuminanceSource.BitmapFormat.RGBA32);
        var read = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(source)));
        Assert.Equal("http://127.0.0.1:8000/share?u=10001", read?.Text);
        EventCenter.Trigger("weixin_share_success_ret");
        Assert.True(Shows("2000"), ScreenDump.Dump());
        Assert.Equal(1, f.Received("share_complete", "invite"));
        Close("reward_5/btnClose", "share_main/btnClose");
        UnityEngine.Object.Destroy(Player.Find("share"));
    }

    // Job 72: the rating the server asked for (pop_tu_cao at login) pops rating_main; a rating, then a feedback of at
    // most 50 characters, are sent and the feedback is thanked.
    [Fact]
    public void RatingSentAndFeedbackCut()
    {
        Assert.Equal(Rating.Source.Lottery, Rating.source);
        UIPopup.Load("ui_rating", "rating");
        Assert.True(Until(() => Player.Find("rating_main") != null), ScreenDump.Dump());
        Player.Run(0.2f);
        Assert.Equal(Rating.Source.GameSetting, Rating.source);
        Player.Do("click rating_main/btnRating");
        Player.Run(0.5f);
        Assert.Equal(1, f.Received("five_star_praise", "\"type\":1"));
        Assert.Null(Player.Find("rating_main"));
        UIPopup.Load("ui_rating", "rating_main");
        Player.Run(0.2f);
        Player.Do("click rating_main/btnSuggest");
        Assert.True(Until(() => Player.Find("rating_suggest") != null));
        var input = Player.Find("rating_suggest/suggest").GetComponent<TMPro.TMP_InputField>();
        input.text = new string('a', 60);
        Assert.Equal(50, input.text.Length);
        Player.Do("click rating_suggest/btnSubmit");
        Assert.True(Shows("感谢您的反馈"), ScreenDump.Dump());
        Assert.Equal(1, f.Received("five_star_praise", "\"type\":2", new string('a', 50) + "\""));
        Assert.False(Rating.showMessageBox);
    }
}
