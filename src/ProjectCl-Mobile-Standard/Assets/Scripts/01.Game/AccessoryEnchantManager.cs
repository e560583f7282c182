/*
 * Drives an accessory enchant panel that levels one accessory from 1 up to a maximum of 5. Show
 * stores the set number, accessory number and level, then activates the object, so OnEnable runs
 * SetData to compute costs and the base success rate and to refresh every label. The cost tables
 * and rate tables are indexed by the current level minus one. OnClickCatalystBtn toggles an
 * optional catalyst that raises the displayed rate. OnClickEnchantBtn asks for confirmation, rolls
 * against the rate, and on either outcome spends honor, material, catalyst and dia through
 * SetMinusItem before refreshing with SetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AccessoryEnchantManager : MonoBehaviour
{
    /// <summary>
    /// Mirrors whether the panel object is active; Show and Hide set it together with SetActive.
    /// </summary>
    private ObscuredBool m_IsActive = false;
    /// <summary>
    /// Refresh callback run after a successful level-up; Show replaces it only when a non-null
    /// action is passed, so an earlier one can persist.
    /// </summary>
    private Action m_Action = null;
    private Accessary m_Accessory = new Accessary();
    private ObscuredInt m_SetNo = 0;
    private ObscuredInt m_AccNo = 0;
    /// <summary>
    /// Current enchant level, expected between 1 and 5; every cost lookup reads index m_Lv - 1, so
    /// a level of 0 would index below the tables.
    /// </summary>
    private ObscuredInt m_Lv = 0;

    /// <summary>
    /// 0 means no catalyst chosen, 1 to 4 match the catalyst buttons; SetCatalyst resets it to 0 on
    /// every SetData.
    /// </summary>
    private ObscuredInt m_SelectedCatalyst = 0;

    public UISprite m_AccessoryIcon;
    public UILabel m_AccessoryLvLabel;
    public UILabel m_AccessoryNameLabel;
    public UILabel m_EnchantSuccessRateLabel;
    public UILabel m_EnchantIncreaseRateLabel;

    public UISprite[] m_AccessorySetIcons;
    public UILabel m_UniqueAbilityLabel;
    public UILabel m_AddedAbilityLabel;
    public UILabel m_CurrentIncreaseRate;
    public UILabel m_NextIncreaseRate;

    public UILabel m_HonorCntLabel;
    public UISprite[] m_MaterialImages;
    public UILabel m_MaterialCntLabel;

    public GameObject[] m_CatalystBlockObj;
    public UILabel[] m_CatalystCntLabels;
    public UISprite[] m_SelectedRingImage;

    public UILabel m_DiaCntLabel;

    public GameObject m_BlockObj;
    public GameObject m_MaxObj;
    public GameObject m_SetObj;

    /// <summary>
    /// Dia cost after the ability discount, written by SetDiaCnt and later subtracted by
    /// SetMinusItem; at level 5 it keeps its previous value.
    /// </summary>
    private ObscuredInt m_GoalDiaCnt = 0;
    /// <summary>
    /// Base success percent for the current level plus the enchant ability bonus, before any
    /// catalyst.
    /// </summary>
    private ObscuredInt m_ConstRate = 0;
    /// <summary>
    /// These three flags are cleared at the start of SetData and set by SetMaterial and SetDiaCnt;
    /// together they decide whether m_BlockObj covers the enchant button.
    /// </summary>
    private ObscuredBool m_HonorCondition = false;
    private ObscuredBool m_MaterialCondition = false;
    private ObscuredBool m_DiaCondition = false;

    //value of lv. can changed if we want
    private ObscuredInt[] m_GoalDiaCounts = new ObscuredInt[]
    {
        70, 140, 280, 560
    };

    //percent of price which needed honor point. can changed if we want
    private ObscuredFloat[] m_GoalPrices = new ObscuredFloat[]
    {
        0.2f, 0.4f, 0.8f, 1.4f
    };

    //can changed if we want
    private ObscuredInt[] m_GoalMaterialCounts = new ObscuredInt[]
    {
        2, 7, 18, 45
    };

    //value is original success rate. can changed if we want
    private ObscuredInt[] m_GoalSuccessRatesByLevel = new ObscuredInt[]
    {
        70, 50, 30, 10
    };
    //can changed if we want
    private ObscuredInt[] m_AddedRateByCatalyst = new ObscuredInt[]
    {
        100, 50, 30, 10
    };
    //can changed if we want
    private ObscuredInt[] m_AddedRelicRate = new ObscuredInt[]
    {
        2, 5, 10, 20, 40
    };

    private static AccessoryEnchantManager m_Instance = null;

    public static AccessoryEnchantManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// Keeps the first instance as the static Instance, survives scene loads, and starts hidden
    /// until Show is called.
    /// </summary>
    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        DontDestroyOnLoad(this);
        Hide();
    }
    /// <summary>
    /// OnEnable fires when Show activates an inactive object, so the fields Show assigns must be
    /// written before the SetActive call.
    /// </summary>
    void OnEnable()
    {
        SetData();
    }
    /// <summary>
    /// Recomputes the whole panel from m_SetNo, m_AccNo and m_Lv; the trailing calls must run in
    /// this order because SetDiaCnt reads the conditions that SetMaterial sets.
    /// </summary>
    private void SetData()
    {
        // ElseCase false
        m_HonorCondition = false;
        m_MaterialCondition = false;
        m_DiaCondition = false;

        // The max marker is shown from level 5 on, and the level label then shows "#" instead of a
        // number.
        m_MaxObj.SetActive (m_Lv >= 5 ? true : false);

        Accessary accessory = GameDataManager.GetAccessaryByAccNo(m_SetNo, m_AccNo);
        m_Accessory = accessory;

        m_AccessoryIcon.spriteName = StringManager.Instance.Concat(accessory.SET_NO.ToString(), "_", accessory.ACC_NO.ToString());
        m_AccessoryIcon.MakePixelPerfect();

        m_AccessoryLvLabel.text = m_Lv >= 5 ? "#" : StringManager.Instance.Concat("LV.", m_Lv.ToString());
        m_AccessoryNameLabel.text = StringManager.Instance.Concat(accessory.NAME, " ", accessory.PARTS);

        if (m_Lv < 5)
        {
            // For example, at level 2 the base rate is 50 before the ability bonus is added.
            m_ConstRate = m_GoalSuccessRatesByLevel[m_Lv - 1];

            ObscuredString accType = string.Empty;

            // Maps accessory numbers 1 to 5 to the letter keys that the ability lookups use; any
            // other number leaves the key empty.
            if (m_AccNo == 1)
            {
                accType = "K";
            }
            else if (m_AccNo == 2)
            {
                accType = "S";
            }
            else if (m_AccNo == 3)
            {
                accType = "A";
            }
            else if (m_AccNo == 4)
            {
                accType = "W";
            }
            else if (m_AccNo == 5)
            {
                accType = "D";
            }

            for (ObscuredInt idx = 0; idx < m_AddedRateByCatalyst.Length; ++idx)
            {
                ObscuredInt addedRate = 0;
                // additional catalyst

                if(idx == 1)
                {
                    addedRate = 50;
                    addedRate += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ("D", (int)AbilityID.Acc_Add_Catalyst) * 100);
                }
                else if(idx == 2)
                {
                    addedRate = 30;
                    addedRate += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ("W", (int)AbilityID.Acc_Add_Catalyst) * 100);
                }
                else if(idx == 3)
                {
                    addedRate = 10;
                    addedRate += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ("A", (int)AbilityID.Acc_Add_Catalyst) * 100);
                }

                if (idx == 0)
                {
                    m_AddedRateByCatalyst[idx] = (ObscuredInt)100;
                }
            }

            // The ability value is a fraction, scaled to percent and rounded up; with a base of 70
            // and an ability of 0.05 the rate becomes 75.
            m_ConstRate += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ((string)accType, (int)AbilityID.Acc_Add_Enchant) * 100);
        }

        SetSuccessRates();
        SetParts();
        SetAbilities();
        SetMaterial();
        SetCatalyst();
        SetCatalystState();
        SetDiaCnt();
    }

    private void SetSuccessRates()
    {
        m_EnchantSuccessRateLabel.text = m_Lv < m_GoalSuccessRatesByLevel.Length ? StringManager.Instance.Concat(StringManager.Instance.Format(StringManager.Instance.GetString("str_accessary_enchant_success_rate"), m_ConstRate)) : string.Empty;
        m_EnchantIncreaseRateLabel.text = m_Lv < 5 ? StringManager.Instance.Concat(StringManager.Instance.Format(StringManager.Instance.GetString("str_accessary_enchant_increase"), 0)) : string.Empty;
    }

    /// <summary>
    /// Sets the parts.
    /// if someone doesn't have the part, the color of icon should be black
    /// </summary>
    private void SetParts()
    {
        // The list holds the 1-based part numbers the player owns for this set; its size also
        // decides the full-set bonus in SetAbilities.
        List<int> enchantedIndexes = GameDataManager.GetAccessorySet(m_SetNo);

        m_SetObj.SetActive(enchantedIndexes.Count >= 5 ? true : false);

        for(ObscuredInt i = 0; i < m_AccessorySetIcons.Length; ++i)
        {
            m_AccessorySetIcons[i].spriteName = StringManager.Instance.Concat(m_SetNo.ToString(), "_", (i + 1).ToString());
            // Icon i shows part i + 1, tinted black when that part is not in the owned list.
            m_AccessorySetIcons[i].color = enchantedIndexes.Contains(i + 1) ? Color.white : Color.black;

            m_AccessorySetIcons[i].MakePixelPerfect();
        }
    }

    /// <summary>
    /// Sets the abilities.
    /// </summary>
    private void SetAbilities()
    {
        ObscuredString uniqueAbility = m_Accessory.ABILITY;
        float uniqueValue = m_Accessory.VALUES;

        // The unique value scales with level: times 1.1 at level 2, 1.3 at 3, 1.6 at 4 and 2 at 5,
        // and level 1 keeps the base value.
        if (m_Lv == 5)
        {
            uniqueValue *= 2f;
        }
        else if (m_Lv == 4)
        {
            uniqueValue *= 1.6f;
        }
        else if(m_Lv == 3)
        {
            uniqueValue *= 1.3f;
        }
        else if(m_Lv == 2)
        {
            uniqueValue *= 1.1f;
        }

        // A "__" in the ability text is turned into a space before the scaled value is formatted
        // into it.
        m_UniqueAbilityLabel.text = uniqueAbility.ToString().Contains("__") ? string.Format(uniqueAbility.ToString().Replace("__", " "), uniqueValue) : string.Format(uniqueAbility.ToString(), uniqueValue);

        List<int> enchantedIndexes = GameDataManager.GetAccessorySet(m_SetNo);
        // The relic table has five entries, one per level, so here index m_Lv - 1 is valid up to
        // level 5.
        ObscuredInt addedAbility = m_AddedRelicRate[m_Lv - 1];

        // Owning five or more parts of the set doubles the relic rate; for example, level 2 gives
        // 5, or 10 with the full set.
        if (enchantedIndexes.Count >= 5)
        {
            addedAbility = (ObscuredInt)(addedAbility * 2);
        }

        // Each entry the player holds for this accessory number adds the matching relic ability
        // once; with 3 entries and an ability of 0.02 that adds 6 percent.
        List<Dictionary<string, int>> enchantedAccessoryByType = GameDataManager.GetUserAccessoryDataByType(m_Accessory.ACC_NO);

        if(m_Accessory.ACC_NO == 1)
        {
            addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("K", (int)AbilityID.Acc_Relic) * 100);
        }
        else if(m_Accessory.ACC_NO == 2)
        {
            addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("S", (int)AbilityID.Acc_Relic) * 100);
        }
        else if(m_Accessory.ACC_NO == 3)
        {
            addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("A", (int)AbilityID.Acc_Relic) * 100);
        }
        else if(m_Accessory.ACC_NO == 4)
        {
            addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("W", (int)AbilityID.Acc_Relic) * 100);
        }
        else if(m_Accessory.ACC_NO == 5)
        {
            addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("D", (int)AbilityID.Acc_Relic) * 100);
        }

        m_AddedAbilityLabel.text = StringManager.Instance.Format(StringManager.Instance.GetString("str_accessary_added_relic_rate"), addedAbility);

        // The current rate is shown before addedAbility is reused below for the next level.
        m_CurrentIncreaseRate.text = StringManager.Instance.Concat(addedAbility.ToString(), "%");

        if(m_Lv < 5)
        {
            // The next-level preview repeats the same steps with index m_Lv, i.e. the rate of
            // level m_Lv + 1.
            addedAbility = m_AddedRelicRate[m_Lv];

            if (enchantedIndexes.Count >= 5)
            {
                addedAbility = (ObscuredInt)(addedAbility * 2);
            }

            if(m_Accessory.ACC_NO == 1)
            {
                addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("K", (int)AbilityID.Acc_Relic) * 100);
            }
            else if(m_Accessory.ACC_NO == 2)
            {
                addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("S", (int)AbilityID.Acc_Relic) * 100);
            }
            else if(m_Accessory.ACC_NO == 3)
            {
                addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("A", (int)AbilityID.Acc_Relic) * 100);
            }
            else if(m_Accessory.ACC_NO == 4)
            {
                addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("W", (int)AbilityID.Acc_Relic) * 100);
            }
            else if(m_Accessory.ACC_NO == 5)
            {
                addedAbility += (ObscuredInt)(enchantedAccessoryByType.Count * CSingleton<AccAbility>.Instance.Get_Ability ("D", (int)AbilityID.Acc_Relic) * 100);
            }
        }

        // At level 5 there is no next level, so a dash is shown.
        m_NextIncreaseRate.text = m_Lv < 5 ? StringManager.Instance.Concat(addedAbility.ToString(), "%") : "-";
    }

    /// <summary>
    /// Sets the material.
    /// </summary>
    private void SetMaterial()
    {
        // lv 5 - except it
        if(m_Lv < 5)
        {
            ObscuredInt userHonor = CSingleton<PlayerData>.Instance.Honor;
            // The honor cost is a fraction of the accessory price; for example, a price of 1000 at
            // level 3 costs 800, and the float is truncated to int for display and spending.
            ObscuredFloat goalPrice = m_Accessory.PRICE * m_GoalPrices[m_Lv - 1];

            m_HonorCntLabel.text = StringManager.Instance.Concat("(", StringManager.Instance.AddComma(userHonor), "/", StringManager.Instance.AddComma((int)goalPrice), ")");
            m_HonorCntLabel.color = SetLabelColor(userHonor, (ObscuredInt)(int)goalPrice);

            // Compared against the untruncated float, so a fractional cost needs the next whole
            // honor point.
            m_HonorCondition = userHonor >= goalPrice ? true : false;

            for(ObscuredInt idx = 0; idx < m_MaterialImages.Length; ++idx)
            {
                m_MaterialImages[idx].gameObject.SetActive(m_AccNo == idx + 1 ? true : false);
            }

            // Material slots for accessories start after offset 12, so accessory 3 reads slot 15;
            // SetMinusItem uses the same slot.
            ObscuredInt userMaterial = CSingleton<PlayerData>.Instance.m_Material[12 + m_AccNo];
            ObscuredInt goalMaterial = m_GoalMaterialCounts[m_Lv - 1];

            m_MaterialCntLabel.text = StringManager.Instance.Concat("(", StringManager.Instance.AddComma(userMaterial), "/", StringManager.Instance.AddComma(m_GoalMaterialCounts[m_Lv - 1]), ")");
            m_MaterialCntLabel.color = SetLabelColor(userMaterial, goalMaterial);

            if (userMaterial >= goalMaterial)
            {
                m_MaterialCondition = true;
            }
        }
    }

    /// <summary>
    /// Returns green when the held amount covers the need and orange when it falls short.
    /// </summary>
    private Color SetLabelColor(ObscuredInt args1, ObscuredInt args2)
    {
        Color temp_color = Color.white;

        if (args1 >= args2)
        {
            temp_color = new Color(0.5f, 0.98f, 0.27f, 1f);
        }
        else
        {
            temp_color = new Color(0.9f, 0.59f, 0.1f, 1f);
        }

        return temp_color;
    }

	/// <summary>
	/// Sets the catalyst.
	/// </summary>
	private void SetCatalyst()
	{
        // Each refresh clears the catalyst choice and hides every selection ring.
        m_SelectedCatalyst = 0;
        List<ObscuredInt> count = new List<ObscuredInt>();
        for (ObscuredInt idx = 0; idx < m_SelectedRingImage.Length; ++idx)
        {
            m_SelectedRingImage[idx].gameObject.SetActive(false);
            count.Add(CSingleton<PlayerData>.Instance.m_Catal[idx]);
        }

        // After reversing, label 0 shows the last catalyst slot; with four rings, label 0 shows
        // m_Catal[3].
        count.Reverse();

        ObscuredString[] catalystName = new ObscuredString[]
        {
            "str_best_level", "str_high_level", "str_middle_level", "str_low_level"
        };

        for(ObscuredInt idx = 0; idx < m_CatalystCntLabels.Length; ++idx)
        {
            m_CatalystCntLabels[idx].text = StringManager.Instance.AddComma(count[idx]);
            // A block covers any catalyst the player has none of.
            m_CatalystBlockObj[idx].SetActive(count[idx] <= 0 ? true : false);
        }
    }

    /// <summary>
    /// Computes and shows the dia cost for levels below 5 and then sets the block over the enchant
    /// button.
    /// </summary>
    private void SetDiaCnt()
    {
        if (m_Lv < 5)
        {
            ObscuredString accType = string.Empty;

            if (m_AccNo == 1)
            {
                accType = "K";
            }
            else if (m_AccNo == 2)
            {
                accType = "S";
            }
            else if (m_AccNo == 3)
            {
                accType = "A";
            }
            else if (m_AccNo == 4)
            {
                accType = "W";
            }
            else if (m_AccNo == 5)
            {
                accType = "D";
            }

            ObscuredInt constDia = m_GoalDiaCounts[m_Lv - 1];
            // The discount is truncated toward zero; at level 2 with an ability of 0.1 the cost is
            // 140 minus 14, so 126.
            constDia -= (ObscuredInt)(constDia * CSingleton<AccAbility>.Instance.Get_Ability((string)accType, (int)AbilityID.Acc_Dec_Dia));

            m_DiaCntLabel.text = constDia.ToString();
            m_GoalDiaCnt = constDia;

            if (CSingleton<PlayerData>.Instance.Dia >= constDia)
            {
                m_DiaCondition = true;
            }

            // The button stays blocked unless honor, material and dia all suffice.
            m_BlockObj.SetActive(!m_HonorCondition || !m_MaterialCondition || !m_DiaCondition ? true : false);
        }
    }

	/// <summary>
	/// Raises the click catalyst button event.
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnClickCatalystBtn(GameObject obj)
	{
        // The button object's name carries the catalyst number; 1 to 3 map to specific slots and
        // any other value falls through to the blue slot.
        ObscuredInt type_num = StringManager.Instance.StringToInteger(obj.name);
        ObscuredInt catalyst = 0;

        if(type_num == 1)
        {
            catalyst = (int)eINGSlot.CATAL_MAGIC;
        }
        else if(type_num == 2)
        {
            catalyst = (int)eINGSlot.CATAL_RED;
        }
        else if(type_num == 3)
        {
            catalyst = (int)eINGSlot.CATAL_PURPLE;
        }
        else
        {
            catalyst = (int)eINGSlot.CATAL_BLUE;
        }

        // Nothing happens when the player lacks that catalyst or the accessory is at level 5.
        if (CSingleton<PlayerData>.Instance.m_Catal[catalyst] <= 0 || m_Lv >= 5)
        {
            return;
        }

        // Clicking the catalyst that is already selected deselects it and restores the base rate
        // labels.
        if(m_SelectedCatalyst > 0 && m_SelectedCatalyst == type_num)
        {
            SetCatalystState();
            m_SelectedCatalyst = 0;
            return;
        }

        m_SelectedCatalyst = type_num;

        // Rings are indexed from 1 here so that ring idx - 1 lights up for button number idx.
        for (ObscuredInt idx = 1; idx < m_SelectedRingImage.Length + 1; ++idx)
        {
            m_SelectedRingImage[idx - 1].gameObject.SetActive(idx == type_num ? true : false);
        }

        // Catalyst 1 adds its table value alone, while catalysts 2 to 4 also add a rounded-up
        // ability bonus.
        ObscuredInt curRate = (ObscuredInt)(m_ConstRate + m_AddedRateByCatalyst[type_num - 1]);
        ObscuredInt curAdded = 0;

        if (type_num == 2)
        {
            curAdded += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ("D", (int)AbilityID.Acc_Add_Catalyst) * 100);
        }
        else if (type_num == 3)
        {
            curAdded += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ("W", (int)AbilityID.Acc_Add_Catalyst) * 100);
        }
        else if (type_num == 4)
        {
            curAdded += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ("A", (int)AbilityID.Acc_Add_Catalyst) * 100);
        }

        curRate += curAdded;

        // For example, a base of 50 plus 30 for catalyst 3 plus an ability of 5 gives 85, and any
        // total above 100 is shown as 100.
        if(curRate > 100)
        {
            curRate = 100;
        }

        m_EnchantSuccessRateLabel.text = StringManager.Instance.Concat(StringManager.Instance.Format(StringManager.Instance.GetString("str_accessary_enchant_success_rate"), curRate));
        // The increase label shows only the catalyst part, not the base rate.
        m_EnchantIncreaseRateLabel.text = StringManager.Instance.Concat(StringManager.Instance.Format(StringManager.Instance.GetString("str_accessary_enchant_increase"), m_AddedRateByCatalyst[type_num - 1] + curAdded));
	}

    /// <summary>
    /// Resets the rings and the rate labels to the no-catalyst state; at level 5 it leaves them
    /// untouched.
    /// </summary>
    private void SetCatalystState()
    {
        if(m_Lv < 5)
        {
            for (ObscuredInt idx = 0; idx < m_SelectedRingImage.Length; ++idx)
            {
                m_SelectedRingImage[idx].gameObject.SetActive(false);
            }

            // additional catalyst
            m_EnchantSuccessRateLabel.text = StringManager.Instance.Concat(StringManager.Instance.Format(StringManager.Instance.GetString("str_accessary_enchant_success_rate"), m_ConstRate));
            m_EnchantIncreaseRateLabel.text = StringManager.Instance.Concat(StringManager.Instance.Format(StringManager.Instance.GetString("str_accessary_enchant_increase"), 0));
        }
    }

    /// <summary>
    /// Recomputes the same rate as OnClickCatalystBtn and opens a yes/no popup; the roll and the
    /// spending happen only in the yes callback.
    /// </summary>
    public void OnClickEnchantBtn()
    {
        if(IdleGameManager.Instance.cpopup._isActive)
        {
            IdleGameManager.Instance.cpopup.Hide();
        }

        ObscuredInt temp = m_ConstRate;

        if(m_SelectedCatalyst > 0)
        {
            // additional catalyst
            temp = (ObscuredInt)(m_ConstRate + m_AddedRateByCatalyst[m_SelectedCatalyst - 1]);
        }

        ObscuredInt curAdded = 0;

        if (m_SelectedCatalyst == 2)
        {
            curAdded += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ("D", (int)AbilityID.Acc_Add_Catalyst) * 100);
        }
        else if (m_SelectedCatalyst == 3)
        {
            curAdded += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ("W", (int)AbilityID.Acc_Add_Catalyst) * 100);
        }
        else if (m_SelectedCatalyst == 4)
        {
            curAdded += Mathf.CeilToInt(CSingleton<AccAbility>.Instance.Get_Ability ("A", (int)AbilityID.Acc_Add_Catalyst) * 100);
        }

        temp += curAdded;

        // A rate of 100 or more is clamped to 100, which makes the roll below always succeed.
        if(temp >= 100)
        {
            temp = 100;
        }

        IdleGameManager.Instance.cpopup.SetBtnLabel(StringManager.Instance.GetString("popup_btn_yes"), StringManager.Instance.GetString("popup_btn_no"), string.Empty);

        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.Concat(StringManager.Instance.Format(StringManager.Instance.GetString("str_accessary_enchant_popup_question"), temp)), () =>
        {
            IdleGameManager.Instance.cpopup.Hide();

            Accessary accessory = GameDataManager.GetAccessaryByAccNo(m_SetNo, m_AccNo);
            // The int overload of Random.Range returns 0 to 99, so a rate of 70 succeeds on 70 of
            // the 100 values.
            ObscuredInt randomRate = (int)UnityEngine.Random.Range(0, 100);

            if (randomRate < temp)
            {
                ObscuredInt temp_lv = 0;

                IdleGameManager.Instance.GetEffect.GetComponent<GetEffect>().AboutAccessory(() =>
                {
                    // success
                    temp_lv = GameDataManager.SetLvUp(m_SetNo, m_AccNo);

                    // Costs are spent before m_Lv changes, so they are taken at the level that was
                    // attempted, and before SetData clears the chosen catalyst.
                    SetMinusItem();

                    // The level returned by GameDataManager becomes the panel level before SetData
                    // redraws everything for it.
                    m_Lv = temp_lv;
                    SetData();

                    // refresh
                    if(m_Action != null)
                    {
                        m_Action();
                    }
                }
                , 2, StringManager.Instance.Concat(m_SetNo.ToString(), "_", m_AccNo.ToString())
                , StringManager.Instance.Concat(accessory.NAME, " ", accessory.PARTS));
            }
            else
            {
                // fail
                IdleGameManager.Instance.GetEffect.GetComponent<GetEffect>().AboutAccessory(() =>
                {
                    // A failed attempt still spends the full cost and leaves the level unchanged.
                    SetMinusItem();
                    SetData();
                }
                , 0, StringManager.Instance.Concat(m_SetNo.ToString(), "_", m_AccNo.ToString())
                , StringManager.Instance.Concat(accessory.NAME, " ", accessory.PARTS));
            }

        }, () =>
        {
            IdleGameManager.Instance.cpopup.Hide();
        }, null, () =>
        {
            IdleGameManager.Instance.cpopup.Hide();
        });
    }

    /// <summary>
    /// Subtracts honor, accessory material, the selected catalyst and dia for the current level;
    /// material and catalyst counts are also saved to ObscuredPrefs.
    /// </summary>
    private void SetMinusItem()
    {
        if(m_Lv < 5)
        {
            ObscuredFloat goalPrice = m_Accessory.PRICE * m_GoalPrices[m_Lv - 1];

            CSingleton<PlayerData>.Instance.Honor -= (ObscuredInt)(int)goalPrice;

            ObscuredInt goalMaterialCnt = m_GoalMaterialCounts[m_Lv - 1];
            // Uses the same slot offset of 12 as SetMaterial.
            CSingleton<PlayerData>.Instance.m_Material[12 + m_AccNo] -= (ObscuredInt)goalMaterialCnt;

            // The saved key carries the slot number, for example Ingredient_15 for accessory 3.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(StringManager.Instance.Concat("Ingredient_", (12 + (int)m_AccNo).ToString()), CSingleton<PlayerData>.Instance.m_Material[12 + m_AccNo]);

            // The catalyst is spent only while a selection is still held, which is why this runs
            // before SetData resets it.
            if(m_SelectedCatalyst > 0)
            {
                ObscuredInt _selectedCatalyst = 0;

                if(m_SelectedCatalyst == 1)
                {
                    _selectedCatalyst = (int)eINGSlot.CATAL_MAGIC;
                }
                else if(m_SelectedCatalyst == 2)
                {
                    _selectedCatalyst = (int)eINGSlot.CATAL_RED;
                }
                else if(m_SelectedCatalyst == 3)
                {
                    _selectedCatalyst = (int)eINGSlot.CATAL_PURPLE;
                }
                else
                {
                    _selectedCatalyst = (int)eINGSlot.CATAL_BLUE;
                }

                --(CSingleton<PlayerData>.Instance.m_Catal[_selectedCatalyst]);

                // The saved key is the catalyst slot plus one.
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(StringManager.Instance.Concat("Catalyst_", ((int)_selectedCatalyst + 1).ToString()), CSingleton<PlayerData>.Instance.m_Catal[_selectedCatalyst]);
            }

            // Spends the discounted dia cost that SetDiaCnt stored.
            CSingleton<PlayerData>.Instance.SetDia(-m_GoalDiaCnt);
        }
    }

	/// <summary>
	/// Assigns the state before activation because OnEnable reads it straight away through SetData.
	/// </summary>
	public void Show(ObscuredInt set_no, ObscuredInt acc_no, ObscuredInt lv, Action action)
    {
        if(action != null)
        {
            m_Action = action;
        }

        m_SetNo = set_no;
        m_AccNo = acc_no;
        m_Lv = lv;

		m_IsActive = true;
		gameObject.SetActive(m_IsActive);
	}

	public void Hide()
	{
        m_IsActive = false;
        gameObject.SetActive(m_IsActive);

        // After hiding, the accessory power is recalculated so that any level change made in this
        // panel is applied.
        HomeTeam.Instance.Set_m_AccPower ();
	}
}
