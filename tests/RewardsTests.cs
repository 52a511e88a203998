using System;
using System.Linq;
using Xunit;

// The tasks, check-ins and rewards from the program's start: the player in its own process against the
// stand-in server with stubs/Player/examples/rewards.server; the guest auto login reaches the lobby with 0 gold (the
// relief counting down in its dock); each job starts where a player starts it, and its second claim is refused.
public class RewardsTests
{
    const string Lobby = "until benefit_lobby 90\nwait 1\n";
    // the relief's message box goes fishing (quick start -> table_info -> scene game)
    const string Game = "until benefit_lobby 90\nwait 1.5\nclick benefit_lobby\nuntil message_box 5\nwait 0.5\nclick message_box/btnOk\nuntil player_property 30\n";

    static Play Run(string steps, string script = null) => new Play(script ?? Play.Example("rewards.server")).Run(steps);


    // The dock's achievement button (achievement_open) opens the categories and tasks; a reward is claimed once.
    // A sub-category's click selects it, a task's click unfolds its details, the category's click folds its list.
    [Fact]
    public void AchievementOpensAndARewardIsClaimedOnce()
    {
        using (var p = Run(Game + "until btnAchievement 10\nwait 0.5\nclick btnAchievement/Button\nuntil ach_catch_1000 10\nwait 1\ndump\n" +
            "click detailScrollView/orignal/btn\nclick detailScrollView/orignal/btn\nuntil achievePro Text \"40/1000\" 10\nwait 1\ndump\n" +
            "click sub_detail/orignal\nclick detailScrollView/orignal\nwait 0.5\ndump\nclick mainScroll/orignal\nwait 0.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("textProcess Text \"30/100\"", p.Dumps()[0]);
            Assert.Contains("achievePro Text \"30/1000\"", p.Dumps()[0]);
            Assert.Equal(1, p.Received("get_achievement_reward"));
            Assert.Contains("textName Text \"ach_sub_1\"\n                selected", p.Dump(2).Replace("\r", ""));
            Assert.Contains("detailNode", p.Dump(2));
            Assert.DoesNotContain("sub_detail", p.Dump(3));
        }
    }

    // Activity centre -> daily tasks: progress from daily_quest_update, box 2 opened once (box 1 was taken);
    // the boxes not reached show their tip, one at a time (one group).
    [Fact]
    public void DailyTaskProgressAndBoxClaim()
    {
        using (var p = Run(Lobby + "click lobby/btnGrowFund\nuntil daily_task 5\nwait 1\ndump\nclick daily_task/box1\nwait 1\ndump\n" +
            "click reward_5/btnClose\nclick daily_task/box1\nwait 1\ndump\nclick daily_task/box3\nclick daily_task/box2\nwait 0.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            var d = p.Dumps();
            Assert.Contains("(100/100)", d[0]);
            Assert.Contains("(1/3)", d[0]);
            Assert.Contains("bubble1", d[0]); // box 2 can be opened
            Assert.Contains("num Text \"40\"", d[1]);
            Assert.DoesNotContain("bubble1", d[2]);
            Assert.Equal(1, p.Received("\"rewardLevel\":2"));
            Assert.Equal(0, p.Received("\"rewardLevel\":1"));
            Assert.Contains("box2 Toggle on\n          box3 Toggle off", d[3].Replace("\r", ""));
            Assert.Contains("          tip2\n", d[3].Replace("\r", ""));
            Assert.DoesNotContain("tip3", d[3]);
        }
    }

    // All 100 points and boxes 1-4 taken: box 5 opens the lucky box (its 8 prizes from ct_dailyquest_lucky); its
    // button asks for reward level 5, the answer's position runs the flash, which stops on that card (position 6: the sixth,
    // whose frame is the yellow one), then the prize shows and the box closes.
    [Fact]
    public void DailyTaskLuckyBoxDraws()
    {
        var script = Play.Example("rewards.server").Replace("\"totalValue\":45,", "\"totalValue\":100,").Replace("\"gotReward\":[1]}", "\"gotReward\":[1,2,3,4]}")
            .Replace("\"position_id\":3,", "\"position_id\":6,");
        using (var p = Run(Lobby + "click lobby/btnGrowFund\nuntil daily_task 5\nwait 1\nclick daily_task/box4\nuntil lottery 5\nwait 0.5\ndump\n"
            + "click lottery/btnGo\nwait 1.5\ndump\nwait 8.5\ndump\n", script))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("counts7 Text \"80\"", p.Dump(0));
            Assert.Contains("loopFlash\n        imgs0", p.Dump(0));
            Assert.Equal(1, p.Received("\"rewardLevel\":5"));
            Assert.Contains("      btnGo\n", p.Dump(1)); // no more a button once clicked
            Assert.Contains("imgs7\n        activity_lucky_strike_select_cheng", p.Dump(1));
            Assert.Contains("num Text \"40\"", p.Dump(2));
            Assert.DoesNotContain("lottery", p.Dump(2));
        }
    }

    // The menu's check-in: month_checkin_fish:update_new opens the calendar; today is claimed once.
    [Fact]
    public void MonthlySignInClaimsOnce()
    {
        using (var p = Run(Lobby + "click lobby/btnMenu\nclick lobby/menu/btn0\nuntil sign_in 5\nwait 0.5\ndump\nclick sign_in/btnSign\n" +
            "until 4/30 5\nclick reward_5/btnClose\nclick sign_in/btnSign\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("txtDays Text \"3/30\"", p.Dumps()[0]);
            Assert.Contains("已领取", p.Dumps()[1]);
            Assert.Equal(1, p.Received("checkin_new"));
        }
    }

