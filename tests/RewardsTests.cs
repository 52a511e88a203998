using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fish;
using StandIn;
using Path = System.IO.Path;
using Player = StandIn.Player;
using UnityEngine;
using Xunit;

// Jobs 58-65 (tasks, check-ins, rewards): the program booted by the player, its socket on the stand-in server with the
// rewards script (stubs/Player/examples/rewards.server); each job starts where its caller starts it.
public class RewardsFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly StandInServer server;

    public RewardsFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        var examples = Path.Combine(root, "stubs/Player/examples");
        var text = File.ReadAllText(Path.Combine(examples, "login.server")) + File.ReadAllText(Path.Combine(examples, "rewards.server"));
        server = new StandInServer(Script.Parse(text, examples), 0, 8000, Path.Combine(root, "data"));
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.Boot(Path.Combine(root, "data"), Path.Combine(Path.GetTempPath(), "fish-rewards-" + Guid.NewGuid().ToString("N")));
        Player.Until("loginButtons", 60);
        Me.userId = 1001;
        NetCenter.Connect("127.0.0.1", server.Port);
        Player.Run(0.5f);
    }

    public int Received(params string[] parts) { lock (log) return log.Count(l => l.Contains(" recv ") && parts.All(l.Contains)); }

    public void Dispose() { NetCenter.Close(); server.Stop(); }
}

[Collection("engine")]
public class RewardsTests : IClassFixture<RewardsFixture>
{
    readonly RewardsFixture f;
    public RewardsTests(RewardsFixture f) { this.f = f; }

    static bool Until(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds && !done(); t += Player.Frame) { Player.Step(); System.Threading.Thread.Sleep(2); }
        return done();
    }

    // Job 58: the achievement info opens the achievement window; a claimed reward comes back as get_achievement_reward.
    [Fact]
    public void AchievementInfoOpensTheWindowAndARewardIsClaimed()
    {
        var view = new GameObject("achievement_view").AddComponent<AchievementView>();
        object[] got = null;
        Action<object[]> onReward = a => got = a;
        EventCenter.Listen("get_achievement_reward", onReward);
        NetSender.SendGetAchievementInfo(1, 0, 0);
        Assert.True(Player.Until("achievement_main", 10), ScreenDump.Dump());
        Assert.Equal(2, Achievement.inst.achieveDetailsDict[1].Count);
        NetSender.SendGetAchievementReward(1001, 1);
        Assert.True(Until(() => got != null));
        Assert.Equal(1001L, (long)got[2]);
        EventCenter.Ignore("get_achievement_reward", onReward);
        UnityEngine.Object.Destroy(view.gameObject);
    }

    // Job 59: task progress from daily_quest_update; box 2 is claimable once, then it is open and a claim is not sent again.
    [Fact]
    public void DailyTaskProgressAndBoxClaim()
    {
        NetSender.SendFishMsg("daily_quest", "update");
        Assert.True(Until(() => ActivityDailyTask.inst.items.Count == 3));
        var catchFish = ActivityDailyTask.inst.items[0];
        Assert.True(catchFish.finish);
        Assert.Equal(1, ActivityDailyTask.inst.items[1].currVal);
        Assert.Equal(new[] { 2, 1, 0, 0, 0 }, ActivityDailyTask.inst.rewardStatue);
        NetSender.SendFishMsg("daily_quest", "reward", "rewardLevel", 2);
        Assert.True(Until(() => ActivityDailyTask.inst.rewardStatue[1] == 2));
        Assert.Equal(4000, ActivityDailyTask.inst.gifts.Single()._count);
    }

    // Job 60: the sign-in window from month_checkin_fish:update_new; today's claim once, a second click is refused.
    [Fact]
    public void MonthlySignInClaimsOnce()
    {
        NetSender.SignInInfo();
        Assert.True(Player.Until("3/30", 10), ScreenDump.Dump());
        Assert.True(Player.Do("click sign_in/btnSign"));
        Assert.True(Player.Until("4/30", 10), ScreenDump.Dump());
        Assert.False(Sign.canSign);
        Assert.True(Sign.data[3].received);
        Player.Do("click sign_in/btnSign");
        Player.Run(0.5f);
        Assert.Equal(1, f.Received("checkin_new"));
        Player.Do("click sign_in/btnClose");
    }

    // Job 61: the festival window asks for its info; the day's reward is claimed once.
    [Fact]
    public void FestivalCheckInClaimsOnce()
    {
        new GameObject("festival_checkIn_btn").AddComponent<FestivalCheckInBtn>().OnBtnFestivalCheckIn();
        Assert.True(Until(() => HandlerRewards.festivalInfo != null), ScreenDump.Dump());
        Player.Run(0.2f);
        Assert.Contains("txtDays \"2\"", ScreenDump.Dump());
        Assert.True(Player.Do("click festival_main/btnGet"));
        Assert.True(Until(() => HandlerRewards.festivalInfo.festivalInfo.has_got == 1));
        Player.Do("click festival_main/btnGet");
        Player.Run(0.5f);
        Assert.Equal(1, f.Received("new_year_checkin_reward"));
        Assert.Equal(3, HandlerRewards.festivalInfo.festivalInfo.checkIn_id);
    }

    // Job 62: the online gift window shows the rewards; after the claim it counts down and a click only closes it.
    [Fact]
    public void OnlineGiftClaimThenCountdown()
    {
        NetSender.GetUserOnlineData();
        Assert.True(Until(() => OnlineGiftModel.inst.HasReward()));
        UIPopup.Load("ui_online_gift", "online_gift");
        Assert.True(Player.Until("x1000", 10), ScreenDump.Dump());
        Assert.True(Player.Do("click online_gift/GetButton"));
        Assert.True(Player.Until("x2000", 10), ScreenDump.Dump());
        Assert.True(OnlineGiftModel.inst.RewardTS > Utils.GetServerNowTime() / 1000);
        Player.Do("click online_gift/GetButton");
        Player.Run(0.5f);
        Assert.Equal(1, f.Received("new_user_get_online_gift_reward"));
    }

    // Job 65: bankrupt in the lobby: the relief counts down, then one click takes the gold and the offer goes away.
    [Fact]
    public void BenefitCountdownThenRelief()
    {
        var view = new GameObject("benefit_view").AddComponent<BenefitViewLobby>();
        Me.userId = 1001;
        NetSender.SendLoginBenefit();
        Assert.True(Player.Until("benefit_lobby", 10), ScreenDump.Dump());
        Assert.Equal(Benefit.BankRuptType.WAITING, Benefit.bankRuptType);
        Assert.True(Until(() => Benefit.inst.isCanGetSubsidyNow, 6));
        Assert.True(Player.Do("click benefit_lobby"));
        Assert.True(Until(() => !Benefit.isBankrupt));
        Assert.Equal(1, f.Received("fish_benefits", "\"get\""));
        UnityEngine.Object.Destroy(view.gameObject);
    }
}
