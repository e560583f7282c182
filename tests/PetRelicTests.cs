using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// Pets, pet skins, pet toggles, relics, ancient and legend relics.
public class PetRelicTests : GameTest
{
    /// <summary>
    /// The first active popup, or null when none is open.
    /// </summary>
    static CPopup Popup() => Engine.AllComponents().OfType<CPopup>().FirstOrDefault(p => p._isActive);
    /// <summary>
    /// Host addresses popups by their position among all CPopups, so this needs an open popup.
    /// </summary>
    static void Press(string button) => Tap("CPopup#" + Engine.AllComponents().OfType<CPopup>().ToList().IndexOf(Popup()) + "." + button);
    static void Yes() => Press("OnClickYesBtn");
    static string Show(string target) => Host.Show(target);

    // PuchaseGM.Pet_1 -> OK upgrades the knight's pet for dia; not enough dia or level 15 spends nothing.
    [Fact]
    public void PetUpgradeWithDia()
    {
        int errors = Engine.ExceptionCount;
        Player.Dia = 5000;
        // Level 1 costs 100 dia, and level 2 costs 200.
        Tap("PuchaseGM.Pet_1");
        Tap("PuchaseGM.Btn_PurchaseOK");
        Assert.Equal(1, (int)Player.KPet);
        Assert.Equal(4900, (int)Player.Dia);
        Assert.Equal("LV.1", Show("Pet.Klv"));
        Assert.Equal(1, ObscuredPrefs.GetInt("KPet"));
        Assert.Equal(errors, Engine.ExceptionCount);

        Player.Dia = 150;                       // level 2 costs 200
        Tap("PuchaseGM.Pet_1");
        Tap("PuchaseGM.Btn_PurchaseOK");
        Assert.Equal(1, (int)Player.KPet);
        Assert.Equal(150, (int)Player.Dia);
        // A shortage opens the no-dia window and spends nothing.
        Assert.Equal("active", Show("Menu.NoDia"));

        // At the cap of 15 the upgrade is refused.
        Player.KPet = 15;                       // the cap
        Player.Dia = 5000;
        Tap("PuchaseGM.Pet_1");
        Tap("PuchaseGM.Btn_PurchaseOK");
        Assert.Equal(15, (int)Player.KPet);
        Assert.Equal(5000, (int)Player.Dia);
        Assert.Equal("LV.15", Show("Pet.Klv"));
    }

