/*
 * Drives the accessory shop, accessory enchanting, the owned-accessory list and book, the material
 * window and the monster book through taps on the running game, then checks the player's
 * currencies, the strings saved through ObscuredPrefs and the labels the screens show. Each test
 * opens a window with Tap, answers popups through CPopup's yes or ok buttons, and lets Engine.Run
 * pass game time so timed effects end before it asserts. Several tests note Engine.ExceptionCount
 * first and require it unchanged at the end, so an exception counted during the steps fails them.
 * OpenAccessories and BuyFirst prepare shared state (the shop list, the lock bit, the reset flag)
 * that the later steps rely on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// Accessory shop and enchant, accessory list and book, materials, monster book.
public class AccessoryMaterialTests : GameTest
{
    static CPopup Pop => IdleGameManager.Instance.cpopup;
    /// <summary>
    /// Every component of type T that the engine currently holds.
    /// </summary>
    static T[] All<T>() => Engine.AllComponents().OfType<T>().ToArray();
    /// <summary>
    /// Reads a private instance field by reflection; a wrong name makes GetField return null and
    /// the GetValue call then throws.
    /// </summary>
    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    /// <summary>
    /// Formats with invariant thousands separators, so 100000 gives "100,000" on any machine
    /// culture.
    /// </summary>
    static string Comma(int v) => v.ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture);
    /// <summary>
    /// The reverse of Comma for a label: "2,000" gives 2000.
    /// </summary>
    static int Num(string label) => int.Parse(label.Replace(",", ""));

    // The accessory window (its lock flag set) and, from it, the shop.
    static AccessoryManager OpenAccessories(bool shop)
    {
        // OR-ing in 0x10 leaves the other bits of SpecialState as they were.
        Player.SpecialState |= 0x10;
        List<AccessoryShopStruct> list = DataManager.Instance.m_AccessoryShopList;
        for (int i = 0; i < list.Count; i++)       // sets 1-5: no enchant rate, dia or catalyst ability from the bought one
            list[i] = new AccessoryShopStruct { SET_NO = i + 1, ACC_NO = i + 1, BUY = 0 };
        DataManager.Instance.m_AccResetFlag = true;  // and no reshuffle of it when the shop first opens
        Tap("IdleGameManager.OpenAccessory");
        if (shop) Tap("AccessoryManager.OnClickBuyBtn");
        return (AccessoryManager)Host.Find("AccessoryManager");
    }

    // Buys the shop's first accessory (the window must be open): yes on the question, then the effect's 2 s.
    static AccessoryShopStruct BuyFirst()
    {
        // Read before the tap, so the caller gets the entry as the shop offered it.
        AccessoryShopStruct first = DataManager.Instance.m_AccessoryShopList[0];
        Tap("AccessoryShopCellManager.OnClickBuyBtn");
        Pop.OnClickYesBtn();
        // Three seconds cover the two-second effect with room to spare.
        Engine.Run(3f);
        return first;
    }

    static AccessoryEnchantManager OpenEnchant(AccessoryShopStruct acc)
    {
        // Owned cells name their icon sprite SET_NO_ACC_NO (set 1, accessory 2 gives "1_2"); First
        // throws if no cell shows the accessory.
        All<AccessoryItemManager>().First(c => c.m_IconImage.spriteName == acc.SET_NO + "_" + acc.ACC_NO).OnClickEnchantBtn();
        // One frame passes before the enchant window's instance is read.
        Engine.Frame();
        return AccessoryEnchantManager.Instance;
    }

    [Fact]
    public void BuyAccessoryWithHonorAndRerollForFree()
    {
        int errors = Engine.ExceptionCount;
        OpenAccessories(true);
        Player.Honor = 100000;
        // The price is taken from the cell's label, so the honor check below also proves that the
        // label matches the charge.
        int price = Num(((AccessoryShopCellManager)Host.Find("AccessoryShopCellManager")).m_PriceLabel.text);
        AccessoryShopStruct bought = BuyFirst();
        Assert.Equal(100000 - price, (int)Player.Honor);
        // AccData entries are set_accessory_level, and a fresh purchase is level 1.
        Assert.Equal($"{bought.SET_NO}_{bought.ACC_NO}_1", (string)ObscuredPrefs.GetString("AccData"));
        // The bought shop entry ends in _1 here, while after the reroll below every entry ends in
        // _0.
        Assert.StartsWith($"{bought.SET_NO}_{bought.ACC_NO}_1,", (string)ObscuredPrefs.GetString("AccShopData"));
        Assert.Equal("Accessories owned: 1", Host.Show("AccessoryManager.m_TotalCntLabel"));

        AccessoryShopManager shop = AccessoryShopManager.Instance;
        // Before any reroll the free option is shown.
        Assert.True(shop.m_FreeObj.activeSelf);
        Tap("AccessoryShopManager.OnClickChangeBtn");
        Assert.Equal("Refresh the accessory list?", Pop._msg.text);
        Pop.OnClickYesBtn();
        Assert.True(shop.m_DiaObj.activeSelf && !shop.m_FreeObj.activeSelf);
        Assert.True(DataManager.Instance.AccessoryShopChangeFlag);
        // The next free reroll comes 3600 s, one hour, after the current server time.
        Assert.Equal(3600, DataManager.Instance.AccessoryShopChangeTimer - ServerSource.Instance.GetCurrentTime());
        Assert.All(((string)ObscuredPrefs.GetString("AccShopData")).Split(','), e => Assert.EndsWith("_0", e));
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void ShopRefusesWithoutHonorOrDiaAndRerollCostsDiaUntilTheHourIsOver()
    {
        OpenAccessories(true);
        Player.Honor = 0;
        Tap("AccessoryShopCellManager.OnClickBuyBtn");
        Pop.OnClickYesBtn();
        Assert.Equal("Not enough Honor.", Pop._msg.text);
        // A refused purchase leaves the player owning nothing.
        Assert.Empty(GameDataManager.GetUserAccessoryData());

        AccessoryShopManager shop = AccessoryShopManager.Instance;
        Tap("AccessoryShopManager.OnClickChangeBtn");
        Pop.OnClickYesBtn();                       // the free one
        Player.Dia = 50;
        // Kept so the refused paid reroll can be shown to leave the list unchanged.
        string list = ObscuredPrefs.GetString("AccShopData");
        Tap("AccessoryShopManager.OnClickChangeBtn");
        Assert.True(shop.m_ChangePopup.activeSelf);
        Tap("AccessoryShopManager.OnClickPopupYesBtn");
        Assert.Equal("Not enough Dia.", Pop._msg.text);
        // With 50 Dia the reroll is refused and nothing is taken.
        Assert.Equal(50, (int)Player.Dia);
        Assert.Equal(list, (string)ObscuredPrefs.GetString("AccShopData"));

        Player.Dia = 150;
        Engine.Run(60f);
        // After 60 s of the hour, the timer shows minutes and seconds left.
        Assert.Equal("59:00", shop.m_DiaCntLabel.text);
        Tap("AccessoryShopManager.OnClickChangeBtn");
        Tap("AccessoryShopManager.OnClickPopupYesBtn");
        // The paid reroll costs 100 Dia: 150 − 100 = 50.
        Assert.Equal(50, (int)Player.Dia);

        // The cooldown is moved to one second ahead, so the 2 s run below passes it.
        DataManager.Instance.AccessoryShopChangeTimer = ServerSource.Instance.GetCurrentTime() + 1;
        Engine.Run(2f);                            // the cooldown is over: free again (no hour run, that may pass midnight)
        Assert.True(shop.m_FreeObj.activeSelf && !shop.m_DiaObj.activeSelf);
        Assert.False(DataManager.Instance.AccessoryShopChangeFlag);
    }

    [Fact]
    public void EnchantWithCatalystSucceeds()
    {
        int errors = Engine.ExceptionCount;
        OpenAccessories(true);
        Player.Honor = 100000;
        AccessoryShopStruct acc = BuyFirst();
        // The enchant's honor cost is 20 % of the catalogue PRICE, truncated: a price of 1,234
        // gives (int)246.8 = 246.
        int honor = Player.Honor, price = GameDataManager.GetAccessaryByAccNo(acc.SET_NO, acc.ACC_NO).PRICE;
        Player.Dia = 1000;
        // Material 12 + ACC_NO is the one this accessory type's enchant uses; the window shows it
        // as (10/2).
        Player.m_Material[12 + acc.ACC_NO] = 10;
        Player.m_Catal[(int)eINGSlot.CATAL_MAGIC] = 1;
        AccessoryEnchantManager en = OpenEnchant(acc);
        Assert.Equal("LV.1", en.m_AccessoryLvLabel.text);
        Assert.Equal("Success rate 70%", en.m_EnchantSuccessRateLabel.text);
        Assert.Equal($"({Comma(honor)}/{Comma((int)(price * 0.2f))})", en.m_HonorCntLabel.text);
        Assert.Equal("(10/2)", en.m_MaterialCntLabel.text);
        Assert.Equal("70", en.m_DiaCntLabel.text);
        Assert.False(en.m_BlockObj.activeSelf);

        // The tapped object's name "1" picks the catalyst; 70 plus the catalyst's 100 is shown as
        // 100%.
        en.OnClickCatalystBtn(new GameObject("1"));
        Assert.Equal("Success rate 100%", en.m_EnchantSuccessRateLabel.text);
        Assert.Equal("Catalyst +100%", en.m_EnchantIncreaseRateLabel.text);
        Tap("AccessoryEnchantManager.OnClickEnchantBtn");
        Assert.Equal("Enchant with a 100% success rate?", Pop._msg.text);
        Pop.OnClickYesBtn();
        Engine.Run(3f);
        Assert.Equal("LV.2", en.m_AccessoryLvLabel.text);
        Assert.Equal($"{acc.SET_NO}_{acc.ACC_NO}_2", (string)ObscuredPrefs.GetString("AccData"));
        Assert.Equal(honor - (int)(price * 0.2f), (int)Player.Honor);
        // The enchant costs 70 Dia: 1000 − 70 = 930.
        Assert.Equal(930, (int)Player.Dia);
        // Two of the ten materials are used and the remaining count is saved.
        Assert.Equal(8, ObscuredPrefs.GetInt("Ingredient_" + (12 + acc.ACC_NO)));
        // The -1 default makes a missing key fail; the one catalyst is used up and saved as 0.
        Assert.Equal(0, ObscuredPrefs.GetInt("Catalyst_4", -1));
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void EnchantNeedsHonorMaterialAndDiaAndAFailureStillCosts()
    {
        OpenAccessories(true);
        Player.Honor = 100000;
        AccessoryShopStruct acc = BuyFirst();
        Player.m_Material[12 + acc.ACC_NO] = 10;
        // The cases are no honor, Dia one short of the 70 needed, and both enough.
        foreach ((int honor, int dia, bool blocked) in new[] { (0, 1000, true), (100000, 69, true), (100000, 1000, false) })
        {
            Player.Honor = honor;
            Player.Dia = dia;
            Assert.Equal(blocked, OpenEnchant(acc).m_BlockObj.activeSelf);   // short of honor or dia: the button is blocked
            // Only a blocked window is hidden, so the last one stays open for the enchant below.
            if (blocked) AccessoryEnchantManager.Instance.Hide();
        }
        AccessoryEnchantManager en = AccessoryEnchantManager.Instance;
        Tap("AccessoryEnchantManager.OnClickEnchantBtn");
        // Finds the first seed from 0 to 999 whose first Random.Range(0, 100) is 70 or more; First
        // throws if none does.
        int seed = Enumerable.Range(0, 1000).First(s => { Random.InitState(s); return Random.Range(0, 100) >= 70; });
        Random.InitState(seed);                    // a roll above the 70% rate
        Pop.OnClickYesBtn();
        Engine.Run(3f);
        Assert.Equal("LV.1", en.m_AccessoryLvLabel.text);
        Assert.EndsWith("_1", (string)ObscuredPrefs.GetString("AccData"));
        // A failed enchant still costs the 70 Dia and two of the material, and the level stays at
        // 1.
        Assert.Equal(930, (int)Player.Dia);
        Assert.Equal(8, (int)Player.m_Material[12 + acc.ACC_NO]);
    }

    [Fact]
    public void OwnedAccessoriesByTypeSlotsAndBook()
    {
        int errors = Engine.ExceptionCount;
        AccessoryManager am = OpenAccessories(false);
        // The necklace list starts with six slots.
        Assert.Equal(6, am.m_NecklaceListView.OnGetItemCount());
        // The object named "3" picks the third tab, whose list and m_Back[2] (index from zero)
        // become active.
        am.OnClickTab(new GameObject("3"));
        Assert.True(am.m_NecklaceListView.m_scItemList.activeSelf && am.m_Back[2].activeSelf);
        Assert.False(am.m_BroochListView.m_scItemList.activeSelf || am.m_Back[0].activeSelf);

        // six of a type fill its slots: the seventh bought adds a slot
        Tap("AccessoryManager.OnClickBuyBtn");
        AccessoryShopStruct next = DataManager.Instance.m_AccessoryShopList[0];
        // Adds owned accessories of the same type from other sets until six are owned, skipping
        // the set the shop offers first, which BuyFirst then buys.
        for (int set = 1; GameDataManager.GetUserAccessoryDataByType(next.ACC_NO).Count < 6; set++)
            if (set != next.SET_NO)
                GameDataManager.AddUserAccessory(new Dictionary<string, int> { { "set_no", set }, { "acc_no", next.ACC_NO }, { "lv", 1 } }, true, false);
        Player.Honor = 100000;
        BuyFirst();
        // The slot list is indexed from zero by type, so type ACC_NO sits at ACC_NO - 1.
        Assert.Equal(7, (int)DataManager.Instance.m_AccessorySlotList[next.ACC_NO - 1]);
        // Five slot counts joined by "_": for type 2 this is "6_7_6_6_6".
        Assert.Equal(string.Join("_", Enumerable.Range(1, 5).Select(t => t == next.ACC_NO ? 7 : 6)), (string)ObscuredPrefs.GetString("AccSlotData"));
        Assert.Equal("Accessories owned: 7", am.m_TotalCntLabel.text);
        Assert.Equal(Comma(Player.Honor), am.m_HonorCntLabel.text);

        Tap("AccessoryManager.OnClickBookBtn");
        // The open book pauses the game with a timeScale of 0, and Hide brings it back to 1.
        Assert.Equal(0f, Time.timeScale);
        AccessoryBookItemManager[] book = All<AccessoryBookItemManager>();
        // Seven owned accessories are shown in white; the others are not.
        Assert.Equal(7, book.Count(c => c.m_IconImage.color == Color.white));   // owned ones in colour
        AccessoryBookManager.Instance.Hide();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    // Where the count of the window's material idx is kept.
    static int Mat(int idx) => DataManager.Instance.ExecReturnIdx(idx);

    [Fact]
    public void DecomposeIntoPowderAndCombinePowder()
    {
        int errors = Engine.ExceptionCount;
        Player.m_Material[Mat(0)] = 2000;
        Tap("IdleGameManager.OpenMaterial");
        MaterialItemManager[] cells = All<MaterialItemManager>();
        Assert.Equal("2,000", cells[0].m_CntLabel.text);
        cells[0].OnClickItemBtn();
        Assert.Equal("Leather", Host.Show("MaterialManager.m_NameLabel"));
        (string tap, int left)[] steps = { ("OnClickRegreBtn", 1999), ("OnClickRegret10Btn", 1899), ("OnClickRegret100Btn", 899), ("OnClickRegret1000Btn", 0) };
        foreach ((string tap, int left) in steps)
        {
            Tap("MaterialManager." + tap);
            Engine.Run(0.5f);
            Assert.Equal(left, (int)Player.m_Material[Mat(0)]);
        }
        // The -1 default makes a missing key fail; the empty material is saved as 0.
        Assert.Equal(0, ObscuredPrefs.GetInt("Ingredient_" + Mat(0), -1));
        Assert.True(Player.MagicPowder > 0);
        Assert.Equal(Comma(Player.MagicPowder), Host.Show("MaterialManager.m_PowderCntLabel"));

        // A combine takes 20 powder, so 100 combines use 2,000 of the 2,010 and leave 10.
        Player.MagicPowder = 2010;
        double gold = Player.Gold;
        Tap("MaterialManager.OnClickCombineBtn");
        Assert.Equal(10, (int)Player.MagicPowder);
        Engine.Run(3f);
        Assert.True(MaterialCombineManager.Instance.gameObject.activeSelf);
        Assert.Equal("Used 2000 magic powder (100 combines)", MaterialCombineManager.Instance.m_TitleLabel.text);
        Tap("MaterialCombineManager.OnClickOkBtn");
        Assert.Equal("Reward received.", Pop._msg.text);
        Assert.True(Player.Gold > gold);
        Pop.OnClickOkBtn();
        Assert.False(MaterialCombineManager.Instance.gameObject.activeSelf);

        Tap("MaterialManager.OnClickCombineBtn");   // under 20 powder: the notice, nothing used
        Assert.Equal(10, (int)Player.MagicPowder);
        // Host.Show reports the notice object as "active".
        Assert.Equal("active", Host.Show("Notice.PowderNotice"));
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    [Fact]
    public void LockedMaterialIsNotDecomposed()
    {
        Player.m_Material[Mat(0)] = 50;
        Player.m_Material[Mat(1)] = 50;
        Tap("IdleGameManager.OpenMaterial");
        MaterialItemManager[] cells = All<MaterialItemManager>();
        cells[0].OnClickLockBtn();
        // The lock of the first cell is saved under its index.
        Assert.True(ObscuredPrefs.GetBool("material_lock_0"));
        Assert.Equal("active", Host.Show("MaterialManager.m_LockObj"));
        Tap("MaterialManager.OnClickAllRegretBtn");
        Assert.Equal("Decompose all unlocked materials into magic powder?", Pop._msg.text);
        Pop.OnClickYesBtn();
        Engine.Run(1f);
        // Decomposing everything leaves the locked 50 alone and empties the unlocked material.
        Assert.Equal(50, (int)Player.m_Material[Mat(0)]);
        Assert.Equal(0, (int)Player.m_Material[Mat(1)]);
    }

    [Fact]
    public void MonsterBookFirstKillAndDiscoveryDiaOnce()
    {
        // Single throws unless exactly one MonsterItem exists.
        MonsterItem monster = All<MonsterItem>().Single();
        Engine.Run(20f);                          // the fights bring new monsters: each registered at its first
        Assert.Contains((int)monster.MonsetNum, DataManager.Instance.m_MonsterNoList);
        Assert.True(ObscuredPrefs.GetBool("MonsetNum" + monster.MonsetNum));

        Monster genie = GameDataManager.GetSpecialMonsters()[0];
        // The book cell whose private name label holds the genie's name and whose reward label is
        // not empty.
        ItemNormal Cell() => All<ItemNormal>().Single(c => Field<UILabel>(c, "m_NameLabel").text == genie.NAME && c.m_RewardLabel.text != "");
        void OpenStory() { Tap("IdleGameManager.OpenBook"); Tap("BookGM.TopTabStory"); }
        OpenStory();
        // Before the genie has been seen, its cell is locked and shows no reward button.
        Assert.True(Field<GameObject>(Cell(), "Lock").activeSelf);
        Assert.False(Field<GameObject>(Cell(), "RedBtn").activeSelf);

        // The book is closed so that OpenStory opens it again once the genie has appeared.
        BookGM.Instance.gameObject.SetActive(false);
        monster.MonsetNum = int.Parse(genie.PATH);  // it appears, as Enemy.Monsterselect shows it
        monster.gameObject.SetActive(false);
        // Turning the object off and on makes it appear again with the changed MonsetNum.
        monster.gameObject.SetActive(true);
        OpenStory();
        Assert.True(Field<GameObject>(Cell(), "RedBtn").activeSelf);

        int errors = Engine.ExceptionCount, dia = Player.Dia;
        Cell().Btn_Redbot();
        // The discovery pays the genie's REWARD in Dia.
        Assert.Equal(dia + (int)genie.REWARD, (int)Player.Dia);
        Assert.True(ObscuredPrefs.GetBool("RedBtnNum" + genie.PATH));
        // Bit 8 of SpecialState is set by the claim.
        Assert.Equal(8, (int)Player.SpecialState & 8);
        BookGM.Instance.gameObject.SetActive(false);
        OpenStory();
        Assert.False(Field<GameObject>(Cell(), "RedBtn").activeSelf);   // given once
        Assert.Equal(errors, Engine.ExceptionCount);
    }
}
