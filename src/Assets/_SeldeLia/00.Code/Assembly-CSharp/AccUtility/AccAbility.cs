/*
 * Computes accessory-based bonus values from the player's accessory levels, table values, stage,
 * pet levels and completed sets. The core is Get_Power, which multiplies a level multiplier
 * (Get_Lv) by the table value as a fraction (Get_Val). The stage, attack, health and monster
 * methods each pick which accessory groups and types feed into Get_Power, gated by stage
 * thresholds or bands. Stage and pet levels come from the PlayerData singleton, and levels and
 * tables come from GameDataManager.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class AccAbility : CSingleton<AccAbility>
{


    /// <summary>
    /// Groups are counted as total accessories divided by 5, so a partial trailing group is
    /// dropped. For example, 23 accessories give 4 groups and 20 calls to Get_Side.
    /// </summary>
    public ObscuredFloat GetAccSide()
    {
        ObscuredFloat side = 0;
        for (int count = GameDataManager.GetAllAccessoryList().Count / 5, i = 1; i <= count; ++i)
        {
            for (int j = 1; j <= 5; j++)
                side += Get_Side(i, j);
        }
        return side;
    }
    /// <summary>
    /// Levels 1 to 5 map to fixed values, and any other level leaves 0. The value doubles when
    /// group idx's set list has exactly 5 entries, so level 3 in a complete set gives 0.20.
    /// </summary>
    ObscuredFloat Get_Side(ObscuredInt idx, ObscuredInt type)
    {
        var SET_List = GameDataManager.GetAccessorySet(idx);
        ObscuredInt cur = GameDataManager.GetUserAccessoryLevel(idx, type);
        ObscuredFloat value = 0;
        if (cur == 0)
        {

        }
        else if (cur == 1)
        {
            value = 0.02f;

        }
        else if (cur == 2)
        {
            value = 0.05f;

        }
        else if (cur == 3)
        {
            value = 0.10f;

        }
        else if (cur == 4)
        {
            value = 0.20f;

        }
        else if (cur == 5)
        {
            value = 0.40f;

        }
        if (SET_List.Count == 5)
            value *= 2;

        return value;
    }

    /// <summary>
    /// For example, level 4 with VALUES 25 gives 1.6 × 0.25 = 0.4. Level 0 always yields 0 whatever
    /// the table holds.
    /// </summary>
    public ObscuredFloat Get_Power(ObscuredInt idx, ObscuredInt type)
    {
        return Get_Lv(idx, type) * Get_Val(idx, type);
    }
    /// <summary>
    /// The multiplier is not linear: it rises 1.0, 1.1, 1.3, 1.6, 2.0. Any level outside 1 to 5
    /// falls to 0.
    /// </summary>
    public ObscuredFloat Get_Lv(ObscuredInt idx, ObscuredInt type)
    {
        ObscuredInt i = GameDataManager.GetUserAccessoryLevel(idx, type);
        ObscuredFloat LV = 0;
        if (i == 5)     // 스킬레벨 : 5
        {
            LV = 2f;
        }
        else if (i == 4)    // 스킬레벨 : 4
        {
            LV = 1.6f;
        }
        else if (i == 3)    // 스킬레벨 : 3
        {
            LV = 1.3f;
        }
        else if (i == 2)    // 스킬레벨 : 2
        {
            LV = 1.1f;
        }
        else if (i == 1)    // 스킬레벨 : 1
        {
            LV = 1f;
        }
        else
        {
            LV = 0f;
        }
       
        return LV;
    }
    public ObscuredFloat Get_Val(ObscuredInt idx, ObscuredInt type)
    {
        Accessary Item =  GameDataManager.GetAccessaryByAccNo(idx, type);
        ObscuredFloat value = 0;
        #region Switch
        // VALUES is read as a percentage.
        value = Item.VALUES * 0.01f;
        #endregion

        return value;
    }
    // 공격력 계산 식
    public ObscuredFloat Get_AccAP()
    {
        ObscuredFloat i = 0;
        ObscuredInt Stage = CSingleton<PlayerData>.Instance.Stage;
        i += AP1(Stage);
        i += AP2(Stage);
        i += GetMaxLvPet();
        i += GetAccSetCnt();
        i += GameDataManager.GetMaxRelicCnt();
        return i;
    }
    ObscuredFloat AP1(ObscuredInt stage)  // 공격력			스테이지 보너스     1 ~ // 직업별 
    {
        ObscuredFloat ap = 0;
        ObscuredInt value = 1;
        for (int i = 1; i <= 5; ++i)
        {
            if (stage >= value)
                ap += Get_Power(1, i);
            if (stage >= value + 5000)
                ap += Get_Power(2, i);
            value += 1000;

        }
        return ap;
    }
    ObscuredFloat AP2(ObscuredInt stage)  // 공격력			스테이지 보너스
    {
        ObscuredFloat ap = 0;

        ObscuredInt LV1 = stage / 10;
        ObscuredInt LV2 = stage / 50;
        ObscuredInt LV3 = stage / 100;

        ObscuredInt LV4 = stage / 500;

        ObscuredInt LV5 = stage / 1000;

        ap += (int)LV1 * Get_Power(5, 0 + 1);
        ap += (int)LV2 * Get_Power(5, 1 + 1);
        ap += (int)LV3 * Get_Power(5, 2 + 1);
        ap += (int)LV4 * Get_Power(5, 3 + 1);
        ap += (int)LV5 * Get_Power(5, 4 + 1);
        return ap;
    }
    // 최고 레벨(15) 소환수 수에 따른 보너스
    ObscuredFloat GetMaxLvPet()
    {
        ObscuredFloat Lv = 0;
        ObscuredInt cnt = 0;
        if (CSingleton<PlayerData>.Instance.KPet == 15)
            ++cnt;
        if (CSingleton<PlayerData>.Instance.SPet == 15)
            ++cnt;
        if (CSingleton<PlayerData>.Instance.APet == 15)
            ++cnt;
        if (CSingleton<PlayerData>.Instance.WPet == 15)
            ++cnt;
        if (CSingleton<PlayerData>.Instance.DPet == 15)
            ++cnt;
        for (ObscuredInt i = 0; i < cnt; ++i)
            Lv += Get_Power(31, (int)i + 1);
        return Lv;
    }
    // 유물 세트 횟수
    ObscuredFloat GetAccSetCnt()
    {
        ObscuredInt cnt = 0;
        for (ObscuredInt i = GameDataManager.GetAllAccessoryList().Count / 5, j = 0; j < i; ++j)
        {
            var item = GameDataManager.GetAccessorySet(j + 1);
            if (item.Count >= 5)
                ++cnt;
        }
        ObscuredFloat set = 0;
        ObscuredInt[] Set = new ObscuredInt[5] { 1, 5, 10, 20, 30 };
        for (ObscuredInt i = 0; i < Set.Length; ++i)
        {
            if (cnt >= Set[i])
                set += Get_Power(32, (int)i + 1);
        }

        return set;
    }
    // 체력 계산 식
    public ObscuredFloat Get_AccHP()
    {
        ObscuredFloat i = 0;
        ObscuredInt Stage = CSingleton<PlayerData>.Instance.Stage;
        i += HP1(Stage);
        i += HP2(Stage);
        i += GetMaxLvPet();
        i += GetAccSetCnt();
        i += GameDataManager.GetMaxRelicCnt();
        return i;
    }
    ObscuredFloat HP1(ObscuredInt stage)  // 체력			스테이지 보너스     1 ~
    {
        ObscuredFloat ap = 0;
        ObscuredInt value = 1;
        for (int i = 1; i <= 5; ++i)
        {
            if (stage >= value)
                ap += Get_Power(3, i);
            if (stage >= value + 5000)
                ap += Get_Power(4, i);
            value += 1000;

        }
        return ap;
    }
    ObscuredFloat HP2(ObscuredInt stage)  // 체력
    {
        ObscuredFloat ap = 0;

        ObscuredInt LV1 = stage / 10;
        ObscuredInt LV2 = stage / 50;
        ObscuredInt LV3 = stage / 100;

        ObscuredInt LV4 = stage / 500;

        ObscuredInt LV5 = stage / 1000;

        ap += (int)LV1 * Get_Power(6, 0 + 1);
        ap += (int)LV2 * Get_Power(6, 1 + 1);
        ap += (int)LV3 * Get_Power(6, 2 + 1);
        ap += (int)LV4 * Get_Power(6, 3 + 1);
        ap += (int)LV5 * Get_Power(6, 4 + 1);
        return ap;
    }

    public ObscuredFloat Get_MonsterAP()
    {
        ObscuredFloat i = 0;
        ObscuredInt Stage = CSingleton<PlayerData>.Instance.Stage;
        i += MonsterAP1(Stage);
        return i;
    }
    public ObscuredFloat Get_MonsterHP()
    {
        ObscuredFloat i = 0;
        ObscuredInt Stage = CSingleton<PlayerData>.Instance.Stage;
        i += MonsterHP1(Stage);
        return i;
    }
    ObscuredFloat MonsterAP1(ObscuredInt stage)     // 몬스터 공격력 계산식
    {
        ObscuredFloat ap = 0;
        ObscuredInt value = 1;
        for (int i = 1; i <= 5; ++i)
        {
            if (stage >= value && stage < value + 2000)
                ap += Get_Power(7, i);

            value += 2000;

        }
        return ap;
    }
    ObscuredFloat MonsterHP1(ObscuredInt stage)     // 몬스터 체력
    {
        ObscuredFloat hp = 0;
        ObscuredInt value = 1;
        for (int i = 1; i <= 5; ++i)
        {
            if (stage >= value && stage < value + 2000)
                hp += Get_Power(10, i);

            value += 2000;

        }
        return hp;
    }
    public ObscuredFloat Get_MonsterSpeed(ObscuredInt stage)     // 몬스터 공 속
    {
        ObscuredFloat as_ = 0;
        ObscuredInt value = 1;
        for (int i = 1; i <= 5; ++i)
        {
            if (stage >= value && stage < value + 2000)
                as_ += Get_Power(13, i);

            value += 2000;
        }
        return as_;
    }
    // 최종 실제 공격력 계산 식
    public ObscuredFloat Get_Ability(string job, ObscuredInt accidx)
    {
        var cur = GameDataManager.GetUserAccessoryDataByType(accidx);
        ObscuredFloat ability = 0;
        if (CSingleton<StringManager>.Instance.Compare(job, "K"))
            ability = Get_Power(accidx, 1);
        else if (CSingleton<StringManager>.Instance.Compare(job, "S"))
            ability = Get_Power(accidx, 2);
        else if (CSingleton<StringManager>.Instance.Compare(job, "A"))
            ability = Get_Power(accidx, 3);
        else if (CSingleton<StringManager>.Instance.Compare(job, "W"))
            ability = Get_Power(accidx, 4);
        else if (CSingleton<StringManager>.Instance.Compare(job, "D"))
            ability = Get_Power(accidx, 5);

        return ability;
    }
}
