/*
 * Drives the pet screen and the on-field pets for five pet kinds, K, S, A, W and D, each levelled
 * from 0 to 15 and stored on the shared PlayerData singleton. OnEnable refreshes every panel:
 * level, diamond cost, ability text, bonus text, tier image and the unlock or New markers. Each
 * kind has a paid upgrade that charges diamonds and a free upgrade that does not, and both raise
 * the level by one. The first upgrade from level 0 also hooks the pet onto its fighter on Enemy
 * and starts its skill. The OnOff methods map a level to one of five tiers and show only that
 * tier's field object and image, and the Walk and Skill methods forward calls to whichever field
 * object is active.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Pet : MonoBehaviour
{
    /// <summary>
    /// Field pet objects for each kind. The OnOff methods pick index 0 to 4 from the level and
    /// index these arrays with it, so each needs at least five entries, kept in step with the
    /// matching Img array.
    /// </summary>
    [SerializeField]
    private GameObject[] Kpet; //int의 번호의 수는 레벨의 수랑 일치하도록 맞출 것.
    [SerializeField]
    private GameObject[] Spet;
    [SerializeField]
    private GameObject[] Apet;
    [SerializeField]
    private GameObject[] Wpet;
    [SerializeField]
    private GameObject[] Dpet;

    
	/// <summary>
	/// Buttons holding an itemBtnState. The Inititem methods pass them the comma-formatted diamond
	/// cost and a flag that is true at level 15.
	/// </summary>
	[SerializeField]
	private GameObject KItme;
	[SerializeField]
	private GameObject SItme;
	[SerializeField]
	private GameObject AItme;
	[SerializeField]
	private GameObject WItme;
	[SerializeField]
	private GameObject DItme;

	/// <summary>
	/// Panel images, indexed the same way as the field pet arrays. Only the entry for the current
	/// tier stays active, except at level 0 (see OnEnable).
	/// </summary>
	[SerializeField]
	private GameObject[] KpetImg;
	[SerializeField]
	private GameObject[] SpetImg;
	[SerializeField]
	private GameObject[] ApetImg;
	[SerializeField]
	private GameObject[] WpetImg;
	[SerializeField]
	private GameObject[] DpetImg;
	
	/// <summary>
	/// Level labels, filled as "LV." plus the raw level number.
	/// </summary>
	[SerializeField]
	private UILabel Klv;
	[SerializeField]
	private UILabel Slv;
	[SerializeField]
	private UILabel Alv;
	[SerializeField]
	private UILabel Wlv;
	[SerializeField]
	private UILabel Dlv;

	/// <summary>
	/// Ability descriptions in the order K, S, A, W, D. Each is hidden while that pet's level is 0.
	/// </summary>
	[SerializeField]
	private UILabel[] Introduce;

    // 무료 펫 지급 이벤트용 NEW 아이콘
    [SerializeField]
    private GameObject[] NewIconPet;

    // 스테이지 해금
    [SerializeField]
    private GameObject[] StageUnlockLabel;

    /// <summary>
    /// Bonus labels in the order K, S, A, W, D, filled from the UpValue tables for the current
    /// level.
    /// </summary>
    [SerializeField]
    private UILabel[] Label_UpValue;

	/// <summary>
	/// Cached from the button objects in OnEnable.
	/// </summary>
	private itemBtnState m_KItem;
	private itemBtnState m_SItem;
	private itemBtnState m_AItem;
	private itemBtnState m_WItem;
	private itemBtnState m_DItem;
	
	
	/// <summary>
	/// Diamond cost of an upgrade, indexed by the current level. There are 16 entries for levels 0
	/// to 15, so level 15 can still be read even though upgrades stop there. Example: a K pet at
	/// level 4 costs KpetDiaValue[4] = 500.
	/// </summary>
	ObscuredInt[] KpetDiaValue = { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500, 1500} ;  //max(15+1)
    ObscuredInt[] SpetDiaValue = { 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500, 1600, 1700, 1700 };
    ObscuredInt[] ApetDiaValue = { 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000, 2000 };
    ObscuredInt[] WpetDiaValue = { 900, 1000, 1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000, 2100, 2200, 2300, 2300 };
    ObscuredInt[] DpetDiaValue = { 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000, 2100, 2200, 2300, 2400, 2500, 2600, 2600 };

    /// <summary>
    /// Bonus text per level, 16 entries indexed by the current level. Plain entries such as "+ 7%"
    /// are shown as written. Entries equal to "str_attack_speed" or "str_counterskill" are string
    /// keys and are swapped for localized text. The D table holds only keys and is always
    /// localized.
    /// </summary>
    ObscuredString[] _KpetUpValue = {"+ 7%","+ 7%", "+ 7%", "str_attack_speed", "+ 7%", "+ 7%", "str_attack_speed","+ 7%", "+ 7%", "str_attack_speed","+ 7%", "+ 7%", "str_attack_speed","+ 7%", "str_counterskill", "str_counterskill"};
    ObscuredString[] _SpetUpValue = { "+ 15%","+ 15%", "+ 15%", "str_attack_speed", "+ 15%", "+ 15%", "str_attack_speed","+ 15%", "+ 15%", "str_attack_speed","+ 15%", "+ 15%", "str_attack_speed","+ 15%", "str_counterskill", "str_counterskill" };
    ObscuredString[] _ApetUpValue = { "+ 30%","+ 30%", "+ 30%", "str_attack_speed", "+ 30%", "+ 30%", "str_attack_speed","+ 30%", "+ 30%", "str_attack_speed","+ 30%", "+ 30%", "str_attack_speed","+ 30%", "str_counterskill", "str_counterskill" };
    ObscuredString[] _WpetUpValue = {"+ 3%","+ 3%", "+ 3%", "str_attack_speed", "+ 3%", "+ 3%", "str_attack_speed","+ 3%", "+ 3%", "str_attack_speed","+ 3%", "+ 3%", "str_attack_speed","+ 3%", "str_counterskill", "str_counterskill"};
    ObscuredString[] _DpetUpValue = { "str_300second", "str_25second", "str_25second", "str_attack_speed", "str_25second", "str_25second", "str_attack_speed", "str_25second", "str_25second", "str_attack_speed", "str_25second", "str_25second", "str_attack_speed", "str_25second", "str_counterskill", "str_counterskill" };



    /// <summary>
    /// Numbers fed into the K, S and A ability format strings, indexed by the current level.
    /// Example: K level 5 gives 28.
    /// </summary>
    ObscuredInt[] KPetValue1 = { 0, 7, 14, 21, 21, 28, 35, 35, 42, 49, 49, 56, 63, 63, 70, 70, 70};
    ObscuredInt[] SPetValue1 = { 0, 15, 30, 45, 45, 60, 75, 75, 90, 105, 105, 120, 135, 135, 150, 150, 150 };
    ObscuredInt[] APetValue1 = { 0, 30, 60, 90, 90, 120, 150, 150, 180, 210, 210, 240, 270, 270, 300, 300, 300 };

    /// <summary>
    /// Runs each time the panel is enabled. It rebuilds every pet panel first and then applies the
    /// level-0 unlock display.
    /// </summary>
    private void OnEnable()
    {
        m_KItem = KItme.GetComponent<itemBtnState>();

        m_SItem = SItme.GetComponent<itemBtnState>();

        m_AItem = AItme.GetComponent<itemBtnState>();

        m_WItem = WItme.GetComponent<itemBtnState>();

        m_DItem = DItme.GetComponent<itemBtnState>();

        // Must run before the blocks below. The OnOff calls inside it hide every tier image except
        // index 0, and a level-0 pet then gets image 0 and its unlock label switched on
        // explicitly.
        AllInititem();

        // 스테이지 해금 표시

        if (CSingleton<PlayerData>.Instance.KPet == 0)
        {
            // At level 0 the pet has no tier, so image 0 serves as the locked preview next to the
            // stage-unlock label. At any other level the label is hidden.
            KpetImg[0].SetActive(true);

            StageUnlockLabel[0].SetActive(true);
        }
        else
        {
            StageUnlockLabel[0].SetActive(false);
        }

        if (CSingleton<PlayerData>.Instance.SPet == 0)
        {
            SpetImg[0].SetActive(true);

            StageUnlockLabel[1].SetActive(true);
        }
        else
        {
            StageUnlockLabel[1].SetActive(false);
        }

        if (CSingleton<PlayerData>.Instance.APet == 0)
        {
            ApetImg[0].SetActive(true);

            StageUnlockLabel[2].SetActive(true);
        }
        else
        {
            StageUnlockLabel[2].SetActive(false);
        }

        if (CSingleton<PlayerData>.Instance.WPet == 0)
        {
            WpetImg[0].SetActive(true);

            StageUnlockLabel[3].SetActive(true);
        }
        else
        {
            StageUnlockLabel[3].SetActive(false);
        }

        if (CSingleton<PlayerData>.Instance.DPet == 0)
        {
            DpetImg[0].SetActive(true);

            StageUnlockLabel[4].SetActive(true);
        }
        else
        {
            StageUnlockLabel[4].SetActive(false);
        }

        // 무료 펫 지급 이벤트 얻었는지 갱신

        FreePetCheck();
    }

    /// <summary>
    /// Refreshes all five panels in a fixed order: K, S, A, W, D.
    /// </summary>
    void AllInititem()
    {
        KInititem();

        SInititem();

        AInititem();

        WInititem();

        DInititem();
    }

    /// <summary>
    /// Shows a pet's New icon only when its free-pet pref is set and the pet is still at level 0.
    /// Nothing here hides an icon; the Upgrade2 methods do that.
    /// </summary>
    void FreePetCheck()
    {
        if (ObscuredPrefs.GetBool("FreeKpetGet") && CSingleton<PlayerData>.Instance.KPet == 0)
        {
            NewIconPet[0].SetActive(true);
        }

        if (ObscuredPrefs.GetBool("FreeSpetGet") && CSingleton<PlayerData>.Instance.SPet == 0)
        {
            NewIconPet[1].SetActive(true);
        }

        if (ObscuredPrefs.GetBool("FreeApetGet") && CSingleton<PlayerData>.Instance.APet == 0)
        {
            NewIconPet[2].SetActive(true);
        }

        if (ObscuredPrefs.GetBool("FreeWpetGet") && CSingleton<PlayerData>.Instance.WPet == 0)
        {
            NewIconPet[3].SetActive(true);
        }

        if (ObscuredPrefs.GetBool("FreeDpetGet") && CSingleton<PlayerData>.Instance.DPet == 0)
        {
            NewIconPet[4].SetActive(true);
        }
    }

	/// <summary>
	/// Rebuilds the K panel from PlayerData.KPet. The panel gets the ability text, tier visibility
	/// without the spawn effect, the level label, the bonus label, and the button with cost and max
	/// flag. Because every value is read fresh, calling it after a level change shows the new
	/// level.
	/// </summary>
	void KInititem()
	{
        KpetIntro();

        // The second argument, true, suppresses CallPetEffect, so a plain refresh plays no effect.
        KpetOnOff(true, true);

        ObscuredBool flag = false;

		Klv.text = CSingleton<StringManager>.Instance.Concat("LV.",CSingleton<PlayerData>.Instance.KPet.ToString());

		Label_UpValue[0].text = KpetUpValue();

		// At level 15 the button gets a true flag, which marks the maximum level.
		if(CSingleton<PlayerData>.Instance.KPet == 15)
		{
			flag = true;	
		}

        int k_petValue = KPetValue();

        // Example: at level 9 the cost is KpetDiaValue[9] = 1000, passed through AddComma with
        // flag false.
        KItme.GetComponent<itemBtnState>().BtnState_5(CSingleton<StringManager>.Instance.AddComma(k_petValue), flag);
    }

	/// <summary>
	/// Same steps as KInititem for the S pet, using SPet and its tables.
	/// </summary>
	void SInititem()
	{
        SpetIntro();
        
        SpetOnOff(true, true);

		ObscuredBool flag = false;

		Slv.text = CSingleton<StringManager>.Instance.Concat("LV.",CSingleton<PlayerData>.Instance.SPet.ToString());

		Label_UpValue[1].text = SpetUpValue();

		if(CSingleton<PlayerData>.Instance.SPet == 15)
		{
			flag = true;	
		}								

        int s_petValue = SPetValue();

        SItme.GetComponent<itemBtnState>().BtnState_5(CSingleton<StringManager>.Instance.AddComma(s_petValue), flag);
    }

	/// <summary>
	/// Same steps as KInititem for the A pet, using APet and its tables.
	/// </summary>
	void AInititem()
	{
        ApetIntro();
        
        ApetOnOff(true, true);

		ObscuredBool flag = false;

		Alv.text = CSingleton<StringManager>.Instance.Concat("LV.",CSingleton<PlayerData>.Instance.APet.ToString());

		Label_UpValue[2].text = ApetUpValue();

		if(CSingleton<PlayerData>.Instance.APet == 15)
		{
			flag = true;	
		}

        int a_petValue = APetValue();

        AItme.GetComponent<itemBtnState>().BtnState_5(CSingleton<StringManager>.Instance.AddComma(a_petValue), flag);
    }

	/// <summary>
	/// Same steps as KInititem for the W pet. The ability text comes from Enemy.WizardPetAB in
	/// WpetIntro.
	/// </summary>
	void WInititem()
	{
        WpetIntro();

        WpetOnOff(true, true);

        ObscuredBool flag = false;

		Wlv.text = CSingleton<StringManager>.Instance.Concat("LV."+CSingleton<PlayerData>.Instance.WPet.ToString());

		Label_UpValue[3].text = WpetUpValue();
		
		if(CSingleton<PlayerData>.Instance.WPet == 15)
		{
			flag = true;	
		}

        int w_petValue = WPetValue();

        WItme.GetComponent<itemBtnState>().BtnState_5(CSingleton<StringManager>.Instance.AddComma(w_petValue), flag);
    }

	/// <summary>
	/// Same steps as KInititem for the D pet. Its ability text comes from PlayerData.DPetValue.
	/// </summary>
	void DInititem()
	{
        DpetIntro();

        DpetOnOff(true, true);

        ObscuredBool flag = false;

		Dlv.text = "LV."+CSingleton<PlayerData>.Instance.DPet.ToString();

		Label_UpValue[4].text = DpetUpValue();
		
		if(CSingleton<PlayerData>.Instance.DPet == 15)
		{
			flag = true;	
		}

        int d_petValue = DPetValue();

        DItme.GetComponent<itemBtnState>().BtnState_5(CSingleton<StringManager>.Instance.AddComma(d_petValue), flag);
    }

	/// <summary>
	/// The cost of the next upgrade is the table entry at the current level. The level must stay
	/// within 0 to 15, or indexing throws.
	/// </summary>
	ObscuredInt KPetValue()//dia 소모
	{	
		return KpetDiaValue[CSingleton<PlayerData>.Instance.KPet];
	}
	ObscuredInt SPetValue()//dia 소모
	{	
		return SpetDiaValue[CSingleton<PlayerData>.Instance.SPet];
	}
	ObscuredInt APetValue()//dia 소모
	{	
		return ApetDiaValue[CSingleton<PlayerData>.Instance.APet];
	}
	ObscuredInt WPetValue()//dia 소모
	{	
		return WpetDiaValue[CSingleton<PlayerData>.Instance.WPet];
	}
	ObscuredInt DPetValue()//dia 소모
	{	
		return DpetDiaValue[CSingleton<PlayerData>.Instance.DPet];
	}
    

	/// <summary>
	/// Reads the K bonus entry for the current level. It replaces the entry with localized text
	/// only when the entry equals one of the two known keys. Example: level 3 holds
	/// "str_attack_speed" and returns GetString("str_attack_speed"), while level 2 returns "+ 7%"
	/// unchanged.
	/// </summary>
	ObscuredString KpetUpValue()
	{
		string _value = _KpetUpValue[CSingleton<PlayerData>.Instance.KPet];
		if(CSingleton<StringManager>.Instance.Compare(_value,"str_attack_speed"))
		{
			_value = CSingleton<StringManager>.Instance.GetString("str_attack_speed");
		}
		if(CSingleton<StringManager>.Instance.Compare(_value,"str_counterskill"))
		{
			_value = CSingleton<StringManager>.Instance.GetString("str_counterskill");
		}
		return _value;
	}
	/// <summary>
	/// Same lookup as KpetUpValue over the S table.
	/// </summary>
	ObscuredString SpetUpValue()
	{
		string _value = _SpetUpValue[CSingleton<PlayerData>.Instance.SPet];
		if(CSingleton<StringManager>.Instance.Compare(_value,"str_attack_speed"))
		{
			_value = CSingleton<StringManager>.Instance.GetString("str_attack_speed");
		}
		if(CSingleton<StringManager>.Instance.Compare(_value,"str_counterskill"))
		{
			_value = CSingleton<StringManager>.Instance.GetString("str_counterskill");
		}
		return _value;
	}
	/// <summary>
	/// Same lookup as KpetUpValue over the A table.
	/// </summary>
	ObscuredString ApetUpValue()
	{
		string _value = _ApetUpValue[CSingleton<PlayerData>.Instance.APet];
		if(CSingleton<StringManager>.Instance.Compare(_value,"str_attack_speed"))
		{
			_value = CSingleton<StringManager>.Instance.GetString("str_attack_speed");
		}
		if(CSingleton<StringManager>.Instance.Compare(_value,"str_counterskill"))
		{
			_value = CSingleton<StringManager>.Instance.GetString("str_counterskill");
		}
		return _value;
	}

	/// <summary>
	/// Same lookup as KpetUpValue over the W table.
	/// </summary>
	ObscuredString WpetUpValue()
	{
		string _value = _WpetUpValue[CSingleton<PlayerData>.Instance.WPet];
		if(CSingleton<StringManager>.Instance.Compare(_value,"str_attack_speed"))
		{
			_value = CSingleton<StringManager>.Instance.GetString("str_attack_speed");
		}
		if(CSingleton<StringManager>.Instance.Compare(_value,"str_counterskill"))
		{
			_value = CSingleton<StringManager>.Instance.GetString("str_counterskill");
		}
		return _value;

		
	}

	/// <summary>
	/// Every D entry is a key, so the entry always goes through GetString without a Compare check.
	/// </summary>
	ObscuredString DpetUpValue()
	{
		ObscuredString _value = CSingleton<StringManager>.Instance.GetString(_DpetUpValue[CSingleton<PlayerData>.Instance.DPet]);

        return _value;
	}

    /// <summary>
    /// Plays the sound used when a pet first appears (level 0 to 1).
    /// </summary>
    void PetSound()
    {
        SoundGM.Instance.CallEF8();
    }

	// 기본 펫 업그레이드 스킬
	public void KpetUpgrade()
	{
		// If diamonds are short, the no-diamond popup opens and nothing else changes. This check
		// comes before the level cap, so at level 15 it compares against KpetDiaValue[15].
		if(CSingleton<PlayerData>.Instance.Dia < KPetValue())
		{
			Menu.Instance.Btn_Nodia_On();

			return;
		}
		// Diamonds are charged before the level is raised, so KPetValue() reads the cost of the
		// level being left. Example: at level 0, 100 is deducted and KPet becomes 1. At level 15
		// neither the diamonds nor the level change, but the steps below still run.
		if(CSingleton<PlayerData>.Instance.KPet < 15)
		{
            CSingleton<PlayerData>.Instance.SetDia(-KPetValue());

            CSingleton<PlayerData>.Instance.KPet++;			
		}

		StageUnlockLabel[0].SetActive(false);		
		
        // The false argument plays CallPetEffect, which is what separates an upgrade from a plain
        // refresh.
        KpetOnOff(true, false);

        // Runs after the increment, so the panel shows the new level, the next cost and the max
        // flag.
        KInititem();

        // Runs only on the step from 0 to 1. It turns on auto for the K pet and attaches the pet
        // to the knight on Enemy. It then unlocks the pet, sets the starting skill time and starts
        // the skill.
        if(CSingleton<PlayerData>.Instance.KPet == 1)
		{
			CSingleton<PlayerData>.Instance.AutoFlagK = true;

			Enemy.Instance.knight.SetPet();

			Enemy.Instance.knight.PetLockOpen();

			CSingleton<PlayerData>.Instance.KPetSkillTime = 180;

			Enemy.Instance.knight.PetSkillStart();

            PetSound();
        }
		
        // Called on every paid K upgrade. The free path calls it only inside its first-level
        // branch.
        PetTopTap.Instance.NoPet();
		
        SoundGM.Instance.CallSound_3();

        // Reports progress on mission 10 with "S" after every upgrade attempt that passed the
        // diamond check.
        GameDataManager.UpdateMission(10, "S");
    }

    /// <summary>
    /// Free K upgrade. It returns without any change unless BestStage is at least 81. It never
    /// checks or charges diamonds, and it clears the K New icon.
    /// </summary>
    public void KpetUpgrade2()
    {
        if (CSingleton<PlayerData>.Instance.BestStage < 81)
        {
            return;
        }

        NewIconPet[0].SetActive(false);

        if (CSingleton<PlayerData>.Instance.KPet < 15)
        {
            CSingleton<PlayerData>.Instance.KPet++;
        }

        StageUnlockLabel[0].SetActive(false);

        KpetOnOff(true, false);

        KInititem();

        if (CSingleton<PlayerData>.Instance.KPet == 1)
        {
            CSingleton<PlayerData>.Instance.AutoFlagK = true;

            Enemy.Instance.knight.SetPet();

            Enemy.Instance.knight.PetLockOpen();

            PetTopTap.Instance.NoPet();

            // Only the free K path calls this on the first level. The other kinds do not have it.
            Enemy.Instance.knight.Btn_PeTSkill();

            CSingleton<PlayerData>.Instance.KPetSkillTime = 180;

            Enemy.Instance.knight.PetSkillStart();

            PetSound();
        }

        SoundGM.Instance.CallSound_3();

        // Same mission report as the paid path. When it completes, the callback hides the global
        // New marker through MemoryPool.
        GameDataManager.UpdateMission(10, "S", () => { MemoryPool.Instance.NewIconPet(false); } );
    }

    /// <summary>
    /// Paid S upgrade. It follows the same order as KpetUpgrade: diamond check, charge and
    /// increment under the cap, refresh with effect, then first-level hookup on the assassin.
    /// </summary>
    public void SpetUpgrade()
	{
		if(CSingleton<PlayerData>.Instance.Dia < SPetValue())
		{
			Menu.Instance.Btn_Nodia_On();

			return;
		}
		if(CSingleton<PlayerData>.Instance.SPet < 15)
		{
			CSingleton<PlayerData>.Instance.SetDia(-SPetValue());

            CSingleton<PlayerData>.Instance.SPet++;
		}

		StageUnlockLabel[1].SetActive(false);		
		
        SpetOnOff(true, false);

        SInititem();

        if(CSingleton<PlayerData>.Instance.SPet == 1)
		{
			CSingleton<PlayerData>.Instance.AutoFlagS = true;	
			
			Enemy.Instance.assassin.SetPet();

			Enemy.Instance.assassin.PetLockOpen();

			CSingleton<PlayerData>.Instance.SPetSkillTime = 240;

			Enemy.Instance.assassin.PetSkillStart();

            PetSound();
        }
		PetTopTap.Instance.NoPet();

        SoundGM.Instance.CallSound_3();

        GameDataManager.UpdateMission(10, "S");
    }

    /// <summary>
    /// Free S upgrade. Unlike the K version it has no BestStage check. It clears New icon 1, raises
    /// SPet by one up to 15 and hooks the assassin at level 1.
    /// </summary>
    public void SpetUpgrade2()
    {
        NewIconPet[1].SetActive(false);

        if (CSingleton<PlayerData>.Instance.SPet < 15)
        {
            CSingleton<PlayerData>.Instance.SPet++;
        }

        StageUnlockLabel[1].SetActive(false);

        SpetOnOff(true, false);

        SInititem();

        if (CSingleton<PlayerData>.Instance.SPet == 1)
        {
            CSingleton<PlayerData>.Instance.AutoFlagS = true;

            Enemy.Instance.assassin.SetPet();

            Enemy.Instance.assassin.PetLockOpen();

            PetTopTap.Instance.NoPet();

            CSingleton<PlayerData>.Instance.SPetSkillTime = 240;

            Enemy.Instance.assassin.PetSkillStart();

            PetSound();
        }

        SoundGM.Instance.CallSound_3();

        GameDataManager.UpdateMission(10, "S", () => { MemoryPool.Instance.NewIconPet(false); });
    }

    /// <summary>
    /// Paid A upgrade, following the KpetUpgrade order. The first level is hooked onto the archer.
    /// </summary>
    public void ApetUpgrade()
	{
		if(CSingleton<PlayerData>.Instance.Dia < APetValue())
		{
            Menu.Instance.Btn_Nodia_On();

			return;
		}
		if(CSingleton<PlayerData>.Instance.APet < 15)
		{
            CSingleton<PlayerData>.Instance.SetDia(-APetValue());

            CSingleton<PlayerData>.Instance.APet++;
		}

		StageUnlockLabel[2].SetActive(false);		
		
        ApetOnOff(true, false);

        AInititem();

        if(CSingleton<PlayerData>.Instance.APet == 1)
		{
			CSingleton<PlayerData>.Instance.AutoFlagA = true;	
			
			Enemy.Instance.archer.SetPet();

			Enemy.Instance.archer.PetLockOpen();

			CSingleton<PlayerData>.Instance.APetSkillTime = 300;

			Enemy.Instance.archer.PetSkillStart();

            PetSound();
        }
		PetTopTap.Instance.NoPet();

        SoundGM.Instance.CallSound_3();

        GameDataManager.UpdateMission(10, "S");
    }

    /// <summary>
    /// Free A upgrade without a stage check. It clears New icon 2 and hooks the archer at level 1.
    /// </summary>
    public void ApetUpgrade2()
    {
        NewIconPet[2].SetActive(false);

        if (CSingleton<PlayerData>.Instance.APet < 15)
        {
            CSingleton<PlayerData>.Instance.APet++;
        }

        StageUnlockLabel[2].SetActive(false);

        ApetOnOff(true, false);

        AInititem();

        if (CSingleton<PlayerData>.Instance.APet == 1)
        {
            CSingleton<PlayerData>.Instance.AutoFlagA = true;

            Enemy.Instance.archer.SetPet();

            Enemy.Instance.archer.PetLockOpen();

            PetTopTap.Instance.NoPet();

            CSingleton<PlayerData>.Instance.APetSkillTime = 300;

            Enemy.Instance.archer.PetSkillStart();

            PetSound();
        }

        SoundGM.Instance.CallSound_3();

        GameDataManager.UpdateMission(10, "S", () => { MemoryPool.Instance.NewIconPet(false); });
    }

    /// <summary>
    /// Paid W upgrade, following the KpetUpgrade order. The first level is hooked onto the wizard.
    /// </summary>
    public void WpetUpgrade()
	{
		if(CSingleton<PlayerData>.Instance.Dia < WPetValue())
		{
            Menu.Instance.Btn_Nodia_On();

			return;
		}
		if(CSingleton<PlayerData>.Instance.WPet < 15)
		{                
            CSingleton<PlayerData>.Instance.SetDia(-WPetValue());

            CSingleton<PlayerData>.Instance.WPet++;
		}

		StageUnlockLabel[3].SetActive(false);		
		
        WpetOnOff(true, false);

        WInititem();

        if(CSingleton<PlayerData>.Instance.WPet == 1)
		{
			CSingleton<PlayerData>.Instance.AutoFlagW = true;	
			
			Enemy.Instance.wizard.SetPet();

			Enemy.Instance.wizard.PetLockOpen();
							
			CSingleton<PlayerData>.Instance.WPetSkillTime = 420;

			Enemy.Instance.wizard.PetSkillStart();
            PetSound();
        }
		
		PetTopTap.Instance.NoPet();

        SoundGM.Instance.CallSound_3();

        GameDataManager.UpdateMission(10, "S");
    }

    /// <summary>
    /// Free W upgrade without a stage check. It clears New icon 3 and hooks the wizard at level 1.
    /// </summary>
    public void WpetUpgrade2()
    {
        NewIconPet[3].SetActive(false);

        if (CSingleton<PlayerData>.Instance.WPet < 15)
        {
            CSingleton<PlayerData>.Instance.WPet++;
        }

        StageUnlockLabel[3].SetActive(false);

        WpetOnOff(true, false);

        WInititem();

        if (CSingleton<PlayerData>.Instance.WPet == 1)
        {
            Enemy.Instance.wizard.SetPet();

            CSingleton<PlayerData>.Instance.AutoFlagW = true;

            Enemy.Instance.wizard.PetLockOpen();

            PetTopTap.Instance.NoPet();

            CSingleton<PlayerData>.Instance.WPetSkillTime = 420;

            Enemy.Instance.wizard.PetSkillStart();
            PetSound();
        }

        SoundGM.Instance.CallSound_3();

        GameDataManager.UpdateMission(10, "S", () => { MemoryPool.Instance.NewIconPet(false); });
    }

    /// <summary>
    /// Paid D upgrade, following the KpetUpgrade order. The first level is hooked onto the doctor.
    /// </summary>
    public void DpetUpgrade()
	{
		if(CSingleton<PlayerData>.Instance.Dia < DPetValue())
		{
            Menu.Instance.Btn_Nodia_On();

			return;
		}
		if(CSingleton<PlayerData>.Instance.DPet < 15)
		{
            CSingleton<PlayerData>.Instance.SetDia(-DPetValue());

            CSingleton<PlayerData>.Instance.DPet++;
		}

		StageUnlockLabel[4].SetActive(false);		
		
		DpetOnOff(true, false);

		DInititem();

        if(CSingleton<PlayerData>.Instance.DPet == 1)
		{
			CSingleton<PlayerData>.Instance.AutoFlagD = true;	
			
			Enemy.Instance.doctor.SetPet();

			Enemy.Instance.doctor.PetLockOpen();							
			CSingleton<PlayerData>.Instance.DPetSkillTime = 300;

			Enemy.Instance.doctor.PetSkillStart();
            PetSound();
        }
		PetTopTap.Instance.NoPet();

        SoundGM.Instance.CallSound_3();

        GameDataManager.UpdateMission(10, "S");
    }

    /// <summary>
    /// Free D upgrade without a stage check. It clears New icon 4 and hooks the doctor at level 1.
    /// </summary>
    public void DpetUpgrade2()
    {
        NewIconPet[4].SetActive(false);

        if (CSingleton<PlayerData>.Instance.DPet < 15)
        {
            CSingleton<PlayerData>.Instance.DPet++;
        }

        StageUnlockLabel[4].SetActive(false);

        DpetOnOff(true, false);

        DInititem();

        if (CSingleton<PlayerData>.Instance.DPet == 1)
        {
            CSingleton<PlayerData>.Instance.AutoFlagD = true;

            Enemy.Instance.doctor.SetPet();

            Enemy.Instance.doctor.PetLockOpen();

            PetTopTap.Instance.NoPet();

            CSingleton<PlayerData>.Instance.DPetSkillTime = 300;

            Enemy.Instance.doctor.PetSkillStart();
            PetSound();
        }

        SoundGM.Instance.CallSound_3();

        GameDataManager.UpdateMission(10, "S", () => { MemoryPool.Instance.NewIconPet(false); });
    }

    /// <summary>
    /// Selecting K replays its tier display with the effect (false), then refreshes all five
    /// panels. Those refreshes pass true, so no further effect plays.
    /// </summary>
    public void choiceK()
	{
		KpetOnOff(true,false);
		
        AllInititem();
    }

	public void choiceS()
	{
		SpetOnOff(true,false);
		
        AllInititem();
    }

	public void choiceA()
	{
		ApetOnOff(true,false);
		
        AllInititem();
    }

	public void choiceW()
	{
		WpetOnOff(true,false);
		
        AllInititem();
    }


	public void choiceD()
	{
		DpetOnOff(true,false);
		
        AllInititem();
    }

	/// <summary>
	/// Shows the K tier matching KPet. With _chardie true it picks one tier object and image. With
	/// false it hides every field object and leaves the images alone. _revival true skips the spawn
	/// effect. In both cases the K pet parent is finally shown unless KDieflag is set.
	/// </summary>
	public void KpetOnOff(ObscuredBool _chardie, ObscuredBool _revival)//c<int의 수가 적은 순서대로.
	{
		if(_chardie)
		{
            ObscuredInt char_num = CSingleton<PlayerData>.Instance.KPet;
            ObscuredInt x = 0;
			// Sets the tier from integer division, checked from the top: levels 1-3 give 0, 4-6
			// give 1, 7-9 give 2, 10-12 give 3, 13-15 give 4. Example: level 8 gives 8/13 = 0 and
			// 8/10 = 0, then 8/7 = 1, so x = 2.
			if(char_num/13 >= 1)
			{
				x= 4;
			}
			else if(char_num/10 >= 1)
			{
				x= 3;
			}
			else if(char_num/7 >= 1)
			{
				x= 2;
			}
			else if(char_num/4 >= 1)
			{
				x= 1;
			}
			else if(char_num >= 1)
			{
				x= 0;
			}
			
			// Hides every tier except x. Field objects are touched only while the knight is alive,
			// but images are hidden either way.
			for(int c = 0 ; c < Kpet.Length ; c++)
			{
				if(c != x)
				{
					if(Enemy.Instance.knight.LiveFlag)
					{
						Kpet[c].SetActive(false);
					}
					KpetImg[c].SetActive(false);	
				}
			}
			// At level 0, x is 0 and nothing is shown. Index 0 was skipped by the hiding loop, so
			// it keeps its previous state, which OnEnable relies on for the locked preview.
			if(char_num == 0)
			{
				return;
			}
			
			if(Enemy.Instance.knight.LiveFlag)
			{
				Kpet[x].SetActive(true);
			}
			KpetImg[x].SetActive(true);					
			// Upgrades and choiceK pass false and get the K pet effect. The Inititem refreshes
			// pass true and do not.
			if(!_revival)
			{
				 MemoryPool.Instance.CallPetEffect("K");					
			}

			// 장착된 펫(스킨)이 있으면 바로 원래 스킨이 나오도록 함
			if(CSingleton<PlayerData>.Instance.EquipedPet > 0)
            {
                // While another pet skin is equipped, every K field object is hidden right after
                // being shown. The panel image stays visible.
                for(ObscuredInt m = 0 ; m < Kpet.Length ; m++)
                {
                    Kpet[m].SetActive(false);
                }
            }
		}
		else
		{
			// Character-down path: every K field object is hidden regardless of level.
			for(ObscuredInt c = 0 ; c < Kpet.Length ; c++)
			{
				Kpet[c].SetActive(false);
			}
		}

        // The parent of the K field pets follows the knight's death flag: hidden while KDieflag is
        // true, shown otherwise.
        IdleGameManager.Instance.m_PetParents[0].SetActive(CSingleton<PlayerData>.Instance.KDieflag ? false : true);
    }

    /// <summary>
    /// Same tier selection and visibility rules as KpetOnOff, applied to the S arrays and the
    /// assassin, with the parent at index 1 following SDieflag.
    /// </summary>
    public void SpetOnOff(ObscuredBool _chardie, ObscuredBool _revival)
	{
		
		if(_chardie)
		{
            ObscuredInt char_num = CSingleton<PlayerData>.Instance.SPet;
            ObscuredInt x = 0;
			if(char_num/13 >= 1)
			{
				x= 4;
			}
			else if(char_num/10 >= 1)
			{
				x= 3;
			}
			else if(char_num/7 >= 1)
			{
				x= 2;
			}
			else if(char_num/4 >= 1)
			{
				x= 1;
			}
			else if(char_num >= 1)
			{
				x= 0;
			}

			
			for(int c = 0 ; c < Kpet.Length ; c++)
			{
				if(c != x)
				{
					if(Enemy.Instance.assassin.LiveFlag)
					{
						Spet[c].SetActive(false);
					}
					SpetImg[c].SetActive(false);	
				}
			}
			if(char_num == 0)
			{
				return;
			}
            
			if(Enemy.Instance.assassin.LiveFlag)
			{
				Spet[x].SetActive(true);
			}
			SpetImg[x].SetActive(true);					
			if(!_revival)
			{
				 MemoryPool.Instance.CallPetEffect("S");					
			}

            // 장착된 펫(스킨)이 있으면 바로 원래 스킨이 나오도록 함
            if (CSingleton<PlayerData>.Instance.EquipedPet > 0)
            {
                for (ObscuredInt m = 0; m < Spet.Length; m++)
                {
                    Spet[m].SetActive(false);
                }
            }
        }
		else
		{
			for(int c = 0 ; c < Spet.Length ; c++)
			{
				Spet[c].SetActive(false);
			}
		}

        IdleGameManager.Instance.m_PetParents[1].SetActive(CSingleton<PlayerData>.Instance.SDieflag ? false : true);
    }

    /// <summary>
    /// Same tier selection and visibility rules as KpetOnOff, applied to the A arrays and the
    /// archer, with the parent at index 2 following ADieflag.
    /// </summary>
    public void ApetOnOff(ObscuredBool _chardie, ObscuredBool _revival)
	{
		if(_chardie)
		{
            ObscuredInt char_num = CSingleton<PlayerData>.Instance.APet;
            ObscuredInt x = 0;
			if(char_num/13 >= 1)
			{
				x= 4;
			}
			else if(char_num/10 >= 1)
			{
				x= 3;
			}
			else if(char_num/7 >= 1)
			{
				x= 2;
			}
			else if(char_num/4 >= 1)
			{
				x= 1;
			}
			else if(char_num >= 1)
			{
				x= 0;
			}
			
			for(int c = 0 ; c < Kpet.Length ; c++)
			{
				if(c != x)
				{
					if(Enemy.Instance.archer.LiveFlag)
					{
						Apet[c].SetActive(false);
					}
					ApetImg[c].SetActive(false);	
				}
			}
			if(char_num == 0)
			{
				return;
			}
			if(Enemy.Instance.archer.LiveFlag)
			{
				Apet[x].SetActive(true);
			}
			ApetImg[x].SetActive(true);	
			if(!_revival)
			{
				 MemoryPool.Instance.CallPetEffect("A");					
			}

            // 장착된 펫(스킨)이 있으면 바로 원래 스킨이 나오도록 함
            if (CSingleton<PlayerData>.Instance.EquipedPet > 0)
            {
                for (ObscuredInt m = 0; m < Apet.Length; m++)
                {
                    Apet[m].SetActive(false);
                }
            }
        }
		else
		{
			for(int c = 0 ; c < Apet.Length ; c++)
			{
				Apet[c].SetActive(false);
			}
		}

        IdleGameManager.Instance.m_PetParents[2].SetActive(CSingleton<PlayerData>.Instance.ADieflag ? false : true);
    }

    /// <summary>
    /// Same tier selection and visibility rules as KpetOnOff, applied to the W arrays and the
    /// wizard, with the parent at index 3 following WDieflag.
    /// </summary>
    public void WpetOnOff(ObscuredBool _chardie, ObscuredBool _revival)
	{
		if(_chardie)
		{
            ObscuredInt char_num = CSingleton<PlayerData>.Instance.WPet;
			ObscuredInt x = 0;
			if(char_num/13 >= 1)
			{
				x= 4;
			}
			else if(char_num/10 >= 1)
			{
				x= 3;
			}
			else if(char_num/7 >= 1)
			{
				x= 2;
			}
			else if(char_num/4 >= 1)
			{
				x= 1;
			}
			else if(char_num >= 1)
			{
				x= 0;
			}
			
			for(int c = 0 ; c < Kpet.Length ; c++)
			{
				if(c != x)
				{
					if(Enemy.Instance.wizard.LiveFlag)
					{
						Wpet[c].SetActive(false);
					}
					WpetImg[c].SetActive(false);	
				}
			}
			if(char_num == 0)
			{
				return;
			}
			if(Enemy.Instance.wizard.LiveFlag)
			{
				Wpet[x].SetActive(true);
			}
			WpetImg[x].SetActive(true);				
			if(!_revival)
			{
				 MemoryPool.Instance.CallPetEffect("W");					
			}

            // 장착된 펫(스킨)이 있으면 바로 원래 스킨이 나오도록 함
            if (CSingleton<PlayerData>.Instance.EquipedPet > 0)
            {
                for (ObscuredInt m = 0; m < Wpet.Length; m++)
                {
                    Wpet[m].SetActive(false);
                }
            }
        }
        else
		{
			for(int c = 0 ; c < Wpet.Length ; c++)
			{
				Wpet[c].SetActive(false);
			}
		}

        IdleGameManager.Instance.m_PetParents[3].SetActive(CSingleton<PlayerData>.Instance.WDieflag ? false : true);
    }

    /// <summary>
    /// Same tier selection and visibility rules as KpetOnOff, applied to the D arrays and the
    /// doctor, with the parent at index 4 following DDieflag.
    /// </summary>
    public void DpetOnOff(ObscuredBool _chardie, ObscuredBool _revival)
	{
		if(_chardie)
		{
            ObscuredInt char_num = CSingleton<PlayerData>.Instance.DPet;
            ObscuredInt x = 0;
			if(char_num/13 >= 1)
			{
				x= 4;
			}
			else if(char_num/10 >= 1)
			{
				x= 3;
			}
			else if(char_num/7 >= 1)
			{
				x= 2;
			}
			else if(char_num/4 >= 1)
			{
				x= 1;
			}
			else if(char_num >= 1)
			{
				x= 0;
			}
			
			for(int c = 0 ; c < Kpet.Length ; c++)
			{
				if(c != x)
				{
					if(Enemy.Instance.doctor.LiveFlag)
					{
						Dpet[c].SetActive(false);
					}
					DpetImg[c].SetActive(false);	
				}
			}
			if(char_num == 0)
			{
				return;
			}
			if(Enemy.Instance.doctor.LiveFlag)
			{
				Dpet[x].SetActive(true);
			}
			DpetImg[x].SetActive(true);				
			if(!_revival)
			{
				MemoryPool.Instance.CallPetEffect("D");					
			}

            // 장착된 펫(스킨)이 있으면 바로 원래 스킨이 나오도록 함
            if (CSingleton<PlayerData>.Instance.EquipedPet > 0)
            {
                for (ObscuredInt m = 0; m < Dpet.Length; m++)
                {
                    Dpet[m].SetActive(false);
                }
            }
        }
        else
		{
			for(int c = 0 ; c < Dpet.Length ; c++)
			{
				Dpet[c].SetActive(false);
			}
		}

        IdleGameManager.Instance.m_PetParents[4].SetActive(CSingleton<PlayerData>.Instance.DDieflag ? false : true);
    }



    // 스테이지 200 무료 펫 지급

    public void Stage200FreePetK()
    {
        // Grants the free K pet only while KPet is 0. Otherwise it returns with no change. The
        // level is not raised here; KpetUpgrade2 does that later.
        if (CSingleton<PlayerData>.Instance.KPet != 0)
        {
            return;
        }

        // This persisted flag makes FreePetCheck show the K New icon on later enables.
        ObscuredPrefs.SetBool("FreeKpetGet", true);

        // Turns on the global New marker. The mission callback in the Upgrade2 methods turns it
        // off again.
        MemoryPool.Instance.NewIconPet(true);
        
        KpetOnOff(true, false);

        // The full refresh after the OnOff call rebuilds every panel with the flag now set.
        AllInititem();
    }

    /// <summary>
    /// Same grant as Stage200FreePetK for the S pet, guarded by SPet being 0.
    /// </summary>
    public void Stage200FreePetS()
    {
        if (CSingleton<PlayerData>.Instance.SPet != 0)
        {
            return;
        }

        ObscuredPrefs.SetBool("FreeSpetGet", true);

        MemoryPool.Instance.NewIconPet(true);

        SpetOnOff(true, false);

        AllInititem();
    }

    /// <summary>
    /// Same grant as Stage200FreePetK for the A pet, guarded by APet being 0.
    /// </summary>
    public void Stage200FreePetA()
    {
        if (CSingleton<PlayerData>.Instance.APet != 0)
        {
            return;
        }

        ObscuredPrefs.SetBool("FreeApetGet", true);

        MemoryPool.Instance.NewIconPet(true);

        ApetOnOff(true, false);

        AllInititem();
    }

    /// <summary>
    /// Same grant as Stage200FreePetK for the W pet, guarded by WPet being 0.
    /// </summary>
    public void Stage200FreePetW()
    {
        if (CSingleton<PlayerData>.Instance.WPet != 0)
        {
            return;
        }

        ObscuredPrefs.SetBool("FreeWpetGet", true);

        MemoryPool.Instance.NewIconPet(true);

        WpetOnOff(true, false);

        AllInititem();
    }

    /// <summary>
    /// Same grant as Stage200FreePetK for the D pet, guarded by DPet being 0.
    /// </summary>
    public void Stage200FreePetD()
    {
        if (CSingleton<PlayerData>.Instance.DPet != 0)
        {
            return;
        }

        ObscuredPrefs.SetBool("FreeDpetGet", true);

        MemoryPool.Instance.NewIconPet(true);

        DpetOnOff(true, false);

        AllInititem();
    }

    // 펫 보행 on/off
    public void PetKWalk(ObscuredBool flag)
    {
        // Forwards the walk flag to the first active K field object, which is the current tier. If
        // none is active, for example at level 0, while the knight is down or while a skin is
        // equipped, nothing happens.
        for (int a = 0 ; a < Kpet.Length ; a++)
        {
            if (Kpet[a].activeSelf)
            {
                Kpet[a].GetComponent<Petcontroll>().PetWalk(flag);
                break;
            }
        }
    }

    /// <summary>
    /// Same forwarding as PetKWalk over the S field objects.
    /// </summary>
    public void PetSWalk(ObscuredBool flag)
    {
        for (int a = 0 ; a < Spet.Length ; a++)
        {
            if (Spet[a].activeSelf)
            {
                Spet[a].GetComponent<Petcontroll>().PetWalk(flag);
                break;
            }
        }
    }

    /// <summary>
    /// Same forwarding as PetKWalk over the A field objects.
    /// </summary>
    public void PetAWalk(ObscuredBool flag)
    {
        for (int a = 0 ; a < Apet.Length ; a++)
        {
            if (Apet[a].activeSelf)
            {
                Apet[a].GetComponent<Petcontroll>().PetWalk(flag);
                break;
            }
        }
    }

    /// <summary>
    /// Same forwarding as PetKWalk over the W field objects.
    /// </summary>
    public void PetWWalk(ObscuredBool flag)
    {
        for (int a = 0 ; a < Wpet.Length ; a++)
        {
            if (Wpet[a].activeSelf)
            {
                Wpet[a].GetComponent<Petcontroll>().PetWalk(flag);
                break;
            }
        }
    }

    /// <summary>
    /// Same forwarding as PetKWalk over the D field objects.
    /// </summary>
    public void PetDWalk(ObscuredBool flag)
    {
        for (int a = 0 ; a < Dpet.Length ; a++)
        {
            if (Dpet[a].activeSelf)
            {
                Dpet[a].GetComponent<Petcontroll>().PetWalk(flag);
                break;
            }
        }
    }

    // 펫 스킬 on
    public void PetKSkill()
    {
        // Triggers the skill on the first active K field object only. With no active object the
        // call does nothing.
        for (int a = 0; a < Kpet.Length; a++)
        {
            if (Kpet[a].activeSelf)
            {
                Kpet[a].GetComponent<Petcontroll>().PetSkill();
                break;
            }
        }
    }

    /// <summary>
    /// Same as PetKSkill over the S field objects.
    /// </summary>
    public void PetSSkill()
    {
        for (int a = 0; a < Spet.Length; a++)
        {
            if (Spet[a].activeSelf)
            {
                Spet[a].GetComponent<Petcontroll>().PetSkill();
                break;
            }
        }
    }

    /// <summary>
    /// Same as PetKSkill over the A field objects.
    /// </summary>
    public void PetASkill()
    {
        for (int a = 0; a < Apet.Length; a++)
        {
            if (Apet[a].activeSelf)
            {
                Apet[a].GetComponent<Petcontroll>().PetSkill();
                break;
            }
        }
    }

    /// <summary>
    /// Same as PetKSkill over the W field objects.
    /// </summary>
    public void PetWSkill()
    {
        for (int a = 0; a < Wpet.Length; a++)
        {
            if (Wpet[a].activeSelf)
            {
                Wpet[a].GetComponent<Petcontroll>().PetSkill();
                break;
            }
        }
    }

    /// <summary>
    /// Same as PetKSkill over the D field objects.
    /// </summary>
    public void PetDSkill()
    {
        for (int a = 0; a < Dpet.Length; a++)
        {
            if (Dpet[a].activeSelf)
            {                
                Dpet[a].GetComponent<Petcontroll>().PetSkill();
                break;
            }
        }
    }

    /// <summary>
    /// Fills the localized K ability format with KPetValue1 at the current level. Example: level 10
    /// inserts 49.
    /// </summary>
    void KpetIntro()
	{
        Introduce[0].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_kpet_abillty"), KPetValue1[CSingleton<PlayerData>.Instance.KPet]);

		// The text is built at level 0 too, but the label is shown only from level 1 upward.
		Introduce[0].gameObject.SetActive((CSingleton<PlayerData>.Instance.KPet > 0) ? true : false);
	}

	void SpetIntro()
	{
        Introduce[1].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_spet_abillty"), SPetValue1[CSingleton<PlayerData>.Instance.SPet]);

		Introduce[1].gameObject.SetActive((CSingleton<PlayerData>.Instance.SPet > 0) ? true : false);
	}

	void ApetIntro()
	{
		Introduce[2].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_apet_abillty"), APetValue1[CSingleton<PlayerData>.Instance.APet]);

		Introduce[2].gameObject.SetActive((CSingleton<PlayerData>.Instance.APet > 0) ? true : false);
	}

	void WpetIntro()
	{
		// The ratio from WizardPetAB(false) becomes a rounded percentage. Example: 0.123 times 100
		// is 12.3, which Mathf.Round turns into 12.
		float wiz_ab = (float)Enemy.Instance.WizardPetAB(false) * 100f;
        wiz_ab = Mathf.Round(wiz_ab);
        Introduce[3].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_wpet_abillty"), wiz_ab);

		Introduce[3].gameObject.SetActive((CSingleton<PlayerData>.Instance.WPet > 0) ? true : false);
	}

	void DpetIntro()
	{
		// At level 0 the D label gets a fixed localized string instead of a formatted value.
		// Otherwise it formats PlayerData.DPetValue().
		if(CSingleton<PlayerData>.Instance.DPet == 0)
		{
			Introduce[4].text = CSingleton<StringManager>.Instance.GetString("str_dpet_null");
		}
		else
		{
			Introduce[4].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_dpet_abillty"), CSingleton<PlayerData>.Instance.DPetValue());
		}

        // As with the other pets, the description is visible only once DPet is above 0.
        Introduce[4].gameObject.SetActive((CSingleton<PlayerData>.Instance.DPet > 0) ? true : false);
    }
}