    // The festival dock's window asks for its info (its times in ms); the day's reward is claimed once.
    [Fact]
    public void FestivalCheckInClaimsOnce()
    {
        using (var p = Run(Lobby + "click festival_checkIn_btn/Button\nuntil festival_main 5\nwait 0.5\ndump\nclick festival_main/btnGet\n" +
            "until got 5\nclick reward_5/btnClose\nclick festival_main/btnGet\nwait 1\ndump\n",
            Play.Example("rewards.server").Replace("\"now_time\":1700000000,", "\"now_time\":1700000000000,")))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("txtDays Text \"2\"", p.Dumps()[0]);
            Assert.Contains("txtDays Text \"3\"", p.Dumps()[1]);
            Assert.Contains("已领取", p.Dumps()[1]);
            Assert.Equal(1, p.Received("new_year_checkin_reward"));
        }
    }

    // The gift pushed on entering the table shows its entry; the window claims it once, then the entry counts down.
    [Fact]
    public void OnlineGiftClaimThenCountdown()
    {
        using (var p = Run(Game + "until online_gift_entry 10\nwait 0.5\nclick online_gift_entry/ClickButton\nuntil GetButton 5\nwait 0.5\ndump\n" +
            "click online_gift/GetButton\nuntil x2000 5\ndump\nclick reward_5/btnClose\nclick online_gift/GetButton\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("TxtCoinsNum Text \"x1000\"", p.Dumps()[0]);
            Assert.Matches("icon Image sprite=icon_gold5\n +num Text \"1000\"", p.Dumps()[1].Replace("\r", "")); // GameRewardItem: gold by name
            Assert.DoesNotContain("GetButton", p.Dumps()[2]);
            Assert.Contains("Countdown Text \"59:5", p.Dumps()[2]);
            Assert.Equal(1, p.Received("new_user_get_online_gift_reward"));
        }
    }

    // The newbie reward pushed on entering the table: its title opens the draw window; one draw, then the next
    // needs more shots (the button closes the window, nothing asked); the draw's pop-up, tapped, plays its effect, at whose
    // end (animation event) it asks the reward info again and goes.
    [Fact]
    public void NewbieRewardDrawsOnce()
    {
        using (var p = Run(Game + "until tapToLottery 10\nclick newbie_reward_title\nwait 1\ndump\nclick newbie_reward_view/btn\n" +
            "until newbie_reward_pop2 10\nwait 0.5\ndump\nclick newbie_reward_view/btn\nwait 1\ndump\nclick newbie_reward_pop2\nwait 4.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            var d = p.Dumps();
            Assert.Contains("textLeftCount Text \"2\"", d[0]);
            Assert.Contains("textRewards1 Text \"0.5元\"", d[0]);
            Assert.Contains("textBtn Text \"抽取话费红包\"", d[0]);
            Assert.Contains("rewardNum Text \"0.5元\"", d[1]);
            Assert.DoesNotContain("newbie_reward_view", d[2]);
            Assert.DoesNotContain("newbie_reward_pop2", d[3]);
            Assert.Equal(1, p.Received("new_user_fowfmpqft_info"));
            Assert.Equal(1, p.Received("new_user_fowfmpqft_lottery"));
        }
    }

    // The newbie task pushed on entering the table shows after its start effect (animation event); the title bar's
    // arrow switches to it; its reward is refused until a shot finishes the task, then claimed once and the bar goes back.
    [Fact]
    public void NewbieTaskRewardAfterFinishing()
    {
        using (var p = Run(Game + "until tipImg 15\nclick task_title/btnRight\nuntil jinduShuoming 5\nwait 0.5\ndump\n" +
            "click newbie_task_title/panel/btnGet\ntouch 640 500 touch\nuntil \"20/20\" 10\nwait 1\ndump\nclick newbie_task_title/panel/btnGet\nwait 4\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            var d = p.Dumps();
            Assert.Contains("jinduShuoming Text \"5/20\"", d[0]);
            Assert.Contains("rewardCount Text \"x2000\"", d[0]);
            Assert.DoesNotContain("eff_rwks_ziti", d[0]);
            Assert.Contains("complete", d[1]);
            Assert.DoesNotContain("newbie_task_title", d[2]);
            Assert.Contains("newbie_reward_title", d[2]);
            Assert.True(p.Received("fire_verify") > 0);
            Assert.Equal(1, p.Received("new_user_task_reward"));
        }
    }

    // 0 gold: the relief counts down in the lobby's dock (nothing asked meanwhile), then one click takes it and
    // the message tells its amount.
    [Fact]
    public void BenefitCountdownThenRelief()
    {
        var script = Play.Example("rewards.server").Replace("\"senconds\":1,", "\"senconds\":5,");
        using (var p = Run(Lobby + "dump\nwait 5\nclick benefit_lobby\nwait 1\ndump\n", script))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("textTime Text \"00:0", p.Dumps()[0]);
            Assert.Contains("message_box", p.Dumps()[1]);
            Assert.Contains("tips Text \"恭喜获得5000金币\"", p.Dumps()[1]);
            Assert.DoesNotContain("benefit_lobby", p.Dumps()[1]);
            Assert.Contains("textGold Text \"5000\"", p.Dumps()[1]); // the server's user_info after the relief
            Assert.Equal(1, p.Received("\"action\":\"get\""));
        }
    }
}
