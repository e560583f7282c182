/*
 * Moves the whole player save between live game state and one flat JSON text, in both directions.
 * GetCloudString parses the text and writes each key into the PlayerData and DataManager
 * singletons or into ObscuredPrefs. It then calls the GameDataManager setters, sets SYSTEM_FLAG to
 * 1 and runs the optional callback. SetCloudString reads the same three stores and builds an
 * object whose keys match the ones GetCloudString reads, returning it as compact JSON. Both
 * methods hard-code every key, so adding, renaming or removing a saved value means editing both
 * lists to match. The helper B is the only way either method stores a bool node.
 */
using UnityEngine;



using SimpleJSON;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine.UI;

public partial class DBManager : CSingleton<DBManager> {
    /// <summary>
    /// Restores a save from JSON text and overwrites current state in place. It reads each field by
    /// key and converts it with AsInt, AsFloat, AsDouble, AsBool or Value. It does no check that a
    /// key is present, so a save missing a key leaves the field at whatever that conversion gives
    /// for the lookup. Some values are not assigned to fields but written to ObscuredPrefs, so
    /// later code that reads those prefs sees the loaded save. The callback, when given, runs last,
    /// after all stores and rebuild calls are done.
    /// </summary>
    public void GetCloudString (ObscuredString text, System.Action callback = null) {
       
        // Logs the whole incoming save text before parsing, so every restore shows the raw JSON in
        // the Unity console.
        Debug.Log("text -> " + text);

        // The ObscuredString argument is handed to JSON.Parse, and every later lookup reads this
        // single parsed root; keys are matched by their exact spelling.
        var jsonClass = JSON.Parse(text);

        // Each assignment below copies one top-level key into the PlayerData field of the same or
        // nearly the same name, in no order that later lines depend on, except where noted.
        PlayerData.Instance.KPetSkillTime = jsonClass["KPetSkillTime"].AsFloat;
        PlayerData.Instance.SPetSkillTime = jsonClass["SPetSkillTime"].AsFloat;
        PlayerData.Instance.APetSkillTime = jsonClass["APetSkillTime"].AsFloat;
        PlayerData.Instance.WPetSkillTime = jsonClass["WPetSkillTime"].AsFloat;
        PlayerData.Instance.DPetSkillTime = jsonClass["DPetSkillTime"].AsFloat;
        // The key spellings ShopRaward and ShopRaward2 differ from ShopReward3; they must match
        // SetCloudString exactly, so keep them as they stand.
        PlayerData.Instance.ShopRaward = jsonClass["ShopRaward"].AsInt;
        PlayerData.Instance.ShopRaward2 = jsonClass["ShopRaward2"].AsInt;
        PlayerData.Instance.ShopReward3 = jsonClass["ShopReward3"].AsInt;
        PlayerData.Instance.SavedTime = jsonClass["SavedTime"].AsInt;
        PlayerData.Instance.TStime1 = jsonClass["TStime1"].AsFloat;
        PlayerData.Instance.TStime2 = jsonClass["TStime2"].AsFloat;
        PlayerData.Instance.TStime3 = jsonClass["TStime3"].AsFloat;
        PlayerData.Instance.ReBuy1 = jsonClass["ReBuy1"].AsInt;
        PlayerData.Instance.ReBuy2 = jsonClass["ReBuy2"].AsInt;
        PlayerData.Instance.GetStage60 = jsonClass["GetStage60"].AsInt;
        PlayerData.Instance.GetStage200 = jsonClass["GetStage200"].AsInt;
        PlayerData.Instance.LockFlag400 = jsonClass["LockFlag400"].AsInt;
        // Bool fields go through AsBool, which reads the nodes that SetCloudString writes through
        // B.
        PlayerData.Instance.AutoFlagK = jsonClass["AutoFlagK"].AsBool;
        PlayerData.Instance.AutoFlagS = jsonClass["AutoFlagS"].AsBool;
        PlayerData.Instance.AutoFlagA = jsonClass["AutoFlagA"].AsBool;
        PlayerData.Instance.AutoFlagW = jsonClass["AutoFlagW"].AsBool;
        PlayerData.Instance.AutoFlagD = jsonClass["AutoFlagD"].AsBool;
        PlayerData.Instance.CounterFlagK = jsonClass["CounterFlagK"].AsBool;
        PlayerData.Instance.CounterFlagS = jsonClass["CounterFlagS"].AsBool;
        PlayerData.Instance.CounterFlagA = jsonClass["CounterFlagA"].AsBool;
        PlayerData.Instance.CounterFlagW = jsonClass["CounterFlagW"].AsBool;
        PlayerData.Instance.CounterFlagD = jsonClass["CounterFlagD"].AsBool;
        PlayerData.Instance.StoryStore = jsonClass["StoryStore"].AsInt;
        PlayerData.Instance.TipWoman = jsonClass["TipWoman"].AsBool;

        // These three accessory strings go into ObscuredPrefs rather than into fields, and the
        // GameDataManager accessory setters near the end of this method run only after these
        // stores.
        ObscuredPrefs.SetString("AccData", jsonClass["AccData"].Value);
        ObscuredPrefs.SetString("AccShopData", jsonClass["AccShopData"].Value);
        ObscuredPrefs.SetString("AccSlotData", jsonClass["AccSlotData"].Value);
        // The accessory shop flag and timer belong to DataManager, not PlayerData; SetCloudString
        // reads them back from the same DataManager members.
        DataManager.Instance.AccessoryShopChangeFlag = jsonClass["AccessoryShopChangeFlag"].AsBool;
        DataManager.Instance.AccessoryShopChangeTimer = jsonClass["AccessoryShopChangeTimer"].AsInt;

        PlayerData.Instance.CSwordK = jsonClass["CSwordK"].AsInt;
        PlayerData.Instance.CSwordS = jsonClass["CSwordS"].AsInt;
        PlayerData.Instance.CSwordA = jsonClass["CSwordA"].AsInt;
        PlayerData.Instance.CSwordW = jsonClass["CSwordW"].AsInt;
        PlayerData.Instance.CSwordD = jsonClass["CSwordD"].AsInt;

        PlayerData.Instance.CostumeK = jsonClass["CostumeK"].AsInt;
        PlayerData.Instance.CostumeS = jsonClass["CostumeS"].AsInt;
        PlayerData.Instance.CostumeA = jsonClass["CostumeA"].AsInt;
        PlayerData.Instance.CostumeW = jsonClass["CostumeW"].AsInt;
        PlayerData.Instance.CostumeD = jsonClass["CostumeD"].AsInt;
        PlayerData.Instance.KPet = jsonClass["KPet"].AsInt;
        PlayerData.Instance.SPet = jsonClass["SPet"].AsInt;
        PlayerData.Instance.APet = jsonClass["APet"].AsInt;
        PlayerData.Instance.WPet = jsonClass["WPet"].AsInt;
        PlayerData.Instance.DPet = jsonClass["DPet"].AsInt;
        PlayerData.Instance.KPower = jsonClass["KPower"].AsInt;
        PlayerData.Instance.SPower = jsonClass["SPower"].AsInt;
        PlayerData.Instance.APower = jsonClass["APower"].AsInt;
        PlayerData.Instance.WPower = jsonClass["WPower"].AsInt;
        PlayerData.Instance.DPower = jsonClass["DPower"].AsInt;
        PlayerData.Instance.KSwordLV = jsonClass["KSwordLV"].AsInt;
        PlayerData.Instance.SSwordLV = jsonClass["SSwordLV"].AsInt;
        PlayerData.Instance.ASwordLV = jsonClass["ASwordLV"].AsInt;
        PlayerData.Instance.WSwordLV = jsonClass["WSwordLV"].AsInt;
        PlayerData.Instance.DSwordLV = jsonClass["DSwordLV"].AsInt;
        PlayerData.Instance.KWeaponLV = jsonClass["KWeaponLV"].AsInt;
        PlayerData.Instance.SWeaponLV = jsonClass["SWeaponLV"].AsInt;
        PlayerData.Instance.AWeaponLV = jsonClass["AWeaponLV"].AsInt;
        PlayerData.Instance.WWeaponLV = jsonClass["WWeaponLV"].AsInt;
        PlayerData.Instance.DWeaponLV = jsonClass["DWeaponLV"].AsInt;
        PlayerData.Instance.KDieflag = jsonClass["KDieflag"].AsBool;
        PlayerData.Instance.SDieflag = jsonClass["SDieflag"].AsBool;
        PlayerData.Instance.ADieflag = jsonClass["ADieflag"].AsBool;
        PlayerData.Instance.WDieflag = jsonClass["WDieflag"].AsBool;
        PlayerData.Instance.DDieflag = jsonClass["DDieflag"].AsBool;

        // Gold, Key and TotalKey use AsDouble while Dia uses AsInt, and SetCloudString writes them
        // with the same double and int casts, so the kinds match on both sides.
        PlayerData.Instance.Gold = jsonClass["Gold"].AsDouble;
        PlayerData.Instance.Dia = jsonClass["Dia"].AsInt;
        PlayerData.Instance.Key = jsonClass["Key"].AsDouble;
        PlayerData.Instance.TotalKey = jsonClass["TotalKey"].AsDouble;

        PlayerData.Instance.EnemyNumber = jsonClass["EnemyNumber"].AsInt;
        // Rebirth is read first and checked on the next line before any other field is set from
        // it.
        PlayerData.Instance.Rebirth = jsonClass["Rebirth"].AsInt;

        // A Rebirth of zero or less is raised to 1, so a save without the key (AsInt gives 0) or
        // with a negative value loads as Rebirth 1. A stored 3 stays 3.
        if (PlayerData.Instance.Rebirth <= 0)
            PlayerData.Instance.Rebirth = 1;

        PlayerData.Instance.Stage = jsonClass["Stage"].AsInt;
        PlayerData.Instance.InitStage = jsonClass["InitStage"].AsInt;
        PlayerData.Instance.BestStage = jsonClass["BestStage"].AsInt;
        PlayerData.Instance.Honor = jsonClass["Honor"].AsInt;
        PlayerData.Instance.MagicPowder = jsonClass["MagicPowder"].AsInt;
        PlayerData.Instance.PlayTime = jsonClass["PlayTime"].AsFloat;
        PlayerData.Instance.AttendDate = jsonClass["AttendDate"].AsInt;
        PlayerData.Instance.BokgiCnt = jsonClass["BokgiCnt"].AsInt;


        // SavedDate is kept as the raw string from Value, with no parsing here.
        PlayerData.Instance.SavedDate = jsonClass["SavedDate"].Value;




        PlayerData.Instance.TeamSkill1 = jsonClass["TeamSkill1"].AsInt;
        PlayerData.Instance.TeamSkill2 = jsonClass["TeamSkill2"].AsInt;
        PlayerData.Instance.TeamSkill3 = jsonClass["TeamSkill3"].AsInt;
        PlayerData.Instance.Bitflag_growup = jsonClass["Bitflag_growup"].AsInt;
        PlayerData.Instance.AttendLV = jsonClass["AttendLV"].AsInt;
        PlayerData.Instance.GrowUpPack2 = jsonClass["GrowUpPack2"].AsInt;
        PlayerData.Instance.GrowUpPack3 = jsonClass["GrowUpPack3"].AsInt;
        PlayerData.Instance.GrowUpPack4 = jsonClass["GrowUpPack4"].AsInt;

        // Stores Ingredient_ counts into ObscuredPrefs, starting at index 1, so m_Material[0] has
        // no key. With an array of length 5 the keys are Ingredient_1 to Ingredient_4. The key
        // count follows the array length, so a save made with a longer array has its extra keys
        // ignored.
        for (int i = 1; i < PlayerData.Instance.m_Material.Length; i++)
        {
            var key = string.Concat("Ingredient_", i);

            ObscuredPrefs.SetInt(key, jsonClass[key].AsInt);
        }

        // Catalyst keys are numbered from 1 while the array is indexed from 0: slot i uses
        // Catalyst_(i+1). With length 3 the keys are Catalyst_1, Catalyst_2 and Catalyst_3.
        for (int i = 0; i < PlayerData.Instance.m_Catal.Length; i++)
        {
            var key = string.Concat("Catalyst_", i + 1);

            ObscuredPrefs.SetInt(key, jsonClass[key].AsInt);
        }

        // The arrays are filled from ObscuredPrefs only after the prefs were written by the two
        // loops above. Swapping the order would fill the arrays with the values from before this
        // load.
        for (int i = 1; i < PlayerData.Instance.m_Material.Length; i++)
        {
            var key = string.Concat("Ingredient_", i);

            PlayerData.Instance.m_Material[i] = ObscuredPrefs.GetInt(key);
        }

        // Same mapping as the store loop: m_Catal[i] is read back from Catalyst_(i+1), so both
        // loops must keep the +1 offset in step.
        for (int i = 0; i < PlayerData.Instance.m_Catal.Length; i++)
        {
            var key = string.Concat("Catalyst_", i + 1);
            PlayerData.Instance.m_Catal[i] = ObscuredPrefs.GetInt(key);
        }

        // Restores 155 MonsetNum flags, keys MonsetNum1 to MonsetNum155. The spelling Monset is
        // part of the key and matches SetCloudString.
        for (int i = 1; i <= 155; i++)
        {
            var key = string.Concat("MonsetNum", i);

            ObscuredPrefs.SetBool(key, jsonClass[key].AsBool);

            // Only numbers 87 through 155 also have a RedBtnNum flag, so 69 such keys are
            // restored, RedBtnNum87 to RedBtnNum155; numbers 1 to 86 have none.
            if (i >= 87 && i <= 155)
            {
                var num = string.Concat("RedBtnNum", i);




                ObscuredPrefs.SetBool(num, jsonClass[num].AsBool);
            }
        }

        // Mission progress lives on DataManager; the detailed mission data is a separate prefs
        // string stored just below.
        DataManager.Instance.CompleteSpecialMission = jsonClass["CompleteSpecialMission"].AsInt;
        DataManager.Instance.Mileage = jsonClass["Mileage"].AsInt;
        DataManager.Instance.BestStageForMissions = jsonClass["BestStageForMissions"].AsInt;

        // MissionData is kept as a raw string in ObscuredPrefs; it is passed on unparsed here,
        // like the accessory strings.
        ObscuredPrefs.SetString("MissionData", jsonClass["MissionData"].Value);

        PlayerData.Instance.Tuto = jsonClass["Tuto"].AsInt;
        PlayerData.Instance.VipState = jsonClass["VipState"].AsInt;
        PlayerData.Instance.VipTime1 = jsonClass["VipTime1"].AsInt;
        PlayerData.Instance.NewTuto = jsonClass["NewTuto"].AsInt;
        PlayerData.Instance.GrowUpPack = jsonClass["GrowUpPack"].AsInt;
        PlayerData.Instance.SpecialState = jsonClass["SpecialState"].AsInt;


        // The 26 relic values are read as plain ints, one key per field, Relic1 to Relic26.
        PlayerData.Instance.Relic1 = jsonClass["Relic1"].AsInt;
        PlayerData.Instance.Relic2 = jsonClass["Relic2"].AsInt;
        PlayerData.Instance.Relic3 = jsonClass["Relic3"].AsInt;
        PlayerData.Instance.Relic4 = jsonClass["Relic4"].AsInt;
        PlayerData.Instance.Relic5 = jsonClass["Relic5"].AsInt;
        PlayerData.Instance.Relic6 = jsonClass["Relic6"].AsInt;
        PlayerData.Instance.Relic7 = jsonClass["Relic7"].AsInt;
        PlayerData.Instance.Relic8 = jsonClass["Relic8"].AsInt;
        PlayerData.Instance.Relic9 = jsonClass["Relic9"].AsInt;
        PlayerData.Instance.Relic10 = jsonClass["Relic10"].AsInt;
        PlayerData.Instance.Relic11 = jsonClass["Relic11"].AsInt;
        PlayerData.Instance.Relic12 = jsonClass["Relic12"].AsInt;
        PlayerData.Instance.Relic13 = jsonClass["Relic13"].AsInt;
        PlayerData.Instance.Relic14 = jsonClass["Relic14"].AsInt;
        PlayerData.Instance.Relic15 = jsonClass["Relic15"].AsInt;
        PlayerData.Instance.Relic16 = jsonClass["Relic16"].AsInt;
        PlayerData.Instance.Relic17 = jsonClass["Relic17"].AsInt;
        PlayerData.Instance.Relic18 = jsonClass["Relic18"].AsInt;
        PlayerData.Instance.Relic19 = jsonClass["Relic19"].AsInt;
        PlayerData.Instance.Relic20 = jsonClass["Relic20"].AsInt;
        PlayerData.Instance.Relic21 = jsonClass["Relic21"].AsInt;
        PlayerData.Instance.Relic22 = jsonClass["Relic22"].AsInt;
        PlayerData.Instance.Relic23 = jsonClass["Relic23"].AsInt;
        PlayerData.Instance.Relic24 = jsonClass["Relic24"].AsInt;
        PlayerData.Instance.Relic25 = jsonClass["Relic25"].AsInt;
        PlayerData.Instance.Relic26 = jsonClass["Relic26"].AsInt;

        // Only the listed RelicSequence_ numbers exist: 3, 7, 9 and 10 to 26. Other numbers have
        // no key on either side.
        PlayerData.Instance.RelicSequence_3 = jsonClass["RelicSequence_3"].AsInt;
        PlayerData.Instance.RelicSequence_7 = jsonClass["RelicSequence_7"].AsInt;
        PlayerData.Instance.RelicSequence_9 = jsonClass["RelicSequence_9"].AsInt;
        PlayerData.Instance.RelicSequence_10 = jsonClass["RelicSequence_10"].AsInt;
        PlayerData.Instance.RelicSequence_11 = jsonClass["RelicSequence_11"].AsInt;
        PlayerData.Instance.RelicSequence_12 = jsonClass["RelicSequence_12"].AsInt;
        PlayerData.Instance.RelicSequence_13 = jsonClass["RelicSequence_13"].AsInt;
        PlayerData.Instance.RelicSequence_14 = jsonClass["RelicSequence_14"].AsInt;
        PlayerData.Instance.RelicSequence_15 = jsonClass["RelicSequence_15"].AsInt;
        PlayerData.Instance.RelicSequence_16 = jsonClass["RelicSequence_16"].AsInt;
        PlayerData.Instance.RelicSequence_17 = jsonClass["RelicSequence_17"].AsInt;
        PlayerData.Instance.RelicSequence_18 = jsonClass["RelicSequence_18"].AsInt;
        PlayerData.Instance.RelicSequence_19 = jsonClass["RelicSequence_19"].AsInt;
        PlayerData.Instance.RelicSequence_20 = jsonClass["RelicSequence_20"].AsInt;
        PlayerData.Instance.RelicSequence_21 = jsonClass["RelicSequence_21"].AsInt;
        PlayerData.Instance.RelicSequence_22 = jsonClass["RelicSequence_22"].AsInt;
        PlayerData.Instance.RelicSequence_23 = jsonClass["RelicSequence_23"].AsInt;
        PlayerData.Instance.RelicSequence_24 = jsonClass["RelicSequence_24"].AsInt;
        PlayerData.Instance.RelicSequence_25 = jsonClass["RelicSequence_25"].AsInt;
        PlayerData.Instance.RelicSequence_26 = jsonClass["RelicSequence_26"].AsInt;

        PlayerData.Instance.RelicSetFlag = jsonClass["RelicSetFlag"].AsBool;
        // RelicArry is taken as raw text, and the next line builds the parsed form from it.
        PlayerData.Instance.RelicArry = jsonClass["RelicArry"].Value;

        // LoadRelicArry is the comma split of RelicArry. "3,7,9" gives three entries "3", "7" and
        // "9". An empty string still gives one entry, an empty string, and not an empty array.
        PlayerData.Instance.LoadRelicArry = PlayerData.Instance.RelicArry.ToString().Split(new[] { ',' });

        PlayerData.Instance.TotalWaitTime = jsonClass["TotalWaitTime"].AsFloat;
        PlayerData.Instance.KillNormalMonster = jsonClass["KillNormalMonster"].AsInt;
        PlayerData.Instance.KillBossMonster = jsonClass["KillBossMonster"].AsInt;
        PlayerData.Instance.TotalAllDie = jsonClass["TotalAllDie"].AsInt;
        PlayerData.Instance.TotalBangchi = jsonClass["TotalBangchi"].AsInt;

        PlayerData.Instance.RouletteFree = jsonClass["RouletteFree"].AsInt;
        PlayerData.Instance.Item3 = jsonClass["Item3"].AsInt;
        PlayerData.Instance.Item4 = jsonClass["Item4"].AsInt;
        PlayerData.Instance.Item5 = jsonClass["Item5"].AsInt;
        PlayerData.Instance.Item7 = jsonClass["Item7"].AsInt;
        PlayerData.Instance.Item10 = jsonClass["Item10"].AsInt;
        PlayerData.Instance.Item11 = jsonClass["Item11"].AsInt;


        // The three Bufftime values are read with AsInt.
        PlayerData.Instance.Bufftime2 = jsonClass["Bufftime2"].AsInt;
        PlayerData.Instance.Bufftime3 = jsonClass["Bufftime3"].AsInt;
        PlayerData.Instance.Bufftime4 = jsonClass["Bufftime4"].AsInt;

        PlayerData.Instance.ItemCnt1 = jsonClass["ItemCnt1"].AsInt;
        PlayerData.Instance.ItemCnt2 = jsonClass["ItemCnt2"].AsInt;
        PlayerData.Instance.ItemCnt3 = jsonClass["ItemCnt3"].AsInt;
        PlayerData.Instance.ItemCnt4 = jsonClass["ItemCnt4"].AsInt;
        PlayerData.Instance.ItemCnt5 = jsonClass["ItemCnt5"].AsInt;
        PlayerData.Instance.ItemCnt6 = jsonClass["ItemCnt6"].AsInt;
        PlayerData.Instance.ItemCnt7 = jsonClass["ItemCnt7"].AsInt;

        PlayerData.Instance.AttendValue = jsonClass["AttendValue"].AsInt;
        PlayerData.Instance.AcquireValue = jsonClass["AcquireValue"].AsInt;
        PlayerData.Instance.Get = jsonClass["Get"].AsInt;
        PlayerData.Instance.StoryPrologue = jsonClass["StoryPrologue"].AsBool;

        // m_PackageRebirthCtn goes to DataManager, while the package and purchase counters below
        // go straight to ObscuredPrefs under the same keys as in the JSON.
        DataManager.Instance.m_PackageRebirthCtn = jsonClass["m_PackageRebirthCtn"].AsInt;

        // Nine package counters are stored: groups 1, 2 and 4 with three entries each. There is no
        // group 3 key on either side.
        ObscuredPrefs.SetInt("package1_1", jsonClass["package1_1"].AsInt);
        ObscuredPrefs.SetInt("package1_2", jsonClass["package1_2"].AsInt);
        ObscuredPrefs.SetInt("package1_3", jsonClass["package1_3"].AsInt);
        ObscuredPrefs.SetInt("package2_1", jsonClass["package2_1"].AsInt);
        ObscuredPrefs.SetInt("package2_2", jsonClass["package2_2"].AsInt);
        ObscuredPrefs.SetInt("package2_3", jsonClass["package2_3"].AsInt);
        ObscuredPrefs.SetInt("package4_1", jsonClass["package4_1"].AsInt);
        ObscuredPrefs.SetInt("package4_2", jsonClass["package4_2"].AsInt);
        ObscuredPrefs.SetInt("package4_3", jsonClass["package4_3"].AsInt);

        ObscuredPrefs.SetInt("m_RebirthBuy_1", jsonClass["m_RebirthBuy_1"].AsInt);
        ObscuredPrefs.SetInt("m_RebirthBuy_2", jsonClass["m_RebirthBuy_2"].AsInt);
        ObscuredPrefs.SetInt("m_RebirthBuy_3", jsonClass["m_RebirthBuy_3"].AsInt);

        ObscuredPrefs.SetInt("m_BuffBuy_1", jsonClass["m_BuffBuy_1"].AsInt);
        ObscuredPrefs.SetInt("m_BuffBuy_2", jsonClass["m_BuffBuy_2"].AsInt);
        ObscuredPrefs.SetInt("m_BuffBuy_3", jsonClass["m_BuffBuy_3"].AsInt);

        // The Bangchi values below go to DataManager. Several of their JSON keys differ from the
        // member names, and the mapping must match SetCloudString.
        DataManager.Instance.BangchiEnded = jsonClass["BangchiEnded"].AsInt;
        // BangchiStage is read from the key Local_Stage, not from a key named after the member.
        DataManager.Instance.BangchiStage = jsonClass["Local_Stage"].AsInt;
        DataManager.Instance.m_Local_Dia = jsonClass["m_Local_Dia"].AsInt;
        DataManager.Instance.m_Local_Honor = jsonClass["m_Local_Honor"].AsInt;
        DataManager.Instance.m_Local_Key = jsonClass["m_Local_Key"].AsInt;
        DataManager.Instance.BKnight = jsonClass["BKnight"].AsInt;
        DataManager.Instance.BAssassin = jsonClass["BAssassin"].AsInt;
        DataManager.Instance.BArcher = jsonClass["BArcher"].AsInt;
        DataManager.Instance.BWizard = jsonClass["BWizard"].AsInt;
        DataManager.Instance.BDoctor = jsonClass["BDoctor"].AsInt;
        DataManager.Instance.BangchiMaxStage = jsonClass["BangchiMaxStage"].AsInt;

        // PTsvae is the key spelling used on both sides and must stay as it stands.
        PlayerData.Instance.PTsvae = jsonClass["PTsvae"].AsFloat;
        PlayerData.Instance.BTsave = jsonClass["BTsave"].AsFloat;
        PlayerData.Instance.SaveGameFlag = jsonClass["SaveGameFlag"].AsBool;

        PlayerData.Instance.JackpotMon = jsonClass["JackpotMon"].AsInt;

        PlayerData.Instance.m_StoyOneView = jsonClass["m_StoyOneView"].AsInt;
        // WeekMissionTime and WAITTIME_RESET come from the keys m_WeekMissionTime and
        // m_WaitTimeReset; the JSON keys and the member names differ.
        PlayerData.Instance.WeekMissionTime = jsonClass["m_WeekMissionTime"].AsInt;
        PlayerData.Instance.WAITTIME_RESET = jsonClass["m_WaitTimeReset"].AsInt;

        // The pet shop and relic list data are kept as raw strings in ObscuredPrefs. The matching
        // GameDataManager setters are called near the end, after these stores.
        ObscuredPrefs.SetString("PetShop", jsonClass["PetShop"].Value);
        ObscuredPrefs.SetString("AncientRelic", jsonClass["AncientRelic"].Value);
        ObscuredPrefs.SetString("LegendRelic", jsonClass["LegendRelic"].Value);
        ObscuredPrefs.SetString("LegendRelicAbility", jsonClass["LegendRelicAbility"].Value);
        ObscuredPrefs.SetString("LegendRelicDiaLv", jsonClass["LegendRelicDiaLv"].Value);

        // RemainADRebirth is on DataManager while RebirthFlag, just below, is on PlayerData.
        DataManager.Instance.RemainADRebirth = jsonClass["RemainADRebirth"].AsInt;

        PlayerData.Instance.RebirthFlag = jsonClass["RebirthFlag"].AsBool;

        // A LoadTime below 1 is stored as 0. For example -40 becomes 0 and 120 stays 120. A
        // missing key also gives 0. The key is read twice, once for the test and once for the
        // value.
        DataManager.Instance.m_LoadTime = (jsonClass["LoadTime"].AsInt > 0 ? jsonClass["LoadTime"].AsInt : 0);

        // OffLineTime gets the same clamp, so DataManager never gets a negative offline time from
        // the save.
        DataManager.Instance.OffLineTime = (jsonClass["OffLineTime"].AsInt > 0 ? jsonClass["OffLineTime"].AsInt : 0);

        // The country code path comes from the key selected_nation. When that lookup compares
        // equal to null, the member gets string.Empty instead.
        DataManager.Instance.m_CountryCodePath = jsonClass["selected_nation"] != null ? jsonClass["selected_nation"].Value : string.Empty;

        // The roulette timer gets the same rule as LoadTime, so negatives and a missing key both
        // become 0.
        DataManager.Instance.m_RouletteTimer = (jsonClass["m_RouletteTimer"].AsInt > 0 ? jsonClass["m_RouletteTimer"].AsInt : 0);

        // The special reward value is a string with the same null fallback to string.Empty as
        // selected_nation.
        DataManager.Instance.m_SpecialRewardValue = jsonClass["m_SpecialRewardValue"] != null ? jsonClass["m_SpecialRewardValue"].Value : string.Empty;

        // Play time is stored as separate day, hour and minute ints. Each one falls back to 0 when
        // its lookup compares equal to null.
        DataManager.Instance.m_PlayTimeDay = jsonClass["m_PlayTimeDay"] != null ? jsonClass["m_PlayTimeDay"].AsInt : 0;
        DataManager.Instance.m_PlayTimeHour = jsonClass["m_PlayTimeHour"] != null ? jsonClass["m_PlayTimeHour"].AsInt : 0;
        DataManager.Instance.m_PlayTimeMinute = jsonClass["m_PlayTimeMinute"] != null ? jsonClass["m_PlayTimeMinute"].AsInt : 0;

        // Neglect time uses the same three-part layout and the same fallback to 0 as play time.
        DataManager.Instance.m_NeglectTimeDay = jsonClass["m_NeglectTimeDay"] != null ? jsonClass["m_NeglectTimeDay"].AsInt : 0;
        DataManager.Instance.m_NeglectTimeHour = jsonClass["m_NeglectTimeHour"] != null ? jsonClass["m_NeglectTimeHour"].AsInt : 0;
        DataManager.Instance.m_NeglectTimeMinute = jsonClass["m_NeglectTimeMinute"] != null ? jsonClass["m_NeglectTimeMinute"].AsInt : 0;

        // Both flags go into ObscuredPrefs as bools; nothing on PlayerData is set from them in
        // this method.
        ObscuredPrefs.SetBool("ingretuto", jsonClass["ingretuto"].AsBool);
        ObscuredPrefs.SetBool("LoginAutoActive", jsonClass["LoginAutoActive"].AsBool);

        // These setters run only after every field and prefs entry above has been written, so
        // whatever they read reflects the loaded save. The accessory, pet shop and relic setters
        // come after their prefs strings were stored. SetUserQuest gets null, and the last three
        // get false.
        GameDataManager.SetUserQuest(null);
        GameDataManager.SetUserAccessoryData();
        GameDataManager.SetAccessoryShopList();
        GameDataManager.SetAccessorySlot();
        GameDataManager.SetPetShopData(false);
        GameDataManager.SetAncientRelicDataList(false);
        GameDataManager.SetLegendRelicDataList(false);

        // SYSTEM_FLAG is set to 1 only here, after every store and rebuild call. Code that checks
        // it can treat 1 as restore done.
        PlayerData.Instance.SYSTEM_FLAG = 1;

        // The callback is optional and runs only when not null, as the very last step, so a caller
        // can continue once the restore is complete.
        if (callback != null)
            callback();

        
    }

