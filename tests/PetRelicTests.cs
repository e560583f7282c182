using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PetRelicTests : GameTest
{
    readonly ITestOutputHelper o;
    public PetRelicTests(ITestOutputHelper o) { this.o = o; }
    int n;
    void Step(string what) { o.WriteLine(what + " exc+" + (Engine.ExceptionCount - n) + (Engine.ExceptionCount > n ? " " + Engine.LastException : "")); n = Engine.ExceptionCount; }

    static void Yes() => Tap("CPopup#" + Engine.AllComponents().OfType<CPopup>().ToList().FindIndex(p => p._isActive) + ".OnClickYesBtn");
    [Fact]
    public void ExploreD2()
    {
        n = Engine.ExceptionCount;
        Player.SetDia(5000); Player.KPet = 1; Player.SPet = 1; Player.APet = 1; Player.WPet = 1; Player.DPet = 1;
        Tap("IdleGameManager.OpenPetShop"); Step("open");
        o.WriteLine("cells " + Engine.AllComponents().Count(c => c is PetShopCellManager));
        Tap("PetShopCellManager#1.OnClickBuyBtn"); Step("buy");
        Yes(); Step("yes");
        o.WriteLine("dia " + Player.Dia + " eq " + Player.EquipedPet + " " + PlayerPrefs.GetString("PetShop"));
        Tap("PetShopCellManager#2.OnClickDetailBtn"); Step("detail");
        o.WriteLine(Host.Show("PetShopDetailManager.m_TitleLabel"));
    }
    [Fact]
    public void ExploreD4()
    {
        n = Engine.ExceptionCount;
        Player.SetDia(5000); Player.Key = 100000;
        Tap("ResellRelic.Btn_1"); Step("btn1");
        Tap("ResellRelic.RelicUpgarde"); Step("upg");
        o.WriteLine("key " + Player.Key + " r3 " + Player.Relic3 + " dia " + Player.Dia);
        Tap("ResellRelic.RelicUpgarde"); Step("upg2");
        o.WriteLine("key " + Player.Key + " r3 " + Player.Relic3 + " dia " + Player.Dia);
        Tap("ResellRelic.DeleteRelicOpen"); Step("del");
        Tap("PuchaseGM.Resell"); Tap("PuchaseGM.Btn_PurchaseOK"); Step("resell");
        o.WriteLine("key " + Player.Key + " r3 " + Player.Relic3 + " dia " + Player.Dia);
    }
    [Fact]
    public void ExploreD5D6()
    {
        n = Engine.ExceptionCount;
        Player.SetDia(50000); Player.Key = 100000; Player.BestStage = 2500;
        Tap("IdleGameManager.OnClickAncientRelic"); Step("anc");
        Tap("AncientRelicCellManager#0.OnClickBuyBtn"); Yes(); Step("ancbuy");
        o.WriteLine("dia " + Player.Dia + " " + string.Join(",", DataManager.Instance.m_AncientLvList));
        Tap("IdleGameManager.OnClickLegendRelic"); Step("leg");
        Tap("LegendRelicManager.OnClickKeyBtn"); Step("legkey");
        Tap("LegendRelicManager.OnClickDiaBtn"); Yes(); Step("legdia");
        o.WriteLine("dia " + Player.Dia + " key " + Player.Key + " " + string.Join(",", DataManager.Instance.m_LegendLvList) + " / " + string.Join(",", DataManager.Instance.m_LegendDiaLvList));
    }
    [Fact]
    public void ExploreD1()
    {
        n = Engine.ExceptionCount;
        o.WriteLine("pets " + Engine.AllComponents().Count(c => c is Pet));
        Player.Stage = 151; Player.BestStage = 151; PlayerPrefs.Save();
        Reboot(); n = Engine.ExceptionCount; Engine.Run(3f); Step("reboot");
        o.WriteLine("pets " + Engine.AllComponents().Count(c => c is Pet) + " stage " + Player.Stage + " free " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("FreeKpetGet"));
        o.WriteLine(Host.Show("Pet.NewIconPet"));
        int dia = Player.Dia;
        Tap("Pet.KpetUpgrade2"); Step("up2");
        o.WriteLine("kpet " + Player.KPet + " dia " + (Player.Dia - dia) + " " + Host.Show("Pet.Klv"));
    }
    [Fact]
    public void ExploreD3()
    {
        n = Engine.ExceptionCount;
        Player.KPet = 1;
        Host.Toggle("PetTopTap.BtnPetOnOff", "K", false); Step("t1");
        Host.Toggle("PetTopTap.BtnAttackOnOff", "K", false); Step("t2");
    }
}
