using System.Linq;
using UnityEngine;
using Xunit;

// Sword forge, armor, wardrobe, costumes.
public class EquipmentTests : GameTest
{
    /// <summary>
    /// Looks a component up as "&lt;type name&gt;#&lt;index&gt;", e.g. "Closet#0"; the cast throws
    /// if Host returns another type.
    /// </summary>
    static T Get<T>(int n = 0) where T : Component => (T)Host.Find(typeof(T).Name + "#" + n);
    static CPopup Popup => IdleGameManager.Instance.cpopup;
    static bool NoDia => Host.Show("Menu.NoDia") == "active";   // the no-dia window
    /// <summary>
    /// PlayerPrefs are flushed before the reboot so everything written since the last boot is read
    /// back, as after a real restart.
    /// </summary>
    static void Restart() { PlayerPrefs.Save(); Reboot(); }

    // A seed whose first roll of Random.Range(0, 100) lies in [lo, hi).
    static void RollNext(int lo, int hi) =>
        Random.InitState(Enumerable.Range(0, 1000).First(s => new System.Random(s).Next(0, 100) is var r && r >= lo && r < hi));

    // The knight's first sword (row 0: 5 of material 1, 20 dia; rate 94%) with the super catalyst (100%).
    [Fact]
    public void ForgeSwordWithCatalystRaisesLevel()
    {
        // Exceptions raised inside the game are counted by the engine rather than thrown here, so
        // each flow ends by comparing the count.
        int errors = Engine.ExceptionCount;
        // m_Catal[3] is the slot the super catalyst spends; row 0 takes 5 of material 1 and 20
        // dia.
        Player.Dia = 1000; Player.m_Material[1] = 100; Player.m_Catal[3] = 1;
        Tap("Sword.OpenMakeWindowK");
        Assert.Equal("Success rate 94%", Host.Show("Sword.m_Label_Rate"));
        Tap("Sword.Catal_Super");
        Assert.Equal("Success rate 100%", Host.Show("Sword.m_Label_Rate"));
        Tap("Sword.Btn_ASk");
        Assert.Equal("Enchant at 100% success rate", Host.Show("Sword.m_AdLabel"));
        // At 100% the outcome does not depend on the random roll, so no seed is set.
        Tap("Sword.OnClickAdYesBtn");
        Assert.Equal(1, (int)Player.KSwordLV);
        Assert.Equal(980, (int)Player.Dia);
        // 100 - 5 = 95, and the same count is saved under "Ingredient_1".
        Assert.Equal(95, (int)Player.m_Material[1]);
        Assert.Equal(0, (int)Player.m_Catal[3]);
        Assert.Equal(1, PlayerPrefs.GetInt("KSwordLV"));
        Assert.Equal(95, PlayerPrefs.GetInt("Ingredient_1"));
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void ForgeFailsShortAndKeepsLevelOnFailure()
    {
        // Four materials, one short of the five row 0 needs.
        Player.Dia = 1000; Player.m_Material[1] = 4; Player.m_Catal[0] = 1;
        Tap("Sword.OpenMakeWindowK");
        Tap("Sword.Catal_Low");
        Assert.Equal("Success rate 100%", Host.Show("Sword.m_Label_Rate"));   // 94 + 10, capped
        // Too few materials: no attempt; nothing is spent, the chosen catalyst neither.
        Tap("Sword.OnClickAdYesBtn");
        Assert.Equal(0, (int)Player.KSwordLV);
        Assert.Equal(1000, (int)Player.Dia);
        Assert.Equal(4, (int)Player.m_Material[1]);
        Assert.Equal(1, (int)Player.m_Catal[0]);
        // Too little dia: the no-dia window, nothing spent.
        Player.Dia = 10; Player.m_Material[1] = 100;
        Tap("Sword.OnClickAdYesBtn");
        Assert.True(NoDia);
        Assert.Equal(10, (int)Player.Dia);
        Assert.Equal(100, (int)Player.m_Material[1]);
        // A roll of 94..98 fails at 94%: the cost is spent, the level kept ...
        Player.Dia = 1000;
        // A roll succeeds when it is below the rate. 94..98 fails at 94% but passes at 94 + 5 =
        // 99%, so 99 is left out.
        RollNext(94, 99);
        Tap("Sword.OnClickAdYesBtn");
        Assert.Equal(0, (int)Player.KSwordLV);
        // A failed attempt still costs 20 dia and 5 materials: 1000 - 20 and 100 - 5.
        Assert.Equal(980, (int)Player.Dia);
        Assert.Equal(95, (int)Player.m_Material[1]);
        // ... and succeeds after the ad's +5%.
        RollNext(94, 99);
        Tap("Sword.OnClickShowAdBtn");
        Assert.Equal(1, (int)Player.KSwordLV);
        // The ad attempt charges the same 20 dia: 980 - 20.
        Assert.Equal(960, (int)Player.Dia);
    }

    // The knight's next armor (LV.2) costs 30 dia; then its detail.
    [Fact]
    public void BuyArmorWithDiaAndOpenDetail()
    {
        int errors = Engine.ExceptionCount;
        Player.Dia = 1000;
        Assert.Equal("30", Host.Show("Armoritem#0.m_Price"));
        Tap("Armoritem#0.Btn_Click");
        Assert.Equal("Purchase", Popup._msg.text);
        Popup.OnClickYesBtn();
        // Buying armor raises KWeaponLV. The shop offers KWeaponLV + 2 as the next level, so 0
        // offers LV.2 for 30 and 1 offers LV.3 for 60.
        Assert.Equal(1, (int)Player.KWeaponLV);
        Assert.Equal(970, (int)Player.Dia);
        Assert.Equal(1, PlayerPrefs.GetInt("KWeaponLV"));
        // The bought armor is also put on the knight.
        Assert.Equal(1, (int)Player.NowArmorIdx[0]);
        Assert.Equal("LV.3", Host.Show("Armoritem#0.m_Lv"));
        Assert.Equal("60", Host.Show("Armoritem#0.m_Price"));
        Tap("Armoritem#0.Btn_Detail");
        Assert.Equal("active", Host.Show("DetailArmor.gameObject"));
        Assert.Equal("Knight Armor 3", Host.Show("DetailArmor.m_ArmorName"));
        Assert.Equal("17%", Host.Show("DetailArmor.m_NowPower"));
        Assert.Equal("38%", Host.Show("DetailArmor.m_NextPower"));
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void ArmorPaysWithGoldOrDiaOrComesFree()
    {
        // Too little dia: the no-dia window, nothing bought.
        Player.Dia = 10;
        Tap("Armoritem#0.Btn_Click");
        Popup.OnClickYesBtn();
        Assert.True(NoDia);
        Assert.Equal(0, (int)Player.KWeaponLV);
        Assert.Equal(10, (int)Player.Dia);
        // Stage 10 reached: the knight's next armor is free.
        Player.BestStage = 10;
        Restart();
        Assert.Equal("active", Host.Show("Armoritem#0.m_FreeArmorBtn"));
        Tap("Armoritem#0.Btn_Free");
        Assert.Equal(1, (int)Player.KWeaponLV);
        // LV.4 costs gold (275 x 1.01^250): too little gold buys nothing, silently.
        Player.KWeaponLV = 2;
        Restart();
        // About 275 x 12.03, so roughly 3309. The final check holds Gold to three decimals, so
        // this must equal the game's price exactly, float base included.
        double price = 275 * System.Math.Pow(1.01f, 250);
        Player.Gold = price - 1;
        Tap("Armoritem#0.Btn_Click");
        Popup.OnClickYesBtn();
        Assert.Equal(2, (int)Player.KWeaponLV);
        // Unlike a dia shortage, a gold shortage opens no window.
        Assert.False(NoDia);
        Player.Gold = price + 100;
        Tap("Armoritem#0.Btn_Click");
        Popup.OnClickYesBtn();
        Assert.Equal(3, (int)Player.KWeaponLV);
        // Paying the price out of price + 100 leaves 100.
        Assert.Equal(100, (double)Player.Gold, 3);
    }

    // The knight wears his owned LV.3 armor and LV.2 sword; the choice comes back on the next start.
    [Fact]
    public void WardrobeChangesLookAndKeepsIt()
    {
        int errors = Engine.ExceptionCount;
        Player.KWeaponLV = 2; Player.KSwordLV = 1;
        Tap("IdleGameManager.OpenCloset");
        var closet = Get<Closet>();
        // A cell's index is level index x 5 + hero, so 10 is the knight's third armor (index 2)
        // and 5 his second sword.
        Tap("ClosetArmorCell#10.Btn_Click");   // cells go K, S, A, W, D per level
        Assert.Equal("Knight Armor 3", closet.m_ItemName.text);
        // m_BtnState[1] is the change button, shown for owned items; m_BtnState[0] is the locked
        // state.
        Assert.True(closet.m_BtnState[1].activeSelf);
        Tap("Closet.Btn_Change");
        Assert.Equal(2, (int)Player.NowArmorIdx[0]);
        Assert.Equal("Klv2", closet.m_ArmorList[0].spriteName);
        Tap("ClosetSwordCell#5.Btn_Click");
        Tap("Closet.Btn_Change");
        Assert.Equal(1, (int)Player.NowSwordIdx[0]);
        Assert.Equal("Klv1", closet.m_SwordList[0].spriteName);
        Assert.Equal(2, PlayerPrefs.GetInt("NowArmorIdx0"));
        Assert.Equal(errors, Engine.ExceptionCount);
        // After a restart the knight's sprite is rebuilt from the saved indexes.
        Restart();
        Assert.Equal(2, (int)Player.NowArmorIdx[0]);
        Assert.Equal(1, (int)Player.NowSwordIdx[0]);
        Assert.Equal("Klv2", IdleGameManager.Instance.KnightCharChange.GetComponent<CharChange>().m_Character.spriteName);
    }

    [Fact]
    public void WardrobeLocksUnownedAndIgnoresChangeWithoutSelection()
    {
        Tap("IdleGameManager.OpenCloset");
        var closet = Get<Closet>();
        int errors = Engine.ExceptionCount;
        Tap("Closet.Btn_Change");   // nothing selected: nothing changes
        Assert.Equal(errors, Engine.ExceptionCount);
        Assert.Equal(0, (int)Player.NowArmorIdx[0]);
        // KWeaponLV is 0, so only the first armor is owned.
        Tap("ClosetArmorCell#5.Btn_Click");   // knight LV.2 armor, not owned
        Assert.True(closet.m_BtnState[0].activeSelf);
        Assert.False(closet.m_BtnState[1].activeSelf);
    }

    // Preview and buy the Pirate Coat (1000 dia) for all five heroes; the knight wears it.
    [Fact]
    public void BuyArmorCostumeWithDiaAndPreview()
    {
        int errors = Engine.ExceptionCount;
        Player.Dia = 5000;
        var cell = Get<CostumeArmorCellManager>(1);
        Assert.Equal("Pirate Coat", cell.m_NameLabel.text);
        Assert.Equal("1,000", cell.m_PriceLabel.text);
        Tap("CostumeArmorCellManager#1.OnClickDetailBtn");
        Assert.Equal("active", Host.Show("CostumeDetailManager.gameObject"));
        Assert.Equal("Pirate Coat", Host.Show("CostumeDetailManager.m_TitleLabe"));
        Assert.Equal("costume_armor4_K", Get<CostumeDetailManager>().m_Sprites[0].spriteName);
        Tap("CostumeArmorCellManager#1.OnClickBuyBtn");
        Popup.OnClickYesBtn();
        Assert.Equal(4000, (int)Player.Dia);
        // Costumes are bit flags per hero. Buying cell 1 sets bit 8 for all five heroes, K through
        // D.
        Assert.Equal(8, (int)Player.CostumeK & 8);
        Assert.Equal(8, (int)Player.CostumeD & 8);
        Assert.Equal(8, PlayerPrefs.GetInt("CostumeK") & 8);
        // NowArmorFlag marks a costume worn in place of armor; NowArmorIdx then indexes the
        // closet's costume list.
        Assert.True(Player.NowArmorFlag[0]);
        Assert.Equal("Pirate Coat", GameDataManager.GetCostumeArmorListForCloset()[Player.NowArmorIdx[0]].NAME);
        Assert.Equal("Purchase complete.", Popup._msg.text);
        Popup.OnClickOkBtn();
        Assert.True(Get<CostumeArmorCellManager>(1).m_HaveObj.activeSelf);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void CostumeRulesForDiaOwnedAndPartlyOwned()
    {
        // Too little dia: the no-dia window, nothing spent, the shop free again.
        Player.Dia = 500;
        Tap("CostumeSwordCellManager#1.OnClickBuyBtn");
        Popup.OnClickYesBtn();
        Assert.True(NoDia);
        Assert.Equal(500, (int)Player.Dia);
        Assert.Equal(0, (int)Player.CSwordK);
        // The buy flag is cleared so another purchase can start.
        Assert.False(CSingleton<DataManager>.Instance.m_CostumeBuyFlag);
        // Owned by two heroes: the other three pay 3/5 of 1000.
        Player.Dia = 5000; Player.CSwordK = 8; Player.CSwordS = 8;
        Tap("Shop.Tap_Costume_Sword");
        Tap("CostumeSwordCellManager#1.OnClickBuyBtn");
        Assert.Equal("X 600", Host.Show("CostumeSwordManager.m_BuyPriceLabel"));
        Tap("CostumeSwordManager.OnClickOkBtn");
        Assert.Equal(4400, (int)Player.Dia);
        Assert.Equal(8, (int)Player.CSwordD & 8);
        Assert.Equal("Candy Cane", GameDataManager.GetCostumeSwordListForCloset()[Player.NowSwordIdx[0]].NAME);
        Popup.OnClickOkBtn();
        // Owned by all: buying does nothing.
        Tap("CostumeSwordCellManager#1.OnClickBuyBtn");
        Assert.Equal(4400, (int)Player.Dia);
        Assert.False(CSingleton<DataManager>.Instance.m_CostumeBuyFlag);
    }
}
