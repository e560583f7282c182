/*
 * Drives the shop end to end through the game's own button handlers, stepping time with Engine.Run
 * or Engine.Frame and reading results from Player fields, PlayerPrefs and labels via Host.Show.
 * Most purchase tests first buy without a paid answer and check that nothing changed, then call
 * StandInStore.AnswerPaid with the product id and buy again. Each test records
 * Engine.ExceptionCount at its start and compares it at the end, so a handler that throws fails
 * the test even when balances look right. The helpers below wrap the usual two-tap purchase, the
 * popup confirm and the package cell lookup.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Real-money packs through the store stand-in, buff items, growth packs, rewarded ads and offerwalls.
public class ShopTests : GameTest
{
    static CPopup Popup => IdleGameManager.Instance.cpopup;
    static Shop Shop => (Shop)Host.Find("Shop");
    static string Text(string key) => CSingleton<StringManager>.Instance.GetString(key);

    /// <summary>
    /// Runs one Engine.Frame after confirming, so effects the confirm leaves for the next frame are
    /// in place before the assertions.
    /// </summary>
    static void Yes() { Popup.OnClickYesBtn(); Engine.Frame(); }

    static void Buy(string item) { Tap("PuchaseGM." + item); Tap("PuchaseGM.Btn_PurchaseOK"); }

    /// <summary>
    /// Matches on the shown name label and returns null when no cell has it; the tests rely on that
    /// null to prove a once-only pack was removed.
    /// </summary>
    static PackageCellManager Cell(string name) =>
        Engine.AllComponents().OfType<PackageCellManager>().FirstOrDefault(c => c.m_NameLabel.text == name);

    /// <summary>
    /// Cell is not null-checked here, so this throws if the named package is not on screen.
    /// </summary>
    static void BuyPackage(string name) { Cell(name).OnClickBuyBtn(); Yes(); }

    [Fact]
    public void MoneyPacksCreditOnlyWhenTheStorePays()
    {
        int errors = Engine.ExceptionCount;
        // With no paid answer, two seconds later dia is still 0 and the popup shows the in-app
        // message.
        Shop.OnClickDiaBtn(new GameObject("1000"));
        Engine.Run(2f);
        Assert.Equal(0, (int)Player.Dia);
        Assert.Equal(Text("str_inapp_message"), Popup._msg.text);

        StandInStore.AnswerPaid("cash1");
        Shop.OnClickDiaBtn(new GameObject("1000"));
        Engine.Run(2f);
        // The top label must show 150 too, which checks that the UI was refreshed and not only the
        // field.
        Assert.Equal(150, (int)Player.Dia);
        Assert.Equal("150", Host.Show("IdleGameManager.Label_Dia"));

        // An unpaid VIP buy, confirmed after opening the month pack, must leave honor at 0 and dia
        // at 150.
        Tap("Shop.Btn_MonthPack1");
        Tap("Shop.Btn_VIP_19900");
        Yes();
        Assert.Equal(0, (int)Player.Honor);
        Assert.Equal(150, (int)Player.Dia);

        StandInStore.AnswerPaid("new_dia_armor");
        Tap("Shop.Btn_VIP_19900");
        Yes();
        // 150 already held plus 4990 from the pack gives 5140.
        Assert.Equal(150 + 4990, (int)Player.Dia);
        // Only the tested bit is masked out (4 here, 0x40 in CostumeK), so other bits set
        // elsewhere do not affect the check.
        Assert.Equal(4, Player.VipTime1 & 4);
        Assert.Equal(0x40, Player.CostumeK & 0x40);
        Assert.False(Shop.VipItem[2].activeSelf);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void OncePackageCannotBeBoughtTwice()
    {
        int errors = Engine.ExceptionCount;
        BuyPackage("Dia starter pack");
        Assert.Equal(0, (int)Player.Dia);
        Assert.NotNull(Cell("Dia starter pack"));

        // 4000 from the dia pack plus 2000 from the small rebirth pack gives 6000, along with 200
        // honor.
        StandInStore.AnswerPaid("package_shop_once_dia");
        BuyPackage("Dia starter pack");
        StandInStore.AnswerPaid("package_shop_once_package_low");
        BuyPackage("Rebirth pack (small)");
        Assert.Equal(4000 + 2000, (int)Player.Dia);
        Assert.Equal(200, (int)Player.Honor);
        Assert.Null(Cell("Dia starter pack"));
        // The dia starter cell is removed, while the rebirth cell stays but with its buy button
        // disabled.
        Assert.False(Cell("Rebirth pack (small)").m_BuyBtn.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("package1_1"));
        Assert.Equal(errors, Engine.ExceptionCount);

        Engine.Pause(true);   // the app goes to the background (saves), then starts again
        Reboot();
        // Reboot rebuilds state from saved data: dia, the removed cell and the disabled small
        // rebirth button must survive, while the medium rebirth stays buyable.
        Assert.Equal(6000, (int)Player.Dia);
        Assert.Null(Cell("Dia starter pack"));
        Assert.NotNull(Cell("Honor starter pack"));
        Assert.False(Cell("Rebirth pack (small)").m_BuyBtn.enabled);
        Assert.True(Cell("Rebirth pack (medium)").m_BuyBtn.enabled);
    }

    [Fact]
    public void BuffItemsBoughtWithDiaRunForTheirTime()
    {
        int errors = Engine.ExceptionCount;
        Player.SetDia(400);
        Buy("Item_5");   // gold x2, 100 dia each
        Buy("Item_5");
        Buy("Item_8");   // middle catalyst, 100 dia
        // Starting from 400 dia, three 100-dia buys leave 100.
        Assert.Equal(100, (int)Player.Dia);
        Assert.Equal(2, (int)Player.ItemCnt4);
        // Catalyst slot 1 is saved under the key Catalyst_2, one index higher.
        Assert.Equal(1, (int)Player.m_Catal[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("Catalyst_2"));

        Tap("Item.UseItem4");
        Tap("Item.UseItem4");   // a second one adds its time
        Engine.Run(10f);
        Assert.True(Item.Instance.m_GoldX2Flag);
        Assert.Equal(0, (int)Player.ItemCnt4);
        // Two uses that stack to about 1800 seconds, minus the 10 seconds just run, should leave
        // about 1790, allowing for frame timing.
        Assert.InRange((int)Player.Item3, 1780, 1795);

        Engine.Run(1800f);
        Assert.False(Item.Instance.m_GoldX2Flag);
        // After the buff runs out the timer reads 0, not a negative value, and the gold flag is
        // off.
        Assert.Equal(0, (int)Player.Item3);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void ItemsNeedEnoughDiaOrHonorAndACountToUse()
    {
        int errors = Engine.ExceptionCount;
        Buy("Item_2");    // bomb, 300 dia
        // The player starts with no dia, so the 300-dia bomb shows the NoDia notice and gives no
        // item.
        Assert.Equal("active", Host.Show("Menu.NoDia"));
        Assert.Equal(0, (int)Player.ItemCnt1);

        Buy("Item_10");   // top catalyst, 100 honor
        Assert.Equal("active", Host.Show("Notice.Nohonor"));
        Assert.Equal(0, (int)Player.m_Catal[3]);

        // 299 is one dia short of the 300 price, so this buy must not charge anything.
        Player.SetDia(299);
        Buy("Item_2");
        Assert.Equal(299, (int)Player.Dia);

        // Using item 5 with a count of zero must start no timer and no power buff.
        Tap("Item.UseItem5");
        Engine.Run(1f);
        Assert.Equal(0, (int)Player.Item5);
        Assert.False(Item.Instance.m_PowerX2Flag);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void MiddleGrowthPackPreviewBuyAndFirstMilestone()
    {
        int errors = Engine.ExceptionCount;
        // Stage 1150 and bit 1 of Bitflag_growup are set before Init, which the preview needs to
        // show the middle pack at 65,000 dia.
        Player.Stage = 1150;
        Player.Bitflag_growup |= 1;
        Tap("GrowUpPack23.Init");
        Tap("GrowUpPack23.OpenPriview");
        BuyPopup preview = GrowUpPack23.Instance.m_Priview.GetComponent<BuyPopup>();
        Assert.Equal(Text("str_growup_middle"), preview.m_Title_name.text);
        Assert.Equal("65,000", preview.m_Dia.text);

        Tap("GrowUpPack23.Btn_BuyOK");
        // Without a paid answer the pack count stays 0.
        Assert.Equal(0, (int)Player.GrowUpPack2);

        Player.APower = 1;   // the archer is open
        // Health is measured after AllInitHealth2 with the archer open, so the tripling below is
        // compared against that base.
        Enemy.Instance.AllInitHealth2();
        double health = Enemy.Instance.archer.Fhealth;
        StandInStore.AnswerPaid("growup2");
        Tap("GrowUpPack23.Btn_BuyOK");
        Assert.Equal(health * 3, Enemy.Instance.archer.Fhealth, 6);   // the buff adds twice the hero's own health
        Assert.Equal(2000, (int)Player.Dia);
        Assert.Equal(500, (int)Player.Honor);
        // The buff timer should sit just under 1800 seconds, which allows for frames run during
        // the buy.
        Assert.InRange((float)Player.Bufftime2, 1790f, 1800f);
        // After buying, the next milestone label reads 1200 followed by the localized suffix, and
        // the lock is shown.
        Assert.Equal("1200" + Text("str_growup_btn_comment"), Host.Show("GrowUpPack23.m_Label_Grow"));
        Assert.Equal("active", Host.Show("GrowUpPack23.m_Lock"));

        Tap("GrowUpPack23.Btn_GrowUpWindow");
        GrowUpWindow window = (GrowUpWindow)Host.Find("GrowUpWindow");
        Assert.Equal(Text("str_growup_middle"), window.Label_title_name.text);
        Assert.Equal("65,000", window.m_TotalDia.text);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void GrowthMilestoneIsPaidOnceAndOnlyFromItsStage()
    {
        int errors = Engine.ExceptionCount;
        Player.Stage = 101;
        Tap("Tutorial.TutoCheck");   // stage 101 opens the free rewards of stages 100 and 200
        // Three milestone rewards are pending after the check at stage 101.
        Assert.Equal(3, (int)Player.GrowUpPack);

        Tap("GrowUpPack.Btn_Click");
        Assert.Equal(100, (int)Player.Dia);
        Assert.Equal(80, (int)Player.Honor);
        Assert.Equal(100, (int)Player.MagicPowder);
        // One paid milestone drops the pending count from 3 to 2 and sends its reward by post, as
        // the message says.
        Assert.Equal(2, (int)Player.GrowUpPack);
        Assert.Equal(Text("str_growup_reward_to_post"), Popup._msg.text);
        Assert.Equal("active", Host.Show("GrowUpPack.m_Lock"));

        Tap("GrowUpPack.Btn_Click");   // stage 200 not reached: the buy window instead
        Assert.Equal(100, (int)Player.Dia);
        Assert.Equal("active", Host.Show("GrowUpPack.m_BuyPopup"));

        Tap("GrowUpPack.Btn_BuyOK");
        // The unpaid buy leaves the count at 2; the paid buy that follows adds no dia by itself.
        Assert.Equal(2, (int)Player.GrowUpPack);
        StandInStore.AnswerPaid("growup");
        Tap("GrowUpPack.Btn_BuyOK");
        Assert.Equal(100, (int)Player.Dia);
        Player.Stage = 301;   // bought: the tap pays stage 200, then stage 300 is paid as reached
        Tap("Tutorial.TutoCheck");
        Tap("GrowUpPack.Btn_Click");
        // The 100 dia from stage 100 plus 200 from stage 200 plus 500 from stage 300 gives 800.
        Assert.Equal(100 + 200 + 500, (int)Player.Dia);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void RewardedAdsPayDiaHonorAndGameSpeed()
    {
        // The bonus only applies after a reboot, so the state is saved and reloaded first.
        Player.BestStage = 250;   // +2 dia a dia ad from the next start
        Engine.Pause(true);   // the app goes to the background (saves), then starts again
        Reboot();
        int errors = Engine.ExceptionCount, dia = Player.Dia;
        Tap("IdleGameManager.OpenAds");
        // The base dia ad pays 24, as the next test shows, plus the 2 from best stage 250, giving
        // 26.
        Assert.Equal(dia + 26, (int)Player.Dia);
        Assert.Equal("26", Host.Show("Notice.m_RewardCntLabel"));
        Tap("Notice.OnClickAdRewardPopup");
        Assert.Equal("inactive", Host.Show("Notice.m_RewardPopup"));

        // Successive OpenAds taps pay dia, then 6 honor, then a speed buff of about 900 seconds
        // with attack speed doubled.
        Tap("IdleGameManager.OpenAds");
        Assert.Equal(6, (int)Player.Honor);
        Tap("IdleGameManager.OpenAds");
        Assert.InRange((int)Player.Item7, 890, 900);
        Assert.Equal(2, (int)CSingleton<TimeManager>.Instance.m_AttackSpeedUp);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void AdUsedUpPaysNothingUntilItsTimeIsOver()
    {
        int errors = Engine.ExceptionCount;
        Host.Find("AdsManager").gameObject.SetActive(true);   // the shop's ad window
        Tap("AdsCellManager#0.OnClickPlayButton");
        Engine.Run(1f);
        Assert.Equal(24, (int)Player.Dia);
        Tap("Notice.OnClickAdRewardPopup");
        // After one second the button shows a countdown starting with 09:5 in place of the play
        // text.
        Assert.StartsWith("09:5", Host.Show("AdsCellManager#0.m_ButtonLabel"));

        Tap("AdsCellManager#0.OnClickPlayButton");
        Engine.Run(1f);
        // A second play during the countdown must pay nothing.
        Assert.Equal(24, (int)Player.Dia);

        Tap("IdleGameManager.OpenAds");   // honor
        Tap("IdleGameManager.OpenAds");   // game speed
        int honor = Player.Honor;
        Tap("IdleGameManager.OpenAds");
        // Once the dia, honor and speed ads are used, a further OpenAds shows the empty-ads
        // message and pays neither currency.
        Assert.Equal(Text("str_shop_ad_empty"), Popup._msg.text);
        Assert.Equal(24, (int)Player.Dia);
        Assert.Equal(honor, (int)Player.Honor);

        // Runs at most 100 steps of 10 seconds (1000 seconds), stopping once ShopRaward reaches 0;
        // the cap stops the test from running forever if it never does.
        for (int i = 0; i < 100 && Player.ShopRaward > 0; i++) Engine.Run(10f);
        Engine.Run(1f);
        Assert.Equal(Text("str_video"), Host.Show("AdsCellManager#0.m_ButtonLabel"));
        Tap("AdsCellManager#0.OnClickPlayButton");
        Engine.Run(1f);
        // The ad is playable again and pays another 24, bringing dia to 48.
        Assert.Equal(48, (int)Player.Dia);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void OfferwallsPayThePointsTheyHold()
    {
        int errors = Engine.ExceptionCount;
        TapjoyUnity.Tapjoy.CurrencyBalance = 0;
        TnkAd.Plugin.Points = 0;
        Tap("IdleGameManager.OnClickTapjoyOfferwallBtn");
        Tap("IgaworksGM.TNK");
        // Zero balances on both offerwalls must pay neither dia nor honor.
        Assert.Equal(0, (int)Player.Dia);
        Assert.Equal(0, (int)Player.Honor);

        TapjoyUnity.Tapjoy.CurrencyBalance = 70;
        Tap("IdleGameManager.OnClickTapjoyOfferwallBtn");
        // The 70 Tapjoy points are paid as dia, and a second tap with no new balance adds nothing.
        Assert.Equal(70, (int)Player.Dia);
        Tap("IdleGameManager.OnClickTapjoyOfferwallBtn");   // spent: paid once
        Assert.Equal(70, (int)Player.Dia);

        TnkAd.Plugin.Points = 30;
        Tap("IgaworksGM.TNK");
        // TNK points are paid as honor instead, also only once, and the notice shows the 30 paid.
        Assert.Equal(30, (int)Player.Honor);
        Tap("IgaworksGM.TNK");
        Assert.Equal(30, (int)Player.Honor);
        Assert.Equal("30", Host.Show("Notice.m_RewardCntLabel"));
        // The offerwall flow must leave the game running at normal speed.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(errors, Engine.ExceptionCount);
    }
}
