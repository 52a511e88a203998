using System.Linq;
using Xunit;

// Activities, part 2, from the program's start: the player process logs in as a guest to the lobby
// (lobby.server) with stubs/Player/examples/activities2.server; each job starts where a player starts it.
[Collection("engine")]
public class Activities2Tests
{
    static string Script(params string[] replace)
    {
        // The two scripts are joined with no separator, unlike the "\n" that ActivitiesTests.Run
        // puts between them.
        var text = Play.Example("lobby.server") + Play.Example("activities2.server");
        // Arguments are read as (old, new) pairs, and every occurrence of old is replaced. A
        // trailing unpaired argument is ignored. An old text that is not in the script changes
        // nothing, so the run then uses the stock script.
        for (int i = 0; i + 1 < replace.Length; i += 2) text = text.Replace(replace[i], replace[i + 1]);
        return text;
    }

    /// <summary>
    /// Everything from the last "&gt; dump" on, so earlier dumps in the output cannot satisfy an
    /// assertion. Output with no dump makes Substring(-1) throw.
    /// </summary>
    static string Last(string output) => output.Substring(output.LastIndexOf("> dump"));

    // The lobby's magic box button -> info -> reward list -> the window with the prizes; one spin lands on
    // position 2 (5 locks shown, its mask on); with no spin left the button sends nothing. The rule button opens the
    // rules, closed by a click on them.
    [Fact]
    public void MagicBoxSpinsOnceThenRefuses()
    {
        // The dump comes before the second slot click. The refused spin is therefore checked only
        // through the magicbox_slot count over the whole run, not through the window.
        using (var p = new Play(Script()).Run("until btnQuickStart 90\nwait 2\nclick lobby/btnMagicBox\nuntil activity_magicbox 20\nwait 1\n"
            + "click activity_magicbox/btnRule\nuntil magicbox_rule 2\nclick magicbox_rule\n"
            + "click activity_magicbox/slotBtn\nwait 6\ndump\nclick activity_magicbox/slotBtn\nwait 1\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // The expected texts span several lines written with "\n", so any "\r" in the output
            // would break the match.
            var dump = Last(p.Output).Replace("\r", "");
            Assert.Contains("items1\n        img_item Image sprite=icon_lock\n        img_light\n        mask\n        countText Text \"5\"", dump);
            Assert.Contains("reward_5", dump);
            Assert.DoesNotContain("magicbox_rule", dump);
            Assert.Contains("label Text \"抽奖\"", dump);
            Assert.Contains("后充值可再获得抽奖机会", dump); // the day's countdown to the next chance
            // Assert.True carries the log as its message, so a wrong count shows the traffic on
            // failure.
            Assert.True(p.Received("get_magicbox_rewards") == 1, p.Log);
            Assert.Equal(1, p.Received("magicbox_slot"));
        }
    }

    // The activity centre's recharge tab at 35/35 claims its reward (2 locks, the button says taken); at 12/35
    // the button is disabled and the click sends nothing.
    [Fact]
    public void RechargeGiftClaimedOnlyWhenReached()
    {
        // Both runs share these steps. Only the server's recharge figures differ.
        const string steps = "until btnQuickStart 90\nwait 2\nclick lobby/btnGrowFund\nuntil charge_gift 20\nwait 1\nclick charge_gift/btnGet\nwait 1\ndump\n";
        using (var p = new Play(Script()).Run(steps))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            var dump = Last(p.Output);
            Assert.Contains("btnLabel Text \"已领取\"", dump);
            Assert.Contains("percent Text \"35/35\"", dump);
            Assert.Contains("reward_5", dump);
            // The quotes limit the match to the exact string "reward", not longer names that begin
            // with it.
            Assert.Equal(1, p.Received("\"reward\""));
        }
        // The old text must appear in the script exactly as written, or this run silently repeats
        // the 35/35 case.
        using (var p = new Play(Script("\"rmbs\":35,\"rw\":0,\"satisfy\":1", "\"rmbs\":12,\"rw\":0,\"satisfy\":0")).Run(steps))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.Contains("btnLabel Text \"未达成\"", Last(p.Output));
            Assert.Equal(0, p.Received("\"reward\""));
        }
    }

    // At the table the big monster's title counts down and its HP bar drops into stage 2 after my hit; at the
    // end the rank rewards list the three ranked players, me first, and the claim gives 3 locks; off the ranking the
    // button only closes.
    [Fact]
    public void BigMonsterRoundHpBarAndRankReward()
    {
        const string steps = "until btnQuickStart 90\nwait 2\nclick lobby/btnQuickStart\nuntil monster_hp 30\nwait 5\ndump\n"
            + "until big_monster_reward 20\nwait 1\ndump\nclick big_monster_reward/_btnxx\nwait 1\ndump\n";
        // Appends a third ranked player (10003, damage 90000) after Fisher2, and adds rank-3
        // rewards. Together these give the three rows and the "20万金币" reward row.
        using (var p = new Play(Script("\"userId\":10002,\"damage\":150000}]", "\"userId\":10002,\"damage\":150000},{\"userName\":\"Fisher3\",\"userIcon\":\"\",\"vip_level\":3,\"userId\":10003,\"damage\":90000}]",
            "\"desc\":\"锁定\"}]}", "\"desc\":\"锁定\"}],\"3\":[{\"icon\":\"icon_gold2\",\"desc\":\"20万金币\"}]}")).Run(steps))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // Dumps: [0] the table with the HP bar, [1] the rank reward window, [2] after the
            // claim.
            var dumps = p.Dumps();
            Assert.Contains("_labText Text \"剩余时间\"", dumps[0]);
            Assert.Contains("_labName Text \"Fisher3\"", dumps[1]);
            Assert.Contains("_labRewardName1 Text \"20万金币\"", dumps[1]);
            Assert.Contains("_fntHpStage Text \"x2\"", dumps[0]);
            Assert.Contains("_labMyRank Text \"1\"", dumps[1]);
            Assert.Contains("_labRewardName1 Text \"50万金币\"", dumps[1]);
            Assert.Contains("reward_5", dumps[2]);
            Assert.Equal(1, p.Received("server_big_nian_get_reward"));
        }
        // Moves the ranked entry of user 10001 to 10003, so the player is off the ranking and the
        // claim must send nothing.
        using (var p = new Play(Script("\"vip_level\":1,\"userId\":10001", "\"vip_level\":1,\"userId\":10003")).Run(steps))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.DoesNotContain("big_monster_reward", Last(p.Output));
            Assert.Equal(0, p.Received("server_big_nian_get_reward"));
        }
    }

    // The big monster's title at the table has its intro button: get_bigNianInfo opens the intro; its history
    // asks today's ranks (big_nian_rank_info) and lists the last round (me first, its catcher's name); back one round
    // shows the first; back again is the first round of the first day.
    [Fact]
    public void BigMonsterIntroAndHistory()
    {
        // Pushes big_nian_end from 8 s to 80 s, so the round cannot end while the intro and
        // history are open. The later rankInfo key holds the round with catcher Fisher2. The
        // earlier key has no catcher (id 0, empty name).
        var script = Script("after 8s send {\"cmd\":\"game\",\"result\":{\"action\":\"big_nian_end\"", "after 80s send {\"cmd\":\"game\",\"result\":{\"action\":\"big_nian_end\"")
            + "on game:get_bigNianInfo: send {\"cmd\":\"game\",\"result\":{\"action\":\"get_bigNianInfo\",\"gameId\":2011,\"userId\":10001,\"code\":0,\"startDate\":\"1777593600\",\"endDate\":\"1780185600\",\"dayList\":[\"20260501\",\"20260502\"]}}\n"
            + "on game:big_nian_rank_info: send {\"cmd\":\"game\",\"result\":{\"action\":\"big_nian_rank_info\",\"gameId\":2011,\"userId\":10001,\"rankInfo\":{"
            + "\"1777600800\":{\"catchUserId\":0,\"catchUserName\":\"\",\"catchUserVipLevel\":0,\"rank\":[{\"userName\":\"Fisher3\",\"userIcon\":\"\",\"vip_level\":3,\"userId\":10003,\"damage\":90000}]},"
            + "\"1777608000\":{\"catchUserId\":10002,\"catchUserName\":[\"Fisher2\"],\"catchUserVipLevel\":2,\"rank\":[{\"userName\":\"Guest10001\",\"userIcon\":\"\",\"vip_level\":1,\"userId\":10001,\"damage\":300000},"
            + "{\"userName\":\"Fisher2\",\"userIcon\":\"\",\"vip_level\":2,\"userId\":10002,\"damage\":150000}]}}}}\n";
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 2\nclick lobby/btnQuickStart\nuntil big_monster_title 30\nwait 1\nclick big_monster_title/btnIntro\nuntil big_monster_intro 5\nwait 0.5\ndump\n"
            + "click big_monster_intro/btnRecents\nuntil big_monster_recents 5\nwait 0.5\ndump\nclick big_monster_recents/_btnPre\nwait 0.5\ndump\nclick big_monster_recents/_btnPre\nwait 0.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // Dumps: [0] intro, [1] history on the later round, [2] one round back, [3] back again
            // past the first.
            var dumps = p.Dumps();
            Assert.Contains("big_monster_intro\n      btnRecents Button", dumps[0]);
            Assert.Equal(1, p.Received("\"action\":\"big_nian_rank_info\""));
            Assert.DoesNotContain("big_monster_intro", dumps[1]);
            Assert.Contains("_labName Text \"Guest10001\"", dumps[1]);
            // 150000 is Fisher2's damage, the second row, so the list holds both players.
            Assert.Contains("_labDamage Text \"150000\"", dumps[1]);
            Assert.Contains("_bigPrizeGroup\n        _labVip Text \"VIP2\"\n        _labName Text \"Fisher2\"", dumps[1]);
            Assert.Contains("_labName Text \"Fisher3\"", dumps[2]);
            // Fisher2 is only the catcher in the later round. Any Fisher2 here would mean the
            // catcher group still shows.
            Assert.DoesNotContain("Fisher2", dumps[2]); // no catcher: the catcher's group hides with its name
            Assert.DoesNotContain("_labName Text \"Guest10001\"", dumps[2]);
            Assert.Contains("textTips Text \"已经是第一期了\"", dumps[3]);
        }
    }

    // At the table the pearl task window shows 30/100 for 5000 gold; the bankrupt pack button counts down and
    // opens the pack; when its time is up the button hides itself and there is nothing to click.
    [Fact]
    public void PearlTaskAndBankruptPack()
    {
        // The pack button is awaited, not a fixed delay, so both dumps start from the table with
        // the button present.
        const string steps = "until btnQuickStart 90\nwait 2\nclick lobby/btnQuickStart\nuntil pearl_bankrupt_btn 30\nwait 2\ndump\n"
            + "click pearl_bankrupt_btn\nwait 1\ndump\n";
        using (var p = new Play(Script()).Run(steps))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            var dumps = p.Dumps();
            Assert.Contains("sliderText Text \"30/100\"", dumps[0]);
            Assert.Contains("txt_num Text \"5000\"", dumps[0]);
            // Countdown 600 s is 00:10:00. After the waits it reads 00:09:5x, and the last digit
            // depends on timing, so only the prefix is checked.
            Assert.Contains("timeText Text \"00:09:5", dumps[0]);
            Assert.Contains("activity_pearlgift_bankrupt", dumps[1]);
        }
        // With countdown 0 the pack button never appears, so the run waits on the pearl task's
        // sliderText instead.
        using (var p = new Play(Script("\"countdown\":600", "\"countdown\":0")).Run("until btnQuickStart 90\nwait 2\nclick lobby/btnQuickStart\n"
            + "until sliderText 30\nwait 2\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.DoesNotContain("timeText", Last(p.Output));
        }
    }

    // Theme: the lobby's theme button opens the activity centre on the theme task tab (listed second by the
    // server), not on the first; the tab's page is a Lua page (LuaComponent) whose script is not in src, so it is blank.
    [Fact]
    public void ThemeButtonOpensTheThemeTab()
    {
        // Inserts theme_task after the entry ending in "satisfy":1, so it is second in the
        // server's list.
        var script = Script("\"satisfy\":1}}]", "\"satisfy\":1}},{\"Id\":\"theme_task\",\"name\":\"\",\"isOpen\":1,\"isNew\":1,\"info\":{}}]");
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 2\nclick lobby/btnTheme\nuntil activity 20\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            var dump = Last(p.Output).Replace("\r", "");
            // The first (recharge) tab stays off while the theme tab is on.
            Assert.Contains("item Toggle off\n          icon\n          label Text \"充值有礼\"", dump);
            Assert.Contains("Toggle on\n          icon\n          label Text \"双旦冲刺\"", dump);
            Assert.Contains("contentRoot\n        theme_task\n", dump);
        }
    }
}
