/*
 * Drives the game's menus through the booted host by tapping named targets, flipping toggles and
 * running frames, then reads labels, sprites, active flags and player fields to check the result.
 * Most tests record Engine.ExceptionCount first and check at the end that no exception was logged
 * along the way. The helpers read private fields by reflection, find components by type name and
 * index, and count live components. That count lets a test tell a reused window or tab from one
 * that was built a second time.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Character info, detail popups, menu tabs, menu windows.
public class MenuTests : GameTest
{
    /// <summary>
    /// Looks up an instance field by name, public or private, and casts its value. A misspelt name
    /// makes GetField return null, so GetValue then throws a NullReferenceException.
    /// </summary>
    static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    /// <summary>
    /// Builds the host target "TypeName#n", so Get&lt;Sword&gt;() finds "Sword#0" and
    /// Get&lt;DetailUpgrade&gt;(2) finds "DetailUpgrade#2".
    /// </summary>
    static T Get<T>(int n = 0) where T : Component => (T)Host.Find(typeof(T).Name + "#" + n);
    /// <summary>
    /// Counts every live component of type T, active or not. Comparing counts before and after an
    /// action shows whether a window or cell was built again.
    /// </summary>
    static int Count<T>() => Engine.AllComponents().OfType<T>().Count();
    /// <summary>
    /// The shared popup held by IdleGameManager. Tests read its _msg and _isActive and call its Ok
    /// and No handlers directly.
    /// </summary>
    static CPopup Pop => IdleGameManager.Instance.cpopup;
    static string Text(string key) => StringManager.Instance.GetString(key);

    // A tab of the character window, shown by its toggle.
    static T OpenTab<T>() where T : Component
    {
        // Activating the tab's object and running one frame lets the tab's enable code fill its
        // labels and cells before the test reads them.
        Get<T>().gameObject.SetActive(true);
        Engine.Frame();
        return Get<T>();
    }

    // Menu.CharInfoOpen shows the heroes' looks (armor or costume); the tabs: career, collection, equipment.
    [Fact]
    public void CharacterInfoLooksCareerCollectionEquipment()
    {
        // Baseline for the exceptions logged so far; the closing assert requires the count to be
        // unchanged.
        int errors = Engine.ExceptionCount;
        // Index 1 is the assassin. With its armor flag set and armor index 1, that hero's slot
        // shows "costume_armor2_S" from the shop armor atlas, while the other heroes keep their
        // level-0 sprites.
        Player.NowArmorFlag[1] = true; Player.NowArmorIdx[1] = 1;   // the assassin wears the second costume
        Player.BestStage = 1234; Player.Rebirth = 3; Player.KPet = 3;
        Tap("Menu.CharInfoOpen");
        CharacterInfoManager info = CharacterInfoManager.Instance;
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal(new[] { "Klv0", "costume_armor2_S", "Alv0", "Wlv0", "Dlv0" }, info.m_ArmorList.Take(5).Select(s => s.spriteName));
        Assert.Same(DataManager.Instance.m_ShopArmorAtlas, info.m_ArmorList[1].atlas);
        Assert.Equal("Klv0", info.m_SwordList[0].spriteName);

        CharacterCareerManager career = OpenTab<CharacterCareerManager>();
        // The best stage is shown with a thousands separator, so 1234 becomes "1,234".
        Assert.Equal("1,234", career.m_BestStageLabel.text);
        Assert.Equal("3" + Text("str_info_count"), career.m_TotalRebirthLabel.text);
        Assert.Equal(new[] { "LV.1", "LV.0", "LV.0", "LV.0", "LV.0" }, career.m_LevelLabels.Select(l => l.text));
        // Turning on toggle "1" shows the knight's attack breakdown; its first description label
        // is the basic-attack string.
        Host.Toggle("CharacterCareerManager.OnChangeValue", "1", true);   // the knight's breakdown
        Assert.Equal(Text("str_basic"), career.m_AttDescLabels[0].text);
        Assert.NotEqual("", career.m_TotalAttack.text);

        OpenTab<CharacterCollectManager>();
        // With the knight's pet at level 3, collection step 1 is unlocked but step 4 stays locked.
        // The next test raises the pet to 4 and expects step 4 to unlock.
        Assert.False(Host.Show("CharacterCollectCellManager#0.m_Lock") == "active");   // dragon step 1: pet level 3
        Assert.Equal("active", Host.Show("CharacterCollectCellManager#1.m_Lock"));      // dragon step 4

        OpenTab<CharacterEquipManager>();
        Assert.Equal("inactive", Host.Show("CharacterEquipCellManager#0.m_Lock"));      // the knight's first armor
        Assert.Equal("active", Host.Show("CharacterEquipCellManager#5.m_Lock"));        // his second
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    // A negative play time is rebuilt; the nation label or flag; a reopened window rebuilds its tabs once.
    [Fact]
    public void CareerRulesAndReopenedWindowRebuildsTabs()
    {
        // A play time of -1 is rebuilt when the career tab opens. The expected value is written as
        // 2 × 100 × 70 = 14000, where 100 matches the best stage set here.
        Player.PlayTime = -1; Player.Rebirth = 20; Player.BestStage = 100;
        // Country code "kr" shows the nation label and hides the flag. Later, "us" shows the flag
        // image with sprite "us".
        DataManager.Instance.m_CountryCodePath = "kr";
        Tap("Menu.CharInfoOpen");
        CharacterCareerManager career = OpenTab<CharacterCareerManager>();
        Assert.Equal(2 * 100 * 70, (float)Player.PlayTime);
        Assert.False(career.m_NationImage.gameObject.activeSelf);
        Assert.True(career.m_NationLabel.gameObject.activeSelf);
        OpenTab<CharacterCollectManager>();
        OpenTab<CharacterEquipManager>();
        // Cell counts after the first build. After hiding and reopening, the counts must match, so
        // reopening refreshes the existing cells instead of adding a second set.
        int collect = Count<CharacterCollectCellManager>(), equip = Count<CharacterEquipCellManager>();

        Tap("CharacterInfoManager.Hide");
        DataManager.Instance.m_CountryCodePath = "us";
        // Raising the knight's pet to 4 before reopening shows that the refreshed collection cells
        // re-read player state.
        Player.KPet = 4;
        Tap("Menu.CharInfoOpen");
        Engine.Frame();
        Assert.True(career.m_NationImage.gameObject.activeSelf);
        Assert.Equal("us", career.m_NationImage.spriteName);
        Assert.Equal(collect, Count<CharacterCollectCellManager>());
        Assert.Equal(equip, Count<CharacterEquipCellManager>());
        Assert.Equal("inactive", Host.Show("CharacterCollectCellManager#1.m_Lock"));    // dragon step 4 now owned
    }

    // Hero biography and skills, pet, relic, shop ad and end-of-content popups.
    [Fact]
    public void DetailPopups()
    {
        int errors = Engine.ExceptionCount;
        Tap("Detail.Kdetail_1");
        Assert.Equal("가렘", Host.Show("Detail.Name"));
        Assert.Equal("active", Host.Show("Detail.Window"));
        Tap("Detail.DetailWindowOFF");
        Assert.Equal("inactive", Host.Show("Detail.Window"));

        // The handler is passed a new object named "K", and the expected labels are the knight's
        // job and skill strings.
        Get<DetailUpgrade>().OnClickDetailBtn(new GameObject("K"));
        Assert.Equal(Text("str_job_k"), Host.Show("DetailUpgrade.Name"));
        Assert.Equal(Text("str_skillname_k"), Host.Show("DetailUpgrade.Skill1"));
        // Ptext is a private label array, read by reflection. "???" stands in the passive slot
        // while the skill is not learnt.
        Assert.Equal("???", F<UILabel[]>(Get<DetailUpgrade>(), "Ptext")[0].text);   // passive not learnt
        Assert.Equal("active", Host.Show("DetailUpgrade.Window"));

        Player.KPet = 4;
        Tap("DetailPet.KDetailPet");
        Assert.Equal("Dragon", Host.Show("DetailPet.Name"));
        // Pet level over its cap of 15.
        Assert.Equal("4/15", Host.Show("DetailPet.Lv"));
        Assert.Equal("40%", Host.Show("DetailPet.Ab2"));
        Assert.Equal("21%", F<UILabel[]>(Get<DetailPet>(), "Skill1")[1].text);

        Tap("IdleGameManager.OnClickAncientDetail");
        Assert.Equal(Text("str_relic_menu_ancient"), RelicDetailManager.Instance.m_NameLabel.text);
        Assert.True(RelicDetailManager.Instance.m_AncientObj.activeSelf);
        Assert.False(RelicDetailManager.Instance.m_LegendObj.activeSelf);

        // Ad detail 1 formats the ad comment with 100 and the dia name; ad detail 2 shows the
        // trophy image.
        IdleGameManager.Instance.OnClickDetailAD(1);
        Assert.Equal(string.Format(Text("str_shop_ad_comment"), 100, Text("str_dia")), ShopDetailManager.Instance.m_ContentsLabel.text);
        IdleGameManager.Instance.OnClickDetailAD(2);
        Assert.Equal("play_trophy", ShopDetailManager.Instance.m_ContentsImage.spriteName);
        Assert.True((bool)ShopDetailManager.Instance.Active);

        Tap("IdleGameManager.OpenStoryBook");
        EndContentsManager.Instance.Show();
        Tap("EndContentsManager.Hide");
        Assert.False(EndContentsManager.Instance.gameObject.activeSelf);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    // The forge's result popup; the first failure gives one mythril catalyst and, on closing, the tip that
    // closes the forge window; the popup closes itself after 2 s.
    [Fact]
    public void ResultPopupFirstFailureGift()
    {
        int errors = Engine.ExceptionCount;
        Player.Dia = 1000; Player.m_Material[1] = 100;
        // Mythril count before forging, so the gift can be checked as exactly +1.
        int mythril = Player.m_Catal[(int)StringCatalog.Mythril];
        Tap("Sword.OpenMakeWindowK");
        // Picks the first seed from 0 to 999 whose first System.Random draw in 0..99 is 94 or
        // more. That seed goes to UnityEngine.Random.InitState just before the forge tap, which
        // the step comment reads as a failing roll at 94%.
        Random.InitState(Enumerable.Range(0, 1000).First(s => new System.Random(s).Next(0, 100) >= 94));
        Tap("Sword.OnClickAdYesBtn");                       // a roll of 94 or more at 94%: a failure
        GetEffect effect = Get<GetEffect>();
        Assert.True(effect.gameObject.activeSelf);
        Assert.Equal("active", Host.Show("GetEffect.ribbon_fail"));
        Assert.Equal(mythril + 1, (int)Player.m_Catal[(int)StringCatalog.Mythril]);
        // 2.5 s of game time is longer than the popup's 2 s self-close.
        Engine.Run(2.5f);
        Assert.False(effect.gameObject.activeSelf);
        Assert.Equal("inactive", Host.Show("GetEffect.ribbon_fail"));
        Assert.False(Get<Sword>().SwordWindow.activeSelf);  // the tip closed it
        Assert.Equal("active", Host.Show("TipGm.m_TakeFail"));

        // The second forge gets no new seed, and the popup is closed by hand with EFOver. Mythril
        // stays at +1, and the forge window stays open because no tip closes it.
        Tap("Sword.OpenMakeWindowK");
        Tap("Sword.OnClickAdYesBtn");
        Tap("GetEffect.EFOver");
        Assert.False(effect.gameObject.activeSelf);
        Assert.Equal(mythril + 1, (int)Player.m_Catal[(int)StringCatalog.Mythril]);   // once
        Assert.True(Get<Sword>().SwordWindow.activeSelf);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    // The tabs answer their own toggle only when it turns on; in the dungeon a tab asks to leave; no dia -> shop.
    [Fact]
    public void MenuTabsAndNoDiaGoesToShop()
    {
        int errors = Engine.ExceptionCount;
        // ActiveFalse is Menu's private list of objects that the sword tab hides when it turns on.
        GameObject[] closing = F<GameObject[]>(Menu.Instance, "ActiveFalse");
        closing[0].SetActive(true);
        Player.MagicPowder = 1234;
        // Neither another tab's toggle nor the sword toggle turning off may hide closing[0]. Only
        // BTN_Sword turning on does that, and it also refreshes the powder label to "1,234".
        Host.Toggle("Menu.Tap_Sword", "BTN_Pet", true);     // another tab's toggle
        Host.Toggle("Menu.Tap_Sword", "BTN_Sword", false);  // turning off
        Assert.True(closing[0].activeSelf);
        Host.Toggle("Menu.Tap_Sword", "BTN_Sword", true);
        Assert.Equal("1,234", Menu.Instance.m_PowderCntLabel.text);
        Assert.False(closing[0].activeSelf);

        // While the bangchi dungeon is open, the shop tab keeps the dungeon view and asks to
        // leave. Answering No and clearing the flag restores normal tabs.
        DataManager.Instance.m_BangchiKingOpen = true;
        Host.Toggle("Menu.Tap_Shop", "BTN_Shop", true);
        Assert.True(Menu.Instance.Dungeon.activeSelf);
        Assert.True(Pop._isActive);
        Assert.Equal(Text("str_dungeon_bangchi_exit"), Pop._msg.text);
        Pop.OnClickNoBtn();
        DataManager.Instance.m_BangchiKingOpen = false;

        // The forge window is opened first so the test can check that going to the shop closes it.
        Tap("Sword.OpenMakeWindowK");
        Tap("Menu.Btn_Nodia_On");
        Assert.Equal("active", Host.Show("Menu.NoDia"));
        Tap("Menu.Btn_Nodia_GoShop");
        Assert.Equal("inactive", Host.Show("Menu.NoDia"));
        // Both the shop tab and its dia sub-tab must be switched on.
        Assert.True(F<GameObject>(Menu.Instance, "BTN_Shop1").GetComponent<UIToggle>().value);
        Assert.True(F<GameObject>(Menu.Instance, "Tap_Dia").GetComponent<UIToggle>().value);
        Assert.False(Get<Sword>().SwordWindow.activeSelf);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    /// <summary>
    /// Each pair is an IdleGameManager open method and the type name of the window it builds. Names
    /// are kept exactly as spelt, because they are matched against GetType().Name.
    /// </summary>
    static readonly (string tap, string window)[] Windows =
    {
        ("OpenBook", "BookGM"), ("OpenStoryBook", "StorySpriteManager"), ("OpenRebirth", "Rebirth"),
        ("OpenAccessory", "AccessoryManager"), ("OpenMaterial", "MaterialManager"), ("OpenPetShop", "PetShopManager"),
        ("OnClickAncientRelic", "AncientRelicManager"), ("OnClickLegendRelic", "LegendRelicManager"),
        ("OpenCloset", "Closet"), ("OpenPost", "PostManager"),
        ("ShowTournamentPersonalRewardList", "TournamentPersonalReawrdManager"), ("ShowTournamentTeamRewardList", "TournamentTeamRewardManager"),
        ("ShowTournamentPersonalRankList", "TournamentPersonalRankManager"), ("ShowTournamentTeamRankList", "TournamentTeamRankManager"),
        ("ShowTournamentPersonalResult", "TournamentPersonalResultManager"), ("ShowTournamentTeamResult", "TournamentTeamResultManager"),
        ("ShowTournamenetTeamRankByGroup", "TournamentTeamRankByGroupManager"),
    };

    // Each window opens past its lock; closed and opened again, the same window comes back.
    [Fact]
    public void MenuWindowsOpenAndAreReused()
    {
        // These values pass every lock: stage 2000 for the relics, bit 0x10 of SpecialState for
        // accessories (the lock test clears it), and level 1 on all five pets for the pet shop.
        Player.Stage = Player.BestStage = 2000;
        Player.SpecialState |= 0x10;
        Player.KPet = Player.SPet = Player.APet = Player.WPet = Player.DPet = 1;
        int errors = Engine.ExceptionCount, rebirths = Count<Rebirth>();
        foreach ((string tap, string window) in Windows)
        {
            // The first tap builds one window, found as the last of its type. It is hidden, and a
            // second tap must show the same object again, leaving exactly one more than before.
            int before = Engine.AllComponents().Count(c => c.GetType().Name == window);
            Tap("IdleGameManager." + tap);
            Component first = Engine.AllComponents().Last(c => c.GetType().Name == window);
            Assert.True(first.gameObject.activeInHierarchy, window);
            first.gameObject.SetActive(false);
            Tap("IdleGameManager." + tap);
            Assert.True(first.gameObject.activeInHierarchy, window);
            Assert.Equal(before + 1, Engine.AllComponents().Count(c => c.GetType().Name == window));
        }
        // These windows have no script type to count. They are tracked through IdleGameManager
        // fields named "m_" plus the method name minus "Open", so "OpenMission" maps to
        // "m_Mission".
        foreach (string tap in new[] { "OpenOption", "OpenMission", "OpenRoulette" })   // windows without a script here
        {
            Tap("IdleGameManager." + tap);
            GameObject first = F<GameObject>(IdleGameManager.Instance, "m_" + tap.Substring(4));
            Assert.True(first.activeSelf, tap);
            first.SetActive(false);
            Tap("IdleGameManager." + tap);
            Assert.Same(first, F<GameObject>(IdleGameManager.Instance, "m_" + tap.Substring(4)));
            Assert.True(first.activeSelf);
        }
        // The mission window sets m_MissionActive, and CloseMission clears it.
        Assert.True((bool)DataManager.Instance.m_MissionActive);
        Tap("IdleGameManager.CloseMission");
        Assert.False((bool)DataManager.Instance.m_MissionActive);
        Assert.Equal(errors, Engine.ExceptionCount);
    }

    // Roulette below best stage 40, accessories before their unlock; options in a tournament or after the dungeon.
    [Fact]
    public void LocksKeepWindowsShut()
    {
        // 39 is one below the roulette threshold of 40, so the lock popup shows and the window
        // field stays null.
        Player.BestStage = 39;
        Tap("IdleGameManager.OpenRoulette");
        Assert.Equal(Text("str_mission_lock"), Pop._msg.text);
        Assert.Null(F<GameObject>(IdleGameManager.Instance, "m_Roulette"));
        Assert.False((bool)DataManager.Instance.m_RouletteActive);
        Pop.OnClickOkBtn();
        Player.BestStage = 40;
        Tap("IdleGameManager.OpenRoulette");
        Assert.NotNull(F<GameObject>(IdleGameManager.Instance, "m_Roulette"));
        Assert.True((bool)DataManager.Instance.m_RouletteActive);

        // Clearing bit 0x10 relocks accessories, so no AccessoryManager is created.
        Player.SpecialState &= ~0x10;
        Tap("IdleGameManager.OpenAccessory");
        Assert.Equal(Text("str_Acc_lock"), Pop._msg.text);
        Assert.Equal(0, Count<AccessoryManager>());
        Pop.OnClickOkBtn();

        DataManager.Instance.m_PlayingTournament = true;
        Tap("IdleGameManager.OpenOption");
        // During a tournament, opening options shows the second line of the dungeon exit message.
        Assert.Equal(Text("str_dungeon_bangchi_exit").Split('\n')[1], Pop._msg.text);
        Pop.OnClickNoBtn();
        Assert.False(Pop._isActive);
        DataManager.Instance.m_PlayingTournament = false;
        // With BangchiEnded set to 1, options neither opens nor shows a popup.
        DataManager.Instance.BangchiEnded = 1;
        Tap("IdleGameManager.OpenOption");
        Assert.Null(F<GameObject>(IdleGameManager.Instance, "m_Option"));
        Assert.False(Pop._isActive);
    }
}
