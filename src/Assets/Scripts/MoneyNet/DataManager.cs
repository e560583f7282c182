/*
 * Holds the game's shared player state and a few lookups built on it, reached through
 * CSingleton<DataManager>.Instance. Fields hold session-only values, while the properties read
 * from and write to ObscuredPrefs on every access, so those values persist between sessions. The
 * methods check quest readiness through GameDataManager, map shop buttons and store SKUs to
 * indexes and labels, count owned swords from a bitmask, and test event windows against
 * ServerSource's current time. SetTournamentData chains two server requests and copies the
 * tournament status they return into this class's fields and into TimeManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Tapjoy;
using System.Security.Cryptography.X509Certificates;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;
using ObscuredTypes = CodeStage.AntiCheat.ObscuredTypes;

public class DataManager : CSingleton<DataManager> {
    public UnityEngine.GameObject m_Checked;

    public delegate void SaveCallback(ObscuredTypes.ObscuredBool active);

    public SaveCallback m_SaveCallback;

    public ObscuredTypes.ObscuredInt m_MonsterNo = 0;

    public List<int> m_MonsterNoList = new List<int>();

    public ObscuredTypes.ObscuredBool m_MissionActive = false;

    /// <summary>
    /// In-memory only and separate from the CompleteSpecialMission property below, which uses its
    /// own prefs key. CheckMissionData reads this field, so setting the property alone does not
    /// change what that check sees.
    /// </summary>
    ObscuredTypes.ObscuredInt m_CompleteSpecialMission = 0;

    /// <summary>
    /// Each get reads the "m_CompleteSpecialMission" key and each set writes it, with no cached
    /// copy. The value is 0 until the key has been written.
    /// </summary>
    public ObscuredTypes.ObscuredInt CompleteSpecialMission {
        get { return ObscuredPrefs.GetInt("m_CompleteSpecialMission", 0); }
        set { ObscuredPrefs.SetInt("m_CompleteSpecialMission", value); }
    }

    /// <summary>
    /// Persisted under "m_Mileage" with a default of 0. Like the other prefs-backed properties,
    /// every assignment is a separate write.
    /// </summary>
    public ObscuredTypes.ObscuredInt Mileage {
        get { return ObscuredPrefs.GetInt("m_Mileage", 0); }
        set { ObscuredPrefs.SetInt("m_Mileage", value); }
    }

    public ObscuredTypes.ObscuredBool m_RouletteActive = false;
    public ObscuredTypes.ObscuredInt m_CurrentDay = 0;
    public ObscuredTypes.ObscuredString m_CurrentYMD = string.Empty;

    public ObscuredTypes.ObscuredInt m_RouletteIdx = 0;

    /// <summary>
    /// Stored under the key "m_BestStageForMission". That key spells the same as the in-memory
    /// field m_BestStageForMission further down, but the two are separate storage and are not kept
    /// in sync.
    /// </summary>
    public ObscuredTypes.ObscuredInt BestStageForMissions {
        get { return ObscuredPrefs.GetInt("m_BestStageForMission", 0); }
        set { ObscuredPrefs.SetInt("m_BestStageForMission", value); }
    }

    /// <summary>
    /// A property despite its m_ prefix, so reads and writes go to prefs rather than to a field.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_PackageRebirthCtn {
        get { return ObscuredPrefs.GetInt("m_PackageRebirthCtn", 0); }
        set { ObscuredPrefs.SetInt("m_PackageRebirthCtn", value); }
    }

    public ObscuredTypes.ObscuredInt m_ItemIconClicked = 0;

    /// <summary>
    /// Uses the key "RemainADRebirth" with no m_ prefix, unlike most keys here. A rename must keep
    /// the exact string, or saved values become unreachable.
    /// </summary>
    public ObscuredTypes.ObscuredInt RemainADRebirth {
        get { return ObscuredPrefs.GetInt("RemainADRebirth", 0); }
        set { ObscuredPrefs.SetInt("RemainADRebirth", value); }
    }

    /// <summary>
    /// These activity flags are session-only and start false on every new instance.
    /// </summary>
    public ObscuredTypes.ObscuredBool m_RebirthActive = false;
    public ObscuredTypes.ObscuredBool m_AccessoryActive = false;
    public ObscuredTypes.ObscuredBool m_MaterialActive = false;
    public ObscuredTypes.ObscuredBool m_AncientRelicActive = false;
    public ObscuredTypes.ObscuredBool m_LegendRelicActive = false;
    public ObscuredTypes.ObscuredBool m_ClosetActive = false;
    public ObscuredTypes.ObscuredBool m_PostActive = false;
    public ObscuredTypes.ObscuredBool m_LoginManagerActive = false;
    /// <summary>
    /// Session-only with a default of 1. It is independent of the prefs-backed
    /// BestStageForMissions, which defaults to 0.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_BestStageForMission = 1;
    public ObscuredTypes.ObscuredInt m_RemainDayForPackage = 0;
    /// <summary>
    /// The purchase-flag lists start empty, so indexing one before entries are added throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public List<ObscuredTypes.ObscuredInt> m_OncePackagePurchaseFlag = new List<ObscuredTypes.ObscuredInt>();
    public ObscuredTypes.ObscuredInt m_OncePackagePurchaseFlag2 = 0;
    public List<ObscuredTypes.ObscuredInt> m_OncePackagePurchaseFlag3 = new List<ObscuredTypes.ObscuredInt>();
    public List<ObscuredTypes.ObscuredInt> m_OncePackageTournamentFlag = new List<ObscuredTypes.ObscuredInt>();
    public List<Dictionary<string, string>> m_OncePackageDict = new List<Dictionary<string, string>>();
    public List<ObscuredTypes.ObscuredInt> m_EventPackagePurchaseFlag = new List<ObscuredTypes.ObscuredInt>();
    public List<AccessoryShopStruct> m_AccessoryShopList = new List<AccessoryShopStruct>();
    public List<ObscuredTypes.ObscuredInt> m_AccessorySlotList = new List<ObscuredTypes.ObscuredInt>();
    /// <summary>
    /// Compared with ServerSource's current time, as GetTournamentOpenTime does, so it must use the
    /// same time base.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_TournamentOpenTime = 0;
    public ObscuredTypes.ObscuredInt m_NextMondayTime = 0;

    /// <summary>
    /// Saved as a bool through GetBool/SetBool and false when the key is absent.
    /// </summary>
    public ObscuredTypes.ObscuredBool AccessoryShopChangeFlag {
        get { return ObscuredPrefs.GetBool("m_AccessoryShopChangeFlag", false); }
        set { ObscuredPrefs.SetBool("m_AccessoryShopChangeFlag", value); }
    }

    public ObscuredTypes.ObscuredInt AccessoryShopChangeTimer {
        get { return ObscuredPrefs.GetInt("m_AccessoryShopChangeTimer", 0); }
        set { ObscuredPrefs.SetInt("m_AccessoryShopChangeTimer", value); }
    }

    public ObscuredTypes.ObscuredBool m_BangchiKingOpen = false;
    /// <summary>
    /// Session-only counterpart of the BangchiEnded property below. The two share no storage.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_BangchiEnded = 0;

    public ObscuredTypes.ObscuredInt BangchiEnded {
        get { return ObscuredPrefs.GetInt("BangchiEnded", 0); }
        set { ObscuredPrefs.SetInt("BangchiEnded", value); }
    }

    public ObscuredTypes.ObscuredInt BangchiMaxStage {
        // Defaults to 1, not 0, so a fresh install reads stage 1 before anything is saved.
        get { return ObscuredPrefs.GetInt("BangchiMaxStage", 1); }
        set { ObscuredPrefs.SetInt("BangchiMaxStage", value); }
    }

    /// <summary>
    /// Backed by the key "Local_Stage", not "BangchiStage". Code looking up the stage by property
    /// name will not find it in the prefs.
    /// </summary>
    public ObscuredTypes.ObscuredInt BangchiStage {
        get { return ObscuredPrefs.GetInt("Local_Stage", 1); }
        set { ObscuredPrefs.SetInt("Local_Stage", value); }
    }

    public ObscuredTypes.ObscuredBool m_AccResetFlag = false;

    public ObscuredTypes.ObscuredInt m_Local_Dia {
        get { return ObscuredPrefs.GetInt("Local_Dia", 0); }
        set { ObscuredPrefs.SetInt("Local_Dia", value); }
    }

    public ObscuredTypes.ObscuredInt m_Local_Honor {
        get { return ObscuredPrefs.GetInt("Local_Honor", 0); }
        set { ObscuredPrefs.SetInt("Local_Honor", value); }
    }

    public ObscuredTypes.ObscuredBool m_KillSpecialMonster = false;

    /// <summary>
    /// The only value here stored as a double, through GetDouble/SetDouble.
    /// </summary>
    public ObscuredTypes.ObscuredDouble m_Local_Key {
        get { return ObscuredPrefs.GetDouble("Local_Key", 0); }
        set { ObscuredPrefs.SetDouble("Local_Key", value); }
    }

    public ObscuredTypes.ObscuredInt m_Local_Mission1 {
        get { return ObscuredPrefs.GetInt("Local_Mission1", 0); }
        set { ObscuredPrefs.SetInt("Local_Mission1", value); }
    }

    public ObscuredTypes.ObscuredInt m_Local_Mission2 {
        get { return ObscuredPrefs.GetInt("Local_Mission2", 0); }
        set { ObscuredPrefs.SetInt("Local_Mission2", value); }
    }

    public ObscuredTypes.ObscuredInt m_Local_Mission3 {
        get { return ObscuredPrefs.GetInt("Local_Mission3", 0); }
        set { ObscuredPrefs.SetInt("Local_Mission3", value); }
    }

    public ObscuredTypes.ObscuredBool m_BossMonsterKillFlag = false;
    public ObscuredTypes.ObscuredBool m_CostumeBuyFlag = false;
    public ObscuredTypes.ObscuredBool m_AccessoryBuyFlag = false;


    /// <summary>
    /// Each class entry defaults to 1 when its key has never been written.
    /// </summary>
    public ObscuredTypes.ObscuredInt BKnight {
        get { return ObscuredPrefs.GetInt("BKnight", 1); }
        set { ObscuredPrefs.SetInt("BKnight", value); }
    }

    public ObscuredTypes.ObscuredInt BAssassin {
        get { return ObscuredPrefs.GetInt("BAssassin", 1); }
        set { ObscuredPrefs.SetInt("BAssassin", value); }
    }

    public ObscuredTypes.ObscuredInt BArcher {
        get { return ObscuredPrefs.GetInt("BArcher", 1); }
        set { ObscuredPrefs.SetInt("BArcher", value); }
    }

    public ObscuredTypes.ObscuredInt BWizard {
        get { return ObscuredPrefs.GetInt("BWizard", 1); }
        set { ObscuredPrefs.SetInt("BWizard", value); }
    }

    public ObscuredTypes.ObscuredInt BDoctor {
        get { return ObscuredPrefs.GetInt("BDoctor", 1); }
        set { ObscuredPrefs.SetInt("BDoctor", value); }
    }

    /// <summary>
    /// Float values that read as 0.0 until set.
    /// </summary>
    public ObscuredTypes.ObscuredFloat TeamSkill2 {
        get { return ObscuredPrefs.GetFloat("TeamSkill2", 0.0f); }
        set { ObscuredPrefs.SetFloat("TeamSkill2", value); }
    }

    public ObscuredTypes.ObscuredFloat TeamSkill3 {
        get { return ObscuredPrefs.GetFloat("TeamSkill3", 0.0f); }
        set { ObscuredPrefs.SetFloat("TeamSkill3", value); }
    }

    public ObscuredTypes.ObscuredInt GameSpeedThird {
        get { return ObscuredPrefs.GetInt("GameSpeedThird", 0); }
        set { ObscuredPrefs.SetInt("GameSpeedThird", value); }
    }

    public ObscuredTypes.ObscuredInt m_LoadTime {
        get { return ObscuredPrefs.GetInt("LoadTime"); }
        set { ObscuredPrefs.SetInt("LoadTime", value); }
    }

    /// <summary>
    /// Session-only constant-like value starting at 49. Nothing in this class changes it.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_SwordMaxLv = 49;
    public ObscuredTypes.ObscuredInt OffLineTime {
        get { return ObscuredPrefs.GetInt("OffLineTime", 0); }
        set { ObscuredPrefs.SetInt("OffLineTime", value); }
    }

    /// <summary>
    /// Saved under "selected_nation". It returns an empty string, not null, when unset.
    /// </summary>
    public ObscuredTypes.ObscuredString m_CountryCodePath {
        get { return ObscuredPrefs.GetString("selected_nation", string.Empty); }
        set { ObscuredPrefs.SetString("selected_nation", value); }
    }

    public ObscuredTypes.ObscuredInt m_RouletteTimer {
        get { return ObscuredPrefs.GetInt("m_RouletteTimer", 0); }
        set { ObscuredPrefs.SetInt("m_RouletteTimer", value); }
    }

    public ObscuredTypes.ObscuredString m_SpecialRewardValue {
        get { return ObscuredPrefs.GetString("m_SpecialRewardValue", string.Empty); }
        set { ObscuredPrefs.SetString("m_SpecialRewardValue", value); }
    }

    /// <summary>
    /// Play time is kept as three separate keys for day, hour and minute. Updating a total takes
    /// three writes, and a reader between them can see a mix of old and new parts.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_PlayTimeDay {
        get { return ObscuredPrefs.GetInt("m_PlayTimeDay", 0); }
        set { ObscuredPrefs.SetInt("m_PlayTimeDay", value); }
    }

    public ObscuredTypes.ObscuredInt m_PlayTimeHour {
        get { return ObscuredPrefs.GetInt("m_PlayTimeHour", 0); }
        set { ObscuredPrefs.SetInt("m_PlayTimeHour", value); }
    }

    public ObscuredTypes.ObscuredInt m_PlayTimeMinute {
        get { return ObscuredPrefs.GetInt("m_PlayTimeMinute", 0); }
        set { ObscuredPrefs.SetInt("m_PlayTimeMinute", value); }
    }

    /// <summary>
    /// Neglect time uses the same three-key day/hour/minute split as play time.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_NeglectTimeDay {
        get { return ObscuredPrefs.GetInt("m_NeglectTimeDay", 0); }
        set { ObscuredPrefs.SetInt("m_NeglectTimeDay", value); }
    }

    public ObscuredTypes.ObscuredInt m_NeglectTimeHour {
        get { return ObscuredPrefs.GetInt("m_NeglectTimeHour", 0); }
        set { ObscuredPrefs.SetInt("m_NeglectTimeHour", value); }
    }

    public ObscuredTypes.ObscuredInt m_NeglectTimeMinute {
        get { return ObscuredPrefs.GetInt("m_NeglectTimeMinute", 0); }
        set { ObscuredPrefs.SetInt("m_NeglectTimeMinute", value); }
    }

    public ObscuredTypes.ObscuredInt m_RebirthNewIcon {
        get { return ObscuredPrefs.GetInt("m_RebirthNewIcon", 0); }
        set { ObscuredPrefs.SetInt("m_RebirthNewIcon", value); }
    }

    public ObscuredTypes.ObscuredBool m_AdRewardActive = false;
    public ObscuredTypes.ObscuredInt m_DiaAdCnt = 0;
    public ObscuredTypes.ObscuredInt m_HonorAdCnt = 0;
    public ObscuredTypes.ObscuredInt m_ThisMonth = 0;
    public ObscuredTypes.ObscuredInt m_ThisDay = 0;
    /// <summary>
    /// The ...Client fields sit beside m_ThisMonth and m_ThisDay, so server-side and device-side
    /// dates can be held at once.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_ThisMonthClient = 0;
    public ObscuredTypes.ObscuredInt m_ThisDayClient = 0;
    public ObscuredTypes.ObscuredBool m_Growup1On = false;
    public ObscuredTypes.ObscuredBool m_Growup2On = false;

    public ObscuredTypes.ObscuredInt m_RandomlyMainImageIdx = 0;

    /// <summary>
    /// These level and ability lists start empty and are read by position. Any code that indexes
    /// them depends on them being filled in a fixed order.
    /// </summary>
    public List<ObscuredTypes.ObscuredInt> m_PetShopList = new List<ObscuredTypes.ObscuredInt>();
    public List<ObscuredTypes.ObscuredInt> m_AncientLvList = new List<ObscuredTypes.ObscuredInt>();
    public List<ObscuredTypes.ObscuredInt> m_LegendLvList = new List<ObscuredTypes.ObscuredInt>();
    public List<ObscuredTypes.ObscuredFloat> m_LegendAbilityList = new List<ObscuredTypes.ObscuredFloat>();
    public List<ObscuredTypes.ObscuredInt> m_LegendDiaLvList = new List<ObscuredTypes.ObscuredInt>();
    public List<ObscuredTypes.ObscuredInt> m_RebirthBuy = new List<ObscuredTypes.ObscuredInt>();
    public List<ObscuredTypes.ObscuredInt> m_BuffBuy = new List<ObscuredTypes.ObscuredInt>();

    public List<string> m_HavingAccessoryList = new List<string>();

    public ObscuredTypes.ObscuredBool m_AfterLoad = false;
    /// <summary>
    /// Each dictionary must hold the keys "event_idx", "start_time" and "end_time". GetCurrentEvent
    /// reads all three, and a missing key throws KeyNotFoundException.
    /// </summary>
    public List<Dictionary<string, int>> m_OperationEventLists = new List<Dictionary<string, int>>();

    public ObscuredTypes.ObscuredBool m_DailyDiaING = false;
    public ObscuredTypes.ObscuredBool m_DailyHonorING = false;

    public ObscuredTypes.ObscuredInt m_DayOfWeek = 0;
    // Dungeon Tournament

    public List<ObscuredTypes.ObscuredInt> m_TournamentOpenTimeArray = new List<ObscuredTypes.ObscuredInt>();
    /// <summary>
    /// Paired with m_TournamentOpenTimeArray by list position.
    /// </summary>
    public List<ObscuredTypes.ObscuredInt> m_TournamentCloseTimeArray = new List<ObscuredTypes.ObscuredInt>();

    /// <summary>
    /// Coroutine that waits in unscaled time. Time.realtimeSinceStartup ignores Time.timeScale, so
    /// the wait still ends while the game is paused or slowed.
    /// </summary>
    public IEnumerator WaitForRealSeconds(ObscuredTypes.ObscuredFloat time) {
        ObscuredTypes.ObscuredFloat start = (ObscuredTypes.ObscuredFloat)Time.realtimeSinceStartup;
        // Polls once per frame by yielding null until the deadline. For example, a start of 10.0
        // and a time of 2 resumes on the first frame at or after 12.0. A time of 0 or less ends on
        // the first check without yielding.
        while (Time.realtimeSinceStartup < (float)start + (float)time) {
            yield return null;
        }
    }

    /// <summary>
    /// The tournament fields below are written by SetTournamentData from the server response.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_NextTournamentOpenTime = 0;
    public ObscuredTypes.ObscuredInt m_NextTournamenetTeamOpenTime = 0;
    public ObscuredTypes.ObscuredInt m_RemainTournamentTime = 0;
    /// <summary>
    /// 1 after a successful first request, 2 after the fallback request succeeds, and otherwise
    /// left unchanged.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_TournamentType = 0;
    public ObscuredTypes.ObscuredBool m_PlayingTournament = false;
    public ObscuredTypes.ObscuredBool m_ExitTournament = false;
    public ObscuredTypes.ObscuredBool m_GetTournamentReward = false;
    public ObscuredTypes.ObscuredString m_TournamentJoinDate = string.Empty;

    public ObscuredTypes.ObscuredInt m_TeamTournamentTeamIdx = 0;

    /// <summary>
    /// Set to true when the response's today_date equals its join_date. Nothing in this class sets
    /// either flag back to false.
    /// </summary>
    public ObscuredTypes.ObscuredBool m_PTournament = false;
    public ObscuredTypes.ObscuredBool m_TTournament = false;

    /// <summary>
    /// Returns the open time minus the server's current time. For example, an open time of 1000 and
    /// a current time of 940 gives 60, and a time already passed gives a negative value. The ints
    /// are subtracted before the result is widened to float.
    /// </summary>
    public float GetTournamentOpenTime() {
        float time = (int)m_TournamentOpenTime - (int)CSingleton<ServerSource>.Instance.GetCurrentTime();
        return time;
    }

    /// <summary>
    /// Returns true if any quest in the checked groups has reached its goal, has OPEN below 1 and
    /// has READY above 0. Groups "D", "W" and "I" are always checked, and "S" only while the field
    /// m_CompleteSpecialMission is 0. The loops never exit early, so every quest is scanned even
    /// after a match.
    /// </summary>
    public ObscuredTypes.ObscuredBool CheckMissionData() {
        ObscuredTypes.ObscuredBool result = false;
        List<Quest> quest_list = GameDataManager.GetUserQuestByType("S");

        // Group "S" is skipped entirely once m_CompleteSpecialMission is nonzero, so finished
        // special quests cannot raise the result.
        if ((int)m_CompleteSpecialMission == 0) {
            for (int i = 0; i < quest_list.Count; i++) {
                // For example, CNT 5, GOAL 5, OPEN 0 and READY 1 counts. The same quest with OPEN
                // 1 or READY 0 does not.
                if ((int)quest_list[i].CNT >= (int)quest_list[i].GOAL) {
                    if ((int)quest_list[i].OPEN < 1) {
                        if ((int)quest_list[i].READY > 0) {
                            result = (ObscuredTypes.ObscuredBool)true;
                        }
                    }
                }
            }
        }
        // Clear empties the list object the previous call returned before the variable is pointed
        // at the next group's list.
        quest_list.Clear();
        quest_list = GameDataManager.GetUserQuestByType("D");
        for (int i = 0; i < quest_list.Count; i++) {
            if ((int)quest_list[i].CNT >= (int)quest_list[i].GOAL) {
                if ((int)quest_list[i].OPEN < 1) {
                    if ((int)quest_list[i].READY > 0) {
                        result = (ObscuredTypes.ObscuredBool)true;
                    }
                }
            }
        }
        quest_list.Clear();
        quest_list = GameDataManager.GetUserQuestByType("W");
        for (int i = 0; i < quest_list.Count; i++) {
            if ((int)quest_list[i].CNT >= (int)quest_list[i].GOAL) {
                if ((int)quest_list[i].OPEN < 1) {
                    if ((int)quest_list[i].READY > 0) {
                        result = (ObscuredTypes.ObscuredBool)true;
                    }
                }
            }
        }
        quest_list.Clear();
        quest_list = GameDataManager.GetUserQuestByType("I");
        for (int i = 0; i < quest_list.Count; i++) {
            if ((int)quest_list[i].CNT >= (int)quest_list[i].GOAL) {
                if ((int)quest_list[i].OPEN < 1) {
                    if ((int)quest_list[i].READY > 0) {
                        result = (ObscuredTypes.ObscuredBool)true;
                    }
                }
            }
        }
        // The result stays false when every returned list is empty.
        return result;
    }

    public ObscuredTypes.ObscuredBool m_BossMonster = false;
    public ObscuredTypes.ObscuredBool m_SpecialMonster = false;
    public ObscuredTypes.ObscuredBool m_SpecialMonsterApple = false;
    public ObscuredTypes.ObscuredBool m_SpecialMonsterBox = false;
    /// <summary>
    /// A plain float, unlike its neighbours, so the boss timer can be changed without conversions.
    /// </summary>
    public float m_BossTime = 0.0f;

    /// <summary>
    /// Maps a ShopButton value to a numeric index through a fixed table. For example,
    /// ShopButton.WEAPON_RARE gives 6 and ShopButton.ARMOR_SET_PRI gives 20. Any value not listed
    /// falls through and returns 0.
    /// </summary>
    public ObscuredTypes.ObscuredInt ExecReturnIdx(ObscuredTypes.ObscuredInt selected_idx) {
        ObscuredTypes.ObscuredInt return_idx = 0;
        // The indexes do not follow the enum order (WEAPON_LEGEND gives 3, WINGS_PRI gives 4). A
        // new entry needs an index taken from whatever table consumes it, not one derived from its
        // neighbours.
        switch ((int)selected_idx) {
            case (int)ShopButton.WEAPON_NORMAL: {
                    return_idx = 1;
                    break;
                }
            case (int)ShopButton.ARMOR_NORMAL: {
                    return_idx = 2;
                    break;
                }
            case (int)ShopButton.WEAPON_RARE: {
                    return_idx = 6;
                    break;
                }
            case (int)ShopButton.ARMOR_RARE: {
                    return_idx = 7;
                    break;
                }
            case (int)ShopButton.WEAPON_LEGEND: {
                    return_idx = 3;
                    break;
                }
            case (int)ShopButton.ARMOR_LEGEND: {
                    return_idx = 8;
                    break;
                }
            case (int)ShopButton.ARMOR_SET: {
                    return_idx = 9;
                    break;
                }
            case (int)ShopButton.WINGS_PRI: {
                    return_idx = 4;
                    break;
                }
            case (int)ShopButton.TAIL_PRI: {
                    return_idx = 5;
                    break;
                }
            case (int)ShopButton.WEAPON_NORMAL_PR: {
                    return_idx = 18;
                    break;
                }
            case (int)ShopButton.ARMOR_NORMAL_PR: {
                    return_idx = 19;
                    break;
                }
            case (int)ShopButton.WEAPON_RARE_PR: {
                    return_idx = 23;
                    break;
                }
            case (int)ShopButton.ARMOR_RARE_PR: {
                    return_idx = 24;
                    break;
                }
            case (int)ShopButton.WEAPON_LEGEND_PR: {
                    return_idx = 25;
                    break;
                }
            case (int)ShopButton.ARMOR_LEGEND_PR: {
                    return_idx = 26;
                    break;
                }
            case (int)ShopButton.ARMOR_SET_PRI: {
                    return_idx = 20;
                    break;
                }
            case (int)ShopButton.WING_TAIL_PRI: {
                    return_idx = 21;
                    break;
                }
            case (int)ShopButton.WINGS_PRIUM_PRI: {
                    return_idx = 22;
                    break;
                }
            case (int)ShopButton.WEAPON_NORMAL_RARE: {
                    return_idx = 27;
                    break;
                }
            case (int)ShopButton.ARMOR_NORMAL_RARE: {
                    return_idx = 32;
                    break;
                }
            case (int)ShopButton.WEAPON_RARE_RARE: {
                    return_idx = 33;
                    break;
                }
            case (int)ShopButton.ARMOR_RARE_RARE: {
                    return_idx = 34;
                    break;
                }
            case (int)ShopButton.WEAPON_LEGEND_RARE: {
                    return_idx = 35;
                    break;
                }
            case (int)ShopButton.ARMOR_LEGEND_RARE: {
                    return_idx = 28;
                    break;
                }
            case (int)ShopButton.ARMOR_SET_RARE: {
                    return_idx = 29;
                    break;
                }
            case (int)ShopButton.WING_TAIL_RARE: {
                    return_idx = 30;
                    break;
                }
            case (int)ShopButton.WINGS_PRIUM_RARE: {
                    return_idx = 31;
                    break;
                }
            case (int)ShopButton.WEAPON_NORMAL_LEGEND: {
                    return_idx = 36;
                    break;
                }
            case (int)ShopButton.ARMOR_NORMAL_LEGEND: {
                    return_idx = 37;
                    break;
                }
            case (int)ShopButton.WEAPON_RARE_LEGEND: {
                    return_idx = 38;
                    break;
                }
            case (int)ShopButton.ARMOR_RARE_LEGEND: {
                    return_idx = 10;
                    break;
                }
            case (int)ShopButton.WEAPON_LEGEND_LEGEND: {
                    return_idx = 11;
                    break;
                }
            case (int)ShopButton.ARMOR_LEGEND_LEGEND: {
                    return_idx = 12;
                    break;
                }
            case (int)ShopButton.ARMOR_SET_LEGEND: {
                    return_idx = 13;
                    break;
                }
            case (int)ShopButton.WING_TAIL_LEGEND: {
                    return_idx = 14;
                    break;
                }
            case (int)ShopButton.WINGS_PRIUM_LEGEND: {
                    return_idx = 15;
                    break;
                }
            case (int)ShopButton.WEAPON_NORMAL_LEGEND_PR: {
                    return_idx = 16;
                    break;
                }
            case (int)ShopButton.ARMOR_NORMAL_LEGEND_PR: {
                    return_idx = 17;
                    break;
                }
        }
        // 0 doubles as the "no mapping" result, so index 0 itself can never be returned for a real
        // button.
        return return_idx;
    }

    /// <summary>
    /// Returns a two-element array for a store SKU: element 0 is a display label and element 1 is
    /// the price as a string of digits. For example, "cash3" gives a price of "9900" and "growup4"
    /// gives "121000". For an unknown SKU both elements keep their default values, so callers
    /// should check before parsing the price.
    /// </summary>
    public ObscuredTypes.ObscuredString[] PurchaseSKU(ObscuredTypes.ObscuredString sku) {
        ObscuredTypes.ObscuredString[] objs = new ObscuredTypes.ObscuredString[2];
        // The match is on the exact SKU string and is case-sensitive.
        switch ((string)sku) {
            case "cash1": {
                    objs[0] = "보석 150개"; objs[1] = "1000";
                    break;
                }
            case "cash2": {
                    objs[0] = "보석 900개"; objs[1] = "4900";
                    break;
                }
            case "cash3": {
                    objs[0] = "보석 1,950개"; objs[1] = "9900";
                    break;
                }
            case "cash4": {
                    objs[0] = "보석 6,300개"; objs[1] = "29000";
                    break;
                }
            case "cash5": {
                    objs[0] = "보석 11,250개"; objs[1] = "49000";
                    break;
                }
            case "cash6": {
                    objs[0] = "보석 24,000개"; objs[1] = "99000";
                    break;
                }
            case "new_dia_armor": {
                    objs[0] = "보석충전(+방어구)"; objs[1] = "3300";
                    break;
                }
            case "new_dia_weapon": {
                    objs[0] = "보석충전(+무기)"; objs[1] = "6600";
                    break;
                }
            case "ahonor1": {
                    objs[0] = "명예 20개"; objs[1] = "1000";
                    break;
                }
            case "ahonor2": {
                    objs[0] = "명예 120개"; objs[1] = "4900";
                    break;
                }
            case "ahonor3": {
                    objs[0] = "명예 260개"; objs[1] = "9900";
                    break;
                }
            case "ahonor4": {
                    objs[0] = "명예 840개"; objs[1] = "29000";
                    break;
                }
            case "ahonor5": {
                    objs[0] = "명예 1,500개"; objs[1] = "49000";
                    break;
                }
            case "ahonor6": {
                    objs[0] = "명예 3,200개"; objs[1] = "99000";
                    break;
                }
            case "new_honor_armor": {
                    objs[0] = "명예충전(+방어구)"; objs[1] = "3300";
                    break;
                }
            case "new_honor_weapon": {
                    objs[0] = "명예충전(+무기)"; objs[1] = "6600";
                    break;
                }
            case "month2": {
                    objs[0] = "데일리패키지(보석)"; objs[1] = "9900";
                    break;
                }
            case "month1": {
                    objs[0] = "데일리패키지(명예)"; objs[1] = "9900";
                    break;
                }
            case "growup": {
                    objs[0] = "성장패키지(초급)"; objs[1] = "33000";
                    break;
                }
            case "growup2": {
                    objs[0] = "성장패키지(중급)"; objs[1] = "66000";
                    break;
                }
            case "growup3": {
                    objs[0] = "성장패키지(상급)"; objs[1] = "99000";
                    break;
                }
            case "growup4": {
                    objs[0] = "성장패키지(최상급)"; objs[1] = "121000";
                    break;
                }
            case "package_shop_once_dia": {
                    objs[0] = "천원의행복(보석)"; objs[1] = "1000";
                    break;
                }
            case "package_shop_once_honor": {
                    objs[0] = "천원의행복(명예)"; objs[1] = "1000";
                    break;
                }
            case "package_shop_once_item": {
                    objs[0] = "천원의행복(아이템)"; objs[1] = "1000";
                    break;
                }
            case "package_shop_event_buff1": {
                    objs[0] = "버프의제왕(보석)"; objs[1] = "33000";
                    break;
                }
            case "package_shop_event_buff2": {
                    objs[0] = "버프의제왕(명예)"; objs[1] = "33000";
                    break;
                }
            case "package_shop_event_double1": {
                    objs[0] = "더블패키지(보석)"; objs[1] = "99000";
                    break;
                }
            case "package_shop_event_double2": {
                    objs[0] = "더블패키지(명예)"; objs[1] = "99000";
                    break;
                }
            case "package_shop_event_happy1": {
                    objs[0] = "만원의행복(보석)"; objs[1] = "10000";
                    break;
                }
            case "package_shop_event_happy2": {
                    objs[0] = "만원의행복(명예)"; objs[1] = "10000";
                    break;
                }
            case "package_shop_once_package_low": {
                    objs[0] = "초급자 복귀 패키지"; objs[1] = "3300";
                    break;
                }
            case "package_shop_once_package_middle": {
                    objs[0] = "중급자 복귀 패키지"; objs[1] = "6600";
                    break;
                }
            case "package_shop_once_package_high": {
                    objs[0] = "상급자 복귀 패키지"; objs[1] = "9900";
                    break;
                }
            case "package_shop_once_tournament_low": {
                    objs[0] = "초급자 토너먼트 패키지"; objs[1] = "11000";
                    break;
                }
            case "package_shop_once_tournament_middle": {
                    objs[0] = "중급자 토너먼트 패키지"; objs[1] = "22000";
                    break;
                }
            case "package_shop_once_tournament_high": {
                    objs[0] = "상급자 토너먼트 패키지"; objs[1] = "33000";
                    break;
                }
            case "package_shop_once_king_dia": {
                    objs[0] = "보석의 제왕"; objs[1] = "99000";
                    break;
                }
            case "package_shop_once_king_honor": {
                    objs[0] = "명예의 제왕"; objs[1] = "99000";
                    break;
                }
        }
        // The array is always new, so callers may keep or change it freely.
        return objs;
    }

    /// <summary>
    /// Decodes with Encoding.Default, the platform's default encoding. StringToByte encodes with
    /// UTF8, so a round trip keeps non-ASCII text only where those two encodings agree.
    /// </summary>
    public string ByteToString(byte[] strByte) {
        string result = System.Text.Encoding.Default.GetString(strByte);
        return result;
    }

    /// <summary>
    /// Encodes as UTF-8. A null string makes GetBytes throw ArgumentNullException.
    /// </summary>
    public byte[] StringToByte(string str) {
        byte[] StrByte = System.Text.Encoding.UTF8.GetBytes(str);
        return StrByte;
    }

    /// <summary>
    /// Counts the closet swords whose BIT_NO bits are all set in BitFlag. For example, with BitFlag
    /// 6 (binary 110), BIT_NO 2 counts (6&amp;2=2), BIT_NO 1 does not (6&amp;1=0), and BIT_NO 3
    /// does not (6&amp;3=2, not 3).
    /// </summary>
    public ObscuredTypes.ObscuredInt SwordCount(int BitFlag) {
        int cnt = 0;
        List<Costume> sword_list = GameDataManager.GetCostumeSwordListForCloset();
        for (int i = 0; i < sword_list.Count; i++) {
            ObscuredTypes.ObscuredInt result = 0;
            result = (BitFlag & (int)sword_list[i].BIT_NO);
            // Equality with BIT_NO, rather than a nonzero test, means a multi-bit BIT_NO needs
            // every one of its bits set. A BIT_NO of 0 always counts.
            if ((int)result == (int)sword_list[i].BIT_NO) {
                cnt++;
            }
        }
        return (ObscuredTypes.ObscuredInt)cnt;
    }

    /// <summary>
    /// Starts at 1 rather than 0, like the class levels above.
    /// </summary>
    public ObscuredTypes.ObscuredInt m_LegendDiaGetTimer = 1;

    public ObscuredTypes.ObscuredInt m_EventStageBuff = 0;
    public ObscuredTypes.ObscuredInt m_EventStageFish = 0;
    public ObscuredTypes.ObscuredInt m_EventStageBox = 0;
    public ObscuredTypes.ObscuredInt m_EventStageSubBuff = 0;

    public UIAtlas m_NormalArmorAtlas;
    public UIAtlas m_NormalSwordAtlas;
    public UIAtlas m_ShopArmorAtlas;
    public UIAtlas m_ShopSwordAtlas;

    /// <summary>
    /// True if any m_OperationEventLists entry with a matching event_idx has start_time at or
    /// before the server's current time and end_time after it. Entries with the same event_idx are
    /// all checked, and any one inside its window is enough.
    /// </summary>
    public ObscuredTypes.ObscuredBool GetCurrentEvent(ObscuredTypes.ObscuredInt event_idx) {
        ObscuredTypes.ObscuredBool result = false;
        // Reads the list through the singleton instance, not through this. The current time is
        // fetched again for each matching entry.
        for (ObscuredTypes.ObscuredInt i = 0; (int)i < CSingleton<DataManager>.Instance.m_OperationEventLists.Count; i++) {
            Dictionary<string, int> event_data = CSingleton<DataManager>.Instance.m_OperationEventLists[(int)i];
            if ((int)event_idx == event_data["event_idx"]) {
                ObscuredTypes.ObscuredInt currentTime = CSingleton<ServerSource>.Instance.GetCurrentTime();
                ObscuredTypes.ObscuredInt startTime = event_data["start_time"];
                ObscuredTypes.ObscuredInt endTime = event_data["end_time"];
                // The window is half-open. For example, with start 100 and end 200, times 100 to
                // 199 are active and 200 is not.
                if ((int)currentTime >= (int)startTime && (int)currentTime < (int)endTime) {
                    result = (ObscuredTypes.ObscuredBool)true;
                }
            }
        }
        return result;
    }

    public ObscuredTypes.ObscuredBool m_DropEventFish = false;
    public ObscuredTypes.ObscuredInt m_DayOfWeekClient = 0;
    public ObscuredTypes.ObscuredInt m_HourOfDayClient = 0;

    /// <summary>
    /// Fetches tournament status for the current player. The first request runs first; only if its
    /// res is -1 or less does the fallback request run with the same form. The optional action runs
    /// after the first request succeeds with res of -1 or more, or after the fallback request
    /// succeeds. If either request fails, no fields change in that callback and action is never
    /// called.
    /// </summary>
    public void SetTournamentData(Action action = null) {
        // The form holds only user_id and is reused unchanged by the fallback request.
        WWWForm form = new WWWForm();
        form.AddField("user_id", (string)CSingleton<PlayerData>.Instance.id);
        CSingleton<CNetworkManager>.Instance.POST("http://api.example/dungeon/personal_tournament/get_tournament_data.php", form, (www) => {
            // A null response or a set error skips the whole callback body. No state changes and
            // the fallback request is not sent.
            if (www != null && www.error == null) {
                SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(www.text);
                ObscuredTypes.ObscuredInt res = node["res"].AsInt;
                // A res of -1 or more is treated as the player being in this tournament. The full
                // set of fields is copied and the type is set to 1.
                if ((int)res > -1) {
                    CSingleton<DataManager>.Instance.m_TournamentType = 1;
                    CSingleton<TimeManager>.Instance.m_DungeonTournamentTeam = (ObscuredTypes.ObscuredString)node["team"].Value;
                    CSingleton<DataManager>.Instance.m_TournamentJoinDate = (ObscuredTypes.ObscuredString)node["join_date"].Value;
                    // "Y" means true; any other value, including an empty one, means false.
                    CSingleton<DataManager>.Instance.m_ExitTournament = (ObscuredTypes.ObscuredBool)(CSingleton<StringManager>.Instance.Compare(node["exit_dungeon"].Value, "Y") ? true : false);
                    CSingleton<DataManager>.Instance.m_GetTournamentReward = (ObscuredTypes.ObscuredBool)(CSingleton<StringManager>.Instance.Compare(node["get_reward"].Value, "Y") ? true : false);
                    CSingleton<DataManager>.Instance.m_RemainTournamentTime = (ObscuredTypes.ObscuredInt)node["remain_time"].AsInt;
                    // Playing is simply the inverse of the exit flag, so an exited player is never
                    // marked as playing.
                    if ((bool)CSingleton<DataManager>.Instance.m_ExitTournament) {
                        CSingleton<DataManager>.Instance.m_PlayingTournament = (ObscuredTypes.ObscuredBool)false;
                    } else {
                        CSingleton<DataManager>.Instance.m_PlayingTournament = (ObscuredTypes.ObscuredBool)true;
                    }
                } else {
                    // With a negative res only the exit and reward flags are refreshed. Type,
                    // team, join date and remaining time keep their earlier values.
                    CSingleton<DataManager>.Instance.m_ExitTournament = (ObscuredTypes.ObscuredBool)(CSingleton<StringManager>.Instance.Compare(node["exit_dungeon"].Value, "Y") ? true : false);
                    CSingleton<DataManager>.Instance.m_GetTournamentReward = (ObscuredTypes.ObscuredBool)(CSingleton<StringManager>.Instance.Compare(node["get_reward"].Value, "Y") ? true : false);
                }
                // Runs whatever res was. Matching dates can set m_PTournament even when the
                // fallback request is about to run.
                if (node["join_date"] != null) {
                    ObscuredTypes.ObscuredString todayDate = (ObscuredTypes.ObscuredString)node["today_date"].Value;
                    ObscuredTypes.ObscuredString joinDate = (ObscuredTypes.ObscuredString)node["join_date"].Value;
                    if (CSingleton<StringManager>.Instance.Compare((string)todayDate, (string)joinDate)) {
                        m_PTournament = (ObscuredTypes.ObscuredBool)true;
                    }
                }
                // The res check repeats here so the date check above runs first in both cases.
                if ((int)res > -1) {
                    if (action != null)
                        action.Invoke();
                } else {
                    // Cleared before the fallback request. If that request fails, the player stays
                    // marked as not playing.
                    CSingleton<DataManager>.Instance.m_PlayingTournament = false;
                    // Sent only when the first request succeeded but returned a negative res.
                    CSingleton<CNetworkManager>.Instance.POST("http://api.example/dungeon/team/get_tournament_data.php", form, (www2) => {
                        if (www2 != null && www2.error == null) {
                            SimpleJSON.JSONNode node2 = SimpleJSON.JSON.Parse(www2.text);
                            ObscuredTypes.ObscuredInt res2 = node2["res"].AsInt;
                            if ((int)res2 > -1) {
                                // Same field mapping as the first request, but with type 2.
                                CSingleton<DataManager>.Instance.m_TournamentType = 2;
                                CSingleton<TimeManager>.Instance.m_DungeonTournamentTeam = (ObscuredTypes.ObscuredString)node2["team"].Value;
                                CSingleton<DataManager>.Instance.m_TournamentJoinDate = (ObscuredTypes.ObscuredString)node2["join_date"].Value;
                                CSingleton<DataManager>.Instance.m_ExitTournament = (ObscuredTypes.ObscuredBool)(CSingleton<StringManager>.Instance.Compare(node2["exit_dungeon"].Value, "Y") ? true : false);
                                CSingleton<DataManager>.Instance.m_GetTournamentReward = (ObscuredTypes.ObscuredBool)(CSingleton<StringManager>.Instance.Compare(node2["get_reward"].Value, "Y") ? true : false);
                                CSingleton<DataManager>.Instance.m_RemainTournamentTime = (ObscuredTypes.ObscuredInt)node2["remain_time"].AsInt;
                                if ((bool)CSingleton<DataManager>.Instance.m_ExitTournament) {
                                    CSingleton<DataManager>.Instance.m_PlayingTournament = (ObscuredTypes.ObscuredBool)false;
                                } else {
                                    CSingleton<DataManager>.Instance.m_PlayingTournament = (ObscuredTypes.ObscuredBool)true;
                                }
                            } else {
                                // As in the first request, a negative res refreshes only the exit
                                // and reward flags.
                                CSingleton<DataManager>.Instance.m_ExitTournament = (ObscuredTypes.ObscuredBool)(CSingleton<StringManager>.Instance.Compare(node2["exit_dungeon"].Value, "Y") ? true : false);
                                CSingleton<DataManager>.Instance.m_GetTournamentReward = (ObscuredTypes.ObscuredBool)(CSingleton<StringManager>.Instance.Compare(node2["get_reward"].Value, "Y") ? true : false);
                            }
                            // The same date comparison as above, but it sets m_TTournament instead
                            // of m_PTournament.
                            if (node2["join_date"] != null) {
                                ObscuredTypes.ObscuredString todayDate = (ObscuredTypes.ObscuredString)node2["today_date"].Value;
                                ObscuredTypes.ObscuredString joinDate = (ObscuredTypes.ObscuredString)node2["join_date"].Value;
                                if (CSingleton<StringManager>.Instance.Compare((string)todayDate, (string)joinDate)) {
                                    m_TTournament = (ObscuredTypes.ObscuredBool)true;
                                }
                            }
                            // Called whatever res2 was, but only inside the success check, so a
                            // failed fallback request leaves action uncalled.
                            if (action != null)
                                action.Invoke();
                        }
                    }, null, false, true);
                }
            }
        }, null, false, true);
    }
}
