/*
 * Restores the player's saved state from ObscuredPrefs into the PlayerData and DataManager
 * singletons, then runs the caller's callback. Most values are copied one key at a time. Keys that
 * were never saved fall back to defaults. Clamps pull negative currencies and counters back to 0,
 * and non-positive stage and rebirth numbers up to 1. GameDataManager loaders are called at fixed
 * points partway through, so each runs after the fields above it are set and before the ones
 * below. Time-based state is compared against ServerSource's current time and reset or regenerated
 * once its deadline has passed, and the only write made here is flushed by ObscuredPrefs.Save
 * before the callback fires.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class DBManager : CSingleton<DBManager>
{
    /// <summary>
    /// Runs straight through with no early return or try/catch. The callback is invoked last, after
    /// the reads, the clamps and the Save call, so a caller can treat its invocation as the point
    /// where the loaded data is in memory; pass null to skip it.
    /// </summary>
    public void LoadUserData(Action action)
    {
        // LoginFlag and Skill3second are not read from storage. They are forced to true on each
        // load, whatever was last saved.
        CSingleton<PlayerData>.Instance.LoginFlag = true; //보상기입체크함수
        CSingleton<PlayerData>.Instance.Skill3second = true; //각성3초
        // GetFloat without an explicit default yields 0 for a missing key, so on a fresh install
        // each of the five pet skill timers starts at 0.
        CSingleton<PlayerData>.Instance.KPetSkillTime = ObscuredPrefs.GetFloat("KPetSkillTime");
        CSingleton<PlayerData>.Instance.SPetSkillTime = ObscuredPrefs.GetFloat("SPetSkillTime");
        CSingleton<PlayerData>.Instance.APetSkillTime = ObscuredPrefs.GetFloat("APetSkillTime");
        CSingleton<PlayerData>.Instance.WPetSkillTime = ObscuredPrefs.GetFloat("WPetSkillTime");
        CSingleton<PlayerData>.Instance.DPetSkillTime = ObscuredPrefs.GetFloat("DPetSkillTime");
        // The key names are matched exactly as written, including the ShopRaward and ShopRaward2
        // spelling beside ShopReward3. Renaming any key string here without changing the code that
        // saves it would load the default 0 instead of the stored value.
        CSingleton<PlayerData>.Instance.ShopRaward = ObscuredPrefs.GetInt("ShopRaward", 0); //펫셔플횟수
        CSingleton<PlayerData>.Instance.ShopRaward2 = ObscuredPrefs.GetInt("ShopRaward2", 0); //펫강화초기화횟수
        CSingleton<PlayerData>.Instance.ShopReward3 = ObscuredPrefs.GetInt("ShopReward3", 0); //펫영웅방문추가보상(전설)
        CSingleton<PlayerData>.Instance.SavedTime = ObscuredPrefs.GetInt("SavedTime"); //게임을완전종료하느냐
        CSingleton<PlayerData>.Instance.TStime1 = ObscuredPrefs.GetFloat("TStime1");
        CSingleton<PlayerData>.Instance.TStime2 = ObscuredPrefs.GetFloat("TStime2");
        CSingleton<PlayerData>.Instance.TStime3 = ObscuredPrefs.GetFloat("TStime3");
        CSingleton<PlayerData>.Instance.ReBuy1 = ObscuredPrefs.GetInt("ReBuy1");
        CSingleton<PlayerData>.Instance.ReBuy2 = ObscuredPrefs.GetInt("ReBuy2");
        CSingleton<PlayerData>.Instance.GetStage60 = ObscuredPrefs.GetInt("GetStage60");
        CSingleton<PlayerData>.Instance.GetStage200 = ObscuredPrefs.GetInt("GetStage200");
        CSingleton<PlayerData>.Instance.LockFlag400 = ObscuredPrefs.GetInt("LockFlag400");
        // The auto and counter flags default to true when never saved, unlike most booleans in
        // this method, which fall back to false.
        CSingleton<PlayerData>.Instance.AutoFlagK = ObscuredPrefs.GetBool("AutoFlagK", true);
        CSingleton<PlayerData>.Instance.AutoFlagS = ObscuredPrefs.GetBool("AutoFlagS", true);
        CSingleton<PlayerData>.Instance.AutoFlagA = ObscuredPrefs.GetBool("AutoFlagA", true);
        CSingleton<PlayerData>.Instance.AutoFlagW = ObscuredPrefs.GetBool("AutoFlagW", true);
        CSingleton<PlayerData>.Instance.AutoFlagD = ObscuredPrefs.GetBool("AutoFlagD", true);
        CSingleton<PlayerData>.Instance.CounterFlagK = ObscuredPrefs.GetBool("CounterFlagK", true);
        CSingleton<PlayerData>.Instance.CounterFlagS = ObscuredPrefs.GetBool("CounterFlagS", true);
        CSingleton<PlayerData>.Instance.CounterFlagA = ObscuredPrefs.GetBool("CounterFlagA", true);
        CSingleton<PlayerData>.Instance.CounterFlagW = ObscuredPrefs.GetBool("CounterFlagW", true);
        CSingleton<PlayerData>.Instance.CounterFlagD = ObscuredPrefs.GetBool("CounterFlagD", true);
        CSingleton<PlayerData>.Instance.StoryStore = ObscuredPrefs.GetInt("StoryStore"); //상점뺐데이터
        CSingleton<PlayerData>.Instance.TipWoman = ObscuredPrefs.GetBool("TipWoman"); //랜덤상자출력

        //계정 악세서리 데이터 로드
        GameDataManager.SetUserAccessoryData();
        //악세서리 상점 데이터 로드
        GameDataManager.SetAccessoryShopList();
        //계정의 악세서리 장착상태 로드
        GameDataManager.SetAccessorySlot();

        //악세서리 상점 변경 타이머 로드
        CSingleton<DataManager>.Instance.AccessoryShopChangeFlag = ObscuredPrefs.GetBool("m_AccessoryShopChangeFlag");
        // Loaded with a default of 0, then checked against the server clock below.
        CSingleton<DataManager>.Instance.AccessoryShopChangeTimer = ObscuredPrefs.GetInt("m_AccessoryShopChangeTimer", 0);
        // A deadline that has already been reached is cleared. For example, a stored 1000 with a
        // server time of 1200 becomes 0, while a stored 1500 is kept.
        if (CSingleton<ServerSource>.Instance.GetCurrentTime() >= CSingleton<DataManager>.Instance.AccessoryShopChangeTimer)
            CSingleton<DataManager>.Instance.AccessoryShopChangeTimer = 0;

        // The letters K, S, A, W and D repeat in the same order through the blocks below, with one
        // field per character and one key per field.
        CSingleton<PlayerData>.Instance.CSwordK = ObscuredPrefs.GetInt("CSwordK"); //코스튬장착데이터기사
        CSingleton<PlayerData>.Instance.CSwordS = ObscuredPrefs.GetInt("CSwordS"); //코스튬장착데이터도적
        CSingleton<PlayerData>.Instance.CSwordA = ObscuredPrefs.GetInt("CSwordA"); //궁수
        CSingleton<PlayerData>.Instance.CSwordW = ObscuredPrefs.GetInt("CSwordW"); //마법사
        CSingleton<PlayerData>.Instance.CSwordD = ObscuredPrefs.GetInt("CSwordD"); //신관
        CSingleton<PlayerData>.Instance.CostumeK = ObscuredPrefs.GetInt("CostumeK");
        CSingleton<PlayerData>.Instance.CostumeS = ObscuredPrefs.GetInt("CostumeS");
        CSingleton<PlayerData>.Instance.CostumeA = ObscuredPrefs.GetInt("CostumeA");
        CSingleton<PlayerData>.Instance.CostumeW = ObscuredPrefs.GetInt("CostumeW");
        CSingleton<PlayerData>.Instance.CostumeD = ObscuredPrefs.GetInt("CostumeD");
        CSingleton<PlayerData>.Instance.KPet = ObscuredPrefs.GetInt("KPet"); // 장착된펫
        CSingleton<PlayerData>.Instance.SPet = ObscuredPrefs.GetInt("SPet"); // 장착된펫
        CSingleton<PlayerData>.Instance.APet = ObscuredPrefs.GetInt("APet"); // 장착된펫
        CSingleton<PlayerData>.Instance.WPet = ObscuredPrefs.GetInt("WPet"); // 장착된펫
        CSingleton<PlayerData>.Instance.DPet = ObscuredPrefs.GetInt("DPet"); // 장착된펫
        CSingleton<PlayerData>.Instance.KPower = ObscuredPrefs.GetInt("KPower");
        CSingleton<PlayerData>.Instance.SPower = ObscuredPrefs.GetInt("SPower");
        CSingleton<PlayerData>.Instance.APower = ObscuredPrefs.GetInt("APower");
        CSingleton<PlayerData>.Instance.WPower = ObscuredPrefs.GetInt("WPower");
        CSingleton<PlayerData>.Instance.DPower = ObscuredPrefs.GetInt("DPower");
        CSingleton<PlayerData>.Instance.KSwordLV = ObscuredPrefs.GetInt("KSwordLV");
        CSingleton<PlayerData>.Instance.SSwordLV = ObscuredPrefs.GetInt("SSwordLV");
        CSingleton<PlayerData>.Instance.ASwordLV = ObscuredPrefs.GetInt("ASwordLV");
        CSingleton<PlayerData>.Instance.WSwordLV = ObscuredPrefs.GetInt("WSwordLV");
        CSingleton<PlayerData>.Instance.DSwordLV = ObscuredPrefs.GetInt("DSwordLV");
        CSingleton<PlayerData>.Instance.KWeaponLV = ObscuredPrefs.GetInt("KWeaponLV");
        CSingleton<PlayerData>.Instance.SWeaponLV = ObscuredPrefs.GetInt("SWeaponLV");
        CSingleton<PlayerData>.Instance.AWeaponLV = ObscuredPrefs.GetInt("AWeaponLV");
        CSingleton<PlayerData>.Instance.WWeaponLV = ObscuredPrefs.GetInt("WWeaponLV");
        CSingleton<PlayerData>.Instance.DWeaponLV = ObscuredPrefs.GetInt("DWeaponLV");
        // The loop is bounded by NowArmorIdx.Length but also indexes NowArmorFlag, NowSwordIdx and
        // NowSwordFlag. Those three arrays must be at least as long, or an
        // IndexOutOfRangeException stops the load before the callback runs.
        for (int i = 0; i < CSingleton<PlayerData>.Instance.NowArmorIdx.Length; i++) //옷장 장착 (CharChange 저장)
        {
            // Keys are the prefix plus the slot number. With a length of 3, slot 2 reads
            // NowArmorIdx2, NowArmorFlag2, NowSwordIdx2 and NowSwordFlag2.
            CSingleton<PlayerData>.Instance.NowArmorIdx[i] = ObscuredPrefs.GetInt("NowArmorIdx" + i);
            CSingleton<PlayerData>.Instance.NowArmorFlag[i] = ObscuredPrefs.GetBool("NowArmorFlag" + i);
            CSingleton<PlayerData>.Instance.NowSwordIdx[i] = ObscuredPrefs.GetInt("NowSwordIdx" + i);
            CSingleton<PlayerData>.Instance.NowSwordFlag[i] = ObscuredPrefs.GetBool("NowSwordFlag" + i);
        }
        CSingleton<PlayerData>.Instance.KDieflag = ObscuredPrefs.GetBool("KDieflag");
        CSingleton<PlayerData>.Instance.SDieflag = ObscuredPrefs.GetBool("SDieflag");
        CSingleton<PlayerData>.Instance.ADieflag = ObscuredPrefs.GetBool("ADieflag");
        CSingleton<PlayerData>.Instance.WDieflag = ObscuredPrefs.GetBool("WDieflag");
        CSingleton<PlayerData>.Instance.DDieflag = ObscuredPrefs.GetBool("DDieflag");
        // Gold is stored and read as a double rather than an int, so the save side must use
        // SetDouble under the same key.
        CSingleton<PlayerData>.Instance.Gold = ObscuredPrefs.GetDouble("Gold");
        CSingleton<PlayerData>.Instance.Dia = ObscuredPrefs.GetInt("Dia", 0);

        // A negative stored Dia, such as -5, is reset to 0. Zero and positive values pass through
        // unchanged.
        if (CSingleton<PlayerData>.Instance.Dia < 0)
            CSingleton<PlayerData>.Instance.Dia = 0;

        // Key is read as a double with an explicit default of 0 and clamped the same way as Dia.
        CSingleton<PlayerData>.Instance.Key = ObscuredPrefs.GetDouble("Key", 0);

        if (CSingleton<PlayerData>.Instance.Key < 0)
            CSingleton<PlayerData>.Instance.Key = 0;

        CSingleton<PlayerData>.Instance.TotalKey = ObscuredPrefs.GetDouble("TotalKey", 0);
        CSingleton<PlayerData>.Instance.EnemyNumber = ObscuredPrefs.GetInt("EnemyNumber");

        // Rebirth, Stage and InitStage default to 1 and are raised to 1 when the stored value is 0
        // or negative. A stored 0 therefore loads as 1, while a stored 7 stays 7.
        CSingleton<PlayerData>.Instance.Rebirth = ObscuredPrefs.GetInt("Rebirth", 1);

        if (CSingleton<PlayerData>.Instance.Rebirth <= 0)
            CSingleton<PlayerData>.Instance.Rebirth = 1;

        CSingleton<PlayerData>.Instance.Stage = ObscuredPrefs.GetInt("Stage", 1);

        if (CSingleton<PlayerData>.Instance.Stage <= 0)
            CSingleton<PlayerData>.Instance.Stage = 1;

        CSingleton<PlayerData>.Instance.InitStage = ObscuredPrefs.GetInt("InitStage", 1);

        if (CSingleton<PlayerData>.Instance.InitStage <= 0)
            CSingleton<PlayerData>.Instance.InitStage = 1;

        CSingleton<PlayerData>.Instance.BestStage = ObscuredPrefs.GetInt("BestStage");
        // Honor defaults to 0 and is clamped so a negative stored value loads as 0.
        CSingleton<PlayerData>.Instance.Honor = ObscuredPrefs.GetInt("Honor", 0);

        if (CSingleton<PlayerData>.Instance.Honor < 0)
            CSingleton<PlayerData>.Instance.Honor = 0;

        CSingleton<PlayerData>.Instance.MagicPowder = ObscuredPrefs.GetInt("MagicPowder");
        CSingleton<PlayerData>.Instance.PlayTime = ObscuredPrefs.GetFloat("PlayTime");
        CSingleton<PlayerData>.Instance.AttendDate = ObscuredPrefs.GetInt("AttendDate");
        // The default of -1 keeps a never-saved BokgiCnt distinct from a stored count of 0.
        CSingleton<PlayerData>.Instance.BokgiCnt = ObscuredPrefs.GetInt("BokgiCnt", -1);
        // A missing SavedDate falls back to a three-part, comma-separated string, so code that
        // splits it on commas still gets three fields.
        CSingleton<PlayerData>.Instance.SavedDate = ObscuredPrefs.GetString("SavedDate", "0,0,0");
        CSingleton<PlayerData>.Instance.TeamSkill1 = ObscuredPrefs.GetInt("TeamSkill1");
        CSingleton<PlayerData>.Instance.TeamSkill2 = ObscuredPrefs.GetInt("TeamSkill2");
        CSingleton<PlayerData>.Instance.TeamSkill3 = ObscuredPrefs.GetInt("TeamSkill3");
        // Several keys differ from their field names: Bitflag_growup reads m_GrowupBitFlag and
        // AttendLV reads m_AttendLV. Keep the key strings when renaming fields.
        CSingleton<PlayerData>.Instance.Bitflag_growup = ObscuredPrefs.GetInt("m_GrowupBitFlag");
        CSingleton<PlayerData>.Instance.AttendLV = ObscuredPrefs.GetInt("m_AttendLV");
        CSingleton<PlayerData>.Instance.GrowUpPack2 = ObscuredPrefs.GetInt("_GrowUpPack2");
        CSingleton<PlayerData>.Instance.GrowUpPack3 = ObscuredPrefs.GetInt("_GrowUpPack3");
        CSingleton<PlayerData>.Instance.GrowUpPack4 = ObscuredPrefs.GetInt("_GrowUpPack4");

        //유물조각
        for (int i = 1; i < CSingleton<PlayerData>.Instance.m_Material.Length; i++)
        {
            // The loop starts at 1, so m_Material[0] is never loaded, and slot i reads key
            // Ingredient_i. With a length of 5, keys Ingredient_1 to Ingredient_4 fill slots 1 to
            // 4.
            string str = CSingleton<StringManager>.Instance.Concat("Ingredient_", i.ToString());
            CSingleton<PlayerData>.Instance.m_Material[i] = ObscuredPrefs.GetInt(str);
        }

        //촉매제
        for (int i = 0; i < CSingleton<PlayerData>.Instance.m_Catal.Length; i++)
        {
            // Unlike the material loop, this one starts at 0 and shifts the key number by one.
            // Slot 0 reads Catalyst_1, and with a length of 3 the keys are Catalyst_1 to
            // Catalyst_3.
            string str = CSingleton<StringManager>.Instance.Concat("Catalyst_", (i + 1).ToString());
            CSingleton<PlayerData>.Instance.m_Catal[i] = ObscuredPrefs.GetInt(str);
        }

        CSingleton<DataManager>.Instance.CompleteSpecialMission = ObscuredPrefs.GetInt("m_CompleteSpecialMission");
        CSingleton<DataManager>.Instance.Mileage = ObscuredPrefs.GetInt("m_Mileage");

        // Mileage is clamped to 0 when negative before the quest setup below runs.
        if (CSingleton<DataManager>.Instance.Mileage < 0)
            CSingleton<DataManager>.Instance.Mileage = 0;

        CSingleton<DataManager>.Instance.BestStageForMissions = ObscuredPrefs.GetInt("m_BestStageForMission");
        // SetUserQuest is called only after CompleteSpecialMission, Mileage and
        // BestStageForMissions are in DataManager, so anything it reads from those fields sees the
        // loaded values.
        GameDataManager.SetUserQuest(null);

        CSingleton<PlayerData>.Instance.RelicSetFlag = ObscuredPrefs.GetBool("RelicSetFlag");
        CSingleton<PlayerData>.Instance.Tuto = ObscuredPrefs.GetInt("Tuto");
        CSingleton<PlayerData>.Instance.VipState = ObscuredPrefs.GetInt("VipState");
        CSingleton<PlayerData>.Instance.VipTime1 = ObscuredPrefs.GetInt("VipTime1");
        CSingleton<PlayerData>.Instance.NewTuto = ObscuredPrefs.GetInt("NewTuto");
        CSingleton<PlayerData>.Instance.GrowUpPack = ObscuredPrefs.GetInt("GrowUpPack");
        CSingleton<PlayerData>.Instance.SpecialState = ObscuredPrefs.GetInt("SpecialState");
        // Relic1 to Relic26 are separate fields, each defaulting to 0 when its key is absent.
        CSingleton<PlayerData>.Instance.Relic1 = ObscuredPrefs.GetInt("Relic1", 0);
        CSingleton<PlayerData>.Instance.Relic2 = ObscuredPrefs.GetInt("Relic2", 0);
        CSingleton<PlayerData>.Instance.Relic3 = ObscuredPrefs.GetInt("Relic3", 0);
        CSingleton<PlayerData>.Instance.Relic4 = ObscuredPrefs.GetInt("Relic4", 0);
        CSingleton<PlayerData>.Instance.Relic5 = ObscuredPrefs.GetInt("Relic5", 0);
        CSingleton<PlayerData>.Instance.Relic6 = ObscuredPrefs.GetInt("Relic6", 0);
        CSingleton<PlayerData>.Instance.Relic7 = ObscuredPrefs.GetInt("Relic7", 0);
        CSingleton<PlayerData>.Instance.Relic8 = ObscuredPrefs.GetInt("Relic8", 0);
        CSingleton<PlayerData>.Instance.Relic9 = ObscuredPrefs.GetInt("Relic9", 0);
        CSingleton<PlayerData>.Instance.Relic10 = ObscuredPrefs.GetInt("Relic10", 0);
        CSingleton<PlayerData>.Instance.Relic11 = ObscuredPrefs.GetInt("Relic11", 0);
        CSingleton<PlayerData>.Instance.Relic12 = ObscuredPrefs.GetInt("Relic12", 0);
        CSingleton<PlayerData>.Instance.Relic13 = ObscuredPrefs.GetInt("Relic13", 0);
        CSingleton<PlayerData>.Instance.Relic14 = ObscuredPrefs.GetInt("Relic14", 0);
        CSingleton<PlayerData>.Instance.Relic15 = ObscuredPrefs.GetInt("Relic15", 0);
        CSingleton<PlayerData>.Instance.Relic16 = ObscuredPrefs.GetInt("Relic16", 0);
        CSingleton<PlayerData>.Instance.Relic17 = ObscuredPrefs.GetInt("Relic17", 0);
        CSingleton<PlayerData>.Instance.Relic18 = ObscuredPrefs.GetInt("Relic18", 0);
        CSingleton<PlayerData>.Instance.Relic19 = ObscuredPrefs.GetInt("Relic19", 0);
        CSingleton<PlayerData>.Instance.Relic20 = ObscuredPrefs.GetInt("Relic20", 0);
        CSingleton<PlayerData>.Instance.Relic21 = ObscuredPrefs.GetInt("Relic21", 0);
        CSingleton<PlayerData>.Instance.Relic22 = ObscuredPrefs.GetInt("Relic22", 0);
        CSingleton<PlayerData>.Instance.Relic23 = ObscuredPrefs.GetInt("Relic23", 0);
        CSingleton<PlayerData>.Instance.Relic24 = ObscuredPrefs.GetInt("Relic24", 0);
        CSingleton<PlayerData>.Instance.Relic25 = ObscuredPrefs.GetInt("Relic25", 0);
        CSingleton<PlayerData>.Instance.Relic26 = ObscuredPrefs.GetInt("Relic26", 0);
        // Only the numbered sequences listed here are loaded. A new RelicSequence field needs its
        // own line with a matching key.
        CSingleton<PlayerData>.Instance.RelicSequence_3 = ObscuredPrefs.GetInt("RelicSequence_3", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_7 = ObscuredPrefs.GetInt("RelicSequence_7", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_9 = ObscuredPrefs.GetInt("RelicSequence_9", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_10 = ObscuredPrefs.GetInt("RelicSequence_10", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_11 = ObscuredPrefs.GetInt("RelicSequence_11", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_12 = ObscuredPrefs.GetInt("RelicSequence_12", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_13 = ObscuredPrefs.GetInt("RelicSequence_13", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_14 = ObscuredPrefs.GetInt("RelicSequence_14", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_15 = ObscuredPrefs.GetInt("RelicSequence_15", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_16 = ObscuredPrefs.GetInt("RelicSequence_16", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_17 = ObscuredPrefs.GetInt("RelicSequence_17", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_18 = ObscuredPrefs.GetInt("RelicSequence_18", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_19 = ObscuredPrefs.GetInt("RelicSequence_19", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_20 = ObscuredPrefs.GetInt("RelicSequence_20", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_21 = ObscuredPrefs.GetInt("RelicSequence_21", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_22 = ObscuredPrefs.GetInt("RelicSequence_22", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_23 = ObscuredPrefs.GetInt("RelicSequence_23", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_24 = ObscuredPrefs.GetInt("RelicSequence_24", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_25 = ObscuredPrefs.GetInt("RelicSequence_25", 0);
        CSingleton<PlayerData>.Instance.RelicSequence_26 = ObscuredPrefs.GetInt("RelicSequence_26", 0);
        CSingleton<PlayerData>.Instance.RelicSetFlag = ObscuredPrefs.GetBool("RelicSetFlag");
        CSingleton<PlayerData>.Instance.RelicArry = ObscuredPrefs.GetString("RelicArry");
        // The stored relic string is split on commas into LoadRelicArry. For example, "3,7,9"
        // becomes the three strings "3", "7" and "9", in stored order.
        CSingleton<PlayerData>.Instance.LoadRelicArry = CSingleton<PlayerData>.Instance.RelicArry.ToString().Split(',');
        CSingleton<PlayerData>.Instance.TotalWaitTime = ObscuredPrefs.GetFloat("m_TotalWaitTime");
        CSingleton<PlayerData>.Instance.KillNormalMonster = ObscuredPrefs.GetInt("m_KillNormalMonster");
        CSingleton<PlayerData>.Instance.KillBossMonster = ObscuredPrefs.GetInt("m_KillBossMonster");
        CSingleton<PlayerData>.Instance.TotalAllDie = ObscuredPrefs.GetInt("m_TotalAllDie");
        CSingleton<PlayerData>.Instance.TotalBangchi = ObscuredPrefs.GetInt("m_TotalBangchi");
        CSingleton<PlayerData>.Instance.RouletteFree = ObscuredPrefs.GetInt("m_RouletteFree");
        CSingleton<PlayerData>.Instance.Item3 = ObscuredPrefs.GetInt("Item3", 0);
        CSingleton<PlayerData>.Instance.Item4 = ObscuredPrefs.GetInt("Item4", 0);
        CSingleton<PlayerData>.Instance.Item5 = ObscuredPrefs.GetInt("Item5", 0);
        CSingleton<PlayerData>.Instance.Item7 = ObscuredPrefs.GetInt("Item7", 0);
        CSingleton<PlayerData>.Instance.Item10 = ObscuredPrefs.GetInt("Item10", 0);
        CSingleton<PlayerData>.Instance.Item11 = ObscuredPrefs.GetInt("Item11", 0);
        // The buff timers read as floats with a missing-key default of 0, like the other timers in
        // this method.
        CSingleton<PlayerData>.Instance.Bufftime2  = ObscuredPrefs.GetFloat("Bufftime2");
        CSingleton<PlayerData>.Instance.Bufftime3  = ObscuredPrefs.GetFloat("Bufftime3");
        CSingleton<PlayerData>.Instance.Bufftime4  = ObscuredPrefs.GetFloat("Bufftime4");

        CSingleton<PlayerData>.Instance.ItemCnt1 = ObscuredPrefs.GetInt("ItemCnt1");
        // Each of the seven item counters is forced to 0 when the stored value is at or below
        // zero, so a stored -3 loads as 0.
        if (CSingleton<PlayerData>.Instance.ItemCnt1 <= 0)
            CSingleton<PlayerData>.Instance.ItemCnt1 = 0;

        CSingleton<PlayerData>.Instance.ItemCnt2 = ObscuredPrefs.GetInt("ItemCnt2");
        if (CSingleton<PlayerData>.Instance.ItemCnt2 <= 0)
            CSingleton<PlayerData>.Instance.ItemCnt2 = 0;

        CSingleton<PlayerData>.Instance.ItemCnt3 = ObscuredPrefs.GetInt("ItemCnt3");
        if (CSingleton<PlayerData>.Instance.ItemCnt3 <= 0)
            CSingleton<PlayerData>.Instance.ItemCnt3 = 0;

        CSingleton<PlayerData>.Instance.ItemCnt4 = ObscuredPrefs.GetInt("ItemCnt4");
        if (CSingleton<PlayerData>.Instance.ItemCnt4 <= 0)
            CSingleton<PlayerData>.Instance.ItemCnt4 = 0;

        CSingleton<PlayerData>.Instance.ItemCnt5 = ObscuredPrefs.GetInt("ItemCnt5");
        if (CSingleton<PlayerData>.Instance.ItemCnt5 <= 0)
            CSingleton<PlayerData>.Instance.ItemCnt5 = 0;

        CSingleton<PlayerData>.Instance.ItemCnt6 = ObscuredPrefs.GetInt("ItemCnt6");
        if (CSingleton<PlayerData>.Instance.ItemCnt6 <= 0)
            CSingleton<PlayerData>.Instance.ItemCnt6 = 0;

        CSingleton<PlayerData>.Instance.ItemCnt7 = ObscuredPrefs.GetInt("ItemCnt7");
        if (CSingleton<PlayerData>.Instance.ItemCnt7 <= 0)
            CSingleton<PlayerData>.Instance.ItemCnt7 = 0;

        CSingleton<PlayerData>.Instance.AttendValue = ObscuredPrefs.GetInt("m_AttendValue");
        CSingleton<PlayerData>.Instance.AcquireValue = ObscuredPrefs.GetInt("m_AcquireValue");
        CSingleton<PlayerData>.Instance.Get = ObscuredPrefs.GetInt("m_Get");
        CSingleton<PlayerData>.Instance.StoryPrologue = ObscuredPrefs.GetBool("StoryPrologue");

        // The list fields below are filled with Add, so each value's index follows the order of
        // the Add calls. Starting from an empty list, package1_1 lands at index 0 and package1_2
        // at index 1.
        CSingleton<DataManager>.Instance.m_PackageRebirthCtn = ObscuredPrefs.GetInt("m_PackageRebirthCtn", 0);
        CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag.Add(ObscuredPrefs.GetInt("package1_1"));
        CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag.Add(ObscuredPrefs.GetInt("package1_2"));
        // package1_3 is kept in its own int field rather than appended to the list above.
        CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag2 = ObscuredPrefs.GetInt("package1_3");
        // Appends keys package2_1, package2_2 and package2_3 in that order, giving list indices 0
        // to 2 when the list starts empty.
        for (int i = 0; i < 3; i++)
        {
            string str = CSingleton<StringManager>.Instance.Concat("package2_", (i + 1).ToString());
            CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3.Add(ObscuredPrefs.GetInt(str));
        }
        // The same pattern with the package4_ prefix fills m_OncePackageTournamentFlag.
        for (int i = 0; i < 3; i++)
        {
            string str = CSingleton<StringManager>.Instance.Concat("package4_", (i + 1).ToString());
            CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag.Add(ObscuredPrefs.GetInt(str));
        }
        // m_RebirthBuy and m_BuffBuy each get exactly three entries, read from keys suffixed _1 to
        // _3.
        CSingleton<DataManager>.Instance.m_RebirthBuy.Add(ObscuredPrefs.GetInt("m_RebirthBuy_1"));
        CSingleton<DataManager>.Instance.m_RebirthBuy.Add(ObscuredPrefs.GetInt("m_RebirthBuy_2"));
        CSingleton<DataManager>.Instance.m_RebirthBuy.Add(ObscuredPrefs.GetInt("m_RebirthBuy_3"));
        CSingleton<DataManager>.Instance.m_BuffBuy.Add(ObscuredPrefs.GetInt("m_BuffBuy_1"));
        CSingleton<DataManager>.Instance.m_BuffBuy.Add(ObscuredPrefs.GetInt("m_BuffBuy_2"));
        CSingleton<DataManager>.Instance.m_BuffBuy.Add(ObscuredPrefs.GetInt("m_BuffBuy_3"));
        // BangchiMaxStage and BangchiStage default to 1 when missing, but unlike Stage they are
        // not clamped afterwards.
        CSingleton<DataManager>.Instance.BangchiMaxStage = ObscuredPrefs.GetInt("BangchiMaxStage", 1);
        CSingleton<DataManager>.Instance.BangchiEnded = ObscuredPrefs.GetInt("BangchiEnded", 0);
        // BangchiStage is read from the key Local_Stage, not a key named after the field. The
        // saving code must write that same key.
        CSingleton<DataManager>.Instance.BangchiStage = ObscuredPrefs.GetInt("Local_Stage", 1);
        CSingleton<PlayerData>.Instance.PTsvae = ObscuredPrefs.GetFloat("PTsvae");
        CSingleton<PlayerData>.Instance.BTsave = ObscuredPrefs.GetFloat("BTsave");
        CSingleton<PlayerData>.Instance.JackpotMon = ObscuredPrefs.GetInt("JackpotMon");
        // The field m_StoyOneView reads the key StoyOneView, without the m_ prefix.
        CSingleton<PlayerData>.Instance.m_StoyOneView = ObscuredPrefs.GetInt("StoyOneView", 0);
        CSingleton<PlayerData>.Instance.SaveGameFlag = ObscuredPrefs.GetBool("SaveGameFlag");

        // A missing or non-positive weekly deadline is replaced with DataManager's
        // m_NextMondayTime before the check below. On a first launch the comparison is therefore
        // made against that value instead of 0.
        CSingleton<PlayerData>.Instance.WeekMissionTime = ObscuredPrefs.GetInt("m_WeekMissionTime", 0);
        if (CSingleton<PlayerData>.Instance.WeekMissionTime <= 0)
            CSingleton<PlayerData>.Instance.WeekMissionTime = CSingleton<DataManager>.Instance.m_NextMondayTime;
        // When the server time has reached the deadline, GameDataManager.CreateMission("W") is
        // called. For example, a deadline of 5000 with a current time of 5000 or later triggers
        // it, and 4999 does not.
        if (CSingleton<ServerSource>.Instance.GetCurrentTime() >= CSingleton<PlayerData>.Instance.WeekMissionTime)
            GameDataManager.CreateMission("W");

        // WAITTIME_RESET reads m_WaitTimeReset, defaulting to 0.
        CSingleton<PlayerData>.Instance.WAITTIME_RESET = ObscuredPrefs.GetInt("m_WaitTimeReset", 0);

        //펫 상점 리스트 데이터 로드
        GameDataManager.SetPetShopData(false);
        //유적 리스트 데이터 로드
        GameDataManager.SetAncientRelicDataList(false);
        //전설 리스트 데이터 로드
        GameDataManager.SetLegendRelicDataList(false);

        // The first load that finds no RebirthFlag grants RemainADRebirth = 5 and writes the flag.
        // Later loads read the saved RemainADRebirth instead, defaulting to 0.
        if (!ObscuredPrefs.GetBool("RebirthFlag", false))
        {
            CSingleton<DataManager>.Instance.RemainADRebirth = 5;

            // This is the only write in the method, and it is persisted by the Save call near the
            // end.
            ObscuredPrefs.SetBool("RebirthFlag", true);
        }
        else
        {
            CSingleton<DataManager>.Instance.RemainADRebirth = ObscuredPrefs.GetInt("RemainADRebirth", 0);
        }

        // The EnemyNumber clamp runs only here, after the mission, pet shop and relic loaders
        // above. Anything those calls read from EnemyNumber sees the unclamped stored value.
        if (CSingleton<PlayerData>.Instance.EnemyNumber < 0)
            CSingleton<PlayerData>.Instance.EnemyNumber = 0;

        // The load and offline times default to 0 when never saved.
        CSingleton<DataManager>.Instance.m_LoadTime = ObscuredPrefs.GetInt("LoadTime", 0);
        CSingleton<DataManager>.Instance.OffLineTime = ObscuredPrefs.GetInt("OffLineTime", 0);
        // The country code path comes from the key selected_nation, falling back to string.Empty.
        CSingleton<DataManager>.Instance.m_CountryCodePath = ObscuredPrefs.GetString("selected_nation", string.Empty);
        CSingleton<DataManager>.Instance.m_RouletteTimer = ObscuredPrefs.GetInt("m_RouletteTimer", 0);
        CSingleton<DataManager>.Instance.m_SpecialRewardValue = ObscuredPrefs.GetString("m_SpecialRewardValue", string.Empty);
        // The play-time and neglect-time day, hour and minute parts are loaded as six independent
        // ints, each defaulting to 0.
        CSingleton<DataManager>.Instance.m_PlayTimeDay = ObscuredPrefs.GetInt("m_PlayTimeDay", 0);
        CSingleton<DataManager>.Instance.m_PlayTimeHour = ObscuredPrefs.GetInt("m_PlayTimeHour", 0);
        CSingleton<DataManager>.Instance.m_PlayTimeMinute = ObscuredPrefs.GetInt("m_PlayTimeMinute", 0);
        CSingleton<DataManager>.Instance.m_NeglectTimeDay = ObscuredPrefs.GetInt("m_NeglectTimeDay", 0);
        CSingleton<DataManager>.Instance.m_NeglectTimeHour = ObscuredPrefs.GetInt("m_NeglectTimeHour", 0);
        CSingleton<DataManager>.Instance.m_NeglectTimeMinute = ObscuredPrefs.GetInt("m_NeglectTimeMinute", 0);
        // LoginAutoActive defaults to true when never saved.
        CSingleton<PlayerData>.Instance.LoginAutoActive = ObscuredPrefs.GetBool("LoginAutoActive", true);
        // SYSTEM_FLAG is set to 1 only after all loading above has finished.
        CSingleton<PlayerData>.Instance.SYSTEM_FLAG = 1;

        // Flushes the prefs, including the RebirthFlag write from the first-run branch, before
        // control returns to the caller.
        ObscuredPrefs.Save();
        // The callback is optional and is skipped when null.
        if (action != null)
            action();
    }
}
