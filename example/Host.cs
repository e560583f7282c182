// The host's part (Unity's player is not here): registers the game's two scenes and the prefabs its code loads,
// boots the first scene on the engine stand-in, runs frames and delivers taps to the components' public methods.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    // The scenes' root components: what the scene files hold and nothing in the code creates.
    static readonly string[] TempScene = { "TempSceneManager" };
    static readonly string[] MainScene =
    {
        "IdleGameManager", "AppState", "Enemy", "Menu", "MemoryPool", "Item", "Shop", "Sword", "Pet", "Relic",
        "TeamSkillGM", "Tutorial", "TipGm", "Notice", "PetTopTap", "ServerBrigde", "GrowUpPack23", "CharChange",
        "BangchiGM", "TournamentManager", "PackageManager", "FreeCheck", "CameraShake", "PoolManager", "CpopupManager",
        "InAppPurchaser", "TapjoyGM", "UpgradeGM", "PuchaseGM", "Rebirth",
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
            registered = true;
        }
        Engine.Reset();
        Engine.LoadFirstScene("TempScene");
        for (int i = 0; i < 600 && Application.loadedLevelName != "MainScene"; i++) Engine.Frame();
        Engine.Run(1f);
    }

    // "Component.Method" or "Component#N.Method" (the N-th live one, from 0): calls the public parameterless method.
    public static Component Find(string component)
    {
        int n = 0, hash = component.IndexOf('#');
        if (hash >= 0) { n = int.Parse(component.Substring(hash + 1)); component = component.Substring(0, hash); }
        return Engine.AllComponents().Where(c => c.GetType().Name == component).Skip(n).FirstOrDefault()
            ?? throw new ArgumentException("no " + component + (hash >= 0 ? "#" + n : "") + " in the scene");
    }

    public static void Tap(string target)
    {
        int dot = target.LastIndexOf('.');
        Component c = Find(target.Substring(0, dot));
        MethodInfo m = c.GetType().GetMethod(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)
            ?? throw new ArgumentException("no public method " + target);
        m.Invoke(c, null);
        Engine.Frame();
    }

    // A toggle's tap: UIToggle.current is the toggle named `name`, holding `value`.
    public static void Toggle(string target, string name, bool value)
    {
        UIToggle toggle = new GameObject(name).AddComponent<UIToggle>();
        toggle.value = value;
        UIToggle.current = toggle;
        Tap(target);
    }

    // "Component.member": a field's or property's value (a label's text, an object's active state).
    public static string Show(string target)
    {
        int dot = target.LastIndexOf('.');
        Component c = Find(target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        object v = c.GetType().GetField(name, all)?.GetValue(c) ?? c.GetType().GetProperty(name, all)?.GetValue(c);
        return v is UILabel l ? l.text : v is GameObject g ? (g.activeSelf ? "active" : "inactive") : v?.ToString() ?? "null";
    }
}