    // 클라우드 저장용 문자열 (GetCloudString 의 반대)
    public ObscuredString SetCloudString () {
        // Builds the save object. Parsing "{}" gives an empty JSON object, which each indexer
        // assignment below fills with a new key.
        JSONNode N = JSON.Parse("{}");

        // The casts turn each field into a plain float, int, double or string, which the node
        // assignments take. The key names must match what GetCloudString reads, including any odd
        // spellings.
        N["KPetSkillTime"] = (float)PlayerData.Instance.KPetSkillTime;
        N["SPetSkillTime"] = (float)PlayerData.Instance.SPetSkillTime;
        N["APetSkillTime"] = (float)PlayerData.Instance.APetSkillTime;
        N["WPetSkillTime"] = (float)PlayerData.Instance.WPetSkillTime;
        N["DPetSkillTime"] = (float)PlayerData.Instance.DPetSkillTime;
        N["ShopRaward"] = (int)PlayerData.Instance.ShopRaward;
        N["ShopRaward2"] = (int)PlayerData.Instance.ShopRaward2;
        N["ShopReward3"] = (int)PlayerData.Instance.ShopReward3;
        N["SavedTime"] = (int)PlayerData.Instance.SavedTime;
        N["TStime1"] = (float)PlayerData.Instance.TStime1;
        N["TStime2"] = (float)PlayerData.Instance.TStime2;
        N["TStime3"] = (float)PlayerData.Instance.TStime3;
        N["ReBuy1"] = (int)PlayerData.Instance.ReBuy1;
        N["ReBuy2"] = (int)PlayerData.Instance.ReBuy2;
        N["GetStage60"] = (int)PlayerData.Instance.GetStage60;
        N["GetStage200"] = (int)PlayerData.Instance.GetStage200;
        N["LockFlag400"] = (int)PlayerData.Instance.LockFlag400;
        // Bools go through B rather than straight assignment, and GetCloudString reads them back
        // with AsBool.
        N["AutoFlagK"] = B(PlayerData.Instance.AutoFlagK);
        N["AutoFlagS"] = B(PlayerData.Instance.AutoFlagS);
        N["AutoFlagA"] = B(PlayerData.Instance.AutoFlagA);
        N["AutoFlagW"] = B(PlayerData.Instance.AutoFlagW);
        N["AutoFlagD"] = B(PlayerData.Instance.AutoFlagD);
        N["CounterFlagK"] = B(PlayerData.Instance.CounterFlagK);
        N["CounterFlagS"] = B(PlayerData.Instance.CounterFlagS);
        N["CounterFlagA"] = B(PlayerData.Instance.CounterFlagA);
        N["CounterFlagW"] = B(PlayerData.Instance.CounterFlagW);
        N["CounterFlagD"] = B(PlayerData.Instance.CounterFlagD);
        N["StoryStore"] = (int)PlayerData.Instance.StoryStore;
        N["TipWoman"] = B(PlayerData.Instance.TipWoman);
        // These three values are copied as stored strings from ObscuredPrefs, not from fields,
        // matching where GetCloudString puts them.
        N["AccData"] = ObscuredPrefs.GetString("AccData");
        N["AccShopData"] = ObscuredPrefs.GetString("AccShopData");
        N["AccSlotData"] = ObscuredPrefs.GetString("AccSlotData");
        N["AccessoryShopChangeFlag"] = B(DataManager.Instance.AccessoryShopChangeFlag);
        N["AccessoryShopChangeTimer"] = (int)DataManager.Instance.AccessoryShopChangeTimer;
        N["CSwordK"] = (int)PlayerData.Instance.CSwordK;
        N["CSwordS"] = (int)PlayerData.Instance.CSwordS;
        N["CSwordA"] = (int)PlayerData.Instance.CSwordA;
        N["CSwordW"] = (int)PlayerData.Instance.CSwordW;
        N["CSwordD"] = (int)PlayerData.Instance.CSwordD;
        N["CostumeK"] = (int)PlayerData.Instance.CostumeK;
        N["CostumeS"] = (int)PlayerData.Instance.CostumeS;
        N["CostumeA"] = (int)PlayerData.Instance.CostumeA;
        N["CostumeW"] = (int)PlayerData.Instance.CostumeW;
        N["CostumeD"] = (int)PlayerData.Instance.CostumeD;
        N["KPet"] = (int)PlayerData.Instance.KPet;
        N["SPet"] = (int)PlayerData.Instance.SPet;
        N["APet"] = (int)PlayerData.Instance.APet;
        N["WPet"] = (int)PlayerData.Instance.WPet;
        N["DPet"] = (int)PlayerData.Instance.DPet;
        N["KPower"] = (int)PlayerData.Instance.KPower;
        N["SPower"] = (int)PlayerData.Instance.SPower;
        N["APower"] = (int)PlayerData.Instance.APower;
        N["WPower"] = (int)PlayerData.Instance.WPower;
        N["DPower"] = (int)PlayerData.Instance.DPower;
        N["KSwordLV"] = (int)PlayerData.Instance.KSwordLV;
        N["SSwordLV"] = (int)PlayerData.Instance.SSwordLV;
        N["ASwordLV"] = (int)PlayerData.Instance.ASwordLV;
        N["WSwordLV"] = (int)PlayerData.Instance.WSwordLV;
        N["DSwordLV"] = (int)PlayerData.Instance.DSwordLV;
        N["KWeaponLV"] = (int)PlayerData.Instance.KWeaponLV;
        N["SWeaponLV"] = (int)PlayerData.Instance.SWeaponLV;
        N["AWeaponLV"] = (int)PlayerData.Instance.AWeaponLV;
        N["WWeaponLV"] = (int)PlayerData.Instance.WWeaponLV;
        N["DWeaponLV"] = (int)PlayerData.Instance.DWeaponLV;
        N["KDieflag"] = B(PlayerData.Instance.KDieflag);
        N["SDieflag"] = B(PlayerData.Instance.SDieflag);
        N["ADieflag"] = B(PlayerData.Instance.ADieflag);
        N["WDieflag"] = B(PlayerData.Instance.WDieflag);
        N["DDieflag"] = B(PlayerData.Instance.DDieflag);
        // Gold, Key and TotalKey are written as doubles and Dia as an int, which lines up with the
        // AsDouble and AsInt reads on load.
        N["Gold"] = (double)PlayerData.Instance.Gold;
        N["Dia"] = (int)PlayerData.Instance.Dia;
        N["Key"] = (double)PlayerData.Instance.Key;
        N["TotalKey"] = (double)PlayerData.Instance.TotalKey;
        N["EnemyNumber"] = (int)PlayerData.Instance.EnemyNumber;
        N["Rebirth"] = (int)PlayerData.Instance.Rebirth;
        N["Stage"] = (int)PlayerData.Instance.Stage;
        N["InitStage"] = (int)PlayerData.Instance.InitStage;
        N["BestStage"] = (int)PlayerData.Instance.BestStage;
        N["Honor"] = (int)PlayerData.Instance.Honor;
        N["MagicPowder"] = (int)PlayerData.Instance.MagicPowder;
        N["PlayTime"] = (float)PlayerData.Instance.PlayTime;
        N["AttendDate"] = (int)PlayerData.Instance.AttendDate;
        N["BokgiCnt"] = (int)PlayerData.Instance.BokgiCnt;
        // SavedDate is written as a string, the form GetCloudString reads back through Value.
        N["SavedDate"] = (string)PlayerData.Instance.SavedDate;
        N["TeamSkill1"] = (int)PlayerData.Instance.TeamSkill1;
        N["TeamSkill2"] = (int)PlayerData.Instance.TeamSkill2;
        N["TeamSkill3"] = (int)PlayerData.Instance.TeamSkill3;
        N["Bitflag_growup"] = (int)PlayerData.Instance.Bitflag_growup;
        N["AttendLV"] = (int)PlayerData.Instance.AttendLV;
        N["GrowUpPack2"] = (int)PlayerData.Instance.GrowUpPack2;
        N["GrowUpPack3"] = (int)PlayerData.Instance.GrowUpPack3;
        N["GrowUpPack4"] = (int)PlayerData.Instance.GrowUpPack4;
        // Ingredient keys start at 1 and stop before m_Material.Length, the same range the load
        // loop uses. The values come from ObscuredPrefs, not from the m_Material array.
        for (int i = 1; i < PlayerData.Instance.m_Material.Length; i++)
            N[string.Concat("Ingredient_", i)] = ObscuredPrefs.GetInt(string.Concat("Ingredient_", i));

        // Catalyst keys use the same i+1 numbering as on load. With length 3 this writes
        // Catalyst_1 to Catalyst_3 from prefs.
        for (int i = 0; i < PlayerData.Instance.m_Catal.Length; i++)
            N[string.Concat("Catalyst_", i + 1)] = ObscuredPrefs.GetInt(string.Concat("Catalyst_", i + 1));

        // Writes all 155 MonsetNum flags from ObscuredPrefs, each wrapped by B.
        for (int i = 1; i <= 155; i++)
        {
            var key = string.Concat("MonsetNum", i);
            N[key] = B(ObscuredPrefs.GetBool(key));

            // RedBtnNum flags are written only for numbers 87 to 155, the same 69 keys the load
            // loop reads.
            if (i >= 87 && i <= 155)
            {
                var num = string.Concat("RedBtnNum", i);
                N[num] = B(ObscuredPrefs.GetBool(num));
            }
        }

        N["CompleteSpecialMission"] = (int)DataManager.Instance.CompleteSpecialMission;
        N["Mileage"] = (int)DataManager.Instance.Mileage;
        N["BestStageForMissions"] = (int)DataManager.Instance.BestStageForMissions;
        // MissionData is copied from ObscuredPrefs unchanged, as a raw string.
        N["MissionData"] = ObscuredPrefs.GetString("MissionData");
        N["Tuto"] = (int)PlayerData.Instance.Tuto;
        N["VipState"] = (int)PlayerData.Instance.VipState;
        N["VipTime1"] = (int)PlayerData.Instance.VipTime1;
        N["NewTuto"] = (int)PlayerData.Instance.NewTuto;
        N["GrowUpPack"] = (int)PlayerData.Instance.GrowUpPack;
        N["SpecialState"] = (int)PlayerData.Instance.SpecialState;
        // Relic1 to Relic26 and the RelicSequence_ set below follow the same key list as on load,
        // including the gaps in the sequence numbers.
        N["Relic1"] = (int)PlayerData.Instance.Relic1;
        N["Relic2"] = (int)PlayerData.Instance.Relic2;
        N["Relic3"] = (int)PlayerData.Instance.Relic3;
        N["Relic4"] = (int)PlayerData.Instance.Relic4;
        N["Relic5"] = (int)PlayerData.Instance.Relic5;
        N["Relic6"] = (int)PlayerData.Instance.Relic6;
        N["Relic7"] = (int)PlayerData.Instance.Relic7;
        N["Relic8"] = (int)PlayerData.Instance.Relic8;
        N["Relic9"] = (int)PlayerData.Instance.Relic9;
        N["Relic10"] = (int)PlayerData.Instance.Relic10;
        N["Relic11"] = (int)PlayerData.Instance.Relic11;
        N["Relic12"] = (int)PlayerData.Instance.Relic12;
        N["Relic13"] = (int)PlayerData.Instance.Relic13;
        N["Relic14"] = (int)PlayerData.Instance.Relic14;
        N["Relic15"] = (int)PlayerData.Instance.Relic15;
        N["Relic16"] = (int)PlayerData.Instance.Relic16;
        N["Relic17"] = (int)PlayerData.Instance.Relic17;
        N["Relic18"] = (int)PlayerData.Instance.Relic18;
        N["Relic19"] = (int)PlayerData.Instance.Relic19;
        N["Relic20"] = (int)PlayerData.Instance.Relic20;
        N["Relic21"] = (int)PlayerData.Instance.Relic21;
        N["Relic22"] = (int)PlayerData.Instance.Relic22;
        N["Relic23"] = (int)PlayerData.Instance.Relic23;
        N["Relic24"] = (int)PlayerData.Instance.Relic24;
        N["Relic25"] = (int)PlayerData.Instance.Relic25;
        N["Relic26"] = (int)PlayerData.Instance.Relic26;
        N["RelicSequence_3"] = (int)PlayerData.Instance.RelicSequence_3;
        N["RelicSequence_7"] = (int)PlayerData.Instance.RelicSequence_7;
        N["RelicSequence_9"] = (int)PlayerData.Instance.RelicSequence_9;
        N["RelicSequence_10"] = (int)PlayerData.Instance.RelicSequence_10;
        N["RelicSequence_11"] = (int)PlayerData.Instance.RelicSequence_11;
        N["RelicSequence_12"] = (int)PlayerData.Instance.RelicSequence_12;
        N["RelicSequence_13"] = (int)PlayerData.Instance.RelicSequence_13;
        N["RelicSequence_14"] = (int)PlayerData.Instance.RelicSequence_14;
        N["RelicSequence_15"] = (int)PlayerData.Instance.RelicSequence_15;
        N["RelicSequence_16"] = (int)PlayerData.Instance.RelicSequence_16;
        N["RelicSequence_17"] = (int)PlayerData.Instance.RelicSequence_17;
        N["RelicSequence_18"] = (int)PlayerData.Instance.RelicSequence_18;
        N["RelicSequence_19"] = (int)PlayerData.Instance.RelicSequence_19;
        N["RelicSequence_20"] = (int)PlayerData.Instance.RelicSequence_20;
        N["RelicSequence_21"] = (int)PlayerData.Instance.RelicSequence_21;
        N["RelicSequence_22"] = (int)PlayerData.Instance.RelicSequence_22;
        N["RelicSequence_23"] = (int)PlayerData.Instance.RelicSequence_23;
        N["RelicSequence_24"] = (int)PlayerData.Instance.RelicSequence_24;
        N["RelicSequence_25"] = (int)PlayerData.Instance.RelicSequence_25;
        N["RelicSequence_26"] = (int)PlayerData.Instance.RelicSequence_26;
        N["RelicSetFlag"] = B(PlayerData.Instance.RelicSetFlag);
        // Only the joined RelicArry string is saved; the split LoadRelicArry is rebuilt from it on
        // load.
        N["RelicArry"] = (string)PlayerData.Instance.RelicArry;
        N["TotalWaitTime"] = (float)PlayerData.Instance.TotalWaitTime;
        N["KillNormalMonster"] = (int)PlayerData.Instance.KillNormalMonster;
        N["KillBossMonster"] = (int)PlayerData.Instance.KillBossMonster;
        N["TotalAllDie"] = (int)PlayerData.Instance.TotalAllDie;
        N["TotalBangchi"] = (int)PlayerData.Instance.TotalBangchi;
        N["RouletteFree"] = (int)PlayerData.Instance.RouletteFree;
        N["Item3"] = (int)PlayerData.Instance.Item3;
        N["Item4"] = (int)PlayerData.Instance.Item4;
        N["Item5"] = (int)PlayerData.Instance.Item5;
        N["Item7"] = (int)PlayerData.Instance.Item7;
        N["Item10"] = (int)PlayerData.Instance.Item10;
        N["Item11"] = (int)PlayerData.Instance.Item11;
        // The Bufftime values are written with a float cast.
        N["Bufftime2"] = (float)PlayerData.Instance.Bufftime2;
        N["Bufftime3"] = (float)PlayerData.Instance.Bufftime3;
        N["Bufftime4"] = (float)PlayerData.Instance.Bufftime4;
        N["ItemCnt1"] = (int)PlayerData.Instance.ItemCnt1;
        N["ItemCnt2"] = (int)PlayerData.Instance.ItemCnt2;
        N["ItemCnt3"] = (int)PlayerData.Instance.ItemCnt3;
        N["ItemCnt4"] = (int)PlayerData.Instance.ItemCnt4;
        N["ItemCnt5"] = (int)PlayerData.Instance.ItemCnt5;
        N["ItemCnt6"] = (int)PlayerData.Instance.ItemCnt6;
        N["ItemCnt7"] = (int)PlayerData.Instance.ItemCnt7;
        N["AttendValue"] = (int)PlayerData.Instance.AttendValue;
        N["AcquireValue"] = (int)PlayerData.Instance.AcquireValue;
        N["Get"] = (int)PlayerData.Instance.Get;
        N["StoryPrologue"] = B(PlayerData.Instance.StoryPrologue);
        N["m_PackageRebirthCtn"] = (int)DataManager.Instance.m_PackageRebirthCtn;
        // Package and purchase counters come straight from ObscuredPrefs under the same keys used
        // on load.
        N["package1_1"] = ObscuredPrefs.GetInt("package1_1");
        N["package1_2"] = ObscuredPrefs.GetInt("package1_2");
        N["package1_3"] = ObscuredPrefs.GetInt("package1_3");
        N["package2_1"] = ObscuredPrefs.GetInt("package2_1");
        N["package2_2"] = ObscuredPrefs.GetInt("package2_2");
        N["package2_3"] = ObscuredPrefs.GetInt("package2_3");
        N["package4_1"] = ObscuredPrefs.GetInt("package4_1");
        N["package4_2"] = ObscuredPrefs.GetInt("package4_2");
        N["package4_3"] = ObscuredPrefs.GetInt("package4_3");
        N["m_RebirthBuy_1"] = ObscuredPrefs.GetInt("m_RebirthBuy_1");
        N["m_RebirthBuy_2"] = ObscuredPrefs.GetInt("m_RebirthBuy_2");
        N["m_RebirthBuy_3"] = ObscuredPrefs.GetInt("m_RebirthBuy_3");
        N["m_BuffBuy_1"] = ObscuredPrefs.GetInt("m_BuffBuy_1");
        N["m_BuffBuy_2"] = ObscuredPrefs.GetInt("m_BuffBuy_2");
        N["m_BuffBuy_3"] = ObscuredPrefs.GetInt("m_BuffBuy_3");
        N["BangchiEnded"] = (int)DataManager.Instance.BangchiEnded;
        // DataManager.BangchiStage is written under Local_Stage, the key GetCloudString reads it
        // from.
        N["Local_Stage"] = (int)DataManager.Instance.BangchiStage;
        N["m_Local_Dia"] = (int)DataManager.Instance.m_Local_Dia;
        N["m_Local_Honor"] = (int)DataManager.Instance.m_Local_Honor;
        N["m_Local_Key"] = (int)DataManager.Instance.m_Local_Key;
        N["BKnight"] = (int)DataManager.Instance.BKnight;
        N["BAssassin"] = (int)DataManager.Instance.BAssassin;
        N["BArcher"] = (int)DataManager.Instance.BArcher;
        N["BWizard"] = (int)DataManager.Instance.BWizard;
        N["BDoctor"] = (int)DataManager.Instance.BDoctor;
        N["BangchiMaxStage"] = (int)DataManager.Instance.BangchiMaxStage;
        N["PTsvae"] = (float)PlayerData.Instance.PTsvae;
        N["BTsave"] = (float)PlayerData.Instance.BTsave;
        N["SaveGameFlag"] = B(PlayerData.Instance.SaveGameFlag);
        N["JackpotMon"] = (int)PlayerData.Instance.JackpotMon;
        N["m_StoyOneView"] = (int)PlayerData.Instance.m_StoyOneView;
        // WeekMissionTime and WAITTIME_RESET are written under their m_ key names, matching the
        // load side.
        N["m_WeekMissionTime"] = (int)PlayerData.Instance.WeekMissionTime;
        N["m_WaitTimeReset"] = (int)PlayerData.Instance.WAITTIME_RESET;
        // The pet shop and relic strings are copied from ObscuredPrefs as raw text, the same keys
        // the load side stores.
        N["PetShop"] = ObscuredPrefs.GetString("PetShop");
        N["AncientRelic"] = ObscuredPrefs.GetString("AncientRelic");
        N["LegendRelic"] = ObscuredPrefs.GetString("LegendRelic");
        N["LegendRelicAbility"] = ObscuredPrefs.GetString("LegendRelicAbility");
        N["LegendRelicDiaLv"] = ObscuredPrefs.GetString("LegendRelicDiaLv");
        N["RemainADRebirth"] = (int)DataManager.Instance.RemainADRebirth;
        N["RebirthFlag"] = B(PlayerData.Instance.RebirthFlag);
        // LoadTime, OffLineTime and the roulette timer are written as ints. On load, values below
        // 1 are turned into 0.
        N["LoadTime"] = (int)DataManager.Instance.m_LoadTime;
        N["OffLineTime"] = (int)DataManager.Instance.OffLineTime;
        // The country code path is written under selected_nation as a string.
        N["selected_nation"] = (string)DataManager.Instance.m_CountryCodePath;
        N["m_RouletteTimer"] = (int)DataManager.Instance.m_RouletteTimer;
        N["m_SpecialRewardValue"] = (string)DataManager.Instance.m_SpecialRewardValue;
        N["m_PlayTimeDay"] = (int)DataManager.Instance.m_PlayTimeDay;
        N["m_PlayTimeHour"] = (int)DataManager.Instance.m_PlayTimeHour;
        N["m_PlayTimeMinute"] = (int)DataManager.Instance.m_PlayTimeMinute;
        N["m_NeglectTimeDay"] = (int)DataManager.Instance.m_NeglectTimeDay;
        N["m_NeglectTimeHour"] = (int)DataManager.Instance.m_NeglectTimeHour;
        N["m_NeglectTimeMinute"] = (int)DataManager.Instance.m_NeglectTimeMinute;
        // ingretuto is read from ObscuredPrefs, the same place GetCloudString stores it.
        N["ingretuto"] = B(ObscuredPrefs.GetBool("ingretuto"));
        // LoginAutoActive is read here from the PlayerData field.
        N["LoginAutoActive"] = B(PlayerData.Instance.LoginAutoActive);

        // Returns the object as compact JSON text, converted to the ObscuredString return type.
        // This is the form GetCloudString takes as input.
        return N.ToString();
    }

    /// <summary>
    /// Makes a JSON node holding a bool, used for every bool key in SetCloudString.
    /// </summary>
    static JSONNode B (bool value) {
        // Starts from a node made from the int 0. The next line overwrites its contents through
        // the AsBool setter.
        JSONNode node = 0;
        // After this the node holds the given bool, which GetCloudString reads back with AsBool.
        node.AsBool = value;
        return node;
    }
}
