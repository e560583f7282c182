/*
 * Fills a character-career panel with player statistics and a per-hero breakdown of attack, health
 * and critical figures. Start and OnEnable call SetData, which reads PlayerData, DataManager and
 * the five hero objects on Enemy.Instance, writes formatted text into the serialized NGUI labels,
 * and ends with SetLevels for the hero level row. CalcAcquireGold adds up gold-gain bonuses from
 * relics, costumes, pets and, if asked, hero passives, giving a whole percent. A toggle calls
 * OnChangeValue, which stores the chosen hero index in m_ClickedIdx; SetInfo then splits that
 * hero's base attack and health into passive, equipment, relic and accessory shares using the
 * PowerPlus helpers.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class CharacterCareerManager : MonoBehaviour
{
    /// <summary>
    /// Number formatter for the two summed fight-power labels only. SetInfo formats its values with
    /// IdleGameManager's abcprint instead.
    /// </summary>
    private ABCPrint m_ABCPrint;

    public UILabel m_TotalWorkLabel; // 총 근무시간
    public UILabel m_TotalWaitLabel;
    public UILabel m_TotalRebirthLabel; // 총 회귀한 데이터
    public UILabel m_BestStageLabel; // 최고 스테이지
    public UILabel m_KillMonsterLabel; // 처치한 몬스터수
    public UILabel m_KillBossMonsterLabel; // 척치한 보스 몬스터 수
    public UILabel m_TotalDieLabel; // 주인공들이 전투서 죽은 횟수
    public UILabel m_TotalFight_Attck; //전투력(공격력)
    public UILabel m_TotalFight_Hp;    //전투력(체력)
    public UISprite m_NationImage; //국가 
    /// <summary>
    /// Shown instead of m_NationImage when the country code is "kr" or empty.
    /// </summary>
    public UILabel m_NationLabel; //국가가 KR이나 코드 파악 불가한 경우 KR 표시
    public UILabel m_IncreaseGold; // 골드 회득 증가(%)
    public UILabel m_IncreaseKey; //던전열쇠 획득 증가(%)
    public UILabel m_NonamedDungeon;//무명던전층
    /// <summary>
    /// Filled by index in SetLevels from the knight, assassin, archer, wizard and priest levels, in
    /// that order. It must hold no more than five labels.
    /// </summary>
    public List<UILabel> m_LevelLabels = new List<UILabel>();//레벨 표시
    /// <summary>
    /// Zero-based hero index taken from the active toggle's name: 0 knight, 1 assassin, 2 archer, 3
    /// wizard, 4 priest. SetInfo fills no hero data for any other value.
    /// </summary>
    ObscuredInt m_ClickedIdx = 0;
    public UILabel m_TotalAttack; //공격력 합계
    /// <summary>
    /// Five rows, in index order: base, passive, sword, relic and accessory. SetInfo writes indexes
    /// 0 to 4, so the list needs at least five labels.
    /// </summary>
    public List<UILabel> m_AttDescLabels = new List<UILabel>(); //공격력 설명
    /// <summary>
    /// Values for the same five rows as m_AttDescLabels, index for index.
    /// </summary>
    public List<UILabel> m_AttValuelabels = new List<UILabel>();
    public UILabel m_TotalHealth; //체력 합계
    /// <summary>
    /// Same five-row layout as the attack lists, with armor in place of sword at index 2. Also
    /// needs at least five entries, and m_HpAttValuelabels must match it.
    /// </summary>
    public List<UILabel> m_HpDescLabels = new List<UILabel>();
    public List<UILabel> m_HpAttValuelabels = new List<UILabel>();
    public UILabel m_CriRate; //치명타 확률
    public UILabel m_CriDamage; //치명타 피해량.
    /// <summary>
    /// Becomes true only after Start has run, so OnEnable knows whether the panel was set up
    /// before.
    /// </summary>
    ObscuredBool m_Open = false;

    private void Awake()
    {
        // Created in Awake so it exists before Start's first SetData call uses it.
        m_ABCPrint = new ABCPrint();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Unity calls OnEnable before Start on the first activation. Setting m_Open only after
        // this call keeps that first OnEnable from filling the labels a second time.
        SetData();
        m_Open = true;
    }

    private void OnEnable()
    {
        
        // Refreshes only on later re-activations, so reopening the panel shows current statistics.
        if(m_Open == true)
        {
            SetData();
        }
    }

    void SetData()
    {
        // One timer object formats both the work-time and the wait-time labels below.
        ItemTimer Timer = new ItemTimer();
        //근무시간
        if (CSingleton<PlayerData>.Instance.PlayTime < 0)
        {
            // A negative play time is treated as invalid: the label shows a fixed text and
            // PlayTime is rebuilt from rebirths and best stage.
            m_TotalWorkLabel.text = "Time initialize";
            // Both factors use integer math, so rebirths are counted in whole tens. Example:
            // Rebirth 25 and BestStage 300 give 25/10 = 2, times 300*70 = 21000, which stores
            // 42000.
            CSingleton<PlayerData>.Instance.PlayTime = (float)(((int)CSingleton<PlayerData>.Instance.Rebirth / 10) * ((int)CSingleton<PlayerData>.Instance.BestStage * 70));
        }
        else
        {
            m_TotalWorkLabel.text = Timer.PlayTimeTimer(CSingleton<PlayerData>.Instance.PlayTime);
        }
        // At AppVersion 77 or above, this overwrites whatever the branch above wrote with
        // DataManager's day, hour and minute fields. The negative-time reset of PlayTime still
        // happens first.
        if((int)CSingleton<PlayerData>.Instance.AppVersion >= 77)
        {
            m_TotalWorkLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_day_hour_minute"), CSingleton<DataManager>.Instance.m_PlayTimeDay, CSingleton<DataManager>.Instance.m_PlayTimeHour, CSingleton<DataManager>.Instance.m_PlayTimeMinute);
        }

        //대기시간
        m_TotalWaitLabel.text = Timer.PlayTimeTimer(CSingleton<PlayerData>.Instance.TotalWaitTime);
        // Same version rule as the work time: the formatted TotalWaitTime text is replaced by
        // DataManager's neglect day, hour and minute values.
        if((int)CSingleton<PlayerData>.Instance.AppVersion >= 77)
        {
            m_TotalWaitLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_day_hour_minute"), CSingleton<DataManager>.Instance.m_NeglectTimeDay, CSingleton<DataManager>.Instance.m_NeglectTimeHour, CSingleton<DataManager>.Instance.m_NeglectTimeMinute);
        }

        //총 회귀 횟수
        m_TotalRebirthLabel.text = CSingleton<StringManager>.Instance.AddComma((int)CSingleton<PlayerData>.Instance.Rebirth) + CSingleton<StringManager>.Instance.GetString("str_info_count");

        //최고 스테이지
        m_BestStageLabel.text = CSingleton<StringManager>.Instance.AddComma((int)CSingleton<PlayerData>.Instance.BestStage);

        //처치한 몬스터 수
        m_KillMonsterLabel.text = CSingleton<StringManager>.Instance.AddComma((int)CSingleton<PlayerData>.Instance.KillNormalMonster);

        //처치한 보스몬스터 수
        m_KillBossMonsterLabel.text = CSingleton<StringManager>.Instance.AddComma((int)CSingleton<PlayerData>.Instance.KillBossMonster);

        //주인공들이 전투에 죽은 횟수.
        m_TotalDieLabel.text = CSingleton<StringManager>.Instance.AddComma((int)CSingleton<PlayerData>.Instance.TotalAllDie) + CSingleton<StringManager>.Instance.GetString("str_info_count");

        //무명던전층
        m_NonamedDungeon.text = CSingleton<StringManager>.Instance.AddComma((int)CSingleton<DataManager>.Instance.BangchiMaxStage);

        //전투력(공격력)
        ObscuredDouble Knight_correctValue = (double)Enemy.Instance.knight.ReturnValue1()
                           + (double)Enemy.Instance.assassin.ReturnValue1()
                           + (double)Enemy.Instance.archer.ReturnValue1()
                           + (double)Enemy.Instance.wizard.ReturnValue1()
                           + (double)Enemy.Instance.doctor.ReturnValue1();
        // Sums each hero's ReturnValue1 as a double over all five heroes before formatting, so one
        // total covers the whole party.
        m_TotalFight_Attck.text = m_ABCPrint.Calcul(Knight_correctValue);

        //전투력(체력)
        ObscuredDouble KnightHp_correctValue = (double)Enemy.Instance.knight.ReturnValue10()
                                     + (double)Enemy.Instance.assassin.ReturnValue10()
                                     + (double)Enemy.Instance.archer.ReturnValue10()
                                     + (double)Enemy.Instance.wizard.ReturnValue10()
                                     + (double)Enemy.Instance.doctor.ReturnValue10();
        // Same five-hero sum as the attack total, using ReturnValue10.
        m_TotalFight_Hp.text = m_ABCPrint.Calcul(KnightHp_correctValue);

        //국가
        ObscuredString country = CSingleton<DataManager>.Instance.m_CountryCodePath;

        // The country code is compared with "kr" and with the empty string. Either match shows the
        // text label and hides the flag sprite.
        if(CSingleton<StringManager>.Instance.Compare(country, "kr")
            || CSingleton<StringManager>.Instance.Compare(country, string.Empty))
        {
            m_NationImage.gameObject.SetActive(false);
            m_NationLabel.gameObject.SetActive(true);
        }
        else
        {
            m_NationImage.gameObject.SetActive(true);
            m_NationLabel.gameObject.SetActive(false);
            // The country code itself is used as the sprite name, so the atlas needs a sprite
            // named after each code that can reach this branch.
            m_NationImage.spriteName = country;
            // The sprite is first sized to its native pixel size, then the 0.55 scale is set, so
            // the final size does not depend on the scale it had before.
            m_NationImage.MakePixelPerfect();
            m_NationImage.transform.localScale = new Vector2(0.55f, 0.55f);
        }

        //골드 획득 증가(%)
        m_IncreaseGold.text = CSingleton<StringManager>.Instance.AddComma((int)CalcAcquireGold(true)) + "%";

        //던전열쇠 획득 증가 (%)
        m_IncreaseKey.text = CSingleton<StringManager>.Instance.AddComma((float)CSingleton<CharInfo>.Instance.KeyPlus()) + "%";
        
        //캐릭터 레벨
        SetLevels();
    }

    /// <summary>
    /// Maps the five saved hero levels onto m_LevelLabels by position. The array has exactly five
    /// entries, so a sixth label would go past its end.
    /// </summary>
    void SetLevels()
    {
        ObscuredInt[] ArrLevel = { CSingleton<PlayerData>.Instance.KPower, CSingleton<PlayerData>.Instance.SPower, CSingleton<PlayerData>.Instance.APower, CSingleton<PlayerData>.Instance.WPower, CSingleton<PlayerData>.Instance.DPower};
        for(ObscuredInt i = 0; i < m_LevelLabels.Count; ++i)
        {
            // Only the number passes through AddComma. The "LV." prefix is fixed text and is not
            // localized.
            m_LevelLabels[i].text = "LV." + CSingleton<StringManager>.Instance.AddComma((int)ArrLevel[i]);
        }
    }

    //획득 골드 증가량
    public ObscuredInt CalcAcquireGold(ObscuredBool passive)
    {
        // totalValue starts at the non-passive sum (ret) and only gets the hero passives added
        // when passive is true.
        ObscuredDouble totalValue = 0;
        ObscuredDouble ret = 0;

        // 경험의 증표
        ret = (ret + (int)(CSingleton<RelicAbility>.Instance.Get_Main(3) * 100f));

        // 코스튬(보상 증대)
        List<Costume> armorList = GameDataManager.GetCostumeArmorListForCloset();
        for (int i = 0; i < armorList.Count; ++i)
        {
            // These four armor bits are skipped, so owning them adds nothing here.
            if(armorList[i].BIT_NO == (int)eCostumeConst.COSTUME_FAIRY_SET
                || armorList[i].BIT_NO == (int)eCostumeConst.COSTUME_STAR_BATTERY_SET
                || armorList[i].BIT_NO == (int)eCostumeConst.COSTUME_DENIM_SET
                || armorList[i].BIT_NO == (int)eCostumeConst.COSTUME_DRAPE_ARMOR)
            {
                // Skipping happens before the ownership test, so an excluded costume never reaches
                // the bonus branch.
                continue;
            }

            ObscuredInt isUse = 0;
            // CostumeS is treated as an ownership bit mask. ANDing it with BIT_NO keeps only that
            // costume's bits.
            isUse = CSingleton<PlayerData>.Instance.CostumeS & armorList[i].BIT_NO;

            // The test passes only when every bit of BIT_NO is set in the mask, so a costume with
            // more than one bit needs all of them.
            if (isUse == armorList[i].BIT_NO)
            {
                // The skull-ride armor gives 50 and every other owned armor gives 20. Example:
                // owning the skull ride plus two plain armors adds 50 + 20 + 20 = 90.
                if(isUse == (int)eCostumeConst.COSTUME_ASSASSIN_SKULL_RIDE)
                {
                    ret += 50f;
                }
                else
                {
                    ret += 20f;
                }
            }
        }

        // 코스튬(확률 증가)
        List<Costume> swordList = GameDataManager.GetCostumeSwordListForCloset();
        for (int i = 0; i < swordList.Count; ++i)
        {
            // Same exclusion rule as the armor loop, for four sword bits.
            if(swordList[i].BIT_NO == (int)eCostumeConst.COSTUME_SILVER_KNIGHT_SWORD
                || swordList[i].BIT_NO == (int)eCostumeConst.COSTUME_PAPER_CUTTER
                || swordList[i].BIT_NO == (int)eCostumeConst.COSTUME_WAKIZASHI
                || swordList[i].BIT_NO == (int)eCostumeConst.COSTUME_RIBBON_SWORD)
            {
                continue;
            }

            ObscuredInt isUse = 0;
            // Sword ownership is checked against CSwordK, not CostumeS, using the same all-bits
            // test as the armor loop.
            isUse = CSingleton<PlayerData>.Instance.CSwordK & swordList[i].BIT_NO;

            if (isUse == swordList[i].BIT_NO)
            {
                    // Each owned sword that is not excluded adds a flat 20, with no special cases.
                    ret += 20f;
            }
        }

        // Each pet-shop entry above zero adds 20. Zero or negative entries add nothing.
        List<ObscuredInt> petShopList = CSingleton<DataManager>.Instance.m_PetShopList;
        for (ObscuredInt i = 0; i < petShopList.Count; ++i)
        {
            if (petShopList[i] > 0)
            {
                ret += 20f;
            }
        }

        //유산의 서
        ret += GameDataManager.GetRelicGoldCnt();

        // ret holds every bonus that does not depend on hero passives. It is copied here so the
        // passive branch can add to it.
        totalValue += ret;

        // With passive false the result leaves out hero passive skills. SetData calls it with
        // true.
        if (passive)
        {
            // Each passive is multiplied by 100 and cut to a whole number on its own before it is
            // added. Example: 0.157 adds 15, and four passives of 0.009 add 0 in total.
            totalValue = (totalValue + (int)(Enemy.Instance.assassin.PassiveS2() * 100f));
            totalValue = (totalValue + (int)(Enemy.Instance.archer.PassiveA5() * 100f));
            totalValue = (totalValue + (int)(Enemy.Instance.wizard.PassiveW4() * 100f));
            totalValue = (totalValue + (int)(Enemy.Instance.doctor.PassiveD3() * 100f));
        }

        // Casting to int drops any fractional part of the sum, so the caller always gets a whole
        // percent.
        return (ObscuredInt)(int)totalValue;
    }
    /// <summary>
    /// Toggle callback: the toggle that fired is read from UIToggle.current, so this must only run
    /// from inside an NGUI toggle change event.
    /// </summary>
    public void OnChangeValue()
    {
        ObscuredString Name = UIToggle.current.name;
        ObscuredBool On = UIToggle.current.value;
        // Turning a toggle off does nothing. Only the toggle that turns on updates the index, so
        // switching heroes redraws once.
        if(On == true)
        {
            // The toggle's name is parsed as a one-based number. Example: a toggle named "3" sets
            // index 2, the archer.
            m_ClickedIdx = CSingleton<StringManager>.Instance.StringToInteger(Name) - 1;
            SetInfo();
        }
    }
    /// <summary>
    /// Builds the selected hero's breakdown. Each branch picks that hero's info values, sword and
    /// armor multipliers, critical rate and the two passive sums. Then shared relic, accessory and
    /// critical-damage values are applied the same way for every hero.
    /// </summary>
    void SetInfo()
    {
        SoundGM.Instance.CallSound_1();
        //공격력
        InfoValue value = new InfoValue();

        //무기강화(장비에 따라 다름)
        ObscuredFloat Weapon = 0;

        //아머강화(장비에 따른 변화)
        ObscuredFloat Armor = 0;

        //영웅힘, 사냥꾼 민첩, 소환사 지능, 성직자 체력
        ObscuredFloat Power = 0;

        // Passive multiplier for the health rows, while Power is the one for the attack rows.
        ObscuredFloat Power2 = 0;

        //유물 강화
        ObscuredFloat Relic = 0;

        //치명타
        ObscuredFloat Cri = 0;

        // Branches run in hero order 0 to 4. Each one repeats the same crit and ancient-relic
        // steps with that hero's own sword level.
        if(m_ClickedIdx == 0)//기사
        {
            value = Enemy.Instance.knight.infovalue;
            Weapon = Enemy.Instance.knight.SwordPower(CSingleton<PlayerData>.Instance.KSwordLV);
            Armor = Enemy.Instance.knight.WeaponPowerValue(CSingleton<PlayerData>.Instance.KWeaponLV);
            // Base crit comes from the sword table's "cri" column for the hero's current sword
            // level.
            Cri = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.KSwordLV, "cri");
            // CriPlus is cut to a whole number before it is scaled by 0.1. Example: 25.7 becomes
            // 25, adding 2.5.
            Cri = Cri + (int)Enemy.Instance.knight.CriPlus() * 0.1f;
            
            // The level list is zero-based while relic numbers start at 1, so the relic number
            // minus one is the list index.
            ObscuredInt ancientLv = CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1];
            ObscuredFloat ancientIncrease = GameDataManager.GetAncientRelicByNo((int)eAncientRelic.KISSOFDEAD).INCREASE;

            // Level times the per-level increase, read as a percent. Example: level 3 with
            // increase 5 gives 0.15.
            ObscuredFloat relicPercent = (ancientLv * ancientIncrease * 0.01f);

            if (CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1] > 0)
            {
                // Scales the crit found so far instead of adding a fixed amount. Example: crit 10
                // with 0.15 becomes 11.5.
                Cri = Cri + (Cri * relicPercent);
            }
            // The knight uses its own health passive sum (PowerPlusK2), unlike the assassin,
            // archer and wizard, which share HealthPuls.
            Power = PowerPlusK();
            Power2 = PowerPlusK2();
        }
        else if(m_ClickedIdx == 1)//어쌔신
        {
            value = Enemy.Instance.assassin.infovalue;
            Weapon = Enemy.Instance.assassin.SwordPower(CSingleton<PlayerData>.Instance.SSwordLV);
            Armor = Enemy.Instance.assassin.WeaponPowerValue(CSingleton<PlayerData>.Instance.SWeaponLV);
            Cri = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.SSwordLV, "cri");
            Cri = Cri + (int)Enemy.Instance.assassin.CriPlus() * 0.1f;

            ObscuredInt ancientLv = CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1];
            ObscuredFloat ancientIncrease = GameDataManager.GetAncientRelicByNo((int)eAncientRelic.KISSOFDEAD).INCREASE;

            ObscuredFloat relicPercent = (ancientLv * ancientIncrease * 0.01f);

            if (CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1] > 0)
            {
                Cri = Cri + (Cri * relicPercent);
            }
            Power = PowerPlusS();
            // Assassin, archer and wizard all take the same health passive from HealthPuls.
            Power2 = HealthPuls();
        }
        else if( m_ClickedIdx == 2)//궁수
        {
            value = Enemy.Instance.archer.infovalue;
            Weapon = Enemy.Instance.archer.SwordPower(CSingleton<PlayerData>.Instance.ASwordLV);
            Armor = Enemy.Instance.archer.WeaponPowerValue(CSingleton<PlayerData>.Instance.AWeaponLV);
            Cri = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.ASwordLV, "cri");
            Cri = Cri + (int)Enemy.Instance.archer.CriPlus() * 0.1f;

            ObscuredInt ancientLv = CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1];
            ObscuredFloat ancientIncrease = GameDataManager.GetAncientRelicByNo((int)eAncientRelic.KISSOFDEAD).INCREASE;

            ObscuredFloat relicPercent = (ancientLv * ancientIncrease * 0.01f);

            if (CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1] > 0)
            {
                Cri = Cri + (Cri * relicPercent);
            }
            Power = PowerPlusA();
            Power2 = HealthPuls();
        }
        else if( m_ClickedIdx == 3)//마법사
        {
            value = Enemy.Instance.wizard.infovalue;
            Weapon = Enemy.Instance.wizard.SwordPower(CSingleton<PlayerData>.Instance.WSwordLV);
            Armor = Enemy.Instance.wizard.WeaponPowerValue(CSingleton<PlayerData>.Instance.WWeaponLV);
            Cri = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.WSwordLV, "cri");
            Cri = Cri + (int)Enemy.Instance.wizard.CriPlus() * 0.1f;

            ObscuredInt ancientLv = CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1];
            ObscuredFloat ancientIncrease = GameDataManager.GetAncientRelicByNo((int)eAncientRelic.KISSOFDEAD).INCREASE;

            ObscuredFloat relicPercent = (ancientLv * ancientIncrease * 0.01f);

            if (CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1] > 0)
            {
                Cri = Cri + (Cri * relicPercent);
            }
            Power = PowerPlusW();
            Power2 = HealthPuls();
        }
        else if( m_ClickedIdx == 4)//성직자
        {
            value = Enemy.Instance.doctor.infovalue;
            Weapon = Enemy.Instance.doctor.SwordPower(CSingleton<PlayerData>.Instance.DSwordLV);
            Armor = Enemy.Instance.doctor.WeaponPowerValue(CSingleton<PlayerData>.Instance.DWeaponLV);
            Cri = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.DSwordLV, "cri");
            Cri = Cri + (int)Enemy.Instance.doctor.CriPlus() * 0.1f;

            ObscuredInt ancientLv = CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1];
            ObscuredFloat ancientIncrease = GameDataManager.GetAncientRelicByNo((int)eAncientRelic.KISSOFDEAD).INCREASE;

            ObscuredFloat relicPercent = (ancientLv * ancientIncrease * 0.01f);

            if (CSingleton<DataManager>.Instance.m_AncientLvList[(int)eAncientRelic.KISSOFDEAD - 1] > 0)
            {
                Cri = Cri + (Cri * relicPercent);
            }
            Power = PowerPlusD();
            // The priest, like the knight, has its own health passive sum.
            Power2 = PowerPlusD2();
        }

        // Relic power comes from HomeTeam and is the same for every hero, so it is read once after
        // the branches.
        Relic = HomeTeam.Instance.RelicPower();

        // Rounded to two decimals before display and before the value rows. Example: 0.12345
        // becomes 0.12, shown as 12.
        Power = Mathf.Round((float)Power * 100f) / 100f;
        Power2 = Mathf.Round((float)Power2 * 100f) / 100f;

        //공격력
        m_AttDescLabels[0].text = CSingleton<StringManager>.Instance.GetString("str_basic");
        // Multipliers are stored as fractions and multiplied by 100 so the labels show them as
        // percents.
        m_AttDescLabels[1].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_charinfo_passive"), CSingleton<StringManager>.Instance.AddComma((float)Power * 100f));
        m_AttDescLabels[2].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_charinfo_sword"), CSingleton<StringManager>.Instance.AddComma((float)Weapon * 100f));
        m_AttDescLabels[3].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_charinfo_relic"), CSingleton<StringManager>.Instance.AddComma((float)Relic * 100f));
        // The accessory percent text comes ready-made from HomeTeam by stat key, not from the
        // local multipliers.
        m_AttDescLabels[4].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_charinfo_acc"), HomeTeam.Instance.AccPercentString("AP"));

        //체력
        m_HpDescLabels[0].text = CSingleton<StringManager>.Instance.GetString("str_basic");
        m_HpDescLabels[1].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_charinfo_passive"), CSingleton<StringManager>.Instance.AddComma((float)Power2 * 100f));
        m_HpDescLabels[2].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_charinfo_armor"), CSingleton<StringManager>.Instance.AddComma((float)Armor * 100f));
        m_HpDescLabels[3].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_charinfo_relic"), CSingleton<StringManager>.Instance.AddComma((float)Relic * 100f));
        m_HpDescLabels[4].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_charinfo_acc"), HomeTeam.Instance.AccPercentString("HP"));

        // Reused for each row. Every row value is the hero's base stat times that row's
        // multiplier.
        ObscuredDouble correct_value = 0;

        //공격력
        m_TotalAttack.text = IdleGameManager.Instance.abcprint.Calcul(value.TotalAP);
        m_AttValuelabels[0].text = IdleGameManager.Instance.abcprint.Calcul(value.NormalAP);
        // Example: NormalAP 1000 with Power 0.12 shows 120 in the passive row.
        correct_value = (double)value.NormalAP * (float)Power;
        m_AttValuelabels[1].text = IdleGameManager.Instance.abcprint.Calcul(correct_value);
        correct_value = (double)value.NormalAP * (float)Weapon;
        m_AttValuelabels[2].text = IdleGameManager.Instance.abcprint.Calcul(correct_value);
        //유물 강화
        correct_value = (double)value.NormalAP * (float)Relic;
        m_AttValuelabels[3].text = IdleGameManager.Instance.abcprint.Calcul(correct_value);
        // The accessory row adds two shares of base attack: HomeTeam's accessory percent and the
        // AccAbility attack bonus.
        correct_value = ((double)value.NormalAP * (float)HomeTeam.Instance.AccPercentFloat()) + ((double)value.NormalAP * (float)CSingleton<AccAbility>.Instance.Get_AccAP());
        m_AttValuelabels[4].text = IdleGameManager.Instance.abcprint.Calcul(correct_value);

        //체력
        m_TotalHealth.text = IdleGameManager.Instance.abcprint.Calcul(value.TotalHP);
        m_HpAttValuelabels[0].text = IdleGameManager.Instance.abcprint.Calcul(value.NormalHP);
        correct_value = (double)value.NormalHP * (float)Power2;
        m_HpAttValuelabels[1].text = IdleGameManager.Instance.abcprint.Calcul(correct_value);
        correct_value = (double)value.NormalHP * (float)Armor;
        m_HpAttValuelabels[2].text = IdleGameManager.Instance.abcprint.Calcul(correct_value);
        //유물 강화
        correct_value = (double)value.NormalHP * (float)Relic;
        m_HpAttValuelabels[3].text = IdleGameManager.Instance.abcprint.Calcul(correct_value);
        // Same two-part accessory sum as the attack row, using the AccAbility health bonus.
        correct_value = ((double)value.NormalHP * (float)HomeTeam.Instance.AccPercentFloat()) + ((double)value.NormalHP * (float)CSingleton<AccAbility>.Instance.Get_AccHP());
        m_HpAttValuelabels[4].text = IdleGameManager.Instance.abcprint.Calcul(correct_value);

        //치명타 확률
        m_CriRate.text = Cri.ToString() + "%";
        //치명타 피해량
        m_CriDamage.text = CSingleton<StringManager>.Instance.AddComma((float)HomeTeam.Instance.FatalValue() * 100f) + "%";
    }

    /// <summary>
    /// Each attack helper adds the passive values that apply to one hero. Every attack helper
    /// includes assassin S5 and archer A3, and each health helper includes priest D4.
    /// </summary>
    ObscuredFloat PowerPlusK()
    {
        ObscuredFloat value = 0;
        value = (value + Enemy.Instance.assassin.PassiveS5());
        value = (value + Enemy.Instance.archer.PassiveA3());

        return value;
    }
    ObscuredFloat PowerPlusK2()
    {
        ObscuredFloat value = 0;
        value = (value + Enemy.Instance.doctor.PassiveD4());
        value = (value + Enemy.Instance.knight.PassiveK1());

        return value;
    }
    ObscuredFloat PowerPlusS()
    {
        ObscuredFloat value = 0;
        value = (value + Enemy.Instance.assassin.PassiveS1());
        value = (value + Enemy.Instance.assassin.PassiveS5());
        value = (value + Enemy.Instance.archer.PassiveA3());

        return value;
    }
    /// <summary>
    /// Single-passive health sum shared by the assassin, archer and wizard branches.
    /// </summary>
    ObscuredFloat HealthPuls()
    {
        ObscuredFloat value = 0;
        value = (value + Enemy.Instance.doctor.PassiveD4());

        return value;
    }
    ObscuredFloat PowerPlusA()
    {
        ObscuredFloat value = 0;
        value = (value + Enemy.Instance.assassin.PassiveS5());
        value = (value + Enemy.Instance.archer.PassiveA1());
        value = (value + Enemy.Instance.archer.PassiveA3());

        return value;
    }
    ObscuredFloat PowerPlusW()
    {
        ObscuredFloat value = 0;
        value = (value + Enemy.Instance.assassin.PassiveS5());
        value = (value + Enemy.Instance.archer.PassiveA3());
        value = (value + Enemy.Instance.wizard.PassiveW1());

        return value;
    }
    /// <summary>
    /// Priest attack gets only the two party-wide passives, with no priest-specific attack passive.
    /// </summary>
    ObscuredFloat PowerPlusD()
    {
        ObscuredFloat value = 0;

        value = (value + Enemy.Instance.assassin.PassiveS5());
        value = (value + Enemy.Instance.archer.PassiveA3());

        return value;
    }
    /// <summary>
    /// Priest health adds its own D1 passive on top of the D4 passive that every health helper
    /// includes.
    /// </summary>
    ObscuredFloat PowerPlusD2()
    {
        ObscuredFloat value = 0;
        value = (value + Enemy.Instance.doctor.PassiveD4());
        value = (value + Enemy.Instance.doctor.PassiveD1());

        return value;
    }
}
