using Xunit;

// The shop from the start, in a player process: the guest login reaches the lobby (stubs/Player/examples/shop.server:
// products, gift store, orders), then the shop's jobs as a player clicks them.
public class ShopTests
{
    /// <summary>
    /// Waits for the lobby's quick-start button; 2 seconds let the lobby's requests settle.
    /// </summary>
    const string Lobby = "until btnQuickStart 90\nwait 2\n";

    /// <summary>
    /// extra is appended to shop.server, so a test can add "on ..." handlers. Every run ends in a
    /// dump and quit, so the last dump is the final screen.
    /// </summary>
    static Play Run(string steps, string extra = "")
    {
        var p = new Play(Play.Example("shop.server") + extra).Run(Lobby + steps + "dump\nquit\n");
        // Checking for btnQuickStart here reports a failed login with the output and log, not as a
        // missing string further on.
        Assert.True(p.ExitCode == 0 && p.Output.Contains("btnQuickStart"), p.Output + p.Log);
        return p;
    }

    // The gold button (first charge not bought) -> the first-charge pack; closing it opens the shop, whose chip
    // tab lists the server's products; a chip pack paid in conch is exchanged (store_fish:buy) and credited by the chg.
    // Its VIP button closes it and opens the VIP window.
    [Fact]
    public void ShopShowsServerProductsAndConchExchangeIsCredited()
    {
        // The gold goes from 52000, which the other shop tests start from, to 252000. 80 conch
        // remain after the pack's price of 20.
        using (var p = Run("click lobby/btnGold\nclick charge/btnClose\nwait 1\nclick shop/btnGold\nwait 1\nclick shop_item/btnItem\nclick message_box/btnOk\nwait 1\n" +
            "dump\nclick shop/btnVip\nwait 1\n"))
        {
            Assert.Contains("textName Text \"20万金币\"", p.Output);
            Assert.Contains("textPrice Text \"20点券\"", p.Output);
            Assert.Equal(1, p.Received("\"action\":\"buy\""));
            Assert.Contains("textGold Text \"252000\"", p.Output);
            Assert.Contains("textConch Text \"80\"", p.Output);
            // After the VIP button the second dump shows the vip window and no shop items.
            Assert.Contains("    vip\n      btnLeft Button", p.Dump(1).Replace("\r", ""));
            Assert.DoesNotContain("shop_item", p.Dump(1));
        }
    }

    // Buying the first-charge pack goes to the SDK stand-in, which answers unpaid: a tip, no gold, no delivery.
    [Fact]
    public void FirstChargeGoesToTheSdkAndComesBackUnpaid()
    {
        using (var p = Run("click lobby/btnGold\nclick charge/btnBuy\nwait 1\n"))
        {
            Assert.Equal(1, p.Received("TY28P0000001"));
            Assert.Contains("textTips Text \"支付未完成\"", p.Output);
            // The gold stays at the starting 52000, and btnCharge stays in the lobby because
            // nothing was bought.
            Assert.Contains("textGold Text \"52000\"", p.Output);
            Assert.Contains("btnCharge Button", p.Output);
        }
    }

    // Paid: this test alone plays the server after a payment (prod_delivery and the new balance): the first
    // charge is bought (its dock button goes) and the gold is credited.
    [Fact]
    public void DeliveryAfterPaymentCreditsTheGold()
    {
        // Two handlers on the same order, each after 1 s: prod_delivery with 10000 chip, then chg
        // with the balance 52000 + 10000 = 62000. The 3 s wait covers both.
        var paid = "\non store_fish:order_transaction: after 1s send {\"cmd\":\"prod_delivery\",\"result\":{\"prodId\":\"TY28P0000001\",\"orderId\":\"OD-TY28P0000001\",\"content2\":{\"chip\":10000}}}" +
            "\non store_fish:order_transaction: after 1s send {\"cmd\":\"chg\",\"result\":{\"gameId\":9999,\"userId\":10001,\"ud\":{\"chip\":62000}}}\n";
        using (var p = Run("click lobby/btnGold\nclick charge/btnBuy\nwait 3\n", paid))
        {
            Assert.Contains("textGold Text \"62000\"", p.Output);
            Assert.DoesNotContain("btnCharge Button", p.Output);
        }
    }

