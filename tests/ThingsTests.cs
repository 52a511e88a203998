using System.IO;
using StandIn;
using Xunit;

// The player's things from the program's start: the guest's login reaches the lobby (lobby_jobs.server) and
// tests/data/things.server answers as VIP 2 with trading on, cannon 1000x and the artifacts; each job from its button.
public class ThingsTests
{
    /// <summary>
    /// Tests edit this text with Replace, and a literal no longer in things.server leaves it
    /// unchanged without failing, so keep the replaced literals in step with the data.
    /// </summary>
    static readonly string Things = Play.Example("lobby_jobs.server") + File.ReadAllText(Path.Combine(Play.Root, "tests", "data", "things.server"));

    // Runs the steps from the lobby; rule = "cmd:action" answered by send instead (a refusal).
    static Play Run(string steps, string rule = null, string send = null, string script = null)
    {
        // A test's own script replaces Things rather than adding to it, so tests that pass one
        // build it from Things.
        var p = new Play(script ?? Things);
        // The reply is parsed as a one-rule script named "x", and its handler is stored under rule
        // in the server's table.
        if (rule != null) p.server.script.on[rule] = Script.Parse("on x: send " + send).on["x"];
        // Every run first waits up to 90 for btnQuickStart plus 1 more, and ends with quit so the
        // exit code can be checked.
        return p.Run("until btnQuickStart 90\nwait 1\n" + steps + "quit\n");
    }

    /// <summary>
    /// Opens the bag and waits for its items; most bag tests start with this.
    /// </summary>
    const string Bag = "click lobby/btnPack\nuntil bag_item 10\n";

    // The bag lists the server's items; one lock is bought, the purple crystals sold, a laser given to 900002;
    // the phone card's exchange window is cancelled.
    [Fact]
    public void BagBuysSellsAndGives()
    {
        // Dumps are numbered in script order: 0 after the sale, 1 after the give, 2 after the card
        // window is cancelled.
        using (var p = Run(Bag + "click bag/btnBuy\nuntil bag_buy 5\nclick bag_buy/btnOK\nwait 1\nclick bag_item#7\nclick bag/btnSell\n" +
            "until bag_sell 5\nclick bag_sell/btnOK\nwait 1\ndump\nclick bag_item#6\nclick bag/btnGive\nuntil bag_send 5\n" +
            "type bag_send/userId 900002\nwait 1\ntype bag_send/itemNum 1\nclick bag_send/btnConfirm\nwait 1\ndump\n" +
            "click bag_item#10\nclick bag/btnExchange\nuntil bag_card 5\nclick bag_card/btnCancel\nwait 0.5\ndump\n"))
        {
            // On failure the message carries the client's output and the exchanged log.
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Equal(11, System.Text.RegularExpressions.Regex.Matches(p.Dump(0), "bag_item Button").Count); // the 2 purple ones sold
            Assert.Contains("_num Text \"6\"", p.Dump(0)); // 5 locks + 1
            Assert.Contains("textGold Text \"52400\"", p.Dump(0));
            Assert.Contains("itemName Text \"激光炮\"", p.Dump(1));
            Assert.DoesNotContain("bag_send", p.Dump(1)); // given: the window closes
            Assert.Contains("itemName Text \"话费卡\"", p.Dump(2));
            Assert.DoesNotContain("bag_card", p.Dump(2));
            // Each action must go out exactly once; a resend would fail here.
            Assert.True(p.Received("\"action\":\"buy\"") == 1 && p.Received("\"action\":\"recycle\"") == 1, p.Log);
            Assert.Equal(1, p.Received("\"toUserId\":900002"));
        }
    }

    // The give's and the sale's counts move with - and + (round from the least to the most), and a held + adds more
    // (the laser, 3, sellable here): give 1 -> 3 (-), held + -> 2; sale 3 -> 1 (+), held + -> 3, - -> 2 sold.
    [Fact]
    public void BagCountsMoveWithPlusMinusAndAHeldPlus()
    {
        // The 0.8 hold decides how far the held + moves the count; a different length changes the
        // expected 2 and 3.
        using (var p = Run(Bag + "click bag_item#6\nclick bag/btnGive\nuntil bag_send 5\nclick bag_send/btnSub\ndump\nhold bag_send/btnAdd 0.8\ndump\n" +
            "click bag_send/btnCancel\nclick bag/btnSell\nuntil bag_sell 5\nclick bag_sell/btnAdd\ndump\nhold bag_sell/btnAdd 0.8\ndump\nclick bag_sell/btnSub\nclick bag_sell/btnOK\nwait 1\n",
            script: Things + "on bind_user: send {\"cmd\":\"game_data\",\"result\":{\"gameId\":9999,\"userId\":10001,\"gdata\":{\"fishFirst\":1,\"menuWords\":{},\"tradeStatus\":1,\"present_limit_items\":[],\"sell_items\":{\"3106\":1}}}}\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("itemNum InputField \"3\"", p.Dump(0));
            Assert.Contains("itemNum InputField \"2\"", p.Dump(1));
            // Both lines must be adjacent, with _sellNum indented six spaces.
            Assert.Contains("_chipNum Text \"5000\"\n      _sellNum Text \"1\"", p.Dump(2));
            Assert.Contains("_sellNum Text \"3\"", p.Dump(3));
            // The final sale is 3, then - gives 2.
            Assert.Equal(1, p.Received("\"count\":2,\"itemId\":13106"));
        }
    }

