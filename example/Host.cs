// The host's part (Unity's player is not here): registers the game's two scenes and the prefabs its code loads,
// boots the first scene on the engine stand-in, runs frames and delivers taps to the components' public methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    // The scenes' root components: what the scene files hold and nothing in the code creates ("Root/Component": a
    // component on an object under the root's, saved inactive, as the character window's tabs).
    static readonly string[] TempScene = { "TempSceneManager" };
    static readonly string[] MainScene =
    {
        "IdleGameManager", "AppState", "Enemy", "Menu", "MemoryPool", "Item", "Shop", "Sword", "Pet", "Relic",
        "TeamSkillGM", "Tutorial", "TipGm", "Notice", "PetTopTap", "ServerBrigde", "GrowUpPack23",
        "BangchiGM", "TournamentManager", "PackageManager", "FreeCheck", "CameraShake", "PoolManager", "CpopupManager",
        "InAppPurchaser", "TapjoyGM", "UpgradeGM", "PuchaseGM", "Weapon",
        "CostumeArmorManager", "CostumeSwordManager", "CostumeDetailManager",
        "GrowUpPack", "IgaworksGM", "TNKHandle", "BGMove",
        "CharacterInfoManager", "Detail", "DetailUpgrade", "DetailPet", "ShopDetailManager",
        "CharacterInfoManager/CharacterCareerManager", "CharacterInfoManager/CharacterCollectManager",
        "CharacterInfoManager/CharacterEquipManager",
    };

    // Prefab path -> the root component the code uses from it.
    static readonly string[,] Prefabs =
    {
        { "Prefab/Sound/SoundGM", "SoundGM" },
        { "Prefab/Common/Popup", "CPopup" },
        { "Prefab/Common/loading_spin", "LoadingSpinManager" },
        { "Prefab/Common/Talk_END", "EndContentsManager" },
        { "Prefab/Dungeon/pop_dungeon_detail", "DungeonDetailManager" },
        { "Prefab/Main/Accessary/pop_accessory_shop", "AccessoryShopManager" },
        { "Prefab/Main/Accessary/pop_accessory_enchant", "AccessoryEnchantManager" },
        { "Prefab/Main/Accessary/pop_accessory_book", "AccessoryBookManager" },
        { "Prefab/Main/Accessary/pop_accessory", "AccessoryManager" },
        { "Prefab/Main/Materials/pop_material_combine", "MaterialCombineManager" },
        { "Prefab/Main/Materials/pop_material", "MaterialManager" },
        { "Prefab/Main/Materials/CombineCell", "MaterialCombineCellManager" },
        { "Prefab/Main/Option/Country", "CountryManager" },
        { "Prefab/Main/Option/Language", "LanguageManager" },
        { "Prefab/Main/Option/Option", "OptionManager" },
        { "Prefab/Main/Attend/SpecialAttendance", "SpecialAttendManager" },
        { "Prefab/Main/Attend/Attendance", "Attendance" },
        { "Prefab/Main/Pet/PetDetail", "PetShopDetailManager" },
        { "Prefab/Main/Pet/PetShop", "PetShopManager" },
        { "Prefab/Main/Relic/RelicDetail", "RelicDetailManager" },
        { "Prefab/Main/Relic/AncientRelic", "AncientRelicManager" },
        { "Prefab/Main/Relic/LegendRelic", "LegendRelicManager" },
        { "Prefab/Main/Shop/ShopADPopup", "AdsManager" },
        { "Prefab/Main/Post/Post", "PostManager" },
        { "Prefab/Closet/Closet", "Closet" },
        { "Prefab/Closet/ClosetArmorCell", "ClosetArmorCell" },
        { "Prefab/Closet/ClosetSwordCell", "ClosetSwordCell" },
        { "Prefab/Book/Book", "BookGM" },
        { "Prefab/Quest/Quest", "MissionManager" },
        { "Prefab/Storybook/StoryBook", "StorySpriteManager" },
        { "Prefab/Rebirth/Revival", "Rebirth" },
        { "Prefab/Login/LoginReward", "LoginManager" },
        { "Prefab/GrowUp/growuppan", "GrowupPan" },
        { "Prefab/Main/Tournament/Rank/Personal/rank_tournament", "TournamentPersonalRankManager" },
        { "Prefab/Main/Tournament/Result/Personal/result_tournament", "TournamentPersonalResultManager" },
        { "Prefab/Main/Tournament/Reward/Personal/reward_tournament", "TournamentPersonalReawrdManager" },
        { "Prefab/Main/Tournament/Rank/Team/rank_tournament", "TournamentTeamRankManager" },
        { "Prefab/Main/Tournament/Result/Team/result_tournament", "TournamentTeamResultManager" },
        { "Prefab/Main/Tournament/Reward/Team/reward_tournament", "TournamentTeamRewardManager" },
        { "Prefab/Main/Tournament/TeamRank/team_rank", "TournamentTeamRankByGroupManager" },
    };

    // Prefabs whose root is saved inactive: shown later, their OnEnable reads what the code sets up after adding them.
    static readonly string[] InactivePrefabs = { "Prefab/Main/Shop/ShopADPopup" };

    // Scene arrays with fewer elements than the engine's default: "Component.field" -> length.
    static readonly (string, int)[] ArrayLengths = { ("SwordItem.Label_cnt", 4), ("SwordItem.m_IngredientImg", 4),
        ("SwordWindow.Label_cnt", 4), ("SwordWindow.m_IngreImg", 4), ("SwordWindow.m_SmallIcons", 5), ("CostumeDetailManager.m_Sprites", 5),
        ("ResellRelic.Item", 20), ("DeleteRelic.Item", 20), ("LegendRelicManager.m_CellObj", 5),
        ("AccessoryEnchantManager.m_SelectedRingImage", 4), ("AccessoryEnchantManager.m_CatalystCntLabels", 4),
        ("AccessoryEnchantManager.m_CatalystBlockObj", 4), ("MaterialManager.m_CommentLabel", 3),
        ("LanguageManager.m_BackImgs", 15),
        ("CharacterCareerManager.m_LevelLabels", 5) };

    // Game components each window holds its own of, not the scene's one.
    static readonly string[] OwnedTypes = { "CUIListView", "CharChange" };

    // Scene objects saved hidden until the code shows them (the tutorial's tips, popups): "Component.field".
    static readonly string[] HiddenFields = ("TipGm.Take1_1 TipGm.Take1_5 TipGm.Take1_8 TipGm.Take2 TipGm.Take3 TipGm.Take4 TipGm.Take5 " +
        "TipGm._TakeArmor TipGm._TakeSword TipGm.Take12 TipGm.Take81 TipGm.Take101 TipGm.TakeSpecial TipGm.TakeIngredient " +
        "TipGm.m_TakeFail TipGm.m_TakeAcc Menu.NoDia Menu.RebrithWindow AppState.EXIT IdleGameManager.m_BlockPopup IdleGameManager.m_PetObj " +
        "Notice.m_RewardAcquireObj IdleGameManager.m_MissionNew").Split(' ');

    // The relic numbers of the resell window's slots (ResellRelic.Item[i], in its Btn_1..Btn_20 order).
    static readonly int[] ResellSlots = { 3, 11, 7, 17, 18, 19, 20, 21, 16, 22, 23, 12, 9, 15, 10, 13, 14, 24, 25, 26 };

    // Values the scenes hold in serialized fields: "DeclaringType.field" -> value for the component being wired.
    static readonly (string, Func<Component, object>)[] FieldValues =
    {
        ("ReSellItem.Num", c => (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)ResellSlots[Slot(c)]),
        ("ReSellItem._num", c => (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(Slot(c) + 1)),
        ("ResellRelic.DeleteRelic", c => Window<DeleteRelic>(c, "DeleteRelic")),
        ("Enemy.Pet", c => ScenePet()),
        ("HomeTeam.Pet", c => ScenePet()),
        ("HomeTeam.Lock", c => Group(c, "PetLock", 2)),
        ("HomeTeam.UpLock", c => { GameObject[] marks = Group(c, "UpLock", 2); marks[0].SetActive(false); return marks[0].transform.parent.gameObject; }),
        ("BGMove.m_MakSa", c => Sprites(3)), ("BGMove.IMG", c => Sprites(30)), ("BGMove.TIMG", c => Sprites(3)),
        ("GrowUpPack23.GrowUpWindow", c => Window<GrowUpWindow>(c, "GrowUpWindow")),
        ("Menu.Dungeon", c => Window<DungeonManager>(c, "Dungeon")),
        ("Menu.BTN_Shop1", c => Toggle(c, "BTN_Shop", ((Menu)c).Tap_Shop)),   // the menu's shop tab
        ("Menu.Tap_Dia", c => Toggle(c, "Tap_Dia", () => Shop.Instance.Tab_Dia())),   // the shop's dia tab
        ("IdleGameManager.BangChi", c => SceneBangChi(c).gameObject), ("Enemy.bangchi", c => SceneBangChi(c)),
        ("Sword.SwordWindow", c => { GameObject go = Window<SwordWindow>(c, "SwordWindow"); go.tag = "SMW"; return go; }),
    };

    // The tab toggles wired below; NGUI's tab group turns them off when another menu tab ("BTN_...") is chosen.
    static readonly List<UIToggle> Tabs = new List<UIToggle>();

    // A tab's toggle under `owner`, running `onChange` when its value changes.
    static GameObject Toggle(Component owner, string name, Action onChange)
    {
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        UIToggle toggle = go.AddComponent<UIToggle>();
        toggle.onChange.Add(onChange);
        Tabs.Add(toggle);
        return go;
    }

    // The idle report: one window, saved hidden, that the game manager shows and the enemies count into.
    static BangChi SceneBangChi(Component owner) =>
        Engine.AllComponents().OfType<BangChi>().FirstOrDefault() ?? Window<BangChi>(owner, "BangChi").GetComponent<BangChi>();

    static int Slot(Component c) => int.Parse(c.gameObject.name.Substring("Item".Length));

    // The heroes' pets: the scene's Pet root, which may not be made yet.
    static GameObject ScenePet() => (UnityEngine.Object.FindObjectOfType<Pet>() ?? new GameObject("Pet").AddComponent<Pet>()).gameObject;

    // A blank child of `owner`, saved inactive.
    static GameObject Hidden(Component owner, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        go.SetActive(false);
        return go;
    }

    // A window under `owner`, saved inactive, carrying its component T.
    static GameObject Window<T>(Component owner, string name) where T : Component
    {
        GameObject go = Hidden(owner, name);
        go.AddComponent<T>();
        return go;
    }

    // Objects sharing a parent under `owner` (the code reaches that parent): `n` children of a child `name`.
    static GameObject[] Group(Component owner, string name, int n)
    {
        var parent = new GameObject(name);
        parent.transform.SetParent(owner.transform, false);
        var items = new GameObject[n];
        for (int i = 0; i < n; i++) (items[i] = new GameObject(name + i)).transform.SetParent(parent.transform, false);
        return items;
    }

    // The art a sprite array holds (sprites are blank here).
    static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(i => new Sprite()).ToArray();

    static bool registered;

    // Starts the game as Unity would: TempScene loads the data and the user, then moves on to MainScene.
    public static void Boot()
    {
        if (!registered)
        {
            GC.KeepAlive(typeof(TempSceneManager).Assembly); // the game's assembly, where the scenes' types are looked up
            Engine.RegisterScene("TempScene", TempScene);
            Engine.RegisterScene("MainScene", MainScene);
            for (int i = 0; i < Prefabs.GetLength(0); i++) Engine.RegisterPrefab(Prefabs[i, 0], Prefabs[i, 1]);
            Engine.InactivePrefabs.UnionWith(InactivePrefabs);
            foreach ((string field, int length) in ArrayLengths) Engine.ArrayLengths[field] = length;
            Engine.OwnedTypes.UnionWith(OwnedTypes);
            foreach (string field in HiddenFields) Engine.FieldValues[field] = c => Hidden(c, field.Substring(field.IndexOf('.') + 1));
            foreach ((string field, Func<Component, object> value) in FieldValues) Engine.FieldValues[field] = value;
            registered = true;
        }
        Engine.Reset();
        Tabs.Clear();
        Engine.LoadFirstScene("TempScene");
        UntilMainScene();
        Engine.Run(1f);
    }

    // Frames until TempScene has loaded the data and the user and moved on to MainScene.
    public static void UntilMainScene()
    {
        for (int i = 0; i < 600 && Application.loadedLevelName != "MainScene"; i++) Engine.Frame();
    }

    // "Component.Method" or "Component#N.Method" (the N-th live one, from 0): calls the public parameterless method.
    public static Component Find(string component)
    {
        int n = 0, hash = component.IndexOf('#');
        if (hash >= 0) { n = int.Parse(component.Substring(hash + 1)); component = component.Substring(0, hash); }
        return Engine.AllComponents().Where(c => c.GetType().Name == component).Skip(n).FirstOrDefault()
            ?? throw new ArgumentException("no " + component + (hash >= 0 ? "#" + n : "") + " in the scene");
    }

    // With `button`, the method takes the button's GameObject, named `button` (NGUI passes it; its name is the choice).
    public static void Tap(string target, string button = null)
    {
        Call(target, button);
        Engine.Frame();
    }

    static void Call(string target, string button)
    {
        int dot = target.LastIndexOf('.');
        Component c = Find(target.Substring(0, dot));
        MethodInfo m = c.GetType().GetMethod(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance, button == null ? Type.EmptyTypes : new[] { typeof(GameObject) })
            ?? throw new ArgumentException("no public method " + target);
        m.Invoke(c, button == null ? null : new object[] { new GameObject(button) });
    }

    // A toggle's tap: UIToggle.current is the toggle named `name`, holding `value`, while its handler runs.
    public static void Toggle(string target, string name, bool value)
    {
        if (value && name.StartsWith("BTN_")) foreach (UIToggle tab in Tabs.Where(t => t.name != name)) tab.value = false;
        UIToggle toggle = new GameObject(name).AddComponent<UIToggle>();
        toggle.value = value;
        UIToggle.current = toggle;
        try { Call(target, null); }
        finally { UIToggle.current = null; }
        Engine.Frame();
    }

    // "Component.member": a field's or property's value (a label's text, an object's active state).
    public static string Show(string target)
    {
        object v = Member(target);
        return v is UILabel l ? l.text : v is GameObject g ? (g.activeSelf ? "active" : "inactive") : v?.ToString() ?? "null";
    }

    // "Component.field": shows the scene object the field holds (a tab's panel that NGUI's toggle would show).
    public static void Open(string target)
    {
        object v = Member(target);
        (v as GameObject ?? ((Component)v).gameObject).SetActive(true);
        Engine.Frame();
    }

    static object Member(string target)
    {
        int dot = target.LastIndexOf('.');
        Component c = Find(target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        return c.GetType().GetField(name, all)?.GetValue(c) ?? c.GetType().GetProperty(name, all)?.GetValue(c);
    }
}
