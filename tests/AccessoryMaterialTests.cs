using System;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;
using Xunit.Abstractions;

public class AccessoryMaterialTests : GameTest
{
    readonly ITestOutputHelper o;
    public AccessoryMaterialTests(ITestOutputHelper o) { this.o = o; }
    int n;
    void L(string s) => o.WriteLine(s + " exc+" + (Engine.ExceptionCount - n) + (Engine.ExceptionCount > n ? " " + Engine.LastException : ""));
    static T[] All<T>() => Engine.AllComponents().OfType<T>().ToArray();

    [Fact]
    public void Probe2()
    {
        n = Engine.ExceptionCount;
        var pop = IdleGameManager.Instance.cpopup;
        Player.SpecialState = 0x10;
        Tap("IdleGameManager.OpenAccessory");
        var am = (AccessoryManager)Host.Find("AccessoryManager");
        am.OnClickTab(new GameObject("3"));
        L("tab3 " + All<AccessoryItemManager>().Length + " active " + All<AccessoryItemManager>().Count(c => c.gameObject.activeInHierarchy));
        Tap("AccessoryManager.OnClickBookBtn");
        L("book " + Time.timeScale + " cells " + All<AccessoryBookItemManager>().Count(c => c.gameObject.activeInHierarchy) + " " + All<AccessoryBookItemManager>().Length);
        var bc = All<AccessoryBookItemManager>().First(c => c.gameObject.activeInHierarchy);
        L(bc.m_NameLabel.text + " | " + bc.m_CommentLabel.text + " | " + bc.m_AddedRateLabel.text + " | " + bc.m_IconImage.color);
        ((AccessoryBookManager)Host.Find("AccessoryBookManager")).OnClickTab(new GameObject("5"));
        bc = All<AccessoryBookItemManager>().First(c => c.gameObject.activeInHierarchy);
        L(bc.m_NameLabel.text + " | " + bc.m_CommentLabel.text);
        AccessoryBookManager.Instance.Hide();
        L("after hide " + Time.timeScale);
        Tap("AccessoryManager.OnClickCloseBtn");
        L("closed");
        // E4
        Tap("IdleGameManager.OpenMaterial");
        L("mat " + Host.Show("MaterialManager.m_PowderCntLabel") + " cells " + All<MaterialItemManager>().Length);
        var cells = All<MaterialItemManager>();
        for (int i = 0; i < 5; i++) o.WriteLine(i + " " + cells[i].m_IconImage.spriteName + " " + cells[i].m_CntLabel.text);
        o.WriteLine("ExecReturnIdx(0)=" + DataManager.Instance.ExecReturnIdx(0));
        int mi = DataManager.Instance.ExecReturnIdx(0);
        Player.m_Material[mi] = 2000;
        cells[0].OnClickItemBtn(); Engine.Frame();
        L("sel " + Host.Show("MaterialManager.m_NameLabel") + " lock " + Host.Show("MaterialManager.m_LockObj"));
        Tap("MaterialManager.OnClickRegreBtn"); Engine.Run(0.5f);
        L("1: mat " + Player.m_Material[mi] + " powder " + Player.MagicPowder + " " + Host.Show("MaterialManager.m_PowderCntLabel") + " pref " + ObscuredPrefs.GetInt("Ingredient_" + mi));
        Tap("MaterialManager.OnClickRegret10Btn"); Engine.Run(0.5f);
        L("100: mat " + Player.m_Material[mi] + " powder " + Player.MagicPowder);
        Tap("MaterialManager.OnClickRegret100Btn"); Engine.Run(0.5f);
        L("1000: mat " + Player.m_Material[mi] + " powder " + Player.MagicPowder);
        Tap("MaterialManager.OnClickRegret1000Btn"); Engine.Run(0.5f);
        L("all: mat " + Player.m_Material[mi] + " powder " + Player.MagicPowder);
        Player.MagicPowder = 2000;
        Tap("MaterialManager.OnClickCombineBtn");
        L("combine powder " + Player.MagicPowder + " title " + Host.Show("MaterialCombineManager.m_TitleLabel"));
        Engine.Run(3f);
        L("combine shown " + MaterialCombineManager.Instance.gameObject.activeSelf + " " + MaterialCombineManager.Instance.m_TitleLabel.text);
        var cc = All<MaterialCombineCellManager>();
        o.WriteLine(string.Join(",", cc.Select(c => c.m_CntLabel.text)));
        double gold = Player.Gold;
        Tap("MaterialCombineManager.OnClickOkBtn");
        L("ok popup " + pop._msg.text + " gold " + gold + "->" + Player.Gold + " mat0 " + Player.m_Material[mi]);
        pop.OnClickOkBtn();
        L("closed " + MaterialCombineManager.Instance.gameObject.activeSelf);
    }
}
