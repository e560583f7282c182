/*
 * Loads the game's fixed tables from XML resources into static lists, rebuilds per-player progress
 * such as missions, owned accessories, relic levels and pet ownership from ObscuredPrefs strings,
 * and answers lookups over both. GetData clears the catalog lists and reloads them in a fixed
 * sequence. The methods that merge saved progress with a catalog (SetUserQuest, SetPetShopData,
 * SetAncientRelicDataList, SetLegendRelicDataList) read those catalogs, so they must run after it.
 * Saved progress is comma-separated records with underscore-joined fields, and each method that
 * changes such a list rewrites the whole string at once. Some of the state it fills lives in the
 * DataManager and PlayerData singletons rather than in this class.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Every member is static, so the lists below are shared process-wide and outlive any one instance.
/// The MonoBehaviour base and the empty constructor add nothing to that shared state; callers use
/// the class by name.
/// </summary>
public class GameDataManager : MonoBehaviour
{
    
    /// <summary>
    /// Scratch slot for whichever atlas GetMaterialPath loaded last. It is reassigned on every
    /// call, so it does not cache anything between calls.
    /// </summary>
    private static UIAtlas m_Atlas = null;
    

    /// <summary>
    /// Filled by SetMonsters from the Monster_Normal table in file order. Lookups scan it linearly
    /// and return the first match.
    /// </summary>
    private static List<Monster> m_NormalMonsterList = new List<Monster>();
    /// <summary>
    /// Filled from Monster_Special. These entries also carry place, diamond reward and
    /// dropped-material fields that normal monsters leave unset.
    /// </summary>
    private static List<Monster> m_SpecialMonsterList = new List<Monster>();

    /// <summary>
    /// Material catalog, held in XML order until GetMaterialsBySysNo sorts it in place. After that
    /// first call, every reader sees SYSNO order, including callers of GetMaterials.
    /// </summary>
    private static List<Materials> m_MaterialList = new List<Materials>();

    /// <summary>
    /// Quest catalog loaded by SetQuest. SetUserQuest and CreateMission copy names, goals and
    /// rewards from it by type and number.
    /// </summary>
    private static List<Quest> m_QuestList = new List<Quest>();
    /// <summary>
    /// The player's live missions. Position matters: the default layout is six D, six W, six I,
    /// then all S and all M entries. CreateMission turns positions into slot numbers, so reordering
    /// this list changes which missions it replaces.
    /// </summary>
    public static List<Quest> m_UserQuestList = new List<Quest>();

    /// <summary>
    /// Three mileage reward tiers appended by SetQuest, highest tier first.
    /// </summary>
    private static List<Mileage> m_MileageList = new List<Mileage>();

    /// <summary>
    /// Roulette catalog. GetRouletteByNo searches it, and it is the draw pool for GetRouletteList.
    /// </summary>
    private static List<Roulette> m_RouletteList = new List<Roulette>();

    /// <summary>
    /// Every sword costume, including the basic ones numbered 0 to 2, for the closet view.
    /// </summary>
    private static List<Costume> m_ClosetCostumeSwordList = new List<Costume>();
    /// <summary>
    /// Every armor costume, including numbers 0 to 2, for the closet view.
    /// </summary>
    private static List<Costume> m_ClosetCostumeArmorList = new List<Costume>();

    /// <summary>
    /// Only sword costumes whose NO is above 2. The same entries also sit in the closet list.
    /// </summary>
    private static List<Costume> m_ShopCostumeSwordList = new List<Costume>();
    /// <summary>
    /// Only armor costumes whose NO is above 2. The same entries also sit in the closet list.
    /// </summary>
    private static List<Costume> m_ShopCostumeArmorList = new List<Costume>();

    private static List<ObscuredString> m_StorybookDictList = new List<ObscuredString>();

    /// <summary>
    /// Twenty-five pet sprite names built by SetPetPathList, five numbered variants per base name.
    /// </summary>
    private static List<ObscuredString> m_PetPathList = new List<ObscuredString>();

    /// <summary>
    /// Relic icon names, cleared and refilled in a fixed order by SetRelicPathList.
    /// </summary>
    private static List<ObscuredString> m_RelicPathList = new List<ObscuredString>();

    private static List<ObscuredString> m_AccessoryPathList = new List<ObscuredString>();

    /// <summary>
    /// Growth pack rows, each with a STAGE key that GetGrowPackAtStage matches exactly.
    /// </summary>
    private static List<Growth> m_GrowPackList = new List<Growth>();

    /// <summary>
    /// Pet skin catalog as string dictionaries with keys no, name and path. The no value stays text
    /// and is parsed again on each lookup.
    /// </summary>
    private static List<Dictionary<string, string>> m_PetShopList = new List<Dictionary<string, string>>();

    /// <summary>
    /// Ancient relic catalog. Its Count sets how many level entries SetAncientRelicDataList writes
    /// back.
    /// </summary>
    private static List<AncientRelic> m_AncientRelicList = new List<AncientRelic>();

    /// <summary>
    /// Legend relic catalog. Its Count is the length that the three legend relic progress lists are
    /// padded to and saved at.
    /// </summary>
    private static List<LegendRelic> m_LegendRelicList = new List<LegendRelic>();

    /// <summary>
    /// Accessory catalog. Each row is identified by the pair SET_NO and ACC_NO; neither number is
    /// unique by itself.
    /// </summary>
    private static List<Accessary> m_AccessaryDataList = new List<Accessary>();

    /// <summary>
    /// Owned accessories as dictionaries with keys set_no, acc_no and lv. They are saved under
    /// AccData as set_acc_lv records separated by commas.
    /// </summary>
    private static List<Dictionary<string, int>> m_UserAccessoryList = new List<Dictionary<string, int>>();

    /// <summary>
    /// Normal monster sprites in number order: index i holds sprite number i + 1. An entry is null
    /// when that resource is missing.
    /// </summary>
    private static List<Sprite> m_NormalMonsterSpriteList = new List<Sprite>();
    /// <summary>
    /// Special monster sprites, indexed the same way as the normal list.
    /// </summary>
    private static List<Sprite> m_SpecialMonsterSpriteList = new List<Sprite>();

    /// <summary>
    /// Personal tournament reward bands, each with an inclusive rank range from start_idx to
    /// end_idx.
    /// </summary>
    private static List<Dictionary<string, int>> m_TournamentPersonalRewardList = new List<Dictionary<string, int>>();
    /// <summary>
    /// Team tournament rewards, matched on an exact start_idx rank with no range.
    /// </summary>
    private static List<Dictionary<string, int>> m_TournamentTeamRewardList = new List<Dictionary<string, int>>();
    
    
    

    /// <summary>
    /// Set to null after SetUserQuest runs its callback; nothing in this class assigns it a
    /// callback.
    /// </summary>
    private static Action<ObscuredBool> m_Action = null;

    public GameDataManager() { }

    #region MATERIAL
    /// <summary> 
    /// 요리(차원석)재료 리스트 초기설정 
    /// </summary>
    /// <returns></returns>
    public static bool SetMaterials()
    {
        // Each materials node under root becomes one Materials entry. The XmlNode indexer returns
        // null for a missing child element, and the InnerText read then throws, so every row must
        // carry all the fields read below.
        XmlDocument xmlDoc = CSingleton<XMLParseManager>.Instance.Parse("Materials");

        XmlNodeList nodes = xmlDoc.SelectNodes("root/materials");
        
        for (int i = 0; i < nodes.Count; i++)
        {
            XmlNode node = nodes[i];

            Materials material = new Materials();

            // StringManager converts the number text. How it treats text that is not a number is
            // decided there, not here.
            material.NO = CSingleton<StringManager>.Instance.StringToInteger(node["no"].InnerText);
            material.NAME = node["name"].InnerText;
            material.IMAGE = node["image"].InnerText;

            // The children of acquires are kept in document order as CONDITION lines. An empty
            // acquires element yields an empty list, not null.
            XmlNodeList lstCond = node["acquires"].ChildNodes;
            material.CONDITION = new List<ObscuredString>();
            for (int j = 0; j < lstCond.Count; j++)
            {
                XmlNode condNode = lstCond.Item(j);
                material.CONDITION.Add(condNode.InnerText);
            }

            // The comments children become COMMENT lines in the same way, one string per child
            // element.
            XmlNodeList lstComment = node["comments"].ChildNodes;
            material.COMMENT = new List<ObscuredString>();
            for (int j = 0; j < lstComment.Count; j++)
            {
                XmlNode commntNode = lstComment.Item(j);
                material.COMMENT.Add(commntNode.InnerText);
            }

            material.SYSNO = CSingleton<StringManager>.Instance.StringToInteger(node["sysno"].InnerText);
            
            // Entries are appended, never replaced. GetData clears the list before calling this so
            // a reload does not duplicate every material.
            m_MaterialList.Add(material);
        }

        return true;
    }

    public static List<Materials> GetMaterials()
    {
        return m_MaterialList;
    }

    /// <summary>
    /// Sorts the shared list itself rather than a copy, so the returned list is m_MaterialList.
    /// List.Sort is not stable, so materials with equal SYSNO may change their relative order
    /// between calls.
    /// </summary>
    public static List<Materials> GetMaterialsBySysNo()   // 시스템 번호로 정렬된 리스트 출력
    {
        List<Materials> materials = m_MaterialList;
        materials.Sort((x,y)=>
            {
                if (x.SYSNO>y.SYSNO) return 1;
                if (x.SYSNO<y.SYSNO) return -1;
                return 0;
            });
        return materials;

    }

    /// <summary>
    /// Walks the SYSNO-sorted list and keeps only the fixed set of SYSNO values tested below, so
    /// the result is in ascending SYSNO order. For example, materials with SYSNO 3, 5 and 12 yield
    /// a list of 3 and 12, because 5 is not in the set.
    /// </summary>
    public static List<Materials> GetCombineList()                  //합성에 표시되는 재료 리스트를 필터링해서 리턴
    {
        List<Materials> materials = new List<Materials>();
        // Each call to GetMaterialsBySysNo re-sorts the shared list before it is indexed, both in
        // the loop bound and in the element read.
        for (int i = 0; i < GetMaterialsBySysNo().Count; i++)
        {
            Materials mater = GetMaterialsBySysNo()[i];
                            
            if ((int)mater.SYSNO == 3 || (int)mater.SYSNO == 4 || (int)mater.SYSNO == 6 || (int)mater.SYSNO == 7
                || (int)mater.SYSNO == 12 || (int)mater.SYSNO == 13 || (int)mater.SYSNO == 14 || (int)mater.SYSNO == 15
                || (int)mater.SYSNO == 20 || (int)mater.SYSNO == 21 || (int)mater.SYSNO == 22 || (int)mater.SYSNO == 23
                || (int)mater.SYSNO == 31 || (int)mater.SYSNO == 32 || (int)mater.SYSNO == 33 
                || (int)mater.SYSNO == 39 || (int)mater.SYSNO == 40 || (int)mater.SYSNO == 41
                || (int)mater.SYSNO == 34 || (int)mater.SYSNO == 35 || (int)mater.SYSNO == 36
                || (int)mater.SYSNO == 37 || (int)mater.SYSNO == 38 || (int)mater.SYSNO == 42 )
            {
                materials.Add(mater);
            }
         
        }
        return materials;
    }

    /// <summary>
    /// Returns the first entry with that SYSNO, or a newly constructed Materials with default
    /// fields when none matches. A miss therefore does not surface as null; callers detect it by
    /// the default field values.
    /// </summary>
    public static Materials GetMaterialBySysNo(ObscuredInt sysNo)
    {
        Materials material = new Materials();
        List<Materials> materials = GetMaterialsBySysNo();

        for (int i=0; i < materials.Count; i++)
        {
            if (materials[i].SYSNO == sysNo)
            {
                material = materials[i];
                break;
            }
        }
        
        return material;
    }
    #endregion

    #region MONSTER
    /// <summary>
    /// Reads the normal table first, then the special one, appending to each list. It returns true
    /// once both loops finish; a malformed row throws instead of returning false.
    /// </summary>
    public static bool SetMonsters()
    {
        XmlDocument monDoc = CSingleton<XMLParseManager>.Instance.Parse("Monster_Normal");
        
        XmlNodeList monNodes = monDoc.SelectNodes("root/monster");

        
        for (int i = 0; i < monNodes.Count; i++)
        {
            XmlNode node = monNodes[i];

            Monster monster = new Monster();

            monster.NO = CSingleton<StringManager>.Instance.StringToInteger(node["no"].InnerText);
            monster.NAME = node["name"].InnerText;
            // The image text is stored as PATH. The BySysNo lookups later parse this same text as
            // an integer, so for those lookups it must be numeric.
            monster.PATH = node["image"].InnerText;

            m_NormalMonsterList.Add(monster);
        }

        XmlDocument specDoc = CSingleton<XMLParseManager>.Instance.Parse("Monster_Special");

        XmlNodeList specNodes = specDoc.SelectNodes("root/monster");

        for (int i = 0; i < specNodes.Count; i++)
        {
            XmlNode node = specNodes[i];

            Monster monster = new Monster();

            monster.NO = CSingleton<StringManager>.Instance.StringToInteger(node["no"].InnerText);
            monster.NAME = node["name"].InnerText;
            monster.PATH = node["image"].InnerText;
            monster.PLACE = node["place"].InnerText;
            // dia becomes REWARD and material becomes DROP_MATERIAL as integers, while
            // material_cnt is kept as text.
            monster.REWARD = CSingleton<StringManager>.Instance.StringToInteger(node["dia"].InnerText);
            monster.DROP_MATERIAL = CSingleton<StringManager>.Instance.StringToInteger(node["material"].InnerText);
            monster.DROP_MATERIAL_CNT = node["material_cnt"].InnerText;

            m_SpecialMonsterList.Add(monster);
        }
        return true;
    }

    public static List<Monster> GetNormalMonsters()
    {
        return m_NormalMonsterList;
    }
    
    public static List<Monster> GetSpecialMonsters()
    {
        return m_SpecialMonsterList;
    }

    /// <summary>
    /// Linear scan by NO. A miss returns a new empty Monster rather than null, the same as the
    /// other single-item lookups here.
    /// </summary>
    public static Monster GetNormalMonsterByNo(ObscuredInt no)
    {
        Monster monster = new Monster();
        for (int i = 0; i < m_NormalMonsterList.Count; i++)
        {
            if (m_NormalMonsterList[i].NO == no)
            {
                monster = m_NormalMonsterList[i];
                break;
            }
        }
        return monster;
    }

    /// <summary>
    /// Same scan over the special list. Numbers are matched only within this list, so a normal
    /// monster with the same NO is never returned.
    /// </summary>
    public static Monster GetSpecialMonsterByNo(ObscuredInt no)
    {
        Monster monster = new Monster();
        for (int i = 0; i < m_SpecialMonsterList.Count; i++)
        {
            if (m_SpecialMonsterList[i].NO == no)
            {
                monster = m_SpecialMonsterList[i];
                break;
            }
        }
        return monster;
    }

    /// <summary>
    /// Matches on PATH parsed as a number, not on NO: an entry whose image text is 12 is returned
    /// for sysNo 12. PATH is parsed again for each entry on every call.
    /// </summary>
    public static Monster GetNormalMonsterBySysNo(ObscuredInt sysNo)
    {
        Monster monster = new Monster();
        for (int i = 0; i < m_NormalMonsterList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.StringToInteger(m_NormalMonsterList[i].PATH) == sysNo)
            {
                monster = m_NormalMonsterList[i];
                break;
            }
        }
        return monster;
    }

    /// <summary>
    /// Same PATH-as-number match over the special monsters, with a new empty Monster on a miss.
    /// </summary>
    public static Monster GetSpecialMonsterBySysNo(ObscuredInt sysNo)
    {
        Monster monster = new Monster();
        for (int i = 0; i < m_SpecialMonsterList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.StringToInteger(m_SpecialMonsterList[i].PATH) == sysNo)
            {
                monster = m_SpecialMonsterList[i];
                break;
            }
        }
        return monster;
    }
    #endregion

    /// <summary>
    /// Picks the atlas first: numbers below 1, and 18, use Atlas/UIAtlas, and every other number
    /// uses Atlas/UIAtlas2. The switch then maps 0 to 28 to a sprite name. Any other number leaves
    /// the name empty, so no = 35 gets UIAtlas2 and an empty name, and no = -1 gets UIAtlas and an
    /// empty name. Returns the same sprite it was given, after changing it.
    /// </summary>
    public static UISprite GetMaterialPath(UISprite sprite, int no)
    {
        if (no < 1 || no == 18)
        {
            // Resources.Load returns null when no asset exists at the path, and that null is
            // assigned to the sprite's atlas as well.
            m_Atlas = Resources.Load("Atlas/UIAtlas", typeof(UIAtlas)) as UIAtlas;
        }
        else
        {
            m_Atlas = Resources.Load("Atlas/UIAtlas2", typeof(UIAtlas)) as UIAtlas;
        }
        sprite.atlas = m_Atlas;

        string path = string.Empty;

        switch (no)
        {
            case 0: path = "hanger"; break;
            case 1: path = "material_leather"; break;
            case 2: path = "material_bones"; break;
            case 3: path = "material_tail"; break;
            case 4: path = "material_crystal"; break;
            case 5: path = "material_tear"; break;
            case 6: path = "material_fire"; break;
            case 7: path = "material_tooth"; break;
            case 8: path = "material_leaf"; break;
            case 9: path = "material_scales"; break;
            case 10: path = "material_wing"; break;
            case 11: path = "material_soul"; break;
            case 12: path = "material_angelfruit"; break;
            case 13: path = "coin_icon"; break;
            case 14: path = "material_jewel"; break;
            case 15: path = "catalyst_green"; break;
            case 16: path = "catalyst_blue"; break;
            case 17: path = "catalyst_red"; break;
            case 18: path = "treasure"; break;
            case 19: path = "material_beard"; break;
            case 20: path = "material_fuel"; break;
            case 21: path = "material_bone"; break;
            case 22: path = "material_fignose"; break;
            case 23: path = "material_hairball"; break;
            case 24: path = "material_fork"; break;
            case 25: path = "material_tap"; break;
            case 26: path = "material_bread"; break;
            case 27: path = "material_question"; break;
            case 28: path = "DB_off"; break;
            default: break;
        }

        sprite.spriteName = path;

        return sprite;
    }

    #region QUEST
    /// <summary>
    /// Appends every quest row to m_QuestList with READY 0 and STEP 1, then appends the three
    /// mileage tiers. Nothing is cleared here; GetData clears m_QuestList beforehand.
    /// </summary>
    public static void SetQuest()
    {
        XmlDocument xmlDoc = CSingleton<XMLParseManager>.Instance.Parse("Quest");
        
        XmlNodeList nodes = xmlDoc.SelectNodes("root/quest");

        for (int i = 0; i < nodes.Count; i++)
        {
            XmlNode node = nodes[i];

            Quest quest = new Quest();

            quest.NO = CSingleton<StringManager>.Instance.StringToInteger(node["no"].InnerText);
            quest.NAME = node["name"].InnerText;
            quest.TYPE = node["type"].InnerText;
            quest.INFO = node["comment"].InnerText;
            quest.GOAL = CSingleton<StringManager>.Instance.StringToInteger(node["goal"].InnerText);
            quest.G_STEP = CSingleton<StringManager>.Instance.StringToInteger(node["g_step"].InnerText);
            quest.R_TYPE = node["r_type"].InnerText;
            quest.R_CNT = CSingleton<StringManager>.Instance.StringToInteger(node["r_cnt"].InnerText);
            quest.R_STEP = CSingleton<StringManager>.Instance.StringToInteger(node["r_step"].InnerText);
            // Catalog entries start unready at step 1; the default mission layout in SetUserQuest
            // overrides the counters again anyway.
            quest.READY = 0;
            quest.STEP = 1;

            m_QuestList.Add(quest);
        }

        // Parallel arrays: tier i takes honors[i], dias[i] and powders[i]. The first tier is 250
        // honor, 1500 dia and 3000 powder; the last is 30, 200 and 1000.
        ObscuredInt[] honors = { 250, 100, 30 };
        ObscuredInt[] dias = { 1500, 700, 200 };
        ObscuredInt[] powders = { 3000, 2000, 1000 };
        
        for (int i = 0; i < 3; i++)
        {
            Mileage mileage = new Mileage();

            // Every tier gets the same INFO text, the three localized labels joined with commas;
            // only the numbers differ between tiers.
            mileage.INFO = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.GetString("str_honor"), ",", CSingleton<StringManager>.Instance.GetString("str_dia"), ",", CSingleton<StringManager>.Instance.GetString("str_powder"));
            mileage.HONOR = honors[i];
            mileage.DIA = dias[i];
            mileage.POWDER = powders[i];

            m_MileageList.Add(mileage);
        }

    }
    

    public static List<Quest> GetQuest()
    {
        return m_QuestList;
    }

    /// <summary>
    /// Filters the catalog by type first, so the same NO can exist under different types. The first
    /// match wins, and a miss returns a new Quest with default fields, which SetUserQuest would
    /// copy into a live mission.
    /// </summary>
    public static Quest GetQuestUnique(ObscuredString type, ObscuredInt no)
    {
        Quest quest = new Quest();
        List<Quest> quests = GetQuestByType(type);

        for (int i = 0; i < quests.Count; i++)
        {
            if (quests[i].NO == no)
            {
                quest = quests[i];
                break;
            }
        }

        return quest;
    }

    /// <summary>
    /// Builds a new list on each call, in catalog order. Type matching goes through
    /// StringManager.Compare rather than ==.
    /// </summary>
    public static List<Quest> GetQuestByType(ObscuredString type)
    {
        List<Quest> quests = new List<Quest>();

        for (int i = 0; i < m_QuestList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_QuestList[i].TYPE, type))
            {
                quests.Add(m_QuestList[i]);
            }
        }

        return quests;
    }

    /// <summary>
    /// Replaces part of one mission group with randomly chosen catalog quests and resets that
    /// group's counters. It then saves MissionData and stores DataManager's next-Monday time in
    /// PlayerData.WeekMissionTime. Only entries whose TYPE matches are touched.
    /// </summary>
    public static void CreateMission(ObscuredString type)
    {
        List<Quest> typeQuests = GetQuestByType(type);
       

        // Draws three distinct quest numbers from 4 up to the number of catalog quests of this
        // type. Random.Range with int bounds excludes the maximum, so the + 1 makes the count
        // itself reachable: nine W quests give draws from 4 to 9. At least three values must lie
        // in that range for the loop to end.
        List<ObscuredInt> randNos = new List<ObscuredInt>();
        while (randNos.Count < 3)
        {
            ObscuredInt randIdx = UnityEngine.Random.Range(4, typeQuests.Count + 1);
            if (!randNos.Exists(ch => ch == randIdx))
            {
                randNos.Add(randIdx);
            }
        }

        ObscuredInt idx = 0;
        for (int i = 0; i < m_UserQuestList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_UserQuestList[i].TYPE, type))
            {
                Quest userQuest = m_UserQuestList[i];
                // In the default layout, W entries sit at positions 6 to 11, so subtracting 6
                // turns them into slots 0 to 5. D entries already sit at positions 0 to 5 and use
                // their raw position.
                if (CSingleton<StringManager>.Instance.Compare(type, "W") && i > 5)
                {
                    idx = i - 6;
                }
                else
                {
                    idx = i;
                }
               
                // Slots 3 to 5 take new quests: since randNos.Count is 3, slot 3 uses randNos[0]
                // and slot 5 uses randNos[2]. Slots 0 to 2 keep their quest and only have CNT,
                // READY, STEP and OPEN reset.
                if (idx > 2)
                {
                    // The replacement copies the catalog's first-step goal and reward, and STEP
                    // restarts at 1.
                    Quest quest = GetQuestUnique(type, randNos[idx - (randNos.Count)]);
                    userQuest.NO = quest.NO;
                    userQuest.NAME = quest.NAME;
                    userQuest.INFO = quest.INFO;
                    userQuest.GOAL = quest.GOAL;
                    userQuest.G_STEP = quest.G_STEP;
                    userQuest.CNT = 0;
                    userQuest.READY = 0;
                    userQuest.STEP = 1;
                    userQuest.OPEN = 0;
                    userQuest.R_TYPE = quest.R_TYPE;
                    userQuest.R_CNT = quest.R_CNT;
                    userQuest.R_STEP = quest.R_STEP;
                }
                else
                {
                    userQuest.CNT = 0;
                    userQuest.READY = 0;
                    userQuest.STEP = 1;
                    userQuest.OPEN = 0;
                }
                
                // Writes the modified entry back by index, so the list holds the updated values
                // whether Quest is copied on read or shared.
                m_UserQuestList[i] = userQuest;
            }
        }

        // Serializes every mission, not just the changed type, as TYPE_NO_CNT_READY_OPEN_STEP,
        // with a comma after each record.
        ObscuredString quest_list = string.Empty;
        for (int i = 0; i < m_UserQuestList.Count; i++)
        {
            quest_list = CSingleton<StringManager>.Instance.Concat(quest_list, m_UserQuestList[i].TYPE, "_", m_UserQuestList[i].NO.ToString(), "_", m_UserQuestList[i].CNT.ToString(), "_", m_UserQuestList[i].READY.ToString(), "_", m_UserQuestList[i].OPEN.ToString(), "_", m_UserQuestList[i].STEP.ToString(), ",");
        }

        if (quest_list.ToString().Length > 0)
        {
            // Drops the final comma so the stored text has the same shape as the strings the other
            // savers build with a between-items check.
            quest_list = quest_list.ToString().Substring(0, quest_list.ToString().Length - 1);
        }
        ObscuredPrefs.SetString("MissionData", quest_list);
        
        CSingleton<PlayerData>.Instance.WeekMissionTime = CSingleton<DataManager>.Instance.m_NextMondayTime;
        
    }

    /// <summary>
    /// Rebuilds m_UserQuestList from MissionData, or creates the default layout when nothing usable
    /// is stored. It then writes the list back and invokes the callback with true. It reads
    /// m_QuestList through GetQuestUnique, so SetQuest must have run first.
    /// </summary>
    public static void SetUserQuest(Action<ObscuredBool> action)
    {
        if (m_UserQuestList.Count > 0)
        {
            // Starts from an empty list so a repeated call does not stack a second copy of the
            // missions.
            m_UserQuestList.Clear();
        }

        List<ObscuredInt> listRandom = new List<ObscuredInt>();
        // Splitting an empty string returns one empty element, so Length is never 0 here. The
        // stored-string length check below is what actually chooses between restoring and creating
        // defaults.
        string[] mission_data = ObscuredPrefs.GetString("MissionData").Split(',');

        if (mission_data.Length > 0 && ((string)ObscuredPrefs.GetString("MissionData")).Length > 0)
        {
            
            // A first pass collects every saved quest number, so the repair below can choose a
            // number that already appears somewhere in the save.
            for (int i = 0; i < mission_data.Length; i++)
            {
                // Each record must have at least six underscore-separated fields; a shorter record
                // makes the index reads throw.
                string[] remission = mission_data[i].Split('_');
                listRandom.Add(CSingleton<StringManager>.Instance.StringToInteger(remission[1]));
            }
            
            for (int i = 0; i < mission_data.Length; i++)
            {
                string[] missions = mission_data[i].Split('_');
                Quest quest = new Quest();
                ObscuredString type = missions[0];
                ObscuredInt no = CSingleton<StringManager>.Instance.StringToInteger(missions[1]);
                ObscuredInt cnt = CSingleton<StringManager>.Instance.StringToInteger(missions[2]);
                ObscuredInt ready = CSingleton<StringManager>.Instance.StringToInteger(missions[3]);
                ObscuredInt open = CSingleton<StringManager>.Instance.StringToInteger(missions[4]);
                ObscuredInt step = CSingleton<StringManager>.Instance.StringToInteger(missions[5]);
                
                // A W record whose number is outside 1 to 11 gets a new number from 4 to 11 (Range
                // excludes 12). The number is redrawn until it equals one of the numbers collected
                // in the first pass.
                if (CSingleton<StringManager>.Instance.Compare(type, "W"))
                {
                    if (no > 11 || no <= 0)
                    {
                        no = UnityEngine.Random.Range(4, 12);

                        while (!listRandom.Exists(args => args == no))
                        {
                            no = UnityEngine.Random.Range(4, 12);
                        }
                    }
                }
                
                quest.TYPE = type;
                quest.NO = no;
                quest.CNT = cnt;
                quest.READY = ready;
                quest.OPEN = open;
                quest.STEP = step;

                // Name, info, rewards and goal come from the catalog, so catalog edits change the
                // text and targets of missions already in progress. Only TYPE, NO and the four
                // counters come from the save.
                Quest _quest = GetQuestUnique(type, no);

                quest.NAME = _quest.NAME;
                quest.INFO = _quest.INFO;
                quest.G_STEP = _quest.G_STEP;
                                
                quest.R_TYPE = _quest.R_TYPE;
                quest.R_CNT = _quest.R_CNT;
                quest.R_STEP = _quest.R_STEP;

                quest.GOAL = _quest.GOAL;

                if (CSingleton<StringManager>.Instance.Compare(quest.TYPE, "I"))
                {
                    quest.GOAL = _quest.GOAL + (_quest.G_STEP * (quest.STEP - 1));
                    quest.R_CNT = _quest.R_CNT + ((_quest.R_STEP)*(quest.STEP - 1));
                }
                
                // A restored mission whose saved count already meets the recomputed goal is marked
                // ready, whatever READY the save held.
                if (quest.CNT >= quest.GOAL)
                {
                    quest.READY = 1;
                }

                m_UserQuestList.Add(quest);
            }

            // Rewrites MissionData so that repairs made above, such as a redrawn W number or a
            // forced READY, persist.
            ObscuredString quest_list = string.Empty;
            for (int i = 0; i < m_UserQuestList.Count; i++)
            {
                quest_list = CSingleton<StringManager>.Instance.Concat(quest_list, m_UserQuestList[i].TYPE, "_", m_UserQuestList[i].NO.ToString(), "_", m_UserQuestList[i].CNT.ToString(), "_", m_UserQuestList[i].READY.ToString(), "_", m_UserQuestList[i].OPEN.ToString(), "_", m_UserQuestList[i].STEP.ToString());
                if (i < m_UserQuestList.Count - 1)
                {
                    quest_list = CSingleton<StringManager>.Instance.Concat(quest_list, ",");
                }
            }

            ObscuredPrefs.SetString("MissionData", quest_list);
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                Quest daily = GetQuestUnique("D", (i+1));

                daily.CNT = 0;
                daily.READY = 0;
                daily.OPEN = 0;
                daily.STEP = 1;

                m_UserQuestList.Add(daily);
            }
            for (int i = 0; i < 6; i++)
            {
                Quest weekly = GetQuestUnique("W", (i+1));

                weekly.CNT = 0;
                weekly.READY = 0;
                weekly.OPEN = 0;
                weekly.STEP = 1;

                m_UserQuestList.Add(weekly);
            }
            for (int i = 0; i < 6; i++)
            {
                Quest intro = GetQuestUnique("I", (i+1));

                intro.CNT = 0;
                intro.READY = 0;
                intro.OPEN = 0;
                intro.STEP = 1;

                m_UserQuestList.Add(intro);
            }

            List<Quest> specials = GetQuestByType("S");
            for (int i = 0; i < specials.Count; i++)
            {
                Quest sp = specials[i];
                sp.CNT = 0;
                sp.READY = 0;
                sp.OPEN = 0;
                sp.STEP = 1;

                m_UserQuestList.Add(sp);
            }

            List<Quest> mileages = GetQuestByType("M");
            for (int i = 0; i < mileages.Count; i++)
            {
                Quest mi = mileages[i];
                mi.CNT = 0;
                mi.READY = 0;
                mi.OPEN = 0;
                mi.STEP = 1;

                m_UserQuestList.Add(mi);
            }

            string saveQuestList = string.Empty;
            for (int i = 0; i < m_UserQuestList.Count; i++)
            {
                saveQuestList = CSingleton<StringManager>.Instance.Concat(saveQuestList, m_UserQuestList[i].TYPE, "_", m_UserQuestList[i].NO.ToString(), "_", m_UserQuestList[i].CNT.ToString(), "_", m_UserQuestList[i].READY.ToString(), "_", m_UserQuestList[i].OPEN.ToString(), "_", m_UserQuestList[i].STEP.ToString());
                if (i < m_UserQuestList.Count - 1)
                {
                    saveQuestList = CSingleton<StringManager>.Instance.Concat(saveQuestList, ",");
                }
            }

            ObscuredPrefs.SetString("MissionData", saveQuestList);
        }

        // The callback receives true in both branches, and it runs only after MissionData has been
        // saved.
        if (action != null)
        {
            action(true);
            m_Action = null;
        }
    }

    public static List<Quest> GetUserQuest()
    {
        return m_UserQuestList;
    }

    /// <summary>
    /// Filters live missions by type into a new list, keeping their order in m_UserQuestList.
    /// </summary>
    public static List<Quest> GetUserQuestByType(ObscuredString type)
    {
        List<Quest> quests = new List<Quest>();

        for (int i = 0; i < m_UserQuestList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_UserQuestList[i].TYPE, type))
            {
                quests.Add(m_UserQuestList[i]);
            }
        }

        return quests;
    }

    /// <summary>
    /// Returns the first live mission with that type and number, or a new Quest with default fields
    /// when none exists.
    /// </summary>
    public static Quest GetUserQuestByNo(ObscuredString type, ObscuredInt no)
    {
        Quest quest = new Quest();

        List<Quest> quests = GetUserQuestByType(type);

        for (int i = 0; i < quests.Count; i++)
        {
            if (quests[i].NO == no)
            {
                quest = quests[i];
                break;
            }
        }

        return quest;
    }

    /// <summary>
    /// True as soon as a live mission of that type carries the given number.
    /// </summary>
    private static ObscuredBool PlayingQuest(ObscuredInt no, ObscuredString type)
    {
        ObscuredBool playing = false;

        List<Quest> quests = GetUserQuestByType(type);

        for (ObscuredInt i = 0; i < quests.Count; i++)
        {
            if (quests[i].NO == no)
            {
                playing = true;
                break;
            }
        }

        return playing;
    }

    /// <summary>
    /// Adds one to the count of each matching mission. The first time the count reaches GOAL while
    /// READY and OPEN are both 0, it sets READY and tells IdleGameManager; later increments do not
    /// notify again. MissionData is saved on every call, even when nothing matched, and then the
    /// optional callback runs.
    /// </summary>
    public static void UpdateMission(ObscuredInt no, ObscuredString type, Action action = null)
    {
        for (int i = 0; i < m_UserQuestList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_UserQuestList[i].TYPE, type))
            {
                Quest userQuest = m_UserQuestList[i];

                if (userQuest.NO == no)
                {
                    userQuest.CNT++;

                    // Example: with GOAL 5, CNT going from 4 to 5 with READY 0 and OPEN 0 sets
                    // READY to 1. The next call, to 6, sees READY 1 and skips the notification.
                    if (userQuest.CNT >= userQuest.GOAL && userQuest.READY < 1 && userQuest.OPEN < 1)
                    {
                        userQuest.READY = 1;
                        IdleGameManager.Instance.SetMissionNew(true);
                        IdleGameManager.Instance.ClearMission();
                    }
                }
                // Each entry of the type is written back, matched or not, so the write-back covers
                // every path through the branch above.
                m_UserQuestList[i] = userQuest;    
            }
        }

        ObscuredString quest_list = string.Empty;
        for (int i = 0; i < m_UserQuestList.Count; i++)
        {
            quest_list = CSingleton<StringManager>.Instance.Concat(quest_list, m_UserQuestList[i].TYPE, "_", m_UserQuestList[i].NO.ToString(), "_", m_UserQuestList[i].CNT.ToString(), "_", m_UserQuestList[i].READY.ToString(), "_", m_UserQuestList[i].OPEN.ToString(), "_", m_UserQuestList[i].STEP.ToString());
            if (i < m_UserQuestList.Count - 1)
            {
                quest_list = CSingleton<StringManager>.Instance.Concat(quest_list, ",");
            }
        }

        ObscuredPrefs.SetString("MissionData", quest_list);
        if (action != null)
        {
            action();
        }

    }

    /// <summary>
    /// Same as the single-step overload but adds cnt at once. A jump from 2 to 9 past a GOAL of 5
    /// still triggers the ready notification exactly once.
    /// </summary>
    public static void UpdateMission(ObscuredInt no, ObscuredString type, ObscuredInt cnt, Action action = null)
    {
        for (int i = 0; i < m_UserQuestList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_UserQuestList[i].TYPE, type))
            {
                Quest userQuest = m_UserQuestList[i];

                if (userQuest.NO == no)
                {
                    userQuest.CNT+=cnt;

                    if (userQuest.CNT >= userQuest.GOAL && userQuest.READY < 1 && userQuest.OPEN < 1)
                    {
                        userQuest.READY = 1;
                        IdleGameManager.Instance.SetMissionNew(true);
                        IdleGameManager.Instance.ClearMission();   
                    }
                }
                m_UserQuestList[i] = userQuest;
            }
        }

        ObscuredString quest_list = string.Empty;
        for (int i = 0; i < m_UserQuestList.Count; i++)
        {
            quest_list = CSingleton<StringManager>.Instance.Concat(quest_list, m_UserQuestList[i].TYPE, "_", m_UserQuestList[i].NO.ToString(), "_", m_UserQuestList[i].CNT.ToString(), "_", m_UserQuestList[i].READY.ToString(), "_", m_UserQuestList[i].OPEN.ToString(),"_", m_UserQuestList[i].STEP.ToString());
            if (i < m_UserQuestList.Count - 1)
            {
                quest_list = CSingleton<StringManager>.Instance.Concat(quest_list, ",");
            }
        }

        ObscuredPrefs.SetString("MissionData", quest_list);
        if (action != null)
        {
            action();
        }
    }

    public static void CompleteMission(ObscuredInt no, ObscuredString type)
    {
        ObscuredInt isValid = 0;
        for (int i=0; i < m_UserQuestList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_UserQuestList[i].TYPE, type))
            {
                Quest quest = m_UserQuestList[i];

                if (quest.NO == no)
                {
                    if (CSingleton<StringManager>.Instance.Compare(type, "I"))
                    {
                        quest.STEP++;
                        quest.GOAL = quest.GOAL + quest.G_STEP;                        
                        quest.R_CNT = quest.R_CNT+quest.R_STEP;

                        if (quest.NO > 1)
                        {
                            quest.CNT = 0;
                        }

                        isValid = 1;
                    }
                    else
                    {
                        quest.OPEN = 1;
                        quest.READY = 1;

                        // FirstMission and DailyToWeekMission run their callbacks synchronously
                        // before returning, so isValid is already 1 when the save check below
                        // runs.
                        FirstMission(type, () =>
                        {
                            if (CSingleton<StringManager>.Instance.Compare(type, "D"))
                            {
                                DailyToWeekMission("W", () =>
                                {
                                    isValid = 1;
                                });
                            }
                            else
                            {
                                isValid = 1;
                            }
                        });
                    }
                    
                }

                m_UserQuestList[i] = quest;
            }
        }
        
        // With no matching mission, isValid stays 0 and nothing is saved; helper increments made
        // during a match are saved together with the claimed mission.
        if (isValid > 0)
        {
            ObscuredString quest_list = string.Empty;
            for (int i = 0; i < m_UserQuestList.Count; i++)
            {
                quest_list = CSingleton<StringManager>.Instance.Concat(quest_list, m_UserQuestList[i].TYPE, "_", m_UserQuestList[i].NO.ToString(), "_", m_UserQuestList[i].CNT.ToString(), "_", m_UserQuestList[i].READY.ToString(), "_", m_UserQuestList[i].OPEN.ToString(), "_", m_UserQuestList[i].STEP.ToString());
                if (i < m_UserQuestList.Count - 1)
                {
                    quest_list = CSingleton<StringManager>.Instance.Concat(quest_list, ",");
                }
            }

            ObscuredPrefs.SetString("MissionData", quest_list);
        }
    }

    /// <summary>
    /// Adds one to mission 1 of the given type. When that reaches its goal while the mission is
    /// neither ready nor opened, it notifies IdleGameManager but leaves READY unchanged. It does
    /// not save; the caller does.
    /// </summary>
    static void FirstMission(ObscuredString type, Action callback = null)
    {
        for (int i = 0; i < m_UserQuestList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_UserQuestList[i].TYPE, type))
            {
                if(m_UserQuestList[i].NO == 1)
                {
                    Quest quest = m_UserQuestList[i];
                    quest.CNT++;
                    
                    if (quest.CNT >= quest.GOAL && quest.READY < 1 && quest.OPEN < 1)
                    {
                        IdleGameManager.Instance.SetMissionNew(true);
                        IdleGameManager.Instance.ClearMission();
                    }

                    m_UserQuestList[i] = quest;
                    break;
                }
            }
        }

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Same pattern as FirstMission but for mission 7 of the given type. CompleteMission passes W,
    /// so each claimed D mission counts once toward W mission 7.
    /// </summary>
    static void DailyToWeekMission(ObscuredString type, Action callback = null)
    {
        for (int i = 0; i<m_UserQuestList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_UserQuestList[i].TYPE, type))
            {
                if(m_UserQuestList[i].NO == 7)
                {
                    Quest quest = m_UserQuestList[i];
                    quest.CNT++;
                    if (quest.CNT >= quest.GOAL && quest.READY < 1 && quest.OPEN < 1)
                    {
                        IdleGameManager.Instance.SetMissionNew(true);
                        IdleGameManager.Instance.ClearMission();
                    }

                    m_UserQuestList[i] = quest;
                    break;
                }
            }
        }

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Counts missions of the type with CNT at or above GOAL and OPEN set. Mission 1 of that type
    /// then takes that count as its CNT and is marked READY if that reaches its goal and it is not
    /// yet ready or opened; three opened D missions give D mission 1 a CNT of 3. The change is not
    /// saved here.
    /// </summary>
    public static ObscuredInt GetCompletedQuest(ObscuredString type)
    {
        ObscuredInt completedCnt = 0;

        for (int i=0;i<m_UserQuestList.Count;i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_UserQuestList[i].TYPE, type))
            {
                if (m_UserQuestList[i].CNT >= m_UserQuestList[i].GOAL)
                {
                    if (m_UserQuestList[i].OPEN > 0)
                    {
                        completedCnt += 1;
                    }
                }
            }
        }

        for (int i = 0; i < m_UserQuestList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_UserQuestList[i].TYPE, type))
            {
                // Only the first entry numbered 1 of the type is updated; the loop stops there.
                if (m_UserQuestList[i].NO == 1)
                {
                    Quest quest = m_UserQuestList[i];       
                    quest.CNT = completedCnt;
                    if (quest.CNT >= quest.GOAL && quest.READY < 1 && quest.OPEN < 1)
                    {
                        quest.READY = 1;
                    }
                    m_UserQuestList[i] = quest;
                    break;
                }
            }
        }

        return completedCnt;
    }
    #endregion

    public static List<Mileage> GetMileageList()
    {
        return m_MileageList;
    }

    #region Roulette
    /// <summary>
    /// Appends each roulette row. NAME is the name text passed through StringManager.Format
    /// together with the timer value, and TIME stores that same timer value as a number.
    /// </summary>
    public static void SetRoulette()
    {
        XmlDocument xmlDoc = CSingleton<XMLParseManager>.Instance.Parse("Roulette");

        XmlNodeList nodes = xmlDoc.SelectNodes("root/roulette");

        for (int i = 0; i < nodes.Count; i++)
        {
            XmlNode node = nodes[i];

            Roulette roulette = new Roulette();
            roulette.NO = CSingleton<StringManager>.Instance.StringToInteger(node["no"].InnerText);
            string name = node["name"].InnerText;
            int timer = CSingleton<StringManager>.Instance.StringToInteger(node["timer"].InnerText);
            roulette.NAME = CSingleton<StringManager>.Instance.Format(name, timer);
            roulette.PATH = node["path"].InnerText;
            roulette.TIME = CSingleton<StringManager>.Instance.StringToInteger(node["timer"].InnerText);

            m_RouletteList.Add(roulette);
        }
    }

    /// <summary>
    /// First roulette entry with that NO, or a new Roulette with default fields.
    /// </summary>
    public static Roulette GetRouletteByNo(ObscuredInt no)
    {
        Roulette roulette = new Roulette();    

        for (int i=0; i<m_RouletteList.Count; i++)
        {
            if (m_RouletteList[i].NO == no)
            {
                roulette = m_RouletteList[i];
                break;
            }
        }

        return roulette;
    }

    /// <summary>
    /// Returns twelve distinct roulette numbers. 18, 19 and 20 are always included, nine more are
    /// drawn at random from the other catalog entries, and the order is then shuffled. The catalog
    /// must hold at least nine other distinct numbers, or the draw loop never ends.
    /// </summary>
    public static List<ObscuredInt> GetRouletteList()
    {
        List<ObscuredInt> roulette = new List<ObscuredInt>();
        roulette.Add(18);
        roulette.Add(19);
        roulette.Add(20);

        while (roulette.Count < 12)
        {
            // Random.Range with int bounds excludes the maximum, so indices 0 to Count − 1 can be
            // drawn and none outside.
            Roulette candy = m_RouletteList[UnityEngine.Random.Range(0, m_RouletteList.Count)];

            if (candy.NO != 18 && candy.NO != 19 && candy.NO != 20 && !roulette.Exists(element => element == candy.NO))
            {
                roulette.Add(candy.NO);
            }
        }
        // ShuffleList empties the list it receives, so the returned list replaces the original.
        roulette = ShuffleList<ObscuredInt>(roulette);
        return roulette;
    }
    #endregion

    

    #region GOOGELDOOM_ACHIVEMENTS

    /// <summary>
    /// Forwards the number unchanged to GPGSManager.UnlockAchievement.
    /// </summary>
    public static void GoogleAchivement(ObscuredInt no)
    {
        CSingleton<GPGSManager>.Instance.UnlockAchievement(no);
    }

    #endregion
    
    #region COSTUME
    /// <summary>
    /// Loads sword costumes, then armor costumes. Every row goes to the closet list, and rows with
    /// NO above 2 also go to the shop list, so each shop list is its closet list minus the basic
    /// entries. Nothing is cleared here; GetData clears all four lists first.
    /// </summary>
    public static void GetShopCostume()
    {
        XmlDocument costSwordDoc = CSingleton<XMLParseManager>.Instance.Parse("CostumeSword");

        XmlNodeList costSwordDocNodes = costSwordDoc.SelectNodes("root/sword");

        for (int i = 0; i < costSwordDocNodes.Count; i++)
        {
            XmlNode node = costSwordDocNodes[i];

            Costume costume = new Costume();
            // idx_no becomes NO, the key the lookups below match on; bit_no is kept separately as
            // BIT_NO.
            costume.NO = CSingleton<StringManager>.Instance.StringToInteger(node["idx_no"].InnerText);
            costume.BIT_NO = CSingleton<StringManager>.Instance.StringToInteger(node["bit_no"].InnerText);
            costume.NAME = node["name"].InnerText;
            costume.ABILITY = node["ability"].InnerText;
            // PRICE, PATH and STAND stay as text.
            costume.PRICE = node["price"].InnerText;
            costume.PATH = node["path"].InnerText;
            costume.STAND = node["stand_path"].InnerText;

            m_ClosetCostumeSwordList.Add(costume);
            if (costume.NO > 2)  // 0~2 = 베이직 의상
            {
                m_ShopCostumeSwordList.Add(costume);
            }
        }

        XmlDocument costArmorDoc = CSingleton<XMLParseManager>.Instance.Parse("CostumeArmor");

        XmlNodeList costArmorDocNodes = costArmorDoc.SelectNodes("root/armor");

        for (int i = 0; i < costArmorDocNodes.Count; i++)
        {
            XmlNode node = costArmorDocNodes[i];

            Costume costume = new Costume();
            costume.NO = CSingleton<StringManager>.Instance.StringToInteger(node["idx_no"].InnerText);
            costume.BIT_NO = CSingleton<StringManager>.Instance.StringToInteger(node["bit_no"].InnerText);
            costume.NAME = node["name"].InnerText;
            costume.ABILITY = node["ability"].InnerText;
            costume.PRICE = node["price"].InnerText;
            costume.PATH = node["path"].InnerText;
            costume.STAND = node["stand_path"].InnerText;

            m_ClosetCostumeArmorList.Add(costume);
            if (costume.NO > 2)  // 0~2 = 베이직 의상
            {
                m_ShopCostumeArmorList.Add(costume);
            }
        }
    }


    public static List<Costume> GetCostumeSwordListForCloset()
    {
        return m_ClosetCostumeSwordList;
    }

    /// <summary>
    /// First closet sword with that NO, or a new Costume. The shop variant searches only numbers
    /// above 2, so a basic costume is found here but not there.
    /// </summary>
    public static Costume GetCostumeSwordForClosetByNo(ObscuredInt no)
    {
        Costume selected = new Costume();

        for (int i=0; i < m_ClosetCostumeSwordList.Count; i++)
        {
            Costume candy = m_ClosetCostumeSwordList[i];
            if (candy.NO == no)
            {
                selected = candy;
                break;
            }
        }

        return selected;
    }

    public static List<Costume>GetCostumeSwordListForShop()
    {
        return m_ShopCostumeSwordList;
    }

    /// <summary>
    /// Shop lookup. For numbers 0 to 2 it returns a new Costume, since those rows never enter the
    /// shop list.
    /// </summary>
    public static Costume GetCostumeSwordForShopByNo(ObscuredInt no)
    {
        Costume selected = new Costume();

        for (int i = 0; i < m_ShopCostumeSwordList.Count; i++)
        {
            Costume candy = m_ShopCostumeSwordList[i];
            if (candy.NO == no)
            {
                selected = candy;
                break;
            }
        }

        return selected;
    }

    public static List<Costume> GetCostumeArmorListForCloset()
    {
        return m_ClosetCostumeArmorList;
    }

    /// <summary>
    /// Armor counterpart of the closet lookup, with the same miss behavior.
    /// </summary>
    public static Costume GetCostumeArmorForClosetByNo(ObscuredInt no)
    {
        Costume selected = new Costume();

        for (int i = 0; i < m_ClosetCostumeArmorList.Count; i++)
        {
            Costume candy = m_ClosetCostumeArmorList[i];
            if (candy.NO == no)
            {
                selected = candy;
                break;
            }
        }

        return selected;
    }

    public static List<Costume> GetCostumeArmorListForShop()
    {
        return m_ShopCostumeArmorList;
    }

    /// <summary>
    /// Armor shop lookup; numbers 0 to 2 always miss here.
    /// </summary>
    public static Costume GetCostumeArmorForShopByNo(ObscuredInt no)
    {
        Costume selected = new Costume();

        for (int i = 0; i < m_ShopCostumeArmorList.Count; i++)
        {
            Costume candy = m_ShopCostumeArmorList[i];
            if (candy.NO == no)
            {
                selected = candy;
                break;
            }
        }

        return selected;
    }

    #endregion
    
    #region PET
    /// <summary>
    /// Rebuilds the list as 25 names, grouped by base name: each of the five bases followed by 1 to
    /// 5. The index is base × 5 + variant, so index 7 holds wolf3.
    /// </summary>
    public static void SetPetPathList()
    {
        if (m_PetPathList.Count > 0)
        {
            m_PetPathList.Clear();
        }

        ObscuredString[] path = { "dragon", "wolf", "unicone", "bird", "deer" };

        for (ObscuredInt i = 0; i < 5; i++)
        {

            for (ObscuredInt j = 0; j < 5; j++)
            {
                m_PetPathList.Add(CSingleton<StringManager>.Instance.Concat(path[i], (j + 1).ToString()));
            }
        }
    }

    public static List<ObscuredString> GetPetPathList()
    {
        return m_PetPathList;
    }
    #endregion

    #region RELIC
    /// <summary>
    /// Clears and refills the list with the twenty names in this fixed order, so each index names
    /// the same icon on every call.
    /// </summary>
    public static void SetRelicPathList()
    {
        if (m_RelicPathList.Count > 0)
        {
            m_RelicPathList.Clear();
        }
        ObscuredString[] paths = new ObscuredString[] { "icon7", "witch_book", "icon12", "passion", "spirit_up", "sun", "Relicknight", "Relicassassin", "Relicarcher", "Relicwizard", "Relichealer", "shoes", "skill_2",
                                                "atk_down", "HP_down", "skill_1", "skill_4", "skill_3", "skill_attack", "skill_5"};
        for (ObscuredInt i = 0; i < paths.Length; i++)
        {
            m_RelicPathList.Add(paths[i]);
        }
    }

    public static List<ObscuredString> GetRelicPathList()
    {
        return m_RelicPathList;
    }
    #endregion
    
    #region ACCESSORY
    /// <summary>
    /// Appends one Accessary per row. VALUES is parsed as a float and PRICE as an integer; GetData
    /// clears the list before calling this.
    /// </summary>
    public static void GetAccessaryDataList()
    {
        XmlDocument accDoc = CSingleton<XMLParseManager>.Instance.Parse("Acc");

        XmlNodeList accDocNodes = accDoc.SelectNodes("root/accessary");

        for (int i = 0; i < accDocNodes.Count; i++)
        {
            XmlNode node = accDocNodes[i];

            Accessary accessary = new Accessary();
            accessary.SET_NO = CSingleton<StringManager>.Instance.StringToInteger(node["set_no"].InnerText);
            accessary.ACC_NO = CSingleton<StringManager>.Instance.StringToInteger(node["acc_no"].InnerText);
            accessary.NAME = node["name"].InnerText;
            accessary.PARTS = node["parts"].InnerText;
            accessary.ABILITY = node["ability"].InnerText;
            accessary.VALUES = CSingleton<StringManager>.Instance.StringToFloat(node["val"].InnerText);
            accessary.PRICE = CSingleton<StringManager>.Instance.StringToInteger(node["price"].InnerText);

			m_AccessaryDataList.Add(accessary);
        }
    }

    public static List<Accessary> GetAllAccessoryList()
    {
        return m_AccessaryDataList;
    }

    /// <summary>
    /// Every catalog row of one set, in file order.
    /// </summary>
    public static List<Accessary> GetAccessaryBySetNo(ObscuredInt setNo)
    {
        List<Accessary> setAcc = new List<Accessary>();

        for (int i = 0; i < m_AccessaryDataList.Count; i++)
        {
            Accessary candy = m_AccessaryDataList[i];
            if (candy.SET_NO == setNo)
            {
                setAcc.Add(candy);
            }
        }

        return setAcc;
    }

    /// <summary>
    /// Every catalog row with one ACC_NO, across all sets.
    /// </summary>
    public static List<Accessary> GetAccessaryListByAccNo(ObscuredInt accNo)
    {
        List<Accessary> setAcc = new List<Accessary>();

        for (int i = 0; i < m_AccessaryDataList.Count; i++)
        {
            Accessary candy = m_AccessaryDataList[i];
            if (candy.ACC_NO == accNo)
            {
                setAcc.Add(candy);
            }
        }

        return setAcc;
    }

    /// <summary>
    /// Narrows to the set first, then returns the first row with that accessory number, or a new
    /// Accessary with default fields.
    /// </summary>
    public static Accessary GetAccessaryByAccNo(ObscuredInt setNo, ObscuredInt accNo)
    {
        Accessary selectedAcc = new Accessary();

        List<Accessary> setAcc = GetAccessaryBySetNo(setNo);

        for (int i = 0; i < setAcc.Count; i++)
        {
            Accessary candy = setAcc[i];
            if (candy.ACC_NO == accNo)
            {
                selectedAcc = candy;
                break;
            }
        }

        return selectedAcc;
    }

    /// <summary>
    /// Restores the accessory shop offer from AccShopData, stored as SET_ACC_BUY records. When
    /// nothing is stored, it rolls a new offer of up to five accessories the player does not own,
    /// saves it, and resets AccSlotData.
    /// </summary>
    public static void SetAccessoryShopList()
    {
        if (CSingleton<DataManager>.Instance.m_AccessoryShopList.Count > 0)
        {
            CSingleton<DataManager>.Instance.m_AccessoryShopList.Clear();
        }
        
        // A non-empty AccShopData means a saved offer exists; this method never rerolls a saved
        // offer.
        if (CSingleton<StringManager>.Instance.Compare(ObscuredPrefs.GetString("AccShopData"), string.Empty) == false)
        {
            if (CSingleton<DataManager>.Instance.m_AccessoryShopList.Count > 0)
            {
                CSingleton<DataManager>.Instance.m_AccessoryShopList.Clear();
            }

            string[] shop_acc_data = ObscuredPrefs.GetString("AccShopData").Split(',');

            if (shop_acc_data.Length > 0 && ((string)ObscuredPrefs.GetString("AccShopData")).ToString().Length > 0)
            {
                for (ObscuredInt i = 0; i < shop_acc_data.Length; i++)
                {
                    // Each record needs three fields: set number, accessory number and a BUY
                    // value.
                    string[] shops = shop_acc_data[i].Split('_');

                    AccessoryShopStruct shop_s = new AccessoryShopStruct();

                    shop_s.SET_NO = CSingleton<StringManager>.Instance.StringToInteger(shops[0]);
                    shop_s.ACC_NO = CSingleton<StringManager>.Instance.StringToInteger(shops[1]);
                    shop_s.BUY = CSingleton<StringManager>.Instance.StringToInteger(shops[2]);

                    CSingleton<DataManager>.Instance.m_AccessoryShopList.Add(shop_s);
                }
            }
        }
        else
        {
            if (CSingleton<DataManager>.Instance.m_AccessoryShopList.Count > 0)
            {
                CSingleton<DataManager>.Instance.m_AccessoryShopList.Clear();
            }
            //랜덤 값 
            ObscuredInt setRandToNo = 50;
            // The draw space is 50 sets by 5 accessory numbers, 250 pairs in all. accMaximumCnt is
            // that total and is used to work out how many unowned pairs remain.
            ObscuredInt accRandToNo = 5;
            ObscuredInt accMaximumCnt = 250;

            ObscuredInt getUserAccCount = GetUserAccessoryData().Count;

            List<ObscuredInt> haveSet = new List<ObscuredInt>();
            List<ObscuredInt> haveAcc = new List<ObscuredInt>();

            ObscuredInt tryRandomNo = 0;
            HashSet<int> triedPairs = new HashSet<int>();

            // Near the total, the target shrinks to the number of unowned pairs: with 248 owned,
            // 250 − 248 = 2 offers are sought. Below 245 owned, the target is 5.
            if (getUserAccCount >= (accMaximumCnt - accRandToNo) )
            {
                tryRandomNo = accMaximumCnt - getUserAccCount;
            }
            else
            {
                tryRandomNo = accRandToNo;
            }
            //반복문
            while (CSingleton<DataManager>.Instance.m_AccessoryShopList.Count < tryRandomNo)
            {
                // Range upper bounds are exclusive, hence the + 1: sets run from 1 to 50 and
                // accessory numbers from 1 to 5.
                ObscuredInt setRandNo = UnityEngine.Random.Range(1, setRandToNo + 1);
                ObscuredInt accRandNo = UnityEngine.Random.Range(1, accRandToNo + 1);
                // Encodes each drawn pair as one integer from 1 to 250; set 3 with accessory 2
                // gives (3 − 1) × 5 + 2 = 12. The set of codes lets the loop tell when every pair
                // has been drawn at least once.
                triedPairs.Add((setRandNo - 1) * accRandToNo + accRandNo);

                ObscuredBool isHaveAccessory = GetRandAccessory(setRandNo, accRandNo);
                
                // An offer is accepted only when the player lacks it and neither its set nor its
                // accessory number is already on offer. Accepted offers therefore all have
                // different sets and different accessory numbers.
                if(isHaveAccessory == false && !haveSet.Contains(setRandNo) && !haveAcc.Contains(accRandNo))
                {
                    AccessoryShopStruct shop_s = new AccessoryShopStruct();
                    shop_s.SET_NO = setRandNo;
                    shop_s.ACC_NO = accRandNo;
                    shop_s.BUY =0;

                    CSingleton<DataManager>.Instance.m_AccessoryShopList.Add(shop_s);
                    haveSet.Add(setRandNo);
                    haveAcc.Add(accRandNo);
                }
                // Stops at five offers, or once all 250 pairs have been drawn, so the loop ends
                // even when fewer valid offers exist than the target.
                if (CSingleton<DataManager>.Instance.m_AccessoryShopList.Count >= 5 || triedPairs.Count >= setRandToNo * accRandToNo)
                {
                    break;
                } 
            }
            ObscuredString acc_data = string.Empty;

            for (ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_AccessoryShopList.Count; i++)
            {
                acc_data = CSingleton<StringManager>.Instance.Concat(acc_data, CSingleton<DataManager>.Instance.m_AccessoryShopList[i].SET_NO.ToString(), "_", CSingleton<DataManager>.Instance.m_AccessoryShopList[i].ACC_NO.ToString(), "_", CSingleton<DataManager>.Instance.m_AccessoryShopList[i].BUY.ToString());
                if (i < CSingleton<DataManager>.Instance.m_AccessoryShopList.Count - 1)
                {
                    acc_data = CSingleton<StringManager>.Instance.Concat(acc_data, ",");
                }
            }
            // Saved right away, so the next call takes the restore branch and shows the same
            // offer.
            ObscuredPrefs.SetString("AccShopData", acc_data);
            //추가정보 저장
            ObscuredString addInfoAccSlot = string.Empty;

            // Writes one 6 per accessory number, joined by underscores: five values that
            // SetAccessorySlot later parses into the slot list.
            for (ObscuredInt i = 0; i < accRandToNo; i++)
            {
                addInfoAccSlot = CSingleton<StringManager>.Instance.Concat(addInfoAccSlot, "6");
                if (i < accRandToNo - 1)
                {
                    addInfoAccSlot = CSingleton<StringManager>.Instance.Concat(addInfoAccSlot, "_");
                }
            }
            ObscuredPrefs.SetString("AccSlotData", addInfoAccSlot);
        }
    }
    
    /// <summary>
    /// Rebuilds owned accessories from AccData, where each record is set_acc_lv. A later record
    /// with the same set and accessory number is skipped, so the first level wins.
    /// </summary>
    public static void SetUserAccessoryData()
    {
        if (m_UserAccessoryList.Count > 0)
        {
            m_UserAccessoryList.Clear();
        }

        if (CSingleton<StringManager>.Instance.Compare(ObscuredPrefs.GetString("AccData"), string.Empty) == false)
        {
            if (m_UserAccessoryList.Count > 0)
            {
                m_UserAccessoryList.Clear();
            }

            string[] user_acc_data = ObscuredPrefs.GetString("AccData").Split(',');

            if (user_acc_data.Length > 0 && ((string)ObscuredPrefs.GetString("AccData")).ToString().Length > 0)
            {
                for (ObscuredInt i = 0; i < user_acc_data.Length; i++)
                {
                    string[] accs = user_acc_data[i].Split('_');

                    ObscuredInt no = CSingleton<StringManager>.Instance.StringToInteger(accs[0]);
                    ObscuredInt sort = CSingleton<StringManager>.Instance.StringToInteger(accs[1]);

                    // CheckHaveAccessory only sees entries already added in this loop, which is
                    // what filters repeated pairs out of the save.
                    ObscuredBool isAccessory = CheckHaveAccessory(no, sort);

                    if (isAccessory == false)
                    {
                        Dictionary<string, int> accDict = new Dictionary<string, int>();
                        accDict.Add("set_no", CSingleton<StringManager>.Instance.StringToInteger(accs[0]));
                        accDict.Add("acc_no", CSingleton<StringManager>.Instance.StringToInteger(accs[1]));
                        accDict.Add("lv", CSingleton<StringManager>.Instance.StringToInteger(accs[2]));     // 레벨

                        m_UserAccessoryList.Add(accDict);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when an owned entry has both numbers. It first gathers that set's entries, then checks
    /// their accessory numbers, and does not stop at the first hit.
    /// </summary>
    static ObscuredBool CheckHaveAccessory(ObscuredInt set_no, ObscuredInt acc_no)
    {
        ObscuredBool isHave = false;
        List<Dictionary<string, int>> accs = new List<Dictionary<string, int>>();

        for (ObscuredInt i = 0; i < m_UserAccessoryList.Count; i++)
        {
            Dictionary<string, int> element = m_UserAccessoryList[i];
            if (element["set_no"] == set_no)
            {
                accs.Add(m_UserAccessoryList[i]);
            }
        }

        for (ObscuredInt i = 0; i < accs.Count; i++)
        {
            if (accs[i]["acc_no"] == acc_no)
            {
                isHave = true;
            }
        }

        return isHave;
    }

    /// <summary>
    /// Adds one level to the owned entry with both numbers and returns the new level, or 0 when the
    /// player does not own it. Either way the whole list is saved through AddUserAccessory with
    /// enchant true, which skips set reordering and so needs no dictionary.
    /// </summary>
    public static ObscuredInt SetLvUp(ObscuredInt set_no, ObscuredInt acc_no)
    {
        ObscuredInt newLv = 0;

        Dictionary<string, int> accs = new Dictionary<string, int>();
        for (ObscuredInt i = 0; i < m_UserAccessoryList.Count; i++)
        {
            if (m_UserAccessoryList[i]["set_no"] == set_no && m_UserAccessoryList[i]["acc_no"] == acc_no)
            {
                accs = m_UserAccessoryList[i];
                // Dictionaries are reference objects, so this increment already changes the entry
                // held in m_UserAccessoryList.
                accs["lv"] += 1;
                newLv = accs["lv"];
                m_UserAccessoryList[i] = accs;
                break;
            }
        }
        AddUserAccessory(null, false, true);
        return newLv;
    }

    /// <summary>
    /// Optionally appends a new owned entry, reorders the list when that entry's set is complete,
    /// and always saves the whole list to AccData as set_acc_lv records. dict may be null only when
    /// enchant is true, because the reorder path reads its set_no.
    /// </summary>
    public static void AddUserAccessory(Dictionary<string, int> dict, bool flag = true, bool enchant = false)
    {
        if (flag && dict != null)
        {
            m_UserAccessoryList.Add(dict);
        }

        if (!enchant)
        {
            List<Dictionary<string, int>> userAccSort = new List<Dictionary<string, int>>();
            // A set counts as complete when five owned entries with its set_no exist across
            // accessory numbers 1 to 5.
            ObscuredBool haveFullSet = CheckAccSet(dict["set_no"]);
            if (haveFullSet)
            {
                // Rebuilds the list grouped by accessory number, from 1 to 5 in that order.
                for (ObscuredInt i = 0; i < 5; i++)
                {
                    Dictionary<string, int> userAccListDict = new Dictionary<string, int>();
                    List<Dictionary<string, int>> userAccListByType = GetUserAccessoryDataByType(i + 1);
                    for (ObscuredInt j = 0; j < userAccListByType.Count; j++)
                    {
                        if (dict["set_no"] == userAccListByType[j]["set_no"])
                        {
                            // Moves the completed set's entry to the front of its group by
                            // shifting the earlier entries up one place. A group [a, b, c] where c
                            // belongs to the set becomes [c, a, b]; an entry already at index 0
                            // stays put.
                            if (j > 0)
                            {
                                userAccListDict = userAccListByType[j];
                                for (ObscuredInt k = j - 1; k >= 0; k--)
                                {
                                    userAccListByType[k + 1] = userAccListByType[k];
                                }
                                userAccListByType[0] = userAccListDict;
                            }
                        }
                    }

                    for (ObscuredInt h = 0; h < userAccListByType.Count; h++)
                    {
                        userAccSort.Add(userAccListByType[h]);
                    }
                }


                // The rebuilt list replaces the old contents and reuses the same dictionary
                // objects.
                if (m_UserAccessoryList.Count > 0)
                {
                    m_UserAccessoryList.Clear();
                }
                for (ObscuredInt i = 0; i < userAccSort.Count; i++)
                {
                    m_UserAccessoryList.Add(userAccSort[i]);
                }
            }
        }
        
        // Serializes in list order, so the reorder above also decides the order saved in AccData.
        ObscuredString acc_data = string.Empty;
        for (ObscuredInt i = 0; i < m_UserAccessoryList.Count; i++)
        {
            acc_data = CSingleton<StringManager>.Instance.Concat(acc_data, m_UserAccessoryList[i]["set_no"].ToString(), "_", m_UserAccessoryList[i]["acc_no"].ToString(), "_", m_UserAccessoryList[i]["lv"].ToString());
            if (i < m_UserAccessoryList.Count - 1)
            {
                acc_data = CSingleton<StringManager>.Instance.Concat(acc_data, ",");
            }
        }
        ObscuredPrefs.SetString("AccData", acc_data);
    }
    
    // 세트 최종보상
    static ObscuredBool CheckAccSet(ObscuredInt set_no)
    {
        // Counts owned entries of the set in each accessory-number group from 1 to 5. A count of
        // five or more returns true.
        ObscuredInt check = 0;

        for (ObscuredInt i = 0; i < 5; i++)
        {
            List<Dictionary<string, int>> accs = GetUserAccessoryDataByType(i + 1);
            for (ObscuredInt j = 0; j < accs.Count; j++)
            {
                if (accs[j]["set_no"] == set_no)
                {
                    check += 1;
                }
            }
        }
        
        return (check >= 5 ? true : false);
    }
    #endregion

    #region USER ACCESSERY
    public static List<Dictionary<string, int>> GetUserAccessoryData()
    {
        return m_UserAccessoryList;
    }

    /// <summary>
    /// Returns the owned entries whose acc_no equals the argument, in list order, as a new list of
    /// the same dictionaries.
    /// </summary>
    public static List<Dictionary<string, int>> GetUserAccessoryDataByType(ObscuredInt acc_no)
    {
        List<Dictionary<string, int>> accs = new List<Dictionary<string, int>>();

        for (int i = 0; i < m_UserAccessoryList.Count; i++)
        {
            if (m_UserAccessoryList[i]["acc_no"] == acc_no)
            {
                accs.Add(m_UserAccessoryList[i]);
            }
        }

        return accs;
    }

    /// <summary>
    /// True when the player owns the piece of that set with that accessory number; it searches only
    /// the accessory-number group.
    /// </summary>
    public static ObscuredBool GetUserAccessoryFlag(ObscuredInt set_no, ObscuredInt acc_no)
    {
        ObscuredBool flag = false;

        List<Dictionary<string, int>> accs = GetUserAccessoryDataByType(acc_no);

        for (ObscuredInt i = 0; i < accs.Count; i++)
        {
            if (accs[i]["set_no"] == set_no)
            {
                flag = true;
                break;
            }
        }

        return flag;
    }

    /// <summary>
    /// Lists the accessory numbers owned for one set, in list order; an empty list means none.
    /// </summary>
    public static List<int> GetAccessorySet(ObscuredInt set_no)
    {
        List<int> accs = new List<int>();

        for (ObscuredInt i=0; i < m_UserAccessoryList.Count; i++)
        {
            if (m_UserAccessoryList[i]["set_no"] == set_no)
            {
                accs.Add(m_UserAccessoryList[i]["acc_no"]);
            }
        }

        return accs;
    }

    /// <summary>
    /// Level of the owned piece, or 0 when the player does not own it.
    /// </summary>
    public static ObscuredInt GetUserAccessoryLevel(ObscuredInt set_no, ObscuredInt acc_no)
    {
        List<Dictionary<string, int>> accs = new List<Dictionary<string, int>>();
        for (int i = 0; i < m_UserAccessoryList.Count; i++)
        {
            if (m_UserAccessoryList[i]["set_no"] == set_no)
            {
                accs.Add(m_UserAccessoryList[i]);
            }
        }

        ObscuredInt newLv = 0;

        for (int i = 0; i < accs.Count; i++)
        {
            if (accs[i]["acc_no"] == acc_no)
            {
                newLv = accs[i]["lv"];
                break;
            }
        }

        return newLv;
    }

    /// <summary>
    /// Same ownership test as CheckHaveAccessory but public and stopping at the first hit. The shop
    /// roll uses it to skip owned pairs.
    /// </summary>
    public static ObscuredBool GetRandAccessory(ObscuredInt set_no, ObscuredInt acc_no)
    {
        List<Dictionary<string, int>> accs = new List<Dictionary<string, int>>();

        ObscuredBool isHave = false;

        for (ObscuredInt i = 0; i < m_UserAccessoryList.Count; i++)
        {
            Dictionary<string, int> element = m_UserAccessoryList[i];
            if (element["set_no"] == set_no)
            {
                accs.Add(element);
            }
        }

        for (ObscuredInt i = 0; i < accs.Count; i++)
        {
            if (accs[i]["acc_no"] == acc_no)
            {
                isHave = true;
                break;
            }
        }

        return isHave;
    }
    /// <summary>
    /// Removes each owned accessory, written as set-acc with a hyphen, from DataManager's
    /// m_HavingAccessoryList. It then shuffles what remains and stores the shuffled list back in
    /// place of the old one.
    /// </summary>
    public static void RemoveHaveAccessory()
    {

        for (ObscuredInt i = 0; i < m_UserAccessoryList.Count; i++)
        {
            Dictionary<string, int> element = m_UserAccessoryList[i];
            
            ObscuredString acc = CSingleton<StringManager>.Instance.Concat(element["set_no"].ToString(), "-", element["acc_no"].ToString());
            // Remove by value drops only the first equal string, so one owned pair removes one
            // listed copy.
            if (CSingleton<DataManager>.Instance.m_HavingAccessoryList.Exists(args => CSingleton<StringManager>.Instance.Compare(args, acc.ToString())))
            {
                CSingleton<DataManager>.Instance.m_HavingAccessoryList.Remove(acc.ToString());
                
            }
        }
        if (CSingleton<DataManager>.Instance.m_HavingAccessoryList.Count > 0)
        {
            CSingleton<DataManager>.Instance.m_HavingAccessoryList = ShuffleList<string>(CSingleton<DataManager>.Instance.m_HavingAccessoryList);
        }

    }
    /// <summary>
    /// Repeatedly picks a random remaining element, appends it to a new list and removes it from
    /// the input. The input list ends empty, so callers must keep the returned list, as both
    /// callers here do.
    /// </summary>
    public static List<E> ShuffleList<E>(List<E> inputList)
    {
        List<E> randomList = new List<E>();

        System.Random r = new System.Random();
        int randomIndex = 0;
        while (inputList.Count > 0)
        {
            randomIndex = r.Next(0, inputList.Count); //Choose a random object in the list
            randomList.Add(inputList[randomIndex]); //add it to the new, random list
            inputList.RemoveAt(randomIndex); //remove to avoid duplicates
        }

        return randomList; //return the new random list
    }
    #endregion

    #region ACCESSORY SLOT
    /// <summary>
    /// Clears DataManager's slot list and refills it with one integer per underscore-separated
    /// value in AccSlotData. After a fresh shop roll that is five entries of 6.
    /// </summary>
    public static void SetAccessorySlot()
    {
        if (CSingleton<DataManager>.Instance.m_AccessorySlotList.Count > 0)
        {
            CSingleton<DataManager>.Instance.m_AccessorySlotList.Clear();
        }

        string localAddInfoData = ObscuredPrefs.GetString("AccSlotData");
        string[] slotInfoDatas = localAddInfoData.Split('_');
        for (ObscuredInt i = 0; i < slotInfoDatas.Length; i++)
        {
            CSingleton<DataManager>.Instance.m_AccessorySlotList.Add(CSingleton<StringManager>.Instance.StringToInteger(slotInfoDatas[i]));
        }
    }
    #endregion

    // 성장팩
    public static List<Growth> GetGrowPackList()
    {
        // Parses GrowPack rows into m_GrowPackList and returns that shared list. It appends on
        // every call, so GetData clears the list before calling it.
        XmlDocument growDoc = CSingleton<XMLParseManager>.Instance.Parse("GrowPack");

        XmlNodeList growDocNodes = growDoc.SelectNodes("root/pack");

        for (int i = 0; i < growDocNodes.Count; i++)
        {
            XmlNode node = growDocNodes[i];
            Growth growthPack = new Growth();
            growthPack.STAGE = CSingleton<StringManager>.Instance.StringToInteger(node["stage"].InnerText);
            growthPack.HONOR = CSingleton<StringManager>.Instance.StringToInteger(node["honor"].InnerText);
            growthPack.DIA = CSingleton<StringManager>.Instance.StringToInteger(node["dia"].InnerText);
            growthPack.POWDER = CSingleton<StringManager>.Instance.StringToInteger(node["powder"].InnerText);
            growthPack.BUFF = CSingleton<StringManager>.Instance.StringToInteger(node["buff"].InnerText);
            m_GrowPackList.Add(growthPack);
        }

        return m_GrowPackList;
    }

    /// <summary>
    /// First pack whose STAGE equals the argument exactly, or a new Growth with default fields.
    /// </summary>
    public static Growth GetGrowPackAtStage(ObscuredInt stage)
    {
        Growth gPack = new Growth();

        for (ObscuredInt i = 0; i < m_GrowPackList.Count; i++)
        {
            if (m_GrowPackList[i].STAGE == stage)
            {
                gPack = m_GrowPackList[i];
                break;
            }
        }

        return gPack;
    }

    //once package
    public static void GetShopOncePackage()
    {
        // Rebuilds DataManager's package list in a fixed order: one entry per purchase flag in
        // m_OncePackagePurchaseFlag, one fixed BI entry, one entry per flag in
        // m_OncePackagePurchaseFlag3, then one per tournament flag. An entry's position depends on
        // the lengths of the flag lists before it.
        if (CSingleton<DataManager>.Instance.m_OncePackageDict.Count > 0)
        {
            CSingleton<DataManager>.Instance.m_OncePackageDict.Clear();
        }
        for (ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag.Count; i++)
        {
            Dictionary<string, string> packageInfo = new Dictionary<string, string>();
            packageInfo.Add("name", CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_once_package_shop_", (i + 1).ToString())));
            // The first entry rewards D with a count of 4000; every later entry in this loop
            // rewards H with 400.
            packageInfo.Add("reward", i == 0 ? "D" : "H");
            packageInfo.Add("price", "1000");
            packageInfo.Add("path", "pack_icon_0");
            packageInfo.Add("reward_cnt", i == 0 ? "4000" : "400");

            CSingleton<DataManager>.Instance.m_OncePackageDict.Add(packageInfo);
        }
        Dictionary<string, string> packageInfo2 = new Dictionary<string, string>();
        packageInfo2.Add("name", CSingleton<StringManager>.Instance.GetString("str_once_package_shop_3"));
        packageInfo2.Add("reward", "BI");
        packageInfo2.Add("price", "1000");
        packageInfo2.Add("path", "pack_icon_0");
        packageInfo2.Add("reward_cnt", "180");
        CSingleton<DataManager>.Instance.m_OncePackageDict.Add(packageInfo2);

        for (ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3.Count; i++)
        {
            Dictionary<string, string> packageInfo = new Dictionary<string, string>();
            packageInfo.Add("name", CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_once_package_shop_add_", (i + 1).ToString())));                
            // Three tiers by position: LP, MP and HP, priced 3300, 6600 and 9900, with counts 3, 6
            // and 9. Any position past 2 repeats the HP tier.
            packageInfo.Add("reward", i == 0 ? "LP" : i == 1 ? "MP" : "HP");
            packageInfo.Add("price", i == 0 ? "3300" : i == 1 ? "6600" : "9900");
            packageInfo.Add("path", "pack_icon_0");
            packageInfo.Add("reward_cnt", i == 0 ? "3" : i == 1 ? "6" : "9");
            
            CSingleton<DataManager>.Instance.m_OncePackageDict.Add(packageInfo);
        }

        for (ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag.Count; i++)
        {
            Dictionary<string, string> packageInfo = new Dictionary<string, string>();
            packageInfo.Add("name", CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_once_package_shop_tournament_", (i + 1).ToString())));
            // Tournament tiers LT, MT and HT, priced 11000, 22000 and 33000, with counts 1, 2 and
            // 3. Positions past 2 reuse the last tier.
            packageInfo.Add("reward", i == 0 ? "LT" : i == 1 ? "MT" : "HT");
            packageInfo.Add("price", i == 0 ? "11000" : i == 1 ? "22000" : "33000");
            packageInfo.Add("path", "pack_icon_0");
            packageInfo.Add("reward_cnt", i == 0 ? "1" : i == 1 ? "2" : "3");

            CSingleton<DataManager>.Instance.m_OncePackageDict.Add(packageInfo);
        }
    }

    #region PET SHOP
    
    /// <summary>
    /// Appends one dictionary per pet row with keys no, name and path, all kept as text. Its Count
    /// is the pet count that SetPetShopData saves.
    /// </summary>
    public static void SetPetShopList()
    {
        XmlDocument sevenLegend = CSingleton<XMLParseManager>.Instance.Parse("PetSkins");

        XmlNodeList sevenLegendNodes = sevenLegend.SelectNodes("root/pets");

        for (int i = 0; i < sevenLegendNodes.Count; i++)
        {
            XmlNode node = sevenLegendNodes[i];
            Dictionary<string, string> arc = new Dictionary<string, string>();

            arc["no"] = node["no"].InnerText;
            arc["name"] = node["name"].InnerText;
            arc["path"] = node["path"].InnerText;
            m_PetShopList.Add(arc);
        }
    }

    public static List<Dictionary<string, string>> GetPetShopList()
    {
        return m_PetShopList;
    }

    /// <summary>
    /// Parses each stored no to compare with the argument. Returns the first match, or an empty
    /// dictionary that has none of the three keys.
    /// </summary>
    public static Dictionary<string, string> GetPetShopListByNo(ObscuredInt no)
    {
        Dictionary<string, string> selectedPet = new Dictionary<string, string>();

        for (ObscuredInt i = 0; i< m_PetShopList.Count; i++)
        {
            if (CSingleton<StringManager>.Instance.StringToInteger(m_PetShopList[i]["no"]) == no)
            {
                selectedPet = m_PetShopList[i];
                break;
            }
        }

        return selectedPet;
    }
    #endregion
    #region ANCIENT RELIC

    /// <summary>
    /// Appends one AncientRelic per row. INCREASE is parsed as a float and PRICE as an integer; the
    /// row count fixes how many ancient levels are saved.
    /// </summary>
    public static void SetAncientRelic()
    {
        XmlDocument sixAncient = CSingleton<XMLParseManager>.Instance.Parse("AncientRelic");

        XmlNodeList sixAncientNodes = sixAncient.SelectNodes("root/ancient");
        
        for (int i = 0; i < sixAncientNodes.Count; i++)
        {
            XmlNode node = sixAncientNodes[i];
            AncientRelic arc = new AncientRelic();

            arc.NO = CSingleton<StringManager>.Instance.StringToInteger(node["no"].InnerText);
            arc.NAME = node["name"].InnerText;
            arc.FUNC = node["func"].InnerText;
            arc.INCREASE = CSingleton<StringManager>.Instance.StringToFloat(node["incre"].InnerText);
            arc.PRICE = CSingleton<StringManager>.Instance.StringToInteger(node["price"].InnerText);

            m_AncientRelicList.Add(arc);
        }
    }

    public static List<AncientRelic> GetAncientRelicList()
    {
        return m_AncientRelicList;
    }

    /// <summary>
    /// First ancient relic with that NO, or a new AncientRelic with default fields.
    /// </summary>
    public static AncientRelic GetAncientRelicByNo(ObscuredInt no)
    {
        AncientRelic selectedArc = new AncientRelic();

        for (ObscuredInt i = 0; i < m_AncientRelicList.Count; i++)
        {

            if (m_AncientRelicList[i].NO == no)
            {
                selectedArc = m_AncientRelicList[i];
                break;
            }
        }

        return selectedArc;
    }
    #endregion
    
    #region LEGEND RELIC
    /// <summary>
    /// Appends one LegendRelic per row. The key column is parsed as a float into PRICEKEY, and dia
    /// as an integer into PRICEDIA.
    /// </summary>
    public static void SetLegendRelic()
    {
        XmlDocument sevenLegend = CSingleton<XMLParseManager>.Instance.Parse("LegendRelic");

        XmlNodeList sevenLegendNodes = sevenLegend.SelectNodes("root/legend");

        for (int i=0; i<sevenLegendNodes.Count; i++)
        {
            XmlNode node = sevenLegendNodes[i];
            LegendRelic arc = new LegendRelic();

            arc.NO = CSingleton<StringManager>.Instance.StringToInteger(node["no"].InnerText);
            arc.NAME = node["name"].InnerText;
            arc.FUNC = node["func"].InnerText;
            arc.PRICEKEY = CSingleton<StringManager>.Instance.StringToFloat(node["key"].InnerText);
            arc.PRICEDIA = CSingleton<StringManager>.Instance.StringToInteger(node["dia"].InnerText);

            m_LegendRelicList.Add(arc);
        }
    }

    public static List<LegendRelic> GetLegendRelicList()
    {
        return m_LegendRelicList;
    }

    /// <summary>
    /// First legend relic with that NO, or a new LegendRelic with default fields.
    /// </summary>
    public static LegendRelic GetLegendRelicByNo(ObscuredInt no)
    {
        LegendRelic selectedArc = new LegendRelic();
        
        for (ObscuredInt i = 0; i < m_LegendRelicList.Count; i++)
        {
            
            if (m_LegendRelicList[i].NO == no)
            {
                selectedArc = m_LegendRelicList[i];
                break;
            }
        }

        return selectedArc;
    }
    #endregion

    /// <summary>
    /// Applies the UI language. With no stored choice (0 or less), it takes the device language,
    /// falls back to English outside the supported set, applies it and stores its enum value.
    /// Otherwise it maps the stored value back to a language name. It then logs the result and runs
    /// the callback.
    /// </summary>
    public static void SetLanguage(Action action)
    {
        ObscuredInt idx = ObscuredPrefs.GetInt("language_idx", 0);
		if (idx <= 0)
		{
			SystemLanguage language = Application.systemLanguage;
            if (language != SystemLanguage.English &&
                language != SystemLanguage.French &&
                language != SystemLanguage.German &&
                language != SystemLanguage.Indonesian &&
                language != SystemLanguage.Italian &&
                language != SystemLanguage.Japanese &&
                language != SystemLanguage.Korean &&
                language != SystemLanguage.Portuguese &&
                language != SystemLanguage.Russian &&
                language != SystemLanguage.Spanish &&
                language != SystemLanguage.Thai &&
                language != SystemLanguage.Turkish &&
                language != SystemLanguage.Vietnamese &&
                language != SystemLanguage.Chinese &&
                language != SystemLanguage.ChineseSimplified &&
                language != SystemLanguage.ChineseTraditional)
            {
                language = SystemLanguage.English;
            }
            // Localization.language receives the enum's name, such as ChineseSimplified, which is
            // the same spelling the switch below produces.
            Localization.language = language.ToString();

			// Stores the enum value as an int, so the next launch takes the stored-value branch.
			ObscuredPrefs.SetInt("language_idx", (int)language);
		}
		else 
		{
			ObscuredString language = string.Empty;
            switch (idx)
            {
                case (int)SystemLanguage.English:
                    language = "English";
                    break;
                case (int)SystemLanguage.French:
                    language = "French";
                    break;
                case (int)SystemLanguage.German:
                    language = "German";
                    break;
                case (int)SystemLanguage.Indonesian:
                    language = "Indonesian";
                    break;
                case (int)SystemLanguage.Italian:
                    language = "Italian";
                    break;
                case (int)SystemLanguage.Japanese:
                    language = "Japanese";
                    break;
                case (int)SystemLanguage.Korean:
                    language = "Korean";
                    break;
                case (int)SystemLanguage.Portuguese:
                    language = "Portuguese";
                    break;
                case (int)SystemLanguage.Russian:
                    language = "Russian";
                    break;
                case (int)SystemLanguage.Spanish:
                    language = "Spanish";
                    break;
                case (int)SystemLanguage.Thai:
                    language = "Thai";
                    break;
                case (int)SystemLanguage.Turkish:
                    language = "Turkish";
                    break;
                case (int)SystemLanguage.Vietnamese:
                    language = "Vietnamese";
                    break;
                case (int)SystemLanguage.Chinese:
                    language = "Chinese";
                    break;
                case (int)SystemLanguage.ChineseSimplified:
                    language = "ChineseSimplified";
                    break;
                case (int)SystemLanguage.ChineseTraditional:
                    language = "ChineseTraditional";
                    break;
                // A stored value outside the supported set falls back to English; the stored value
                // itself is left unchanged.
                default: language = "English";
                    break;
            }
			
            Localization.language = language;
		}
        CLogManager.Log("Localization.language -> " + Localization.language);
        if(action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Clears the catalog lists that the loaders below append to, then reloads them, loads monster
    /// sprites and tournament rewards, and finally runs the callback. m_UserQuestList is left
    /// alone; SetUserQuest rebuilds it separately.
    /// </summary>
    public static void GetData(Action action)
    {
        if (m_MaterialList.Count > 0)
        {
            m_MaterialList.Clear();
        }
        if (m_NormalMonsterList.Count > 0)
        {
            m_NormalMonsterList.Clear();
        }
        if (m_SpecialMonsterList.Count > 0)
        {
            m_SpecialMonsterList.Clear();
        }
        if (m_QuestList.Count > 0)
        {
            m_QuestList.Clear();
        }
        if (m_RouletteList.Count > 0)
        {
            m_RouletteList.Clear();
        }
        if (m_ClosetCostumeSwordList.Count > 0)
        {
            m_ClosetCostumeSwordList.Clear();
        }
        if (m_ClosetCostumeArmorList.Count > 0)
        {
            m_ClosetCostumeArmorList.Clear();
        }
        if (m_ShopCostumeSwordList.Count > 0)
        {
            m_ShopCostumeSwordList.Clear();
        }
        if (m_ShopCostumeArmorList.Count > 0)
        {
            m_ShopCostumeArmorList.Clear();
        }
        if (m_AccessaryDataList.Count > 0)
        {
            m_AccessaryDataList.Clear();
        }
        if (m_GrowPackList.Count > 0)
        {
            m_GrowPackList.Clear();
        }
        if (m_PetShopList.Count > 0)
        {
            m_PetShopList.Clear();
        }
        if (m_AncientRelicList.Count > 0)
        {
            m_AncientRelicList.Clear();
        }
        if (m_LegendRelicList.Count > 0)
        {
            m_LegendRelicList.Clear();
        }
        if (m_NormalMonsterSpriteList.Count > 0)
        {
            m_NormalMonsterSpriteList.Clear();
        }
        if (m_SpecialMonsterSpriteList.Count > 0)
        {
            m_SpecialMonsterSpriteList.Clear();
        }
        if (m_TournamentPersonalRewardList.Count > 0)
        {
            m_TournamentPersonalRewardList.Clear();
        }
        if (m_TournamentTeamRewardList.Count > 0)
        {
            m_TournamentTeamRewardList.Clear();
        }
       


        // Loaders run in this order. SetUserQuest, SetPetShopData and the relic data methods read
        // these catalogs, so they belong after this call.
        SetMaterials();
        SetMonsters();

        SetQuest();

        SetRoulette();

        GetShopCostume();

        GetAccessaryDataList();

        GetGrowPackList();

        SetPetShopList();

        SetAncientRelic();
        SetLegendRelic();

        // Sprite lists were cleared above, so list index i still maps to sprite number i + 1 after
        // a reload.
        SetMonsterImage();

        SetTournamentRewardList();

        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Unlocks ancient relic slots by best stage: stage 1000 sets slot 0 to level 1, 1200 sets slot
    /// 1, and so on up to 2000 for slot 5. A slot already at level 1 or more keeps its level. All
    /// levels are then saved as a comma list.
    /// </summary>
    public static void SetAncientRelicLv()
    {
        ObscuredInt[] stages = new ObscuredInt[6] { 1000, 1200, 1400, 1600, 1800, 2000 };

        for (ObscuredInt i = 0; i < stages.Length; i++)
        {
            if (CSingleton<PlayerData>.Instance.BestStage >= stages[i])
            {
                // m_AncientLvList needs at least six entries here, which SetAncientRelicDataList
                // provides when the catalog has six or more rows.
                if (CSingleton<DataManager>.Instance.m_AncientLvList[i] < 1)
                {
                    CSingleton<DataManager>.Instance.m_AncientLvList[i] = 1;
                }
            }
        }

        ObscuredString currentAncientRelic = string.Empty;
        for (int i = 0; i < CSingleton<DataManager>.Instance.m_AncientLvList.Count; i++)
        {
            currentAncientRelic = CSingleton<StringManager>.Instance.Concat(currentAncientRelic, CSingleton<DataManager>.Instance.m_AncientLvList[i].ToString());
            // Commas are placed by the catalog count while the loop runs over the level list, so
            // both counts are expected to match, as SetAncientRelicDataList arranges.
            if (i < GetAncientRelicList().Count - 1)
            {
                currentAncientRelic = CSingleton<StringManager>.Instance.Concat(currentAncientRelic, ",");
            }
        }

        ObscuredPrefs.SetString("AncientRelic", currentAncientRelic);
    }

    /// <summary>
    /// Same unlock rule for legend relic slots at stages 2000 to 4000 in steps of 500. It then
    /// saves the level, ability and dia-level lists under their three keys, reading them by index,
    /// so SetLegendRelicDataList must have filled all three.
    /// </summary>
    public static void SetLegendRelicLv()
    {
        ObscuredInt[] stages = new ObscuredInt[5] { 2000, 2500, 3000, 3500, 4000 };

        for (ObscuredInt i = 0; i < stages.Length; i++)
        {
            if (CSingleton<PlayerData>.Instance.BestStage >= stages[i])
            {
                if (CSingleton<DataManager>.Instance.m_LegendLvList[i] < 1)
                {
                    CSingleton<DataManager>.Instance.m_LegendLvList[i] = 1;
                }
            }
        }

        ObscuredString currentLegendRelic = string.Empty;
        ObscuredString currentLegendRelicAbility = string.Empty;
        ObscuredString currentLegendRelicDiaLv = string.Empty;
        for (int i = 0; i < CSingleton<DataManager>.Instance.m_LegendLvList.Count; i++)
        {
            currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, CSingleton<DataManager>.Instance.m_LegendLvList[i].ToString());
            if (i < GetLegendRelicList().Count - 1)
            {
                currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, ",");
            }
            currentLegendRelicAbility = CSingleton<StringManager>.Instance.Concat(currentLegendRelicAbility, CSingleton<DataManager>.Instance.m_LegendAbilityList[i].ToString());
            if (i < GetLegendRelicList().Count - 1)
            {
                currentLegendRelicAbility = CSingleton<StringManager>.Instance.Concat(currentLegendRelicAbility, ",");
            }
            currentLegendRelicDiaLv = CSingleton<StringManager>.Instance.Concat(currentLegendRelicDiaLv, CSingleton<DataManager>.Instance.m_LegendDiaLvList[i].ToString());
            if (i < GetLegendRelicList().Count - 1)
            {
                currentLegendRelicDiaLv = CSingleton<StringManager>.Instance.Concat(currentLegendRelicDiaLv, ",");
            }
        }

        ObscuredPrefs.SetString("LegendRelic", currentLegendRelic);
        ObscuredPrefs.SetString("LegendRelicAbility", currentLegendRelicAbility);
        ObscuredPrefs.SetString("LegendRelicDiaLv", currentLegendRelicDiaLv);
    }

    /// <summary>
    /// Loads per-pet values from PetShop into DataManager.m_PetShopList, one integer per catalog
    /// pet, and saves them back. With no save, or a save of fewer than 20 values, the list resets
    /// to 1 for the first pet and 0 for the rest. Only the first GetPetShopList().Count values are
    /// written back.
    /// </summary>
    public static void SetPetShopData(bool first = false)
    {
        // first forces a clear even when no save exists, so a repeated first-time call does not
        // append a second default set.
        if (first && CSingleton<DataManager>.Instance.m_PetShopList.Count > 0)
        {
            CSingleton<DataManager>.Instance.m_PetShopList.Clear();
        }

        if (ObscuredPrefs.HasKey("PetShop"))
        {
            if (CSingleton<DataManager>.Instance.m_PetShopList.Count > 0)
            {
                CSingleton<DataManager>.Instance.m_PetShopList.Clear();
            }
            string[] pets = ObscuredPrefs.GetString("PetShop").Split(',');
            if (pets.Length < 20)
            {
                for (ObscuredInt i = 0; i < GetPetShopList().Count; i++)
                {
                    ObscuredInt add = 0;
                    if (i == 0)
                    {
                        add = 1;
                    }
                    CSingleton<DataManager>.Instance.m_PetShopList.Add(add);
                }
            }
            else
            {
                // Saved values are taken as stored. A save longer than the catalog keeps its extra
                // values in memory, but they are not written back below.
                for (ObscuredInt i = 0; i < pets.Length; i++)
                {
                    CSingleton<DataManager>.Instance.m_PetShopList.Add(CSingleton<StringManager>.Instance.StringToInteger(pets[i]));
                }
            }

        }
        else
        {
            for (ObscuredInt i = 0; i < GetPetShopList().Count; i++)
            {
                ObscuredInt add = 0;
                if (i == 0)
                {
                    add = 1;
                }
                CSingleton<DataManager>.Instance.m_PetShopList.Add(add);
            }
        }

        ObscuredString currentPet = string.Empty;
        for (ObscuredInt i = 0; i < GetPetShopList().Count; i++)
        {
            currentPet = CSingleton<StringManager>.Instance.Concat(currentPet, CSingleton<DataManager>.Instance.m_PetShopList[i].ToString());
            if (i < GetPetShopList().Count - 1)
            {
                currentPet = CSingleton<StringManager>.Instance.Concat(currentPet, ",");
            }
        }
        ObscuredPrefs.SetString("PetShop", currentPet);
    }

    /// <summary>
    /// Loads ancient relic levels from AncientRelic with per-slot caps, or zero levels when nothing
    /// usable is stored. It then saves one level per catalog entry.
    /// </summary>
    public static void SetAncientRelicDataList(bool first = false)
    {
        if (first && CSingleton<DataManager>.Instance.m_AncientLvList.Count > 0)
        {
            CSingleton<DataManager>.Instance.m_AncientLvList.Clear();
        }

        if (ObscuredPrefs.HasKey("AncientRelic"))
        {
            if (CSingleton<DataManager>.Instance.m_AncientLvList.Count > 0)
            {
                CSingleton<DataManager>.Instance.m_AncientLvList.Clear();
            }

            string[] lvs = ObscuredPrefs.GetString("AncientRelic").Split(',');

            // A save with fewer than six values is discarded, and every catalog slot starts at 0.
            if (lvs.Length < 6)
            {
                for (ObscuredInt i = 0; i < GetAncientRelicList().Count; i++)
                {
                    CSingleton<DataManager>.Instance.m_AncientLvList.Add(0);
                }
            }
            else
            {
                for (ObscuredInt i = 0; i < lvs.Length; i++)
                {
                    ObscuredInt lv = CSingleton<StringManager>.Instance.StringToInteger(lvs[i]);
                    ObscuredInt ceil = 0;
                    // Caps by position: slots 0 and 1 at 20, slots 2 to 4 at 30, later slots at
                    // 50. A saved 45 in slot 3 loads as 30, and −2 loads as 0.
                    if (i < 2)
                    {
                        ceil = 20;
                    }else if (i < 5)
                    {
                        ceil = 30;
                    }
                    else
                    {
                        ceil = 50;
                    }
                    if (lv > ceil)
                    {
                        lv = ceil;
                    }
                    if (lv < 0)
                    {
                        lv = 0;
                    }
                    if (lv > 1000)
                    {
                        lv = 0;
                    }
                    CSingleton<DataManager>.Instance.m_AncientLvList.Add(lv);
                }
            }
        }
        else
        {
            for (int i = 0; i < GetAncientRelicList().Count; i++)
            {
                CSingleton<DataManager>.Instance.m_AncientLvList.Add(0);
            }
        }

        ObscuredString currentAncientRelic = string.Empty;
        // Writes exactly the catalog count of levels, so the list needs at least that many
        // entries.
        for (int i = 0; i < GetAncientRelicList().Count; i++)
        {
            currentAncientRelic = CSingleton<StringManager>.Instance.Concat(currentAncientRelic, CSingleton<DataManager>.Instance.m_AncientLvList[i].ToString());
            if (i < GetAncientRelicList().Count - 1)
            {
                currentAncientRelic = CSingleton<StringManager>.Instance.Concat(currentAncientRelic, ",");
            }
        }

        ObscuredPrefs.SetString("AncientRelic", currentAncientRelic);
    }

    /// <summary>
    /// Loads three parallel legend relic lists (levels, ability multipliers and dia levels) and
    /// pads each with defaults up to the catalog count. It saves them, then recomputes each ability
    /// from its level and dia level and saves the abilities again.
    /// </summary>
    public static void SetLegendRelicDataList(bool first = false)
    {
        if (first && CSingleton<DataManager>.Instance.m_LegendLvList.Count > 0)
        {
            CSingleton<DataManager>.Instance.m_LegendLvList.Clear();
        }
        if (ObscuredPrefs.HasKey("LegendRelic") && ObscuredPrefs.GetString("LegendRelic").Length > 0)
        {
            if (CSingleton<DataManager>.Instance.m_LegendLvList.Count > 0)
            {
                CSingleton<DataManager>.Instance.m_LegendLvList.Clear();
            }
            string[] lvs = ObscuredPrefs.GetString("LegendRelic").Split(',');
            for (ObscuredInt i = 0; i < lvs.Length; i++)
            {

                // Empty items, such as those left by a trailing comma, are skipped rather than
                // stored as 0. The later items then shift forward one position.
                if ((CSingleton<StringManager>.Instance.Compare(lvs[i], string.Empty) == false && lvs[i].Length > 0))
                {
                    ObscuredInt lv = CSingleton<StringManager>.Instance.StringToInteger(lvs[i]);
                    // Levels are clamped to 9999, and negative levels become 1.
                    if (lv > 9999)
                    {
                        lv = 9999;
                    }
                    if (lv < 0)
                    {
                        lv = 1;
                    }
                    CSingleton<DataManager>.Instance.m_LegendLvList.Add(lv);
                }
            }
        }else
        {
            for (int i = 0; i < GetLegendRelicList().Count; i++)
            {
                CSingleton<DataManager>.Instance.m_LegendLvList.Add(0);
            }
        }

        // Pads short saves with level 0, so every catalog relic has an entry before the
        // index-based loops below.
        while (CSingleton<DataManager>.Instance.m_LegendLvList.Count < GetLegendRelicList().Count)
        {
            CSingleton<DataManager>.Instance.m_LegendLvList.Add(0);
        }
        ObscuredString currentLegendRelic = string.Empty;
        for (int i = 0; i < GetLegendRelicList().Count; i++)
        {
            currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, CSingleton<DataManager>.Instance.m_LegendLvList[i].ToString());
            if (i < GetLegendRelicList().Count - 1)
            {
                currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, ",");
            }
        }
        // In memory, slot 4 takes slot 5's value whenever there are at least six entries. The
        // string built above is not affected by this copy.
        if (CSingleton<DataManager>.Instance.m_LegendLvList.Count >= 6)
        {
            CSingleton<DataManager>.Instance.m_LegendLvList[4] = CSingleton<DataManager>.Instance.m_LegendLvList[5];
        }
        ObscuredPrefs.SetString("LegendRelic", currentLegendRelic);

        if (first && CSingleton<DataManager>.Instance.m_LegendAbilityList.Count > 0)
        {
            CSingleton<DataManager>.Instance.m_LegendAbilityList.Clear();
        }
        if (ObscuredPrefs.HasKey("LegendRelicAbility") && ObscuredPrefs.GetString("LegendRelicAbility").Length > 0)
        {
            if (CSingleton<DataManager>.Instance.m_LegendAbilityList.Count > 0)
            {
                CSingleton<DataManager>.Instance.m_LegendAbilityList.Clear();
            }
            string[] abilities = ObscuredPrefs.GetString("LegendRelicAbility").Split(',');
            for (ObscuredInt i = 0; i < abilities.Length; i++)
            {
                if ((CSingleton<StringManager>.Instance.Compare(abilities[i], string.Empty) == false && abilities[i].Length > 0))
                {
                    ObscuredFloat abi = CSingleton<StringManager>.Instance.StringToFloat(abilities[i]);
                    CSingleton<DataManager>.Instance.m_LegendAbilityList.Add(abi);
                }
            }
        }
        else
        {
            for (int i = 0; i < GetLegendRelicList().Count; i++)
            {
                // Missing ability data defaults to a multiplier of 1.0 per relic.
                CSingleton<DataManager>.Instance.m_LegendAbilityList.Add(1.0f);
            }
        }

        while (CSingleton<DataManager>.Instance.m_LegendAbilityList.Count < GetLegendRelicList().Count)
        {
            CSingleton<DataManager>.Instance.m_LegendAbilityList.Add(1.0f);
        }
        currentLegendRelic = string.Empty;
        for (int i = 0; i < GetLegendRelicList().Count; i++)
        {
            currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, CSingleton<DataManager>.Instance.m_LegendAbilityList[i].ToString());
            if (i < GetLegendRelicList().Count - 1)
            {
                currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, ",");
            }
        }
        if (CSingleton<DataManager>.Instance.m_LegendAbilityList.Count >= 6)
        {
            CSingleton<DataManager>.Instance.m_LegendAbilityList[4] = CSingleton<DataManager>.Instance.m_LegendAbilityList[5];
        }
        ObscuredPrefs.SetString("LegendRelicAbility", currentLegendRelic);

        if (first && CSingleton<DataManager>.Instance.m_LegendDiaLvList.Count > 0)
        {
            CSingleton<DataManager>.Instance.m_LegendDiaLvList.Clear();
        }

        if (ObscuredPrefs.HasKey("LegendRelicDiaLv") && ObscuredPrefs.GetString("LegendRelicDiaLv").Length > 0)
        {
            if (CSingleton<DataManager>.Instance.m_LegendDiaLvList.Count > 0)
            {
                CSingleton<DataManager>.Instance.m_LegendDiaLvList.Clear();
            }
            string[] diaLv = ObscuredPrefs.GetString("LegendRelicDiaLv").Split(',');
            for (ObscuredInt i = 0; i < diaLv.Length; i++)
            {
                if ((CSingleton<StringManager>.Instance.Compare(diaLv[i], string.Empty) == false && diaLv[i].Length > 0 && diaLv[i] != null) )
                {
                    ObscuredInt lv = CSingleton<StringManager>.Instance.StringToInteger(diaLv[i]);
                    // Dia levels are clamped to the range 0 to 99.
                    if (lv > 99)
                    {
                        lv = 99;
                    }
                    if (lv < 0)
                    {
                        lv = 0;
                    }
                    CSingleton<DataManager>.Instance.m_LegendDiaLvList.Add(lv);
                }
            }
        }else
        {
            for (int i = 0; i < GetLegendRelicList().Count; i++)
            {
                CSingleton<DataManager>.Instance.m_LegendDiaLvList.Add(0);
            }
        }

        while (CSingleton<DataManager>.Instance.m_LegendDiaLvList.Count < GetLegendRelicList().Count)
        {
            CSingleton<DataManager>.Instance.m_LegendDiaLvList.Add(0);
        }
        currentLegendRelic = string.Empty;
        for (int i = 0; i < GetLegendRelicList().Count; i++)
        {
            currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, CSingleton<DataManager>.Instance.m_LegendDiaLvList[i].ToString());
            if (i < GetLegendRelicList().Count - 1)
            {
                currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, ",");
            }
        }
        if (CSingleton<DataManager>.Instance.m_LegendDiaLvList.Count >= 6)
        {
            CSingleton<DataManager>.Instance.m_LegendDiaLvList[4] = CSingleton<DataManager>.Instance.m_LegendDiaLvList[5];
        }
        ObscuredPrefs.SetString("LegendRelicDiaLv", currentLegendRelic);

        for (ObscuredInt i = 0; i < GetLegendRelicList().Count; i++)
        {
            if (CSingleton<DataManager>.Instance.m_LegendDiaLvList[i] > 0)
            {
                // Ability = 1 + (level − 1) × (dia level + 1) × 0.5. Level 5 with dia level 2
                // gives 1 + 4 × 1.5 = 7.0, and level 1 gives 1.0 whatever the dia level. Relics
                // with dia level 0 keep their loaded ability.
                CSingleton<DataManager>.Instance.m_LegendAbilityList[i] = 1.0f + (((ObscuredInt)CSingleton<DataManager>.Instance.m_LegendLvList[i] - 1) * (((ObscuredInt)CSingleton<DataManager>.Instance.m_LegendDiaLvList[i] + 1) * 0.5f)); // 레벨은 최소 1에서 시작
            }
            else
            {
                CSingleton<DataManager>.Instance.m_LegendAbilityList[i] = CSingleton<DataManager>.Instance.m_LegendAbilityList[i];
            }

        }

        currentLegendRelic = string.Empty;
        for (int i = 0; i < GetLegendRelicList().Count; i++)
        {
            currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, CSingleton<DataManager>.Instance.m_LegendAbilityList[i].ToString());
            if (i < GetLegendRelicList().Count - 1)
            {
                currentLegendRelic = CSingleton<StringManager>.Instance.Concat(currentLegendRelic, ",");
            }
        }

        // Saves the recomputed abilities, replacing the value written earlier in this method.
        ObscuredPrefs.SetString("LegendRelicAbility", currentLegendRelic);
    }

    /// <summary>
    /// Counts how many of the twenty Relic fields checked below are above 0. For each job letter
    /// whose threshold (3, 5, 10, 15 or 20) that count reaches, it adds AccAbility's value for that
    /// letter at 40, times 100 and rounded up.
    /// </summary>
    public static ObscuredInt GetRelicGoldCnt()
    {
        ObscuredInt fin = 0;

        if (CSingleton<PlayerData>.Instance.Relic3 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic7 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic9 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic10 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic11 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic12 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic13 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic14 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic15 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic16 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic17 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic18 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic19 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic20 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic21 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic22 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic23 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic24 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic25 > 0)
        {
            fin += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic26 > 0)
        {
            fin += 1;
        }

        ObscuredInt relic_num = 0;
        ObscuredString[] compareGems = new ObscuredString[] { "K", "S", "A", "W", "D" };
        ObscuredInt[] compareNum = new ObscuredInt[] { 3, 5, 10, 15, 20 };
        for (ObscuredInt i = 0; i < compareGems.Length; i++)
        {
            if (fin >= compareNum[i])
            {
                // Example: with 12 relics above 0, K, S and A qualify; an ability of 0.053 adds
                // CeilToInt(5.3) = 6 to the total.
                ObscuredFloat tmp_stat = CSingleton<AccAbility>.Instance.Get_Ability(compareGems[i], 40) * 100;
                relic_num += UnityEngine.Mathf.CeilToInt(tmp_stat);
            }
        }

        return relic_num;
    }

    /// <summary>
    /// Counts the relics that reached their own level threshold, such as Relic3 at 155 or Relic21
    /// at 15. For each job letter whose threshold (1, 5, 10, 15 or 20) the count reaches, it adds
    /// AccAbility's value at 39, times 100 and rounded up. The return type is float, but every
    /// added value is whole.
    /// </summary>
    public static ObscuredFloat GetMaxRelicCnt()
    {
        ObscuredInt max_lv = 0;
        
        if (CSingleton<PlayerData>.Instance.Relic3 >= 155)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic24 >= 45)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic7 >= 205)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic11 >= 205)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic25 >= 205)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic26 >= 205)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic17 >= 155)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic18 >= 175)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic19 >= 155)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic20 >= 155)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic21 >= 15)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic16 >= 20)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic22 >= 55)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic23 >= 55)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic12 >= 75)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic9 >= 125)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic15 >= 125)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic10 >= 125)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic13 >= 125)
        {
            max_lv += 1;
        }
        if (CSingleton<PlayerData>.Instance.Relic14 >= 130)
        {
            max_lv += 1;
        }



        ObscuredFloat max_relic = 0;
        ObscuredString[] compareGems = new ObscuredString[] { "K", "S", "A", "W", "D" };
        // Unlike GetRelicGoldCnt, the first letter here qualifies at a count of 1 rather than 3.
        ObscuredInt[] compareNum = new ObscuredInt[] { 1, 5, 10, 15, 20 };
        for (ObscuredInt i = 0; i < compareGems.Length; i++)
        {
            if (max_lv >= compareNum[i])
            {
                max_relic += UnityEngine.Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability(compareGems[i], 39) * 100);
            }
        }

        return max_relic;
    }

    #region RESOURCE LOAD
    /// <summary>
    /// Loads normal monster sprites 1a to 124a and special sprites 1a to 31a from Resources, in
    /// number order. Each result is appended, null included when a file is missing, so list index i
    /// keeps mapping to sprite number i + 1.
    /// </summary>
    public static void SetMonsterImage()
    {
        for (ObscuredInt i = 0; i < 124; i++)
        {
            ObscuredString path = "Image/Monster/normal/";
            path = CSingleton<StringManager>.Instance.Concat(path, (i + 1).ToString(), "a");
            Sprite sprite = (Sprite)Resources.Load(path, typeof(Sprite));
            m_NormalMonsterSpriteList.Add(sprite);
        }

        for (ObscuredInt i = 0; i < 31; i++)
        {
            ObscuredString path = "Image/Monster/special/";
            path = CSingleton<StringManager>.Instance.Concat(path, (i + 1).ToString(), "a");
            Sprite sprite = (Sprite)Resources.Load(path, typeof(Sprite));
            m_SpecialMonsterSpriteList.Add(sprite);
        }
    }

    public static List<Sprite> GetNormalMonsterImage()
    {
        return m_NormalMonsterSpriteList;
    }

    public static List<Sprite> GetSpecialMonsterImage()
    {
        return m_SpecialMonsterSpriteList;
    }

    /// <summary>
    /// Five Character entries, one per job letter K, S, A, W and D in that order, each with its
    /// body-part and weapon sprites.
    /// </summary>
    private static List<Character> m_CurrentCharacter = new List<Character>();
    /// <summary>
    /// Appends one character per job letter. Body parts load from Image/Costume/ or Image/Class/
    /// depending on the armor flag, then the armor index plus one, then the letter; flag true with
    /// index 2 gives Image/Costume/3/K/head. Weapons follow the same pattern with the sword flag
    /// and sword index.
    /// </summary>
    public static void SetCurrentCharacters()
    {
        ObscuredString[] jobs = new ObscuredString[] { "K", "S", "A", "W", "D" };

        ObscuredString IMG_PATH = "Image/";
        ObscuredString currPath = string.Empty;

        for (ObscuredInt i = 0; i < jobs.Length; i++)
        {
            // PlayerData's armor and sword arrays are read at the same position as the job letter,
            // so they must follow the K, S, A, W, D order.
            ObscuredBool armorFlag = CSingleton<PlayerData>.Instance.NowArmorFlag[i];
            ObscuredInt idx = CSingleton<PlayerData>.Instance.NowArmorIdx[i];

            
            currPath = CSingleton<StringManager>.Instance.Concat(IMG_PATH, (armorFlag ? "Costume" : "Class"), "/", (idx + 1).ToString(), "/", jobs[i], "/");  

            Character cha = new Character();
            cha.JOB = jobs[i];
            Dictionary<string, Sprite> parts = new Dictionary<string, Sprite>();
            parts.Add("head", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "head"), typeof(Sprite)));
            parts.Add("face1", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "face1"), typeof(Sprite)));
            parts.Add("face2", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "face2"), typeof(Sprite)));
            parts.Add("neck", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "neck"), typeof(Sprite)));
            parts.Add("body", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "body"), typeof(Sprite)));
            parts.Add("arm1", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "arm1"), typeof(Sprite)));
            parts.Add("arm2", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "arm2"), typeof(Sprite)));
            parts.Add("leg1", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "leg1"), typeof(Sprite)));
            parts.Add("leg2", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "leg2"), typeof(Sprite)));
            

            ObscuredBool swordFlag = CSingleton<PlayerData>.Instance.NowSwordFlag[i];
            ObscuredInt swordIdx = CSingleton<PlayerData>.Instance.NowSwordIdx[i];

            currPath = CSingleton<StringManager>.Instance.Concat(IMG_PATH,
                       (swordFlag ? "Costume" : "Class"), "/",
                       (swordIdx + 1).ToString(), "/",
                       jobs[i], "/");

            parts.Add("weapon1", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "weapon1"), typeof(Sprite)));
            parts.Add("weapon2", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currPath, "weapon2"), typeof(Sprite)));
            cha.PARTS = parts;
            m_CurrentCharacter.Add(cha);
        }
    }

    /// <summary>
    /// Rebuilds the sprites of the character at position idx from the current PlayerData flags and
    /// indexes, using the same path pattern as SetCurrentCharacters. An idx outside the list
    /// changes nothing.
    /// </summary>
    public static void ResetCurrentCharacters(ObscuredInt idx)
    {
        ObscuredString[] jobs = new ObscuredString[] { "K", "S", "A", "W", "D" };

        for (ObscuredInt i = 0; i < m_CurrentCharacter.Count; i++)
        {
            if (i == idx)
            {
                Character cha = m_CurrentCharacter[i];
                ObscuredBool armorFlag = CSingleton<PlayerData>.Instance.NowArmorFlag[idx];
                ObscuredInt armorIdx = CSingleton<PlayerData>.Instance.NowArmorIdx[idx];
                ObscuredString currentPath = CSingleton<StringManager>.Instance.Concat("Image/", (armorFlag ? "Costume" : "Class"), "/", (armorIdx + 1).ToString(), "/", jobs[i], "/");

                Dictionary<string, Sprite> parts = new Dictionary<string, Sprite>();
                parts.Add("head", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "head"), typeof(Sprite)));
                parts.Add("face1", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "face1"), typeof(Sprite)));
                parts.Add("face2", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "face2"), typeof(Sprite)));
                parts.Add("neck", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "neck"), typeof(Sprite)));
                parts.Add("body", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "body"), typeof(Sprite)));
                parts.Add("arm1", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "arm1"), typeof(Sprite)));
                parts.Add("arm2", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "arm2"), typeof(Sprite)));
                parts.Add("leg1", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "leg1"), typeof(Sprite)));
                parts.Add("leg2", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "leg2"), typeof(Sprite)));


                ObscuredBool swordFlag = CSingleton<PlayerData>.Instance.NowSwordFlag[i];
                ObscuredInt swordIdx = CSingleton<PlayerData>.Instance.NowSwordIdx[i];

                currentPath = CSingleton<StringManager>.Instance.Concat("Image/", (swordFlag ? "Costume" : "Class"), "/", (swordIdx + 1).ToString(), "/", jobs[i], "/");

                parts.Add("weapon1", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "weapon1"), typeof(Sprite)));
                parts.Add("weapon2", (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat(currentPath, "weapon2"), typeof(Sprite)));
                cha.PARTS = parts;
                // The new part dictionary replaces the old one, and the entry is written back by
                // index.
                m_CurrentCharacter[i] = cha;

                break;
            }
        }
    }

    public static List<Character> GetCurrentCharacters()
    {
        return m_CurrentCharacter;
    }


    /// <summary>
    /// Appends personal reward rows, each with a rank range, and team reward rows, each keyed by a
    /// single start rank. Every row is an int dictionary that also holds dia and honor.
    /// </summary>
    public static void SetTournamentRewardList()
    {
        XmlDocument xmlPersonalDoc = CSingleton<XMLParseManager>.Instance.Parse("TournamentPersonalReward");

        XmlNodeList nodes1 = xmlPersonalDoc.SelectNodes("root/reward");

        for (int i = 0; i < nodes1.Count; i++)
        {
            XmlNode node = nodes1[i];

            Dictionary<string, int> reward = new Dictionary<string, int>();
            reward["start_idx"] = CSingleton<StringManager>.Instance.StringToInteger(node["start_idx"].InnerText);
            reward["end_idx"] = CSingleton<StringManager>.Instance.StringToInteger(node["end_idx"].InnerText);
            reward["dia"] = CSingleton<StringManager>.Instance.StringToInteger(node["dia"].InnerText);
            reward["honor"] = CSingleton<StringManager>.Instance.StringToInteger(node["honor"].InnerText);

            m_TournamentPersonalRewardList.Add(reward);
        }

        XmlDocument xmlTeamDoc = CSingleton<XMLParseManager>.Instance.Parse("TournamentTeamReward");

        XmlNodeList nodes2 = xmlTeamDoc.SelectNodes("root/reward");

        for (int i = 0; i < nodes2.Count; i++)
        {
            XmlNode node = nodes2[i];

            Dictionary<string, int> reward = new Dictionary<string, int>();
            reward["start_idx"] = CSingleton<StringManager>.Instance.StringToInteger(node["start_idx"].InnerText);
            reward["dia"] = CSingleton<StringManager>.Instance.StringToInteger(node["dia"].InnerText);
            reward["honor"] = CSingleton<StringManager>.Instance.StringToInteger(node["honor"].InnerText);

            m_TournamentTeamRewardList.Add(reward);
        }
    }
    public static List<Dictionary<string, int>> GetTournamentPersonalRewardList()
    {
        return m_TournamentPersonalRewardList;
    }

    /// <summary>
    /// Returns the first band whose inclusive range contains the rank: with bands 1–1, 2–10 and
    /// 11–50, rank 7 gets the second. A rank outside every band gets an empty dictionary, so
    /// callers must check a key exists before reading it.
    /// </summary>
    public static Dictionary<string , int> GetTournamentPersonalRewardByGroup(ObscuredInt rank)
    {
        Dictionary<string, int> reward = new Dictionary<string, int>();

        for (ObscuredInt i = 0; i < m_TournamentPersonalRewardList.Count; i++)
        {
            Dictionary<string, int> candy = m_TournamentPersonalRewardList[i];
            if (rank >= candy["start_idx"] && rank <= candy["end_idx"])
            {
                reward = candy;
                break;
            }
        }

        return reward;
    }

    public static List<Dictionary<string, int>> GetTournamentTeamRewardList()
    {
        return m_TournamentTeamRewardList;
    }

    /// <summary>
    /// Team rewards match only an exact start_idx, so rank 4 finds nothing when rows exist for 1,
    /// 2, 3 and 5, and the result is an empty dictionary.
    /// </summary>
    public static Dictionary<string, int> GetTournamentTeamRewardByGroup(ObscuredInt rank)
    {
        Dictionary<string, int> reward = new Dictionary<string, int>();

        for (ObscuredInt i = 0; i < m_TournamentTeamRewardList.Count; i++)
        {
            Dictionary<string, int> candy = m_TournamentTeamRewardList[i];
            if (rank == candy["start_idx"])
            {
                reward = candy;
                break;
            }
        }

        return reward;
    }


    #endregion
}