    // A give to an ID the server refuses shows "nobody" and offers no confirm.
    [Fact]
    public void GiveToARefusedIdIsRefused()
    {
        // The refusal is code 1 in the verifyUserId answer.
        using (var p = Run(Bag + "click bag_item#6\nclick bag/btnGive\nuntil bag_send 5\ntype bag_send/userId 123\nwait 1\ndump\n",
            "game:verifyUserId", "{\"cmd\":\"game\",\"result\":{\"action\":\"verifyUserId\",\"code\":1}}"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("nobody", p.Dump(0));
            Assert.DoesNotContain("btnConfirm Button", p.Dump(0));
            Assert.Equal(1, p.Received("\"verifyUserId\":123"));
            // No present may be sent once the ID is refused.
            Assert.Equal(0, p.Received("\"present\""));
        }
    }

    // The menu's mail entry lists the mail; it is read and its attachment claimed.
    [Fact]
    public void MailReadAndAttachmentClaimed()
    {
        using (var p = Run("click lobby/btnMenu\nclick lobby/menu/btn3\nuntil mail_item 10\nclick mail_item\nwait 1\ndump\nclick mail/btnReceive\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            // The two full-width spaces that start the text belong to the match.
            Assert.Contains("mailText Text \"　　购买60点券，获得60张点券\"", p.Dump(0));
            Assert.Contains("num Text \"1000\"", p.Dump(0));
            Assert.Contains("reward_5", p.Dump(1));
            Assert.True(p.Received("\"action\":\"read\"") > 0 && p.Received("\"action\":\"receive\"") == 1, p.Log);
        }
    }

    // The VIP window lists the 9 levels; VIP 2's detail shows the server's privileges.
    [Fact]
    public void VipLevelsBrowsed()
    {
        using (var p = Run("click lobby/btnVip\nuntil vip_cell 10\ndump\nclick vip_cell#1\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            // Counts every "vip_cell" in the dump, so any other node with that name inside it
            // would raise the count.
            Assert.Equal(9, System.Text.RegularExpressions.Regex.Matches(p.Dump(0), "vip_cell").Count);
            Assert.Contains("slideVip Slider 0.3", p.Dump(0)); // 300 of 1000
            Assert.Contains("vipName Text \"VIP2特权\"", p.Dump(1));
            Assert.Contains("des1 Text \"赠送道具\"", p.Dump(1));
        }
    }

    const string Rename = "click lobby/btnHead\nuntil user_info 10\nclick user_info/btnChangeName\nuntil user_name 5\nwait 0.5\n";

    // The user info of a level-12 player (exp 300000: 95300 into level 12's 204800) shows the level and its bar;
    // its rename: a random name from ct_user_name, then the typed one goes through; the gender chosen before (boy, then
    // girl: setSex 1 and 0, one group) stays chosen while the other buttons are clicked.
    [Fact]
    public void RenameGoesThrough()
    {
        // Inserts the boy and girl clicks before btnChangeName; if Rename changes that text, no
        // clicks are added.
        using (var p = Run(Rename.Replace("click user_info/btnChangeName", "click user_info/boyTog\nclick user_info/girlTog\nclick user_info/btnChangeName") + "click user_name/btnRandom\ndump\ntype user_name/userName NewName\nclick user_name/btnConfirm\nwait 1\ndump\n",
            script: Things.Replace("\"exp\":120,\"level\":3,", "\"exp\":300000,\"level\":12,")))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("textLevel Text \"Lv12\"", p.Dump(0));
            // Shows the progress into the level as "into/needed".
            Assert.Contains("textProgress Text \"95300/204800\"", p.Dump(0));
            Assert.Matches("userName InputField \"(快乐的|勇敢的|幸运的|聪明的|安静的|热情的)", p.Dump(0));
            Assert.DoesNotContain("user_name", p.Dump(1));
            Assert.Contains("textName Text \"NewName\"", p.Dump(1));
            Assert.Equal(1, p.Received("\"name\":\"NewName\""));
            // Removing "\r" keeps the match independent of line endings; the six-space indent is
            // part of it.
            Assert.Contains("boyTog Toggle off\n      girlTog Toggle on", p.Dump(1).Replace("\r", ""));
            // One setSex for boy and one for girl.
            Assert.Equal(2, p.Received("\"setSex\""));
        }
    }

    // User info's avatar window: the third avatar is sent (user:setPurl) and the answer closes it; the
    // upgrade button (game_data openUserUpgrade, no phone yet) opens the phone step: the code is asked for (its button
    // counts down), the bind goes to the SDK and its answer to bindPhoneReward, which closes the form.
    [Fact]
    public void AvatarChangedAndGuestUpgradedByPhone()
    {
        // openUserUpgrade is inserted by replacing the tradeStatus literal; setPurl echoes the
        // sent purl back in its answer.
        var script = Things.Replace("\"tradeStatus\":1,", "\"tradeStatus\":1,\"openUserUpgrade\":1,")
            + "on user:setPurl: send {\"cmd\":\"user\",\"result\":{\"action\":\"setPurl\",\"code\":0,\"purl\":\"${params.purl}\"}}\n"
            + "http open/v5/user/ios/senscode: {\"result\":{\"code\":0}}\nhttp open/v6/user/ios/dobbsnid: {\"result\":{\"code\":0,\"token\":\"tk-10001\"}}\n"
            + "on game:bindPhoneReward: send {\"cmd\":\"game\",\"result\":{\"action\":\"bindPhoneReward\",\"code\":0}}\n";
        using (var p = Run("click lobby/btnHead\nuntil user_info 10\nclick user_info/btnHead\nuntil user_info_head 5\nwait 0.5\ndump\nclick user_info_head/head3\nwait 1\ndump\n"
            + "click user_info/accountUpgrade\nuntil step2 5\ntype certification/phone 13800138000\nclick certification/btnCode\nwait 2\ndump\n"
            + "type certification/code 123456\nclick certification/step2/btnOk\nwait 2\ndump\n", script: script))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("head6 Button", p.Dump(0));
            Assert.Equal(1, p.Received("\"purl\":\"https://avatars.example/u2d/avatar/3.png\""));
            Assert.DoesNotContain("user_info_head", p.Dump(1));
            Assert.Contains("accountUpgrade Button", p.Dump(1));
            // After the 2-second wait the countdown must read in the fifties.
            Assert.Matches("btnText Text \"5[0-9]秒\"", p.Dump(2));
            Assert.Equal(1, p.Received("senscode?"));
            // The colon in "mobile:" arrives percent-encoded as %3A.
            Assert.Equal(1, p.Received("snsId=mobile%3A13800138000"));
            Assert.Equal(1, p.Received("\"bindPhoneReward\""));
            Assert.DoesNotContain("certification", p.Dump(3));
        }
    }

    // A name over 14 (a Chinese character counts 2) is refused before it is sent.
    [Fact]
    public void LongNameIsRefused()
    {
        // Nine characters count 18, over the 14 allowed; the tip's seven characters are 14 / 2.
        using (var p = Run(Rename + "type user_name/userName 名字太长了名字太长\nclick user_name/btnConfirm\nwait 0.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("textTips Text \"名字最多七个字\"", p.Dump(0));
            Assert.Equal(0, p.Received("\"setName\""));
        }
    }

    // Cannon 1000x is forged into 1500x (the user info shows it); at the success effect's end (animation event) the
    // window shows 1500x -> 2000x and forges again; cannon 2 is equipped.
    [Fact]
    public void CannonForgedAndChanged()
    {
        // Each 3.5-second wait lets the success effect reach its animation event before the next
        // step.
        using (var p = Run("click lobby/btnGun\nuntil equipment 10\nclick equipment/btnForge\nwait 1\ndump\nclick forge/btnForge\nwait 3.5\ndump\nclick forge/btnForge\nwait 3.5\n" +
            "click equipment/btnChangeGun\nwait 1\nclick gun_item#1\nclick changeGun/btn\nwait 1\ndump\nclick equipment/btnClose\nclick lobby/btnHead\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("curWeapon Text \"1000\"", p.Dump(0));
            Assert.Contains("curForgeWeapon Text \"1500\"", p.Dump(0));
            // The exact indentation ties btnForge to the still-open forge window.
            Assert.Contains("      forge\n        btnForge Button\n", p.Dump(1));
            Assert.Contains("curForgeWeapon Text \"2000\"", p.Dump(1));
            Assert.Contains("curWeapon Text \"1500\"", p.Dump(1));
            Assert.Contains("btnText Text \"已装备\"", p.Dump(2));
            Assert.Contains("cannon_2", p.Dump(2));
            Assert.Contains("gunLevel Text \"1500炮\"", p.Dump(3));
            Assert.True(p.Received("\"wpForge\"") == 2 && p.Received("\"crgId\":2") == 1, p.Log);
        }
    }

    // Below cannon 1000x the forge is refused with its tip.
    [Fact]
    public void ForgeRefusedBelow1000x()
    {
        // gunLevel is the only change from Things.
        using (var p = Run("click lobby/btnGun\nuntil equipment 10\nclick equipment/btnForge\nwait 0.5\ndump\n", script: Things.Replace("\"gunLevel\":2136", "\"gunLevel\":2105")))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("textTips Text \"升级到1000倍炮开启锻造\"", p.Dump(0));
            // Removing "btnForge" first makes "forge" match only the forge window itself.
            Assert.DoesNotContain("forge", p.Dump(0).Replace("btnForge", ""));
        }
    }