    // Reaching stage 151 frees the knight's pet; Pet.KpetUpgrade2 takes it without dia (only past stage 80).
    [Fact]
    public void FreePetAtStageMilestone()
    {
        Tap("Pet.KpetUpgrade2");
        Assert.Equal(0, (int)Player.KPet);      // best stage below 81

        // Stage 151 is saved and the game rebooted; the 2 s run lets the start-up check grant the
        // free pet.
        Player.Stage = 151;
        Player.BestStage = 151;
        PlayerPrefs.Save();
        Reboot();
        Engine.Run(2f);
        // Dia is read after boot, so the check shows that the free pet costs nothing.
        int errors = Engine.ExceptionCount, dia = Player.Dia;
        Assert.True(ObscuredPrefs.GetBool("FreeKpetGet"));
        Tap("Pet.KpetUpgrade2");
        Assert.Equal(1, (int)Player.KPet);
        Assert.Equal(dia, (int)Player.Dia);
        // Taking the pet switches its auto skill on.
        Assert.True(Player.AutoFlagK);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    // The pet shop opens once all five pets are owned; a skin costs 2000 dia, is equipped and saved; preview.
    [Fact]
    public void PetSkinBuyEquipPreview()
    {
        // Without all five pets, opening the shop only shows a message.
        Tap("IdleGameManager.OpenPetShop");
        Assert.Equal(StringManager.Instance.GetString("str_pet_shop_open"), Popup()._msg.text);
        Press("OnClickOkBtn");

        Player.KPet = Player.SPet = Player.APet = Player.WPet = Player.DPet = 1;
        Player.Dia = 5000;
        int errors = Engine.ExceptionCount;
        Tap("IdleGameManager.OpenPetShop");
        // Skin 1 costs 2000 dia.
        Tap("PetShopCellManager#1.OnClickBuyBtn");
        Yes();
        Assert.Equal(3000, (int)Player.Dia);
        Assert.Equal(1, (int)Player.EquipedPet);
        // "PetShop" saves one owned flag per skin: skin 0 is owned from the start and skin 1 was
        // bought.
        Assert.StartsWith("1,1,0", ObscuredPrefs.GetString("PetShop"));
        Assert.Equal(StringManager.Instance.GetString("str_already_use"), Show("PetShopCellManager#1.m_TextState"));

        Tap("PetShopCellManager#0.OnClickBuyBtn");   // owned: equipped at once, nothing spent
        Assert.Equal(0, (int)Player.EquipedPet);
        Assert.Equal(3000, (int)Player.Dia);

        Player.Dia = 1999;                            // not enough dia
        Tap("PetShopCellManager#3.OnClickBuyBtn");
        Yes();
        Assert.Equal(1999, (int)Player.Dia);
        // Skin 3 stays unowned.
        Assert.Equal(0, (int)DataManager.Instance.m_PetShopList[3]);
        Assert.Equal(StringManager.Instance.GetString("str_dungeon_trialtop_dia_shortage"), Popup()._msg.text);

        Tap("PetShopCellManager#2.OnClickDetailBtn");
        Assert.Equal("Ghost Pets", Show("PetShopDetailManager.m_TitleLabel"));
        Assert.Equal("petskin02_K_1", ((PetShopDetailManager)Host.Find("PetShopDetailManager")).m_KPetSprite.spriteName);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    // Pet auto-skill and counter buttons switch all five heroes' flags, saved over a restart; no pet at 15: counter off.
    [Fact]
    public void PetAutoAndCounterToggles()
    {
        Assert.False(Player.AutoFlagK);         // no pets: both off
        Assert.False(Player.CounterFlagK);
        Player.KPet = 15;
        int errors = Engine.ExceptionCount;
        // Each tap flips the auto flags of all five heroes: on, off, on.
        Tap("PetTopTap.BtnPetOnOff");
        Assert.True(Player.AutoFlagK);
        Assert.True(Player.AutoFlagD);
        Tap("PetTopTap.BtnPetOnOff");
        Assert.False(Player.AutoFlagW);
        Tap("PetTopTap.BtnPetOnOff");
        Tap("PetTopTap.BtnAttackOnOff");
        Assert.True(Player.CounterFlagK);
        Assert.True(Player.CounterFlagW);
        // Flags are saved per hero, here under the S key.
        Assert.True(ObscuredPrefs.GetBool("CounterFlagS"));
        Assert.Equal(errors, Engine.ExceptionCount);
        // Prefs are flushed before the reboot so the flags are read back.
        PlayerPrefs.Save();
        Reboot();
        Assert.True(Player.AutoFlagS);
        Assert.True(Player.CounterFlagA);

        Player.KPet = 14;                       // no pet at level 15: the counter is switched off
        Tap("PetTopTap.NoPet");
        Assert.False(Player.CounterFlagK);
    }

    // Relic 3 bought and levelled with keys, evolved with dia, resold for its keys (fee in dia by relics owned).
    [Fact]
    public void RelicUpgradeEvolveResell()
    {
        // The resell fee is 20 dia with no relic owned, 80 with one and 135 with three.
        Assert.Equal("20", Show("ResellRelic.Label_ResellDia"));   // no relic owned: nothing to resell
        Assert.Equal("active", Show("ResellRelic.BtnOKLock"));
        Player.Key = 1000;
        Player.Dia = 5000;
        int errors = Engine.ExceptionCount;
        Tap("ResellRelic.Btn_1");
        // 1000 - 50 = 950; the next level shows a price of 25 keys.
        Tap("ResellRelic.RelicUpgarde");       // first relic bought: 50 keys
        Assert.Equal(1, (int)Player.Relic3);
        Assert.Equal(950, (double)Player.Key);
        Assert.Equal("25", Show("ResellRelic.Label_lvupkey"));
        Tap("ResellRelic.RelicUpgarde");
        Assert.Equal(2, (int)Player.Relic3);
        Assert.Equal(925, (double)Player.Key);

        Tap("ResellRelic.DeleteRelicOpen");     // the delete preview: keys back, relic's level
        // The preview returns every key spent: 50 + 25.
        Assert.Equal("75", Show("ResellRelic.Label_sellPrice"));
        Assert.Equal("active", Show("ResellRelic.DeleteRelic"));
        Assert.Equal("Lv.2", Show("DeleteRelic.Lv"));
        Assert.Equal("80", Show("ResellRelic.Label_ResellDia"));

        Tap("PuchaseGM.Resell");
        Tap("PuchaseGM.Btn_PurchaseOK");
        Assert.Equal(0, (int)Player.Relic3);
        Assert.Equal(1000, (double)Player.Key);
        // 5000 - 80, the fee with one relic owned; the keys return to 925 + 75.
        Assert.Equal(4920, (int)Player.Dia);
        Assert.Equal(errors, Engine.ExceptionCount);

        Player.Relic3 = 30;                     // level 31 is an evolution: 100 dia, no keys
        Tap("ResellRelic.Btn_1");
        Tap("ResellRelic.RelicUpgarde");
        // The evolution shows its dia price for confirmation before UpgradeRelic runs.
        Assert.Equal("100", Show("ResellRelic.m_AskPrice"));
        Tap("ResellRelic.UpgradeRelic");
        Assert.Equal(31, (int)Player.Relic3);
        Assert.Equal(4820, (int)Player.Dia);
        Assert.Equal(1000, (double)Player.Key);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    // Not enough keys or dia spends nothing; max level stops; the resell fee grows with relics owned.
    [Fact]
    public void RelicRules()
    {
        Player.Relic3 = 2;
        Player.Key = 10;                        // level 3 costs 35 keys
        Tap("ResellRelic.Btn_1");
        Tap("ResellRelic.UpgradeRelic");
        Assert.Equal(2, (int)Player.Relic3);
        Assert.Equal(10, (double)Player.Key);

        Player.Relic3 = 61;                     // level 62 is an evolution for 300 dia
        Player.Dia = 299;
        Tap("ResellRelic.Btn_1");
        Tap("ResellRelic.UpgradeRelic");
        Assert.Equal(61, (int)Player.Relic3);
        Assert.Equal(299, (int)Player.Dia);

        Player.Relic21 = 15;                    // relic 21's max level
        Player.Key = 1e9;
        // Btn_8 selects relic 21.
        Tap("ResellRelic.Btn_8");
        Assert.Equal("MAX", Show("ResellRelic.Label_lvupkey"));
        Tap("ResellRelic.UpgradeRelic");
        Assert.Equal(15, (int)Player.Relic21);

        Player.Relic7 = 1;                      // three relics owned: fee 135 dia
        Tap("ResellRelic.Btn_1");
        Assert.Equal("135", Show("ResellRelic.Label_ResellDia"));
        Player.Dia = 134;
        Tap("ResellRelic.Btn_Resell");
        // 134 is one short of the fee, so nothing changes.
        Assert.Equal(61, (int)Player.Relic3);
        Assert.Equal(134, (int)Player.Dia);
        Player.Dia = 1000;                      // resold after one evolution: its 100 dia back, less the fee
        Tap("ResellRelic.Btn_Resell");
        Assert.Equal(0, (int)Player.Relic3);
        Assert.Equal(1000 - 135 + 100, (int)Player.Dia);
    }

    // Ancient relics open at best stage 1000 and level with dia (price + 100 a level), saved; max level; shortage.
    [Fact]
    public void AncientRelicLevels()
    {
        Tap("IdleGameManager.OnClickAncientRelic");              // closed below best stage 1000
        // The lock message names the stage it needs.
        Assert.Contains("1000", Popup()._msg.text);
        Press("OnClickOkBtn");
        Player.BestStage = 1000;
        Player.Dia = 1000;
        int errors = Engine.ExceptionCount;
        Tap("IdleGameManager.OnClickAncientRelic");
        Tap("AncientRelicCellManager#0.OnClickBuyBtn");
        Yes();
        Assert.Equal(1, (int)DataManager.Instance.m_AncientLvList[0]);
        // Level 1 costs 200 and each level adds 100, so the next shows 300.
        Assert.Equal(800, (int)Player.Dia);
        // Saved as one level per ancient relic, comma-separated.
        Assert.Equal("1,0,0,0,0,0", ObscuredPrefs.GetString("AncientRelic"));
        Assert.Equal("LV.1", Show("AncientRelicCellManager#0.m_LevelLabel"));
        Assert.Equal("300", Show("AncientRelicCellManager#0.m_PriceLabel"));
        // Cell 1 stays locked until best stage 1200.
        Assert.Equal("active", Show("AncientRelicCellManager#1.m_LockObj"));   // needs stage 1200

        Player.Dia = 299;
        Tap("AncientRelicCellManager#0.OnClickBuyBtn");
        Yes();
        Assert.Equal(1, (int)DataManager.Instance.m_AncientLvList[0]);
        Assert.Equal(299, (int)Player.Dia);
        Assert.Equal(StringManager.Instance.GetString("str_dungeon_trialtop_dia_shortage"), Popup()._msg.text);

        DataManager.Instance.m_AncientLvList[0] = 25;   // over relic 1's max of 20: shown again, held at 20
        // Hiding the window makes the next tap rebuild the cells, which is where the level is
        // clamped.
        Host.Find("AncientRelicManager").gameObject.SetActive(false);
        Tap("IdleGameManager.OnClickAncientRelic");
        Assert.Equal(20, (int)DataManager.Instance.m_AncientLvList[0]);
        Assert.Equal("active", Show("AncientRelicCellManager#0.m_MaxObj"));
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    // Legend relics open at best stage 2000; level with keys (x1.14 a level), enhance with dia, saved; shortages; dia max 99.
    [Fact]
    public void LegendRelicKeysAndDia()
    {
        Player.BestStage = 2000;
        Player.Key = 100;
        Player.Dia = 1000;
        int errors = Engine.ExceptionCount;
        Tap("IdleGameManager.OnClickLegendRelic");
        Tap("LegendRelicManager.OnClickKeyBtn");
        Assert.Equal(1, (int)DataManager.Instance.m_LegendLvList[0]);
        // The first key level costs 10.
        Assert.Equal(90, (double)Player.Key);
        Assert.StartsWith("1,0,0,0,0", ObscuredPrefs.GetString("LegendRelic"));
        Assert.Equal("Shield of Legends(LV.1)", Show("LegendRelicManager.m_NameLabel"));
        Tap("LegendRelicManager.OnClickKeyBtn");
        Assert.Equal(80, (double)Player.Key);   // level 1 -> 2 costs 10 x 1.14^0
        // 10 x 1.14 = 11.4, shown as 11.
        Assert.Equal("11", Show("LegendRelicManager.m_KeyLabel"));

        Tap("LegendRelicManager.OnClickDiaBtn");
        Yes();
        Assert.Equal(1, (int)DataManager.Instance.m_LegendDiaLvList[0]);
        // The first dia level costs 500 and the next 600.
        Assert.Equal(500, (int)Player.Dia);
        Assert.StartsWith("1,0,0,0,0", ObscuredPrefs.GetString("LegendRelicDiaLv"));
        Assert.Equal("600", Show("LegendRelicManager.m_DiaLabel"));
        Assert.Equal(errors, Engine.ExceptionCount);

        Player.Key = 1;                         // not enough keys
        Tap("LegendRelicManager.OnClickKeyBtn");
        // 1 key is short of 11, so the level stays at 2.
        Assert.Equal(2, (int)DataManager.Instance.m_LegendLvList[0]);
        Tap("LegendRelicManager.OnClickDiaBtn");   // 500 < 600 dia
        Assert.Equal(StringManager.Instance.GetString("str_dungeon_trialtop_dia_shortage"), Popup()._msg.text);
        Assert.Equal(1, (int)DataManager.Instance.m_LegendDiaLvList[0]);

        DataManager.Instance.m_LegendDiaLvList[0] = 99;
        Player.Dia = 1000000;
        Tap("LegendRelicManager.OnClickDiaBtn");
        Yes();
        // At 99 the dia level neither rises nor charges.
        Assert.Equal(99, (int)DataManager.Instance.m_LegendDiaLvList[0]);
        Assert.Equal(1000000, (int)Player.Dia);
    }
}
