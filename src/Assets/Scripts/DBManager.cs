/*
 * Loads a server user record into the game's local state. InsertUserData resets session-only flags
 * on PlayerData, then copies server fields into PlayerData, DataManager, GameDataManager lists and
 * ObscuredPrefs keys. Most numbers are clamped so that a non-positive value becomes a fixed
 * default. Accessories and missions are either serialized from the server lists into delimited
 * pref strings, or rebuilt from local defaults when the server list is empty. BestStage is loaded
 * before the mission block because that block copies it. The optional callback runs last, after
 * all the synchronous loading.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;
public partial class DBManager : CSingleton<DBManager>
{

    /// <summary>
    /// 서버에서 받은 유저 정보를 로드합니다
    /// </summary>
    /// <param name="N">불러오는 유저 정보</param>
    /// <param name="action">로드가 끝난 뒤 실행할 action. 없으면 null</param>
    public void InsertUserData(JSONNode N, Action action)
    {
        // Set first, before any server field is read, so the rest of the method runs with the
        // login flag already on.
        PlayerData.Instance.LoginFlag = true;

        //------------------------- PET AND SKILL ---------------
        PlayerData.Instance.Skill3second = true;
        // These timers, reward counters and saved time are always reset to zero and the skill flag
        // set to true, whatever the server sent; none of them are read from N.
        PlayerData.Instance.KPetSkillTime = 0;
        PlayerData.Instance.SPetSkillTime = 0;
        PlayerData.Instance.APetSkillTime = 0;
        PlayerData.Instance.WPetSkillTime = 0;
        PlayerData.Instance.DPetSkillTime = 0;
        PlayerData.Instance.ShopRaward = 0;
        PlayerData.Instance.ShopRaward2 = 0;
        PlayerData.Instance.ShopReward3 = 0;
        PlayerData.Instance.SavedTime = 0;

        //------------------------- LIB -----------------
        PlayerData.Instance.TStime1 = 0;
        // Along with the line above, these counters, purchase markers and stage markers are zeroed
        // locally on every load rather than restored from the server.
        PlayerData.Instance.TStime2 = 0;
        PlayerData.Instance.TStime3 = 0;
        PlayerData.Instance.ReBuy1 = 0;
        PlayerData.Instance.ReBuy2 = 0;
        PlayerData.Instance.GetStage60 = 0;
        PlayerData.Instance.GetStage200 = 0;
        PlayerData.Instance.LockFlag400 = 0;
        // Every auto and counter flag is switched on for all five of K, S, A, W and D, regardless
        // of saved state.
        PlayerData.Instance.AutoFlagK = true;
        PlayerData.Instance.AutoFlagS = true;
        PlayerData.Instance.AutoFlagA = true;
        PlayerData.Instance.AutoFlagW = true;
        PlayerData.Instance.AutoFlagD = true;
        PlayerData.Instance.CounterFlagK = true;
        PlayerData.Instance.CounterFlagS = true;
        PlayerData.Instance.CounterFlagA = true;
        PlayerData.Instance.CounterFlagW = true;
        PlayerData.Instance.CounterFlagD = true;
        PlayerData.Instance.StoryStore = 0;
        PlayerData.Instance.TipWoman = false;


        // A non-empty accessary_list means the server holds accessory data, so the owned list,
        // shop list and slot counts are all taken from N. Otherwise the else branch clears the
        // stored keys and generates a fresh local shop.
        if (N["accessary_list"].Count > 0)
        {
            Debug.Log("accessary_list is not null");
            // Built up as comma-separated entries, each "no_group_lv", where group is the 1-based
            // index of the outer list. For example, [[{no:3,lv:2}],[{no:7,lv:1}]] becomes
            // "3_1_2,7_2_1" once the trailing comma is removed.
            ObscuredString S = string.Empty;
            for (ObscuredInt i = 0; i < N["accessary_list"].Count; i++)
            {
                for (ObscuredInt j = 0; j < N["accessary_list"][i].Count; j++)
                {
                    // Every entry is written with a trailing comma. The check below then strips
                    // the last one.
                    S += $"{N["accessary_list"][i][j]["no"].AsInt}_{i + 1}_{N["accessary_list"][i][j]["lv"].AsInt},";
                }
            }
            // An empty accessary group list leaves S empty, so the substring is only taken when at
            // least one entry was written.
            if (S.ToString().Length > 0)
            {
                S = S.ToString().Substring(0, S.ToString().Length - 1);
            }
            // The pref is written first and SetUserAccessoryData is called after it. The shop and
            // slot sections below follow the same write-then-call order.
            ObscuredPrefs.SetString("AccData", S);
            GameDataManager.SetUserAccessoryData();

            ObscuredString val = string.Empty;
            // Each shop entry's "acc" value is split on '-', and its first two parts, plus the buy
            // count, form "part0_part1_buy". For example, acc "12-4" with buy 1 becomes "12_4_1".
            for (ObscuredInt i = 0; i < N["shop_list"].Count; i++)
            {
                // The acc string needs at least one '-', because s[1] is read.
                string[] s = ((string)N["shop_list"][i]["acc"].Value).ToString().Split('-');
                val += s[0] + "_" + s[1] + "_" + N["shop_list"][i]["buy"].AsInt + ",";
            }
            if (val.ToString().Length > 0)
            {
                val = val.ToString().Substring(0, val.ToString().Length - 1);
            }
            ObscuredPrefs.SetString("AccShopData", val);
            GameDataManager.SetAccessoryShopList();

            DataManager.Instance.AccessoryShopChangeFlag = N["change_list_flag"].AsBool;
            // A non-positive change timer is stored as 0.
            DataManager.Instance.AccessoryShopChangeTimer = N["change_list_timer"].AsInt > 0 ? N["change_list_timer"].AsInt : 0;

            ObscuredString a = string.Empty;
            // Slot counts are joined with "_" and no trailing separator, so [6,6,3] becomes
            // "6_6_3".
            for (ObscuredInt i = 0; i < N["slot_cnt_list"].Count; i++)
            {
                a = a + N["slot_cnt_list"][i].Value;
                if (i < N["slot_cnt_list"].Count - 1)
                {
                    a = a + "_";
                }
            }
            ObscuredPrefs.SetString("AccSlotData", a);
            GameDataManager.SetAccessorySlot();

        }
        else
        {
            Debug.Log("accessary_list is null");
            // All three accessory keys are deleted before the default shop and slots are rebuilt.
            // The owned-accessory key is not written again in this branch.
            ObscuredPrefs.DeleteKey("AccData");
            ObscuredPrefs.DeleteKey("AccShopData");
            ObscuredPrefs.DeleteKey("AccSlotData");
            // The shop list is emptied so the while loop below fills it from zero.
            if (DataManager.Instance.m_AccessoryShopList.Count > 0)
            {
                DataManager.Instance.m_AccessoryShopList.Clear();
            }
            //악세사리 셋 번호
            ObscuredInt m_RandSetPosMax = 50;
            //악세사리 넘버 번호
            ObscuredInt m_RandAccPosMax = 5;
            //악세사리 상점 리스트 max
            ObscuredInt m_AccShopListMax = 250;

            // The shop normally offers 5 items. When the owned count gets within 5 of the 250 cap,
            // it offers only the remaining room. For example, 247 owned gives 250 - 247 = 3 items,
            // and 100 owned gives 5.
            ObscuredInt m_UserAccCnt = GameDataManager.GetUserAccessoryData().Count;
            List<ObscuredInt> AccSetNoPos = new List<ObscuredInt>();
            List<ObscuredInt> AccNoPos = new List<ObscuredInt>();
            ObscuredInt _randCnt = 0;

            // At 250 or more owned, _randCnt drops to zero or below, and the loop below does not
            // add anything.
            if (m_UserAccCnt >= m_AccShopListMax - m_RandAccPosMax)
            {
                _randCnt = m_AccShopListMax - m_UserAccCnt; 
            }else
            {
                _randCnt = 5;
            }

            // Random set and accessory numbers are drawn until enough unique offers are collected.
            // The list never passes 5 entries, because of the break below.
            while (DataManager.Instance.m_AccessoryShopList.Count < _randCnt)
            {
                // The int overload of UnityEngine.Random.Range excludes its upper bound, hence the
                // + 1. Sets are drawn from 1..50 and accessory numbers from 1..5.
                ObscuredInt randSet = UnityEngine.Random.Range(1, (int)m_RandSetPosMax + 1);
                ObscuredInt randAccNo = UnityEngine.Random.Range(1, (int)m_RandAccPosMax + 1);

                // A candidate is accepted only when GetRandAccessory returns false for it, and
                // neither its set number nor its accessory number has already been used in this
                // shop. Because accessory numbers only run from 1 to 5, at most five entries can
                // ever qualify.
                if (!GameDataManager.GetRandAccessory(randSet, randAccNo) && !AccSetNoPos.Contains(randSet) && !AccNoPos.Contains(randAccNo))
                {
                    AccessoryShopStruct ac = new AccessoryShopStruct();
                    ac.SET_NO = randSet;
                    ac.ACC_NO = randAccNo;
                    ac.BUY = 0;
                    DataManager.Instance.m_AccessoryShopList.Add(ac);

                    AccSetNoPos.Add(randSet);
                    AccNoPos.Add(randAccNo);
                }

                // This cap of 5 is separate from _randCnt, which only ever lowers the target below
                // 5.
                if (DataManager.Instance.m_AccessoryShopList.Count >= 5)
                {
                    break;
                }
            }

            // Same "set_acc_buy" format as the server branch. The separator is added between
            // entries, so no trimming is needed. New offers are always saved with buy 0.
            string save = string.Empty;
            for (ObscuredInt i = 0; i < DataManager.Instance.m_AccessoryShopList.Count; i++)
            {
                save += $"{DataManager.Instance.m_AccessoryShopList[i].SET_NO}_{DataManager.Instance.m_AccessoryShopList[i].ACC_NO}_{DataManager.Instance.m_AccessoryShopList[i].BUY}";
                if (i < DataManager.Instance.m_AccessoryShopList.Count - 1)
                {
                    save += ",";
                }
            }
            ObscuredPrefs.SetString("AccShopData", save);

            //슬롯 초기 세팅
            ObscuredString slot = string.Empty;
            // The default slot string has one "6" for each of the m_RandAccPosMax positions,
            // giving "6_6_6_6_6".
            for (ObscuredInt i = 0; i < m_RandAccPosMax; i++)
            {
                slot += "6";
                if (i < m_RandAccPosMax - 1)
                {
                    slot += "_";
                }
            }
            // Unlike the server branch, no GameDataManager setter is called after the shop and
            // slot strings are saved.
            ObscuredPrefs.SetString("AccSlotData", slot);
        }

        //------------------------------------------------------

        PlayerData.Instance.CSwordK = N["CSwordK"].AsInt > 0 ? N["CSwordK"].AsInt : 0;
        // Like the line above, each of these fields keeps the server value only when it is
        // positive, and otherwise stores 0.
        PlayerData.Instance.CSwordS = N["CSwordS"].AsInt > 0 ? N["CSwordS"].AsInt : 0;
        PlayerData.Instance.CSwordA = N["CSwordA"].AsInt > 0 ? N["CSwordA"].AsInt : 0;
        PlayerData.Instance.CSwordW = N["CSwordW"].AsInt > 0 ? N["CSwordW"].AsInt : 0;
        PlayerData.Instance.CSwordD = N["CSwordD"].AsInt > 0 ? N["CSwordD"].AsInt : 0;

        PlayerData.Instance.CostumeK = N["CostumeK"].AsInt > 0 ? N["CostumeK"].AsInt : 0;
        PlayerData.Instance.CostumeS = N["CostumeS"].AsInt > 0 ? N["CostumeS"].AsInt : 0;
        PlayerData.Instance.CostumeA = N["CostumeA"].AsInt > 0 ? N["CostumeA"].AsInt : 0;
        PlayerData.Instance.CostumeW = N["CostumeW"].AsInt > 0 ? N["CostumeW"].AsInt : 0;
        PlayerData.Instance.CostumeD = N["CostumeD"].AsInt > 0 ? N["CostumeD"].AsInt : 0;

        PlayerData.Instance.KPet = N["KPet"].AsInt > 0 ? N["KPet"].AsInt : 0;
        PlayerData.Instance.SPet = N["SPet"].AsInt > 0 ? N["SPet"].AsInt : 0;
        PlayerData.Instance.APet = N["APet"].AsInt > 0 ? N["APet"].AsInt : 0;
        PlayerData.Instance.WPet = N["WPet"].AsInt > 0 ? N["WPet"].AsInt : 0;
        PlayerData.Instance.DPet = N["DPet"].AsInt > 0 ? N["DPet"].AsInt : 0;
        // KPower is the only power that falls back to 1 instead of 0, so K always starts with at
        // least one power point.
        PlayerData.Instance.KPower = N["KPower"].AsInt > 0 ? N["KPower"].AsInt : 1;
        PlayerData.Instance.SPower = N["SPower"].AsInt > 0 ? N["SPower"].AsInt : 0;
        PlayerData.Instance.APower = N["APower"].AsInt > 0 ? N["APower"].AsInt : 0;
        PlayerData.Instance.WPower = N["WPower"].AsInt > 0 ? N["WPower"].AsInt : 0;
        PlayerData.Instance.DPower = N["DPower"].AsInt > 0 ? N["DPower"].AsInt : 0;

        PlayerData.Instance.KSwordLV = N["KSwordLV"].AsInt > 0 ? N["KSwordLV"].AsInt : 0;
        PlayerData.Instance.SSwordLV = N["SSwordLV"].AsInt > 0 ? N["SSwordLV"].AsInt : 0;
        PlayerData.Instance.ASwordLV = N["ASwordLV"].AsInt > 0 ? N["ASwordLV"].AsInt : 0;
        PlayerData.Instance.WSwordLV = N["WSwordLV"].AsInt > 0 ? N["WSwordLV"].AsInt : 0;
        PlayerData.Instance.DSwordLV = N["DSwordLV"].AsInt > 0 ? N["DSwordLV"].AsInt : 0;

        PlayerData.Instance.KWeaponLV = N["KWeaponLV"].AsInt > 0 ? N["KWeaponLV"].AsInt : 0;
        PlayerData.Instance.SWeaponLV = N["SWeaponLV"].AsInt > 0 ? N["SWeaponLV"].AsInt : 0;
        PlayerData.Instance.AWeaponLV = N["AWeaponLV"].AsInt > 0 ? N["AWeaponLV"].AsInt : 0;
        PlayerData.Instance.WWeaponLV = N["WWeaponLV"].AsInt > 0 ? N["WWeaponLV"].AsInt : 0;
        PlayerData.Instance.DWeaponLV = N["DWeaponLV"].AsInt > 0 ? N["DWeaponLV"].AsInt : 0;

        // A true value from the server is kept, and anything else stores false.
        PlayerData.Instance.KDieflag = N["KDieflag"].AsBool ? N["KDieflag"].AsBool : false;
        PlayerData.Instance.SDieflag = N["SDieflag"].AsBool ? N["SDieflag"].AsBool : false;
        PlayerData.Instance.ADieflag = N["ADieflag"].AsBool ? N["ADieflag"].AsBool : false;
        PlayerData.Instance.WDieflag = N["WDieflag"].AsBool ? N["WDieflag"].AsBool : false;
        PlayerData.Instance.DDieflag = N["DDieflag"].AsBool ? N["DDieflag"].AsBool : false;

        // Gold, Key and TotalKey are read as doubles and Dia as an int, each clamped at 0.
        PlayerData.Instance.Gold = N["Gold"].AsDouble > 0 ? N["Gold"].AsDouble : 0;
        PlayerData.Instance.Dia = N["Dia"].AsInt > 0 ? N["Dia"].AsInt : 0;
        PlayerData.Instance.Key = N["Key"].AsDouble > 0 ? N["Key"].AsDouble : 0;
        PlayerData.Instance.TotalKey = N["TotalKey"].AsDouble > 0 ? N["TotalKey"].AsDouble : 0;
        PlayerData.Instance.EnemyNumber = N["EnemyNumber"].AsInt > 0 ? N["EnemyNumber"].AsInt : 0;
        // Rebirth falls back to 1, not 0.
        PlayerData.Instance.Rebirth = N["Rebirth"].AsInt > 0 ? N["Rebirth"].AsInt : 1;
        // The three stage fields use > 1 rather than > 0, so a server value of 0 or 1 stores 1.
        // This means the stored stage is never below 1.
        PlayerData.Instance.Stage = N["Stage"].AsInt > 1 ? N["Stage"].AsInt : 1;
        PlayerData.Instance.InitStage = N["InitStage"].AsInt > 1 ? N["InitStage"].AsInt : 1;
        PlayerData.Instance.BestStage = N["BestStage"].AsInt > 1 ? N["BestStage"].AsInt : 1;
        PlayerData.Instance.Honor = N["Honor"].AsInt > 0 ? N["Honor"].AsInt : 0;
        PlayerData.Instance.MagicPowder = N["MagicPowder"].AsInt > 0 ? N["MagicPowder"].AsInt : 0;
        PlayerData.Instance.PlayTime = N["PlayTime"].AsFloat > 0 ? N["PlayTime"].AsFloat : 0;
        PlayerData.Instance.AttendDate = N["AttendDate"].AsInt > 0 ? N["AttendDate"].AsInt : 0;
        // BokgiCnt falls back to -1, so a server 0 is stored as -1, not 0.
        PlayerData.Instance.BokgiCnt = N["BokgiCnt"].AsInt > 0 ? N["BokgiCnt"].AsInt : -1;
        // The server string is kept unless StringManager.Compare reports it matches "0,0,0", in
        // which case that literal is stored.
        PlayerData.Instance.SavedDate = !CSingleton<StringManager>.Instance.Compare(N["SavedDate"].Value, "0,0,0") ? N["SavedDate"].Value : "0,0,0";
        PlayerData.Instance.TeamSkill1 = N["TeamSkill1"].AsInt > 0 ? N["TeamSkill1"].AsInt : 0;
        PlayerData.Instance.TeamSkill2 = N["TeamSkill2"].AsInt > 0 ? N["TeamSkill2"].AsInt : 0;
        PlayerData.Instance.TeamSkill3 = N["TeamSkill3"].AsInt > 0 ? N["TeamSkill3"].AsInt : 0;
        // The growup_pack1 value is stored in Bitflag_growup. growup_pack2 to growup_pack4 go to
        // GrowUpPack2 to GrowUpPack4.
        PlayerData.Instance.Bitflag_growup = N["growup_pack1"].AsInt > 0 ? N["growup_pack1"].AsInt : 0;
        PlayerData.Instance.AttendLV = N["attend_lv"].AsInt > 0 ? N["attend_lv"].AsInt : 0;
        PlayerData.Instance.GrowUpPack2 = N["growup_pack2"].AsInt > 0 ? N["growup_pack2"].AsInt : 0;
        PlayerData.Instance.GrowUpPack3 = N["growup_pack3"].AsInt > 0 ? N["growup_pack3"].AsInt : 0;
        PlayerData.Instance.GrowUpPack4 = N["growup_pack4"].AsInt > 0 ? N["growup_pack4"].AsInt : 0;

        // Material slots start at index 1, so m_Material[0] is not touched here. Each server value
        // is written to its Ingredient_i pref first and then read back from the pref, clamped at
        // 0.
        for (ObscuredInt i = 1; i < PlayerData.Instance.m_Material.Length; i++)
        {
            ObscuredString N_Key = "Ingredient_" + i.ToString();
            ObscuredPrefs.SetInt(N_Key, N[N_Key].AsInt);
            PlayerData.Instance.m_Material[i] = ObscuredPrefs.GetInt(N_Key) > 0 ? ObscuredPrefs.GetInt(N_Key) : 0;
        }
        // Catalyst indices are 0-based in the array but 1-based in the key, so m_Catal[0] comes
        // from Catalyst_1. The pref stores the raw server value, and only the array copy is
        // clamped.
        for (ObscuredInt i = 0; i < PlayerData.Instance.m_Catal.Length; i++)
        {
            ObscuredString N_Key = "Catalyst_" + (i + 1).ToString();
            ObscuredPrefs.SetInt(N_Key, N[N_Key].AsInt);
            PlayerData.Instance.m_Catal[i] = N[N_Key].AsInt > 0 ? N[N_Key].AsInt : 0;
        }

        // The mission pref and the in-memory quest list are both cleared before either branch
        // below rebuilds them.
        ObscuredPrefs.DeleteKey("MissionData");
        if (GameDataManager.m_UserQuestList.Count > 0)
        {
            GameDataManager.m_UserQuestList.Clear();
        }

        // With server missions, each entry is serialized as "type_no_cnt_ready_open_step" and
        // passed to SetUserQuest. Without them, a default set is built locally.
        if (N["mission_list"].Count > 0)
        {
            ObscuredString save = string.Empty;
            // This holds every mission number seen so far, across all groups up to and including
            // the current one. It fills before the current group is serialized, so a remapped
            // number can match any of them.
            List<ObscuredInt> rand_nos = new List<ObscuredInt>();
            for (ObscuredInt i = 0; i < N["mission_list"].Count; i++)
            {
                for (ObscuredInt j = 0; j < N["mission_list"][i].Count; j++)
                {
                    rand_nos.Add(N["mission_list"][i][j]["no"].AsInt);
                }

                // The group is walked a second time after its numbers were collected into
                // rand_nos.
                for (ObscuredInt j = 0; j < N["mission_list"][i].Count; j++)
                {
                    ObscuredString type = N["mission_list"][i][j]["type"].Value;
                    ObscuredInt no = N["mission_list"][i][j]["no"].AsInt;
                    ObscuredInt cnt = N["mission_list"][i][j]["cnt"].AsInt;
                    ObscuredInt ready = N["mission_list"][i][j]["ready"].AsInt;
                    ObscuredInt open = N["mission_list"][i][j]["open"].AsInt;
                    ObscuredInt step = N["mission_list"][i][j]["step"].AsInt;

                    // A weekly ("W") mission numbered above 11 is renumbered with a random value
                    // from 4..11 (Range's upper bound of 12 is excluded). The draw repeats until
                    // the value is one already present in rand_nos.
                    if (CSingleton<StringManager>.Instance.Compare(type, "W") && no > 11)
                    {
                        no = UnityEngine.Random.Range(4, 12);
                        while (!rand_nos.Exists(args => args == no))
                        {
                            no = UnityEngine.Random.Range(4, 12);
                        }
                    }

                    // Each entry ends with a comma, and the trim below removes the last one.
                    save = save + type + "_" + no + "_" + cnt + "_" + ready + "_" + open + "_" + step + ",";
                }
            }
            if (save.ToString().Length > 0)
            {
                save = save.ToString().Substring(0, save.ToString().Length - 1);
            }
            ObscuredPrefs.SetString("MissionData", save);
            // The mileage and best-stage fields are only set inside this callback, so they are
            // assigned whenever SetUserQuest invokes it. BestStage was already loaded above.
            GameDataManager.SetUserQuest(args =>
            {
                DataManager.Instance.CompleteSpecialMission = N["mileage_open"].AsInt;
                DataManager.Instance.Mileage = N["mileage_cnt"].AsInt;
                DataManager.Instance.BestStageForMissions = PlayerData.Instance.BestStage;
            });
        }
        else
        {
            // The default quest list holds six each of types D, W and I, numbered 1 to 6 from
            // GetQuestUnique, followed by every S and M quest that GetQuestByType returns. Each
            // starts with CNT, READY and OPEN at 0 and STEP at 1.
            for (ObscuredInt i = 0; i < 6; i++)
            {
                Quest add_quest = GameDataManager.GetQuestUnique("D", i + 1);
                add_quest.CNT = 0;
                add_quest.READY = 0;
                add_quest.OPEN = 0;
                add_quest.STEP = 1;

                GameDataManager.m_UserQuestList.Add(add_quest);
            }
            for (ObscuredInt i = 0; i < 6; i++)
            {
                Quest add_quest = GameDataManager.GetQuestUnique("W", i + 1);
                add_quest.CNT = 0;
                add_quest.READY = 0;
                add_quest.OPEN = 0;
                add_quest.STEP = 1;
                GameDataManager.m_UserQuestList.Add(add_quest);
            }
            for (ObscuredInt i = 0; i < 6; i++)
            {
                Quest add_quest = GameDataManager.GetQuestUnique("I", i + 1);
                add_quest.CNT = 0;
                add_quest.READY = 0;
                add_quest.OPEN = 0;
                add_quest.STEP = 1;
                GameDataManager.m_UserQuestList.Add(add_quest);
            }
            // The S and M counts come from whatever GetQuestByType returns, so the default list
            // size depends on the quest data.
            List<Quest> l = GameDataManager.GetQuestByType("S");
            for (ObscuredInt i = 0; i < l.Count; i++)
            {
                Quest add_quest = l[i];
                add_quest.CNT = 0;
                add_quest.READY = 0;
                add_quest.OPEN = 0;
                add_quest.STEP = 1;
                GameDataManager.m_UserQuestList.Add(add_quest);
            }
            List<Quest> ll = GameDataManager.GetQuestByType("M");
            for (ObscuredInt i = 0; i < ll.Count; i++)
            {
                Quest add_quest = ll[i];
                add_quest.CNT = 0;
                add_quest.READY = 0;
                add_quest.OPEN = 0;
                add_quest.STEP = 1;
                GameDataManager.m_UserQuestList.Add(add_quest);
            }

            // The default list is serialized in the same six-field format as the server branch,
            // with commas only between entries.
            ObscuredString save = string.Empty;
            for (ObscuredInt i = 0; i < GameDataManager.m_UserQuestList.Count; i++)
            {
                save += $"{GameDataManager.m_UserQuestList[i].TYPE}_{GameDataManager.m_UserQuestList[i].NO}_{GameDataManager.m_UserQuestList[i].CNT}_{GameDataManager.m_UserQuestList[i].READY}_{GameDataManager.m_UserQuestList[i].OPEN}_{GameDataManager.m_UserQuestList[i].STEP}";
                if (i < GameDataManager.m_UserQuestList.Count - 1)
                {
                    save += ",";
                }
            }
            ObscuredPrefs.SetString("MissionData", save);

            // Unlike the server branch, these mission fields are set directly and at once, with
            // mileage and special-mission progress starting at 0.
            DataManager.Instance.CompleteSpecialMission = 0;
            DataManager.Instance.Mileage = 0;
            DataManager.Instance.BestStageForMissions = PlayerData.Instance.BestStage;
        }

        // The server booleans for MonsetNum1 through MonsetNum155 are copied into prefs under the
        // same key names.
        for (int i = 1; i <= 155; i++)
        {
            ObscuredString key = $"MonsetNum{i}";
            ObscuredPrefs.SetBool(key, N[key].AsBool);

            // RedBtnNum keys exist only for indices 87 to 155, so lower indices write no RedBtnNum
            // pref.
            if (i >= 87 && i <= 155)
            {
                ObscuredString skey = $"RedBtnNum{i}";
                ObscuredPrefs.SetBool(skey, N[skey].AsBool);
            }
        }

        // Like the line above, these fields and the relic levels keep the server value only when
        // it is positive, and otherwise store 0.
        PlayerData.Instance.Tuto = N["Tuto"].AsInt > 0 ? N["Tuto"].AsInt : 0;
        PlayerData.Instance.VipState = N["VipState"].AsInt > 0 ? N["VipState"].AsInt : 0;
        PlayerData.Instance.VipTime1 = N["VipTime1"].AsInt > 0 ? N["VipTime1"].AsInt : 0;
        PlayerData.Instance.NewTuto = N["NewTuto"].AsInt > 0 ? N["NewTuto"].AsInt : 0;
        PlayerData.Instance.GrowUpPack = N["GrowUpPack"].AsInt > 0 ? N["GrowUpPack"].AsInt : 0;
        PlayerData.Instance.SpecialState = N["SpecialState"].AsInt > 0 ? N["SpecialState"].AsInt : 0;

        PlayerData.Instance.Relic1 = N["Relic1"].AsInt > 0 ? N["Relic1"].AsInt : 0;
        PlayerData.Instance.Relic2 = N["Relic2"].AsInt > 0 ? N["Relic2"].AsInt : 0;
        PlayerData.Instance.Relic3 = N["Relic3"].AsInt > 0 ? N["Relic3"].AsInt : 0;
        PlayerData.Instance.Relic4 = N["Relic4"].AsInt > 0 ? N["Relic4"].AsInt : 0;
        PlayerData.Instance.Relic5 = N["Relic5"].AsInt > 0 ? N["Relic5"].AsInt : 0;
        PlayerData.Instance.Relic6 = N["Relic6"].AsInt > 0 ? N["Relic6"].AsInt : 0;
        PlayerData.Instance.Relic7 = N["Relic7"].AsInt > 0 ? N["Relic7"].AsInt : 0;
        PlayerData.Instance.Relic8 = N["Relic8"].AsInt > 0 ? N["Relic8"].AsInt : 0;
        PlayerData.Instance.Relic9 = N["Relic9"].AsInt > 0 ? N["Relic9"].AsInt : 0;
        PlayerData.Instance.Relic10 = N["Relic10"].AsInt > 0 ? N["Relic10"].AsInt : 0;
        PlayerData.Instance.Relic11 = N["Relic11"].AsInt > 0 ? N["Relic11"].AsInt : 0;
        PlayerData.Instance.Relic12 = N["Relic12"].AsInt > 0 ? N["Relic12"].AsInt : 0;
        PlayerData.Instance.Relic13 = N["Relic13"].AsInt > 0 ? N["Relic13"].AsInt : 0;
        PlayerData.Instance.Relic14 = N["Relic14"].AsInt > 0 ? N["Relic14"].AsInt : 0;
        PlayerData.Instance.Relic15 = N["Relic15"].AsInt > 0 ? N["Relic15"].AsInt : 0;
        PlayerData.Instance.Relic16 = N["Relic16"].AsInt > 0 ? N["Relic16"].AsInt : 0;
        PlayerData.Instance.Relic17 = N["Relic17"].AsInt > 0 ? N["Relic17"].AsInt : 0;
        PlayerData.Instance.Relic18 = N["Relic18"].AsInt > 0 ? N["Relic18"].AsInt : 0;
        PlayerData.Instance.Relic19 = N["Relic19"].AsInt > 0 ? N["Relic19"].AsInt : 0;
        PlayerData.Instance.Relic20 = N["Relic20"].AsInt > 0 ? N["Relic20"].AsInt : 0;
        PlayerData.Instance.Relic21 = N["Relic21"].AsInt > 0 ? N["Relic21"].AsInt : 0;
        PlayerData.Instance.Relic22 = N["Relic22"].AsInt > 0 ? N["Relic22"].AsInt : 0;
        PlayerData.Instance.Relic23 = N["Relic23"].AsInt > 0 ? N["Relic23"].AsInt : 0;
        PlayerData.Instance.Relic24 = N["Relic24"].AsInt > 0 ? N["Relic24"].AsInt : 0;
        PlayerData.Instance.Relic25 = N["Relic25"].AsInt > 0 ? N["Relic25"].AsInt : 0;
        PlayerData.Instance.Relic26 = N["Relic26"].AsInt > 0 ? N["Relic26"].AsInt : 0;

        // Only the sequence numbers listed here are loaded. There is no RelicSequence field for 1,
        // 2, 4, 5, 6 or 8 in this method.
        PlayerData.Instance.RelicSequence_3 = N["RelicSequence_3"].AsInt > 0 ? N["RelicSequence_3"].AsInt : 0;
        PlayerData.Instance.RelicSequence_7 = N["RelicSequence_7"].AsInt > 0 ? N["RelicSequence_7"].AsInt : 0;
        PlayerData.Instance.RelicSequence_9 = N["RelicSequence_9"].AsInt > 0 ? N["RelicSequence_9"].AsInt : 0;
        PlayerData.Instance.RelicSequence_10 = N["RelicSequence_10"].AsInt > 0 ? N["RelicSequence_10"].AsInt : 0;
        PlayerData.Instance.RelicSequence_11 = N["RelicSequence_11"].AsInt > 0 ? N["RelicSequence_11"].AsInt : 0;
        PlayerData.Instance.RelicSequence_12 = N["RelicSequence_12"].AsInt > 0 ? N["RelicSequence_12"].AsInt : 0;
        PlayerData.Instance.RelicSequence_13 = N["RelicSequence_13"].AsInt > 0 ? N["RelicSequence_13"].AsInt : 0;
        PlayerData.Instance.RelicSequence_14 = N["RelicSequence_14"].AsInt > 0 ? N["RelicSequence_14"].AsInt : 0;
        PlayerData.Instance.RelicSequence_15 = N["RelicSequence_15"].AsInt > 0 ? N["RelicSequence_15"].AsInt : 0;
        PlayerData.Instance.RelicSequence_16 = N["RelicSequence_16"].AsInt > 0 ? N["RelicSequence_16"].AsInt : 0;
        PlayerData.Instance.RelicSequence_17 = N["RelicSequence_17"].AsInt > 0 ? N["RelicSequence_17"].AsInt : 0;
        PlayerData.Instance.RelicSequence_18 = N["RelicSequence_18"].AsInt > 0 ? N["RelicSequence_18"].AsInt : 0;
        PlayerData.Instance.RelicSequence_19 = N["RelicSequence_19"].AsInt > 0 ? N["RelicSequence_19"].AsInt : 0;
        PlayerData.Instance.RelicSequence_20 = N["RelicSequence_20"].AsInt > 0 ? N["RelicSequence_20"].AsInt : 0;
        PlayerData.Instance.RelicSequence_21 = N["RelicSequence_21"].AsInt > 0 ? N["RelicSequence_21"].AsInt : 0;
        PlayerData.Instance.RelicSequence_22 = N["RelicSequence_22"].AsInt > 0 ? N["RelicSequence_22"].AsInt : 0;
        PlayerData.Instance.RelicSequence_23 = N["RelicSequence_23"].AsInt > 0 ? N["RelicSequence_23"].AsInt : 0;
        PlayerData.Instance.RelicSequence_24 = N["RelicSequence_24"].AsInt > 0 ? N["RelicSequence_24"].AsInt : 0;
        PlayerData.Instance.RelicSequence_25 = N["RelicSequence_25"].AsInt > 0 ? N["RelicSequence_25"].AsInt : 0;
        PlayerData.Instance.RelicSequence_26 = N["RelicSequence_26"].AsInt > 0 ? N["RelicSequence_26"].AsInt : 0;

        // A true value from the server is kept, and anything else stores false.
        PlayerData.Instance.RelicSetFlag = N["RelicSetFlag"].AsBool ? N["RelicSetFlag"].AsBool : false;
        // If StringManager.Compare reports the server value equals an empty string, string.Empty
        // is stored, and otherwise the raw value.
        PlayerData.Instance.RelicArry = CSingleton<StringManager>.Instance.Compare(N["RelicArry"].Value, string.Empty) ? string.Empty : N["RelicArry"].Value;
        // Splitting on ',' turns "3,1,2" into {"3","1","2"}. An empty RelicArry gives a
        // one-element array holding an empty string, not an empty array.
        PlayerData.Instance.LoadRelicArry = (PlayerData.Instance.RelicArry.ToString()).Split(',');

        // The play-statistics counters are each clamped at 0. Wait time is read as a float and the
        // kill and clear counts as ints.
        PlayerData.Instance.TotalWaitTime = N["total_wait_time"].AsFloat > 0 ? N["total_wait_time"].AsFloat : 0;
        PlayerData.Instance.KillNormalMonster = N["kill_normal_monster"].AsInt > 0 ? N["kill_normal_monster"].AsInt : 0;
        PlayerData.Instance.KillBossMonster = N["kill_boss_monster"].AsInt > 0 ? N["kill_boss_monster"].AsInt : 0;
        PlayerData.Instance.TotalAllDie = N["total_alldie"].AsInt > 0 ? N["total_alldie"].AsInt : 0;
        PlayerData.Instance.TotalBangchi = N["clear_solo"].AsInt > 0 ? N["clear_solo"].AsInt : 0;

        PlayerData.Instance.RouletteFree = N["roulette_free"].AsInt > 0 ? N["roulette_free"].AsInt : 0;

        PlayerData.Instance.Item3 = N["Item3"].AsInt > 0 ? N["Item3"].AsInt : 0;
        PlayerData.Instance.Item4 = N["Item4"].AsInt > 0 ? N["Item4"].AsInt : 0;
        PlayerData.Instance.Item5 = N["Item5"].AsInt > 0 ? N["Item5"].AsInt : 0;
        PlayerData.Instance.Item7 = N["Item7"].AsInt > 0 ? N["Item7"].AsInt : 0;
        PlayerData.Instance.Item10 = N["Item10"].AsInt > 0 ? N["Item10"].AsInt : 0;
        PlayerData.Instance.Item11 = N["Item11"].AsInt > 0 ? N["Item11"].AsInt : 0;

        PlayerData.Instance.Bufftime2 = N["Bufftime2"].AsFloat > 0 ? N["Bufftime2"].AsFloat : 0;
        PlayerData.Instance.Bufftime3 = N["Bufftime3"].AsFloat > 0 ? N["Bufftime3"].AsFloat : 0;
        PlayerData.Instance.Bufftime4 = N["Bufftime4"].AsFloat > 0 ? N["Bufftime4"].AsFloat : 0;
        PlayerData.Instance.ItemCnt1 = N["ItemCnt1"].AsInt > 0 ? N["ItemCnt1"].AsInt : 0;
        PlayerData.Instance.ItemCnt2 = N["ItemCnt2"].AsInt > 0 ? N["ItemCnt2"].AsInt : 0;
        PlayerData.Instance.ItemCnt3 = N["ItemCnt3"].AsInt > 0 ? N["ItemCnt3"].AsInt : 0;
        PlayerData.Instance.ItemCnt4 = N["ItemCnt4"].AsInt > 0 ? N["ItemCnt4"].AsInt : 0;
        PlayerData.Instance.ItemCnt5 = N["ItemCnt5"].AsInt > 0 ? N["ItemCnt5"].AsInt : 0;
        PlayerData.Instance.ItemCnt6 = N["ItemCnt6"].AsInt > 0 ? N["ItemCnt6"].AsInt : 0;
        PlayerData.Instance.ItemCnt7 = N["ItemCnt7"].AsInt > 0 ? N["ItemCnt7"].AsInt : 0;

        // Attendance falls back to 1, not 0, so the stored value is at least 1.
        PlayerData.Instance.AttendValue = N["attend"].AsInt > 1 ? N["attend"].AsInt : 1;
        PlayerData.Instance.AcquireValue = N["acquire"].AsInt > 0 ? N["acquire"].AsInt : 0;

        PlayerData.Instance.Get = 0;
        // True only when the prologue field equals "Y" according to StringManager.Compare.
        PlayerData.Instance.StoryPrologue = CSingleton<StringManager>.Instance.Compare(N["prologue"].Value, "Y") ? true : false;

        // Stored on DataManager rather than PlayerData, clamped at 0.
        DataManager.Instance.m_PackageRebirthCtn = N["rebirth_cnt"].AsInt > 0 ? N["rebirth_cnt"].AsInt : 0;

        // The three package1 values are stored under 1-based keys package1_1 to package1_3, each
        // clamped at 0.
        ObscuredPrefs.SetInt("package1_1", N["package1"][0].AsInt > 0 ? N["package1"][0].AsInt : 0);
        ObscuredPrefs.SetInt("package1_2", N["package1"][1].AsInt > 0 ? N["package1"][1].AsInt : 0);
        ObscuredPrefs.SetInt("package1_3", N["package1"][2].AsInt > 0 ? N["package1"][2].AsInt : 0);

        // The purchase-flag lists are read back from the prefs just written, so their contents
        // match the clamped values.
        if (DataManager.Instance.m_OncePackagePurchaseFlag.Count > 0)
        {
            DataManager.Instance.m_OncePackagePurchaseFlag.Clear();
        }
        DataManager.Instance.m_OncePackagePurchaseFlag.Add(ObscuredPrefs.GetInt("package1_1", 0));
        if (DataManager.Instance.m_OncePackagePurchaseFlag.Count > 0)
        {
            DataManager.Instance.m_OncePackagePurchaseFlag.Clear();
        }
        DataManager.Instance.m_OncePackagePurchaseFlag.Add(ObscuredPrefs.GetInt("package1_2", 0));
        // The third package1 value goes into a single int field rather than a list.
        DataManager.Instance.m_OncePackagePurchaseFlag2 = ObscuredPrefs.GetInt("package1_3", 0);
        if (DataManager.Instance.m_OncePackagePurchaseFlag3.Count > 0)
        {
            DataManager.Instance.m_OncePackagePurchaseFlag3.Clear();
        }
        // The package2 values are written to keys package2_1 to package2_3, clamped, then read
        // back into m_OncePackagePurchaseFlag3 in that order. The list was cleared first, so it
        // ends with exactly three entries.
        for (int i = 0; i < 3; i++)
        {
            ObscuredString key = "package2_" + (i + 1);
            ObscuredPrefs.SetInt(key, N["package2"][i].AsInt > 0 ? N["package2"][i].AsInt : 0);
            DataManager.Instance.m_OncePackagePurchaseFlag3.Add(ObscuredPrefs.GetInt(key));
        }
        if (DataManager.Instance.m_OncePackageTournamentFlag.Count > 0)
        {
            DataManager.Instance.m_OncePackageTournamentFlag.Clear();
        }
        // The same pattern is used for package4: the clamped values are written to keys package4_1
        // to package4_3 and appended to the tournament flag list, which was cleared first.
        for (int i = 0; i < 3; i++)
        {
            ObscuredString key = "package4_" + (i + 1);
            ObscuredPrefs.SetInt(key, N["package4"][i].AsInt > 0 ? N["package4"][i].AsInt : 0);
            DataManager.Instance.m_OncePackageTournamentFlag.Add(ObscuredPrefs.GetInt(key));
        }

        // Three zero entries are appended to each of the rebirth-buy and buff-buy lists. They are
        // not taken from N.
        for (int i = 0; i < 3; i++)
        {
            DataManager.Instance.m_RebirthBuy.Add(0);
            DataManager.Instance.m_BuffBuy.Add(0);
        }
        // The best single-play stage falls back to 1. The ended marker is always reset to 0.
        DataManager.Instance.BangchiMaxStage = N["single_best_stage"].AsInt > 0 ? N["single_best_stage"].AsInt : 1;
        DataManager.Instance.BangchiEnded = 0;

        // The server key PTsave is stored in PlayerData.PTsvae. Both saved times are clamped at 0.
        PlayerData.Instance.PTsvae = N["PTsave"].AsFloat > 0 ? N["PTsave"].AsFloat : 0;
        PlayerData.Instance.BTsave = N["BTsave"].AsFloat > 0 ? N["BTsave"].AsFloat : 0;

        // All five free-pet flags are reset to false locally on every load.
        ObscuredPrefs.SetBool("FreeKpetGet", false);
        ObscuredPrefs.SetBool("FreeSpetGet", false);
        ObscuredPrefs.SetBool("FreeApetGet", false);
        ObscuredPrefs.SetBool("FreeWpetGet", false);
        ObscuredPrefs.SetBool("FreeDpetGet", false);

        // This value comes from local prefs with a default of 0, not from the server record.
        PlayerData.Instance.m_StoyOneView = ObscuredPrefs.GetInt("StoyOneView", 0);

        PlayerData.Instance.WeekMissionTime = N["weekly_timer"].AsInt > 0 ? N["weekly_timer"].AsInt : 0;

        // Each of these GameDataManager setters is called with true after the player fields above
        // are loaded. Pet-shop and relic data are always refreshed here, in both accessory and
        // mission branches.
        GameDataManager.SetPetShopData(true);
        GameDataManager.SetAncientRelicDataList(true);
        GameDataManager.SetLegendRelicDataList(true);
        // The remaining ad rebirths are always reset to 5 and the rebirth pref set to true,
        // whatever the server holds.
        DataManager.Instance.RemainADRebirth = 5;
        ObscuredPrefs.SetBool("RebirthFlag", true);

        // The loop is bounded by NowArmorIdx.Length but also writes NowArmorFlag, NowSwordIdx and
        // NowSwordFlag, so all four arrays must be at least that long.
        for (ObscuredInt i = 0; i < PlayerData.Instance.NowArmorIdx.Length; i++)
        {
            PlayerData.Instance.NowArmorIdx[i] = 0;
            PlayerData.Instance.NowArmorFlag[i] = false;
            PlayerData.Instance.NowSwordIdx[i] = 0;
            PlayerData.Instance.NowSwordFlag[i] = false;
        }

        // Timers, special reward text and play/neglect time parts are zeroed for the new session.
        DataManager.Instance.m_LoadTime = 0;
        DataManager.Instance.OffLineTime = 0;
        // The country code path is taken from the local selected_nation pref, or an empty string
        // if that key is unset.
        DataManager.Instance.m_CountryCodePath = ObscuredPrefs.GetString("selected_nation", string.Empty);
        DataManager.Instance.m_RouletteTimer = 0;
        DataManager.Instance.m_SpecialRewardValue = string.Empty;
        DataManager.Instance.m_PlayTimeDay = 0;
        DataManager.Instance.m_PlayTimeHour = 0;
        DataManager.Instance.m_PlayTimeMinute = 0;
        DataManager.Instance.m_NeglectTimeDay = 0;
        DataManager.Instance.m_NeglectTimeHour = 0;
        DataManager.Instance.m_NeglectTimeMinute = 0;
        ObscuredPrefs.GetBool("ingretuto", false);

        // The auto-login flag and SYSTEM_FLAG are set near the end, after all server data has been
        // applied.
        PlayerData.Instance.LoginAutoActive = true;
        PlayerData.Instance.SYSTEM_FLAG = 1;

        // The callback is skipped when null and otherwise runs as the last step of the method.
        if (action != null)
        {
            action.Invoke();
        }
    }
}