    // The wing page lists the server's wings; its skill toggle (off: the wing's state 1) turns the skill on
    // (set_wing_state 1), the answer sets state 2, so the page shows it on again and turning it off sends 0; the angel wing is dressed.
    [Fact]
    public void WingDressed()
    {
        // The answer echoes the request's wingId and state.
        var script = Things + "on game:set_wing_state: send {\"cmd\":\"game\",\"result\":{\"action\":\"set_wing_state\",\"code\":0,\"wingId\":${params.wingId},\"state\":${params.state}}}\n";
        using (var p = Run("click lobby/btnGun\nuntil equipment 10\nclick equipment/btnWing\nwait 1\ndump\nclick wing/toggleSkill\nwait 1\nclick wing_item#0\nwait 0.5\ndump\n"
            + "click wing/toggleSkill\nwait 1\nclick wing/btnEquip\nwait 1\ndump\n", script: script))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(p.Dump(0), "wing_item Button").Count);
            Assert.Contains("wingDes Text \" ·自动锁定\\n ·狂暴加速\"", p.Dump(0));
            Assert.Contains("toggleSkill Toggle off", p.Dump(0));
            Assert.Contains("toggleSkill Toggle on", p.Dump(1));
            Assert.Equal(1, p.Received("\"wingId\":13901,\"state\":1"));
            Assert.Equal(1, p.Received("\"wingId\":13901,\"state\":0"));
            Assert.Contains("wearTip Text \"已装备\"", p.Dump(2));
            // "wingID", with a capital D, matches only the dress request, not the set_wing_state
            // ones.
            Assert.Equal(1, p.Received("\"wingID\":13901"));
        }
    }

    // The dock's artifact button opens the artifacts; the furnace is raised to level 2.
    [Fact]
    public void ArtifactUsed()
    {
        using (var p = Run("until bottom01 10\nclick dock_lobby/bottom01/btn\nuntil btnUse 10\nwait 1\ndump\nclick main/btnUse\nwait 0.5\nclick message_box/btnOk\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("title Text \"炼金炉Lv1\"", p.Dump(0));
            // Shows the held count over the needed count.
            Assert.Contains("count Text \"3/2\"", p.Dump(0));
            Assert.Contains("title Text \"炼金炉Lv2\"", p.Dump(1));
            Assert.Contains("currDesc Text \"补齐至2万\"", p.Dump(1));
            Assert.Equal(1, p.Received("\"use_artifact\""));
        }
    }

    // An artifact not yet got cannot be used: its button stays off and nothing is sent. Its description opens
    // and its close closes it.
    [Fact]
    public void ArtifactNotGotIsNotUsed()
    {
        // item1 is the artifact not yet got; its btnUse click must send nothing.
        using (var p = Run("until bottom01 10\nclick dock_lobby/bottom01/btn\nuntil btnUse 10\nwait 1\nclick main/item1\nwait 0.5\nclick main/btnUse\nwait 0.5\n" +
            "click main/btnDesc\nclick main/desc/btnClose\nwait 0.5\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("title Text \"聚宝盆\"", p.Dump(0));
            // After its close, no desc node may remain under main.
            Assert.DoesNotContain("\n      desc\n", p.Dump(0).Replace("\r", ""));
            Assert.DoesNotContain("message_box", p.Dump(0));
            Assert.Equal(0, p.Received("\"use_artifact\""));
        }
    }
}
