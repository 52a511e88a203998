using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fish;
using StandIn;
using Path = System.IO.Path;
using Player = StandIn.Player;
using ScreenDump = UnityEngine.ScreenDump;
using Xunit;

// Jobs 58-65 (tasks, check-ins, rewards) from the program's start: the player boots it against the stand-in server
// with stubs/Player/examples/rewards.server; the guest auto login reaches the lobby with 0 gold (the relief counting
// down in its dock); each job starts where a player starts it.
public class RewardsFixture : IDisposable
{
    public readonly List<string> log = new List<string>();
    public readonly StandInServer server;
    public readonly bool reached;

    public RewardsFixture()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        var examples = Path.Combine(root, "stubs/Player/examples");
        server = new StandInServer(Script.Load(Path.Combine(examples, "rewards.server")), 0, 0, Path.Combine(root, "data"));
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
        Player.Boot(Path.Combine(root, "data"), Path.Combine(Path.GetTempPath(), "fish-rewards-" + Guid.NewGuid().ToString("N")), server.HttpPort);
        reached = Player.Until("benefit_lobby", 90);
        Player.Run(1); // the menu list and the dock icons
    }

    public int Received(params string[] parts) { lock (log) return log.Count(l => l.Contains(" recv ") && parts.All(l.Contains)); }

    public void Dispose() { server.Stop(); }
}

[Collection("engine")]
public class RewardsTests : IClassFixture<RewardsFixture>
{
    readonly RewardsFixture f;
    public RewardsTests(RewardsFixture f) { this.f = f; Assert.True(f.reached, ScreenDump.Dump()); }

    static bool Until(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds && !done(); t += Player.Frame) { Player.Step(); System.Threading.Thread.Sleep(2); }
        return done();
    }

    static void Open(string button, string window)
    {
        Assert.True(Player.Do("click " + button), ScreenDump.Dump());
        Assert.True(Player.Until(window, 10), ScreenDump.Dump());
        Player.Run(0.5f); // its Start and the server's info
    }

    // Job 59: activity centre -> daily tasks: progress from daily_quest_update, box 2 opened once (box 1 was taken).
    [Fact]
    public void DailyTaskProgressAndBoxClaim()
    {
        Open("lobby/btnGrowFund", "daily_task");
        Assert.Contains("(100/100)", ScreenDump.Dump());
        Assert.Contains("(1/3)", ScreenDump.Dump());
        Assert.Equal(new[] { 2, 1, 0, 0, 0 }, ActivityDailyTask.inst.rewardStatue);
        Player.Do("click daily_task/box1");
        Assert.True(Until(() => ActivityDailyTask.inst.rewardStatue[1] == 2));
        Assert.Equal(40, ActivityDailyTask.inst.gifts.Single()._count);
        Player.Do("click daily_task/box1");
        Player.Do("click daily_task/box1");
        Player.Run(0.5f);
        Assert.Equal(1, f.Received("daily_quest", "rewardLevel\":2"));
        Player.Do("click activity/anchor/frame/btnClose");
    }

    // Job 60: the menu's check-in: month_checkin_fish:update_new opens the calendar; today is claimed once.
    [Fact]
    public void MonthlySignInClaimsOnce()
    {
        Player.Do("click lobby/btnMenu");
        Open("lobby/menu/btn0", "sign_in");
        Assert.Contains("3/30", ScreenDump.Dump());
        Player.Do("click sign_in/btnSign");
        Assert.True(Player.Until("4/30", 10), ScreenDump.Dump());
        Assert.True(Sign.data[3].received);
        Player.Do("click sign_in/btnSign");
        Player.Run(0.5f);
        Assert.Equal(1, f.Received("checkin_new"));
        Player.Do("click sign_in/btnClose");
    }

    // Job 61: the festival dock's window asks for its info; the day's reward is claimed once.
    [Fact]
    public void FestivalCheckInClaimsOnce()
    {
        Open("festival_checkIn_btn/Button", "festival_main");
        Assert.Contains("txtDays Text \"2\"", ScreenDump.Dump());
        Player.Do("click festival_main/btnGet");
        Assert.True(Until(() => HandlerRewards.festivalInfo.festivalInfo.has_got == 1));
        Player.Do("click festival_main/btnGet");
        Player.Run(0.5f);
        Assert.Equal(1, f.Received("new_year_checkin_reward"));
        Assert.Contains("txtDays Text \"3\"", ScreenDump.Dump());
        Player.Do("click festival_main/btnClose");
    }

    // Job 65: 0 gold: the relief counts down in the lobby's dock, then one click takes it and the offer goes away.
    [Fact]
    public void BenefitCountdownThenRelief()
    {
        Assert.True(Until(() => Benefit.inst.isCanGetSubsidyNow, 6));
        Assert.Equal(0, f.Received("fish_benefits", "\"get\""));
        Player.Do("click benefit_lobby");
        Assert.True(Until(() => !Benefit.isBankrupt));
        Assert.True(Player.Until("message_box", 5));
        Assert.Null(Player.Find("benefit_lobby"));
        Player.Run(0.5f);
        Assert.Equal(1, f.Received("fish_benefits", "\"get\""));
    }
}

