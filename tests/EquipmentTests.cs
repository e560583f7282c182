using UnityEngine;
using Xunit;

public class EquipmentTests : GameTest
{
    [Fact]
    public void Probe()
    {
        System.Console.WriteLine("EXC " + Engine.ExceptionCount);
        Player.KWeaponLV = 2; Player.KSwordLV = 1;
        Tap("IdleGameManager.OpenCloset");
        Engine.Frame();
        System.Console.WriteLine("closet " + Host.Show("Closet.m_TotalArmorCntLabel") + " | " + Host.Show("Closet.m_TotalSwordCntLabel"));
        Tap("ClosetArmorCell#10.Btn_Click");
        System.Console.WriteLine("bot " + Host.Show("Closet.m_ItemName") + " | " + Host.Show("Closet.m_Text1") + " | " + Host.Show("Closet.m_Text2") + " state " + ((Closet)Host.Find("Closet")).m_BtnState[1].activeSelf);
        Tap("Closet.Btn_Change");
        System.Console.WriteLine($"armor idx {Player.NowArmorIdx[0]} flag {Player.NowArmorFlag[0]} prefs {PlayerPrefs.GetInt("NowArmorIdx0")} sprite {((Closet)Host.Find("Closet")).m_ArmorList[0].spriteName}");
        Tap("ClosetSwordCell#5.Btn_Click");
        Tap("Closet.Btn_Change");
        System.Console.WriteLine($"sword idx {Player.NowSwordIdx[0]} flag {Player.NowSwordFlag[0]} prefs {PlayerPrefs.GetInt("NowSwordIdx0")} sprite {((Closet)Host.Find("Closet")).m_SwordList[0].spriteName}");
        System.Console.WriteLine("EXC " + Engine.ExceptionCount);
    }
}