    // The gift tab shows the server's three shelves; the free pack is taken and credited as the server answers;
    // the packs built as copies of the list's item answer their clicks too (the conch pack is ordered, the other free one taken).
    [Fact]
    public void FreeGiftStorePackIsCredited()
    {
        // Both clones share one path, so #0 and #1 address them separately. reward_5 has to be
        // closed before the clones can be clicked.
        using (var p = Run("click lobby/btnGold\nclick charge/btnClose\nwait 2\nclick shop_gift/scrollView/item/btn\nwait 1\nclick reward_5/btnClose\n" +
            "click shop_gift/scrollView/item(Clone)/btn#0\nclick message_box/btnOk\nwait 1\nclick shop_gift/scrollView/item(Clone)/btn#1\nwait 1\n"))
        {
            Assert.Equal(1, p.Received("\"productId\":\"TY28GIFTSTORE00001\""));
            Assert.Equal(1, p.Received("\"prodId\":\"TY28GIFTSTORE00002\"}")); // its order; an exchange pack, then store_fish:buy
            Assert.Equal(1, p.Received("\"productId\":\"TY28GIFTSTORE00003\""));
            Assert.Contains("reward_5", p.Output);
            Assert.Contains("textGold Text \"57000\"", p.Output);
        }
    }

    // With the old first charge (penny_type 0) the gold button opens the first-charge offer's own window
    // (FirstChargeCtrl, ui_first_rechange/main), not the Corsair map of the same prefab name: no pirate request.
    [Fact]
    public void OldFirstChargeOpensItsOwnWindow()
    {
        // With penny_type 0 the gold button takes the old first-charge path; no quit is shared
        // with Run here, so the steps spell out dump and quit.
        using (var p = new Play(Play.Example("shop.server").Replace("\"penny_type\":1", "\"penny_type\":0")).Run(Lobby + "click lobby/btnGold\nwait 1\ndump\nquit\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("Popup\n    main\n  PopTop", p.Dump(0).Replace("\r", ""));
            Assert.Equal(0, p.Received("get_pirate_mission"));
        }
    }

    // The gift store's first pack priced in conch (buy_type exchange) is exchanged (store_fish:buy) and credited
    // as the server answers; the shelf the server then sends holds a money-priced pack, whose order goes to the SDK and
    // stays unpaid.
    [Fact]
    public void GiftStoreConchPackIsExchangedAndMoneyPackStaysUnpaid()
    {
        // Every price of 0 and every free buy_type in the example changes, so the first pack
        // becomes a 6-conch exchange. The appended handler answers the buy 2 s later with a new
        // shelf holding one direct pack.
        var script = Play.Example("shop.server").Replace("\"price\":0,", "\"price\":6,").Replace("\"buy_type\":\"free\"", "\"buy_type\":\"exchange\"") +
            "on store_fish:buy: after 2s send {\"cmd\":\"game\",\"result\":{\"action\":\"get_gift_store\",\"gift_list\":[{\"productId\":\"TY28GIFTSTORE00003\"," +
            "\"bought_count\":0,\"all_count\":1,\"pic\":\"gift_gold\",\"tips\":{},\"price\":6,\"items\":[{\"itemId\":\"user:diamond\",\"count\":60}],\"buy_type\":\"direct\"}]}}\n";
        var buy = "click shop_gift/scrollView/item/btn\nclick message_box/btnOk\nwait 1\ndump\n";
        // The same buy steps run twice on one path: first on the exchange pack, then, after the 2
        // s wait, on the pack of the new shelf.
        using (var p = new Play(script).Run(Lobby + "click lobby/btnGold\nclick charge/btnClose\nwait 2\n" + buy + "wait 2\n" + buy + "quit\n"))
        {
            Assert.True(p.ExitCode == 0 && p.Output.Contains("btnQuickStart"), p.Output + p.Log);
            Assert.Equal(1, p.Received("\"action\":\"buy\""));
            // One store_fish:buy and one order for 00001 come from the first pass; the second pass
            // orders 00003 only.
            Assert.Equal(1, p.Received("\"prodId\":\"TY28GIFTSTORE00001\",\"orderId\""));
            Assert.Contains("textGold Text \"252000\"", p.Dump(0));
            Assert.DoesNotContain("支付未完成", p.Dump(0));
            Assert.Equal(1, p.Received("\"prodId\":\"TY28GIFTSTORE00003\"}"));
            Assert.Contains("textTips Text \"支付未完成\"", p.Dump(1));
        }
    }

    // The week membership window opens; the medal shop lists the server's medal product, an exchange is
    // confirmed, done through store_fish:buy and shown.
    [Fact]
    public void MembershipWindowAndMedalExchange()
    {
        using (var p = Run("click lobby/btnMemberWeek\nclick member_week/btnClose\nclick lobby/btnMedal\nwait 1\nclick medal_item\nclick message_box/btnOk\nwait 1\n"))
        {
            Assert.Contains("_name Text \"锁定x5\"", p.Output);
            Assert.Equal(1, p.Received("\"prodId\":\"TY28H0000101\",\"orderId\""));
            Assert.Contains("勋章兑换成功", p.Output);
            Assert.Contains("_medalNum Text \"30\"", p.Output);
        }
    }

    // A wrong redeem code is refused as the server answers.
    [Fact]
    public void WrongRedeemCodeIsRefused()
    {
        using (var p = Run("click lobby/btnMenu\nclick lobby/menu/btn0\ntype code_view/input WRONG1\nclick code_view/btnHuanqu\nwait 1\n"))
        {
            Assert.Equal(1, p.Received("\"giftsId\":\"WRONG1\""));
            Assert.Contains("textTips Text \"兑换码无效\"", p.Output);
        }
    }

    // shop.server + shop2.server: a month member (300 conch, cannon 1000x) whose daily reward is due
    static Play Member(string steps, string script = null)
    {
        // + binds tighter than ??, so the default script is shop.server followed by shop2.server.
        var p = new Play(script ?? Play.Example("shop.server") + Play.Example("shop2.server")).Run(Lobby + steps + "dump\nquit\n");
        Assert.True(p.ExitCode == 0 && p.Output.Contains("btnQuickStart"), p.Output + p.Log);
        return p;
    }

    // The lobby pops the due member reward, claimed as the server answers (3000 gold); the month card (300 conch)
    // is ordered after the confirmation and left unpaid by the SDK: no membership bought, the window stays.
    [Fact]
    public void MemberRewardClaimedAndMonthCardLeftUnpaid()
    {
        using (var p = Member("click member_reward/btnReceive\nwait 1\ndump\nclick reward_5/btnClose\nclick lobby/btnMemberMonth\nwait 1\nclick member/btnBuy\nclick message_box/btnOk\nwait 1\n"))
        {
            // The reward is 3000, and the gold goes from 52000 to 55000.
            Assert.Contains("num Text \"3000\"", p.Dump(0));
            Assert.Contains("textGold Text \"55000\"", p.Dump(0));
            Assert.Equal(1, p.Received("member_daily_reward"));
            Assert.Equal(1, p.Received("\"prodId\":\"TY28M0000301\"}"));
            Assert.Contains("textTips Text \"支付未完成\"", p.Dump(1));
            Assert.Contains("btnText Text \"续费\"", p.Dump(1));
        }
    }

    // A member whose reward is taken today gets no reward window and cannot ask for it.
    [Fact]
    public void MemberRewardTakenIsNotOffered()
    {
        // Empty steps: only the lobby's final dump is checked.
        using (var p = Member("", Play.Example("shop.server") + Play.Example("shop2.server").Replace("\"canCheckin\":true", "\"canCheckin\":false")))
        {
            Assert.DoesNotContain("member_reward", p.Dump(0));
            Assert.Equal(0, p.Received("member_daily_reward"));
        }
    }

    // The forge shows the cannon privileges and the promotion gift's countdown; the gift (30 conch) is ordered after
    // the confirmation and left unpaid by the SDK.
    [Fact]
    public void WeaponPrivilegeShownAndGiftLeftUnpaid()
    {
        using (var p = Member("click lobby/btnGun\nuntil equipment 10\nclick equipment/btnForge\nwait 1\nclick forge/privilege/btnPromotion\nwait 1\ndump\n" +
            "click weapon_promotion/btnBuy\nclick message_box/btnOk\nwait 1\n"))
        {
            Assert.Contains("loopText Text \"自动开炮\"", p.Dump(0));
            Assert.Contains("value Text \"3折\"", p.Dump(0));
            Assert.Contains("counts0 Text \"300000\"", p.Dump(0));
            Assert.Equal(1, p.Received("\"prodId\":\"TY28TWEAPON30\"}"));
            Assert.Contains("textTips Text \"支付未完成\"", p.Dump(1));
            Assert.Contains("weapon_promotion", p.Dump(1));
        }
    }
}