// The rewards jobs in the table: the relief's message box goes fishing (quick start -> table_info -> scene game).
public class RewardsGameFixture : RewardsFixture
{
    public readonly bool inGame;

    public RewardsGameFixture()
    {
        Player.Run(1.5f); // the relief's countdown
        Player.Do("click benefit_lobby");
        Player.Until("message_box", 5);
        Player.Run(0.5f);
        Player.Do("click message_box/btnOk");
        inGame = Player.Until("player_property", 30);
    }
}

[Collection("engine")]
public class RewardsGameTests : IClassFixture<RewardsGameFixture>
{
    readonly RewardsGameFixture f;
    public RewardsGameTests(RewardsGameFixture f) { this.f = f; Assert.True(f.inGame, ScreenDump.Dump()); }

    // Job 62: the gift pushed on entering the table shows its entry; the window claims it once, then the entry counts down.
    [Fact]
    public void OnlineGiftClaimThenCountdown()
    {
        Assert.True(Player.Until("online_gift_entry", 10), ScreenDump.Dump());
        Player.Run(0.5f);
        Player.Do("click online_gift_entry/ClickButton");
        Assert.True(Player.Until("x1000", 5), ScreenDump.Dump());
        Player.Do("click online_gift/GetButton");
        Assert.True(Player.Until("x2000", 5), ScreenDump.Dump());
        Player.Do("click reward_5/btnClose");
        Player.Do("click online_gift/GetButton");
        Player.Run(1);
        Assert.Equal(1, f.Received("new_user_get_online_gift_reward"));
        Assert.Null(Player.Find("online_gift/GetButton"));
        Assert.Contains("Countdown Text \"60:00\"", ScreenDump.Dump());
    }
}

// The achievement tests share the table (a separate class: tests of one class run in any order).
[Collection("engine")]
public class RewardsAchievementTests : IClassFixture<RewardsGameFixture>
{
    readonly RewardsGameFixture f;
    public RewardsAchievementTests(RewardsGameFixture f) { this.f = f; Assert.True(f.inGame, ScreenDump.Dump()); }

    // Job 58: the dock's achievement button (achievement_open) opens the categories and tasks; a reward is claimed once.
    [Fact]
    public void AchievementOpensAndARewardIsClaimedOnce()
    {
        Assert.True(Player.Until("btnAchievement", 10), ScreenDump.Dump());
        Player.Run(0.5f);
        Player.Do("click btnAchievement/Button");
        Assert.True(Player.Until("ach_catch_1000", 10), ScreenDump.Dump());
        Assert.Contains("textProcess Text \"30/100\"", ScreenDump.Dump());
        Player.Do("click detailScrollView/orignal/btn");
        Player.Do("click detailScrollView/orignal/btn");
        Assert.True(Player.Until("achievePro Text \"40/1000\"", 10), ScreenDump.Dump());
        Assert.Equal(1, f.Received("get_achievement_reward"));
    }
}
