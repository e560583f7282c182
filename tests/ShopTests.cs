using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Xunit.Abstractions;

public class ShopExplore : GameTest
{
    readonly ITestOutputHelper o;
    public ShopExplore(ITestOutputHelper o) { this.o = o; }
    void L(string s) { o.WriteLine(s + " | ex " + Engine.ExceptionCount + " " + Engine.LastException?.Message); }
    string Cells() => string.Join(",", Engine.AllComponents().OfType<PackageCellManager>().Select(c => c.m_NameLabel.text + "/" + c.m_PriceLabel.text + "/" + c.m_BuyBtn.enabled));

    static void Yes() { IdleGameManager.Instance.cpopup.OnClickYesBtn(); Engine.Frame(); }
    [Fact]
    public void Explore()
    {
        L("cells " + Cells());
        Tap("PackageCellManager#0.OnClickBuyBtn");
        L("popup " + IdleGameManager.Instance.cpopup._msg.text + " active " + IdleGameManager.Instance.cpopup._isActive);
        Yes();
        L("unpaid dia " + (int)Player.Dia + " popup " + IdleGameManager.Instance.cpopup._msg.text);
        StandInStore.AnswerPaid("package_shop_once_dia");
        Tap("PackageCellManager#0.OnClickBuyBtn"); Yes();
        L("paid dia " + (int)Player.Dia + " cells " + Cells() + " pref " + PlayerPrefs.GetInt("package1_1"));
        // rebirth pack LP
        StandInStore.AnswerPaid("package_shop_once_package_low");
        var lp = Engine.AllComponents().OfType<PackageCellManager>().First(c => c.m_NameLabel.text.Contains("small") && c.m_NameLabel.text.Contains("Rebirth"));
        lp.OnClickBuyBtn(); Yes();
        L("LP dia " + (int)Player.Dia + " honor " + (int)Player.Honor + " cells " + Cells());
        Reboot();
        L("reboot dia " + (int)Player.Dia + " cells " + Cells());
        Tap("Shop.Btn_MonthPack1");
        Engine.Run(2);
        L("month unpaid " + IdleGameManager.Instance.cpopup._msg.text + " vip " + (int)Player.VipState);
        StandInStore.AnswerPaid("month1");
        Tap("Shop.Btn_MonthPack1");
        Engine.Run(2);
        L("month paid dia " + (int)Player.Dia + " honor " + (int)Player.Honor);
        StandInStore.AnswerPaid("new_dia_armor");
        Tap("Shop.Btn_VIP_19900"); Yes();
        L("vip dia " + (int)Player.Dia + " vipt " + (int)Player.VipTime1 + " K " + (int)Player.CostumeK);
        StandInStore.AnswerPaid("ahonor1");
        ((Shop)Host.Find("Shop")).OnClickHonorBtn(new GameObject("1000"));
        L("honor " + (int)Player.Honor);
        Engine.Run(2);
        L("end");
    }
}
