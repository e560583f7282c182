/*
 * Runs an upgrade screen for five level tracks keyed "K", "S", "A", "W" and "D", each stored as a
 * level in PlayerData. Opening a track sets ClassStr, shows the window, clears the Flag selections
 * and has PrintRAte compute the success percentage into SuccessRate2. The popup then calls
 * MakeSword, which has TryMake charge Dia and four materials and roll against that rate. On
 * success the level rises, related systems refresh, and at the maximum level the track's lock
 * overlay is shown. Actions queued during attempts run once, later, when Btn_SwordMakeWindowOff is
 * called.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 연금술 객체
/// </summary>
public class Sword : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to the last instance whose Awake ran.
	/// </summary>
	static Sword instance = null;
	public static Sword Instance { get { return instance; } }

	/// <summary>
	/// Indexed 0 to 4 in the order K, S, A, W, D, the same order as the list in MakeSword.
	/// </summary>
	public GameObject[] m_SwordLock;

	[SerializeField]	public GameObject SwordWindow;

	[SerializeField]	GameObject KSwordItem;
	[SerializeField]	GameObject SSwordItem;
	[SerializeField]	GameObject ASwordItem;
	[SerializeField]	GameObject WSwordItem;
	[SerializeField]	GameObject DSwordItem;

	[SerializeField]	GameObject KnightCharChange;
	[SerializeField]	GameObject ArcherCharChange;
	[SerializeField]	GameObject AssassinCharChange;
	[SerializeField]	GameObject WizardCharChange;
	[SerializeField]	GameObject DoctorCharChange;

	[SerializeField] GameObject GetEffect;

	//제작이 가능한 경우 켜짐.
	public GameObject m_ReadyImg;
	public UILabel m_Label_Rate;
	public UILabel m_Label_Rate2;

	/// <summary>
	/// Queued by MakeSword and SetCheck. Btn_SwordMakeWindowOff invokes each one once and then
	/// clears it.
	/// </summary>
	System.Action m_TakeSword;
	System.Action m_SetEffectCallabck;

	SwordItem m_KSwordItem;
	SwordItem m_SSwordItem;
	SwordItem m_ASwordItem;
	SwordItem m_WSwordItem;
	SwordItem m_DSwordItem;
	SwordWindow m_SwordWindow;
	GetEffect m_Effect;

	CharChange m_KCharChange;
	CharChange m_SCharChange;
	CharChange m_ACharChange;
	CharChange m_WCharChange;
	CharChange m_DCharChange;

	//광고
	[SerializeField] GameObject m_AdPopup;
	[SerializeField] UILabel m_AdLabel;

	/// <summary>
	/// Holds the last percentage PrintRAte finished computing, capped at 100. Btn_ASk shows it in
	/// the popup and TryMake rolls against it. When PrintRAte returns early for a maxed track, this
	/// keeps its previous value.
	/// </summary>
	ObscuredFloat SuccessRate2;

	/// <summary>
	/// The Catal_ methods keep at most one of these four true. Each one adds its own bonus in
	/// PrintRAte and costs one m_Catal entry per paid attempt.
	/// </summary>
	ObscuredBool FlagLow = false;
	ObscuredBool FlagMiddle =false;
	ObscuredBool FlagHigh =false;
	ObscuredBool FlagSuper =false;

	/// <summary>
	/// Indices 0 to 3 follow Low, Middle, High, Super, the same indices as m_Catal.
	/// </summary>
	[SerializeField]GameObject[] Ring;

	/// <summary>
	/// The open track's key, set by the OpenMakeWindow methods before anything reads it. Until one
	/// is opened it is empty, so the key comparisons and switches match nothing.
	/// </summary>
	ObscuredString ClassStr = string.Empty;

	private void Awake()
	{
		instance = this;

		m_KSwordItem = KSwordItem.GetComponent<SwordItem>();
		m_SSwordItem = SSwordItem.GetComponent<SwordItem>();
		m_ASwordItem = ASwordItem.GetComponent<SwordItem>();
		m_WSwordItem = WSwordItem.GetComponent<SwordItem>();
		m_DSwordItem = DSwordItem.GetComponent<SwordItem>();

		m_SwordWindow = SwordWindow.GetComponent<SwordWindow>();
		m_Effect = GetEffect.GetComponent<GetEffect>();

		m_KCharChange = KnightCharChange.GetComponent<CharChange>();
		// S pairs with the assassin object and A with the archer object, the same pairing
		// ExecRelicInit uses on Enemy.
		m_SCharChange = AssassinCharChange.GetComponent<CharChange>();
		m_ACharChange = ArcherCharChange.GetComponent<CharChange>();
		m_WCharChange = WizardCharChange.GetComponent<CharChange>();
		m_DCharChange = DoctorCharChange.GetComponent<CharChange>();
	}
	private void Start()
	{
		// The popup starts hidden; only Btn_ASk shows it.
		m_AdPopup.SetActive(false);
		setting();
	}
	//초기화
	public void setting()
	{
		//개별 선택창 세팅
		KSwordItemInit();
		// Each Init call passes the track key and its current level to SetIngre and then Setting
		// on the matching item.
		SSwordItemInit();
		ASwordItemInit();
		WSwordItemInit();
		DSwordItemInit();
		//Max값 도달한다면 잠금상태로
		if (CSingleton<PlayerData>.Instance.KSwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
		{
			      // The overlays are only switched on here and never off. The test is equality, so
			      // only a level exactly at m_SwordMaxLv locks its track.
			      m_SwordLock[0].SetActive(true);
		}
		if (CSingleton<PlayerData>.Instance.SSwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
		{
			      m_SwordLock[1].SetActive(true);
		}
		if (CSingleton<PlayerData>.Instance.ASwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
		{
			     m_SwordLock[2].SetActive(true);
		}
		if (CSingleton<PlayerData>.Instance.WSwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
		{
			     m_SwordLock[3].SetActive(true);
		}
		if (CSingleton<PlayerData>.Instance.DSwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
		{
			     m_SwordLock[4].SetActive(true);
		}

	}
	/// <summary>
	/// Repeats the five refreshes from setting without the lock checks. MakeSword calls it after
	/// every attempt.
	/// </summary>
	void AllInit()
	{
		KSwordItemInit();
		SSwordItemInit();
		ASwordItemInit();
		WSwordItemInit();
		DSwordItemInit();
	}
	public void KSwordItemInit() 
	{
		m_KSwordItem.SetIngre("K", CSingleton<PlayerData>.Instance.KSwordLV);
		m_KSwordItem.Setting("K", CSingleton<PlayerData>.Instance.KSwordLV);
	}
	public void SSwordItemInit()
	{
		m_SSwordItem.SetIngre("S", CSingleton<PlayerData>.Instance.SSwordLV);
		m_SSwordItem.Setting("S", CSingleton<PlayerData>.Instance.SSwordLV);
	}
	public void ASwordItemInit()
	{
		m_ASwordItem.SetIngre("A", CSingleton<PlayerData>.Instance.ASwordLV);
		m_ASwordItem.Setting("A", CSingleton<PlayerData>.Instance.ASwordLV);
	}
	public void WSwordItemInit()
	{
		m_WSwordItem.SetIngre("W", CSingleton<PlayerData>.Instance.WSwordLV);
		m_WSwordItem.Setting("W", CSingleton<PlayerData>.Instance.WSwordLV);
	}

	public void DSwordItemInit()
	{
		m_DSwordItem.SetIngre("D", CSingleton<PlayerData>.Instance.DSwordLV);
		m_DSwordItem.Setting("D", CSingleton<PlayerData>.Instance.DSwordLV);
	}

	//하나라도 제작이 가능한 경우 판단하여 Ready 이미지 온오프
	public void SwordMakeReady()
	{
		// Adds up m_Ready only for tracks below level 49. For example, K at 49 with m_Ready 1 and
		// every other m_Ready at 0 gives count 0, so the image is hidden.
		ObscuredInt count=0;

		if (CSingleton<PlayerData>.Instance.KSwordLV < 49) count += m_KSwordItem.m_Ready;
		if (CSingleton<PlayerData>.Instance.SSwordLV < 49) count += m_SSwordItem.m_Ready;
		if (CSingleton<PlayerData>.Instance.ASwordLV < 49) count += m_ASwordItem.m_Ready;
		if (CSingleton<PlayerData>.Instance.WSwordLV < 49) count += m_WSwordItem.m_Ready;
		if (CSingleton<PlayerData>.Instance.DSwordLV < 49) count += m_DSwordItem.m_Ready;

		m_ReadyImg.SetActive(count > 0 ? true : false);
	}

    #region 확률
    /// <summary>
    /// Builds the percentage from the table rate for the next level, plus the Flag bonus IRate,
    /// plus ability 25 times 100, capped at 100. Example: table 40, FlagMiddle with ability 47 at
    /// 0.25 gives IRate 30 + 25 = 55, total 95. Ability 25 at 0.25 adds 25 for 120, which is capped
    /// to 100.
    /// </summary>
    void PrintRAte()
	{
		ObscuredFloat Rate = 0.0f;
		ObscuredInt IRate = 0;
		// When the open track is already at its maximum, the method returns before touching the
		// labels or SuccessRate2.
		if (CSingleton<StringManager>.Instance.Compare(ClassStr, "K"))
		{
			if (CSingleton<PlayerData>.Instance.KSwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
				return;
			Rate = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.KSwordLV + 1, "rate");
		}
		else if (CSingleton<StringManager>.Instance.Compare(ClassStr, "S"))
		{
			if (CSingleton<PlayerData>.Instance.SSwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
				return;
			Rate = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.SSwordLV + 1, "rate");
		}
		else if (CSingleton<StringManager>.Instance.Compare(ClassStr, "A"))
		{
			if (CSingleton<PlayerData>.Instance.ASwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
				return;
			Rate = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.ASwordLV + 1, "rate");
		}
		else if (CSingleton<StringManager>.Instance.Compare(ClassStr, "W"))
		{
			if (CSingleton<PlayerData>.Instance.WSwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
				return;
			Rate = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.WSwordLV + 1, "rate");
		}
		else if (CSingleton<StringManager>.Instance.Compare(ClassStr, "D"))
		{
			if (CSingleton<PlayerData>.Instance.DSwordLV == CSingleton<DataManager>.Instance.m_SwordMaxLv)
				return;
			Rate = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.DSwordLV + 1, "rate");
		}

		if (FlagLow)
		{
			IRate = 10;//10%
			IRate += Mathf.CeilToInt((float)CSingleton<AccAbility>.Instance.Get_Ability("A", 47) * 100.0f);//47는 방어구 증가치
		} else if (FlagMiddle)
		{
			IRate = 30;//30%
			IRate += Mathf.CeilToInt((float)CSingleton<AccAbility>.Instance.Get_Ability("W", 47) * 100.0f);
		} else if (FlagHigh)
		{
			IRate = 50;//50%
			IRate += Mathf.CeilToInt((float)CSingleton<AccAbility>.Instance.Get_Ability("D", 47) * 100.0f);
		} else if (FlagSuper)
		{
			// The Super tier is a flat 100 with no ability term, and the cap keeps the total at
			// 100.
			IRate = 100;//100%
		}

		Rate += IRate;

		// Ability 25 is looked up with the open track's key, whatever Flag is set.
		Rate += (float)CSingleton<AccAbility>.Instance.Get_Ability(ClassStr, 25) * 100.0f;//25는 재료 확률
		

		if (Rate > 100.0f) Rate = 100.0f;

		SuccessRate2 = Rate;

		// The second label shows only IRate, not the ability 25 part.
		m_Label_Rate.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_accessary_enchant_success_ratef"), Rate);
		m_Label_Rate2.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_accessary_enchant_increase"), IRate);
	}

    #endregion

    #region 버튼설정
    /// <summary>
    /// ClassStr must be set before Set_class, because PrintRAte inside it reads the key.
    /// </summary>
    public void OpenMakeWindowK()
	{
		ClassStr = "K";
		Set_class();
		m_SwordWindow.Set_K();
	}
	public void OpenMakeWindowS()
	{
		ClassStr = "S";
		Set_class();
		m_SwordWindow.Set_S();
	}
	public void OpenMakeWindowA()
	{
		ClassStr = "A";
		Set_class();
		m_SwordWindow.Set_A();
	}
	public void OpenMakeWindowW()
	{
		ClassStr = "W";
		Set_class();
		m_SwordWindow.Set_W();
	}
	public void OpenMakeWindowD()
	{
		ClassStr = "D";
		Set_class();
		m_SwordWindow.Set_D();
	}

	/// <summary>
	/// Catal_init clears every Flag and calls PrintRAte again, so the rate shown is the one without
	/// any tier bonus.
	/// </summary>
	void Set_class()
	{
		SoundGM.Instance.CallSound_2();
		SwordWindow.SetActive(true);
		PrintRAte();
		Catal_init();
	}
	public void OpenMakeWindowOff()
	{
		SoundGM.Instance.CallSound_2();
		SwordWindow.SetActive(false);
	}

	public void Btn_ASk()
	{
		 m_AdPopup.SetActive(true);
		 // Shows SuccessRate2 as it stands now. The extra 5 from the ad path is not part of this
		 // figure.
		 m_AdLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_accessary_enchant_popup_questionf"), SuccessRate2);
	}
	public void OnClickAdYesBtn()
	{
		m_AdPopup.SetActive(false);
		MakeSword(ClassStr);
	}
	public void OnClickShowAdBtn()
	{
        // The callback ignores args and always runs the attempt with flag true, which adds 5 to
        // the roll threshold in TryMake.
        CSingleton<AdvertisementManager>.Instance.ExecuteAdvertisement(delegate (ObscuredBool args) {
		m_AdPopup.SetActive(false);
		MakeSword(ClassStr, true);
		});
	}
	public void OnClickAdNoBtn()
	{
		m_AdPopup.SetActive(false);
	}
	//대장간 창이 닫힐 때 Action 들을 처리
	public void Btn_SwordMakeWindowOff()
	{
		
		// Runs m_TakeSword first and then m_SetEffectCallabck. Nulling each after its call stops a
		// later close from running it again.
		if (m_TakeSword != null)
		{
			m_TakeSword();
			m_TakeSword = null;
		}
		if(m_SetEffectCallabck!=null)
		{
			m_SetEffectCallabck();
			m_SetEffectCallabck = null;
		}

	}
	/// <summary>
	/// Result codes from TryMake: 1 means paid and succeeded, 2 means paid and failed, 0 means
	/// nothing was spent. Afterwards the Flags are reset, so a tier choice lasts for a single
	/// attempt.
	/// </summary>
	void MakeSword(ObscuredString type, bool flag = false)
	{
        ObscuredString[] list = { "K", "S", "A", "W", "D" };
        ObscuredInt CurrentLv = SwordLv(type);
        ObscuredInt NextLv = CurrentLv + 1;
		
        // Passing the m_Material entries by ref lets TryMake subtract the costs straight from
        // PlayerData. The slot for ingredient n of the current level is
        // ExecReturnIdx(GetIngreNumber(level, n) - 1).
        ObscuredInt Result = TryMake(type, CurrentLv, ref CSingleton<PlayerData>.Instance.m_Material[CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(CurrentLv, 0) - 1)],
			ref CSingleton<PlayerData>.Instance.m_Material[CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(CurrentLv, 1) - 1)],
			ref CSingleton<PlayerData>.Instance.m_Material[CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(CurrentLv, 2) - 1)],
			ref CSingleton<PlayerData>.Instance.m_Material[CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(CurrentLv, 3) - 1)], flag);

		////1성공, 0실패, 2성공은 했으나 제작을 하지는 못한 상태임.
		if (Result == 1)
		{
			SoundGM.Instance.CallSound_3();
			// The level is stored first so that the relic refresh, the effect, the lock check and
			// SetCheck all see the new level.
			SetSwordLv(type, NextLv); // 근거리의 경우  K 이후 레벨이 세팅됨.
			if (NextLv == 1)
				m_TakeSword = TipGm.Instance.CallTakeSword;
			ExecRelicInit(type);
			m_Effect.Effect_Sword(type, NextLv, true);
			if (NextLv == CSingleton<DataManager>.Instance.m_SwordMaxLv)
			{
				// At maximum the window closes and the overlay whose list index matches the track
				// is turned on, the same indices setting uses.
				SwordWindow.SetActive(false);
				for (ObscuredInt i = 0; i < list.Length; i++)
				{
					if (CSingleton<StringManager>.Instance.Compare(list[i], type))
					{
						m_SwordLock[i].SetActive(true);
					}
				}
			}
			// Called after every success, whatever the new level.
			CheckFreeArmor(type);

			SetCheck(NextLv);

		}
		else if(Result ==2)
		{
			m_Effect.Effect_Sword(type, NextLv, false);			
		}
		if(Result > 0)
		{
			// Because the check is Result > 0, one unit of the chosen tier is spent on a failed
			// roll too. A Result of 0 spends nothing.
			if (FlagLow) CSingleton<PlayerData>.Instance.m_Catal[0]--;
			if (FlagMiddle) CSingleton<PlayerData>.Instance.m_Catal[1]--;
			if (FlagHigh) CSingleton<PlayerData>.Instance.m_Catal[2]--;
			if (FlagSuper) CSingleton<PlayerData>.Instance.m_Catal[3]--;
		}
		SoundGM.Instance.CallSound_3();
		// Clearing the Flags before PrintRAte means the new rate and labels show no tier bonus.
		// AllInit and ChangeCloset then read the updated level and stocks.
		Catal_init();
		PrintRAte();
		AllInit();
		ChangeCloset(type);

	}

	//해당 클래스 강화 레벨 반환
	ObscuredInt SwordLv(ObscuredString type)
	{
		// A key that matches no case returns 0.
		ObscuredInt Lv = 0;
		switch (type)
		{
			case "K":
				{
					Lv = CSingleton<PlayerData>.Instance.KSwordLV;
				}
				break;
			case "S":
				{
					Lv = CSingleton<PlayerData>.Instance.SSwordLV;
				}
				break;
			case "A":
				{
					Lv = CSingleton<PlayerData>.Instance.ASwordLV;
				}
				break;
			case "W":
				{
					Lv = CSingleton<PlayerData>.Instance.WSwordLV;
				}
				break;
			case "D":
				{
					Lv = CSingleton<PlayerData>.Instance.DSwordLV;
				}
				break;
		}
		return Lv;
	}
	//해당 클래스 강화 레벨 설정
	void SetSwordLv(ObscuredString type, ObscuredInt lv)
	{
		// A key that matches no case changes nothing.
		switch (type)
		{
			case "K":
				{
					CSingleton<PlayerData>.Instance.KSwordLV = lv;
				}
				break;
			case "S":
				{
					CSingleton<PlayerData>.Instance.SSwordLV = lv;
				}
				break;
			case "A":
				{
					CSingleton<PlayerData>.Instance.ASwordLV = lv;
				}
				break;
			case "W":
				{
					CSingleton<PlayerData>.Instance.WSwordLV = lv;
				}
				break;
			case "D":
				{
					CSingleton<PlayerData>.Instance.DSwordLV = lv;
				}
				break;
		}
	}
	//보정치 재설정
	void ExecRelicInit(ObscuredString type)
	{
		// Calls RelicInit on the Enemy member that matches the key. A key that matches no case
		// does nothing.
		switch (type)
		{
			case "K":
				{
					Enemy.Instance.knight.RelicInit();
				}
				break;
			case "S":
				{
					Enemy.Instance.assassin.RelicInit();
				}
				break;
			case "A":
				{
					Enemy.Instance.archer.RelicInit();
				}
				break;
			case "W":
				{
					Enemy.Instance.wizard.RelicInit();
				}
				break;
			case "D":
				{
					Enemy.Instance.doctor.RelicInit();
				}
				break;
		}
	}

	//5레벨 달성시 체크하여 튜토 함수 호출
	void CheckFreeArmor(ObscuredString type)
	{
		// Each key maps to its own FreeCheck method, and a key that matches no case calls none.
		switch (type)
		{
			case "K":
				{
					FreeCheck.Instance.FreeKArmor();
				}
				break;
			case "S":
				{
					FreeCheck.Instance.FreeSArmor();
				}
				break;
			case "A":
				{
					FreeCheck.Instance.FreeAArmor();
				}
				break;
			case "W":
				{
					FreeCheck.Instance.FreeWArmor();
				}
				break;
			case "D":
				{
					FreeCheck.Instance.FreeDArmor();
				}
				break;
		}
	}
	//인게임 캐릭터들 옷 색변경
	void ChangeCloset(ObscuredString type)
	{
		// Reads the level after MakeSword's update, then refreshes the window for the same track.
		switch (type)
		{
			case "K":
				{
					m_KCharChange.ReplaceSword(type, CSingleton<PlayerData>.Instance.KSwordLV, false);
					m_SwordWindow.Set_K();
				}
				break;
			case "S":
				{
					m_SCharChange.ReplaceSword(type, CSingleton<PlayerData>.Instance.SSwordLV, false);
					m_SwordWindow.Set_S();
				}
				break;
			case "A":
				{
					m_ACharChange.ReplaceSword(type, CSingleton<PlayerData>.Instance.ASwordLV, false);
					m_SwordWindow.Set_A();
				}
				break;
			case "W":
				{
					m_WCharChange.ReplaceSword(type, CSingleton<PlayerData>.Instance.WSwordLV, false);
					m_SwordWindow.Set_W();
				}
				break;
			case "D":
				{
					m_DCharChange.ReplaceSword(type, CSingleton<PlayerData>.Instance.DSwordLV, false);
					m_SwordWindow.Set_D();
				}
				break;
		}
	}
	//제작 시도
	ObscuredInt TryMake(ObscuredString type, ObscuredInt lv, ref ObscuredInt mat1, ref ObscuredInt mat2, ref ObscuredInt mat3, ref ObscuredInt mat4, bool flag = false)
	{
        // The Dia cost is cut by ability 45 as a fraction, truncated to an int. Example: 1000 with
        // 0.25 gives 1000 - 250 = 750.
        ObscuredInt Require_Dia = CSingleton<SwordDataManager>.Instance.IngredientIndex(lv, "dia");
		Require_Dia -= (int)(Require_Dia * (float)CSingleton<AccAbility>.Instance.Get_Ability(type, 45));  //45번 코드는 강화 다이아 감소율
		
		// Not enough Dia opens Btn_Nodia_On and returns 0 before any material is touched.
		if (CSingleton<PlayerData>.Instance.Dia < Require_Dia)
		{
			Menu.Instance.Btn_Nodia_On();
			return 0;
		}

        ObscuredInt Count0 = CSingleton<SwordDataManager>.Instance.GetIngreCount(type, lv, 0);
        ObscuredInt Count1 = CSingleton<SwordDataManager>.Instance.GetIngreCount(type, lv, 1);
        ObscuredInt Count2 = CSingleton<SwordDataManager>.Instance.GetIngreCount(type, lv, 2);
        ObscuredInt Count3 = CSingleton<SwordDataManager>.Instance.GetIngreCount(type, lv, 3);

		// All four counts must be met. A shortfall in any one returns 0 with nothing spent and no
		// message.
		if (mat1 >= Count0 && mat2 >= Count1 && mat3 >= Count2 && mat4 >= Count3)
		{

            // Writes through the refs into PlayerData.m_Material.
            mat1 -= CSingleton<SwordDataManager>.Instance.GetIngreCount(type, lv, 0);
            mat2 -= CSingleton<SwordDataManager>.Instance.GetIngreCount(type, lv, 1);
            mat3 -= CSingleton<SwordDataManager>.Instance.GetIngreCount(type, lv, 2);
            mat4 -= CSingleton<SwordDataManager>.Instance.GetIngreCount(type, lv, 3);

			// SwordLv(type) still equals lv here, since MakeSword raises the level only after this
			// returns. That makes these keys name the same four slots that were just reduced, and
			// each key is "Ingredient_" plus the slot index.
			ObscuredString StrName = "Ingredient_" + CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(SwordLv(type), 0) - 1).ToString();
			ObscuredPrefs.SetInt(StrName, CSingleton<PlayerData>.Instance.m_Material[CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(SwordLv(type), 0) - 1)]);
			StrName = "Ingredient_" + CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(SwordLv(type), 1) - 1).ToString();
			ObscuredPrefs.SetInt(StrName, CSingleton<PlayerData>.Instance.m_Material[CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(SwordLv(type), 1) - 1)]);
			StrName = "Ingredient_" + CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(SwordLv(type), 2) - 1).ToString();
			ObscuredPrefs.SetInt(StrName, CSingleton<PlayerData>.Instance.m_Material[CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(SwordLv(type), 2) - 1)]);
			StrName = "Ingredient_" + CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(SwordLv(type), 3) - 1).ToString();
			ObscuredPrefs.SetInt(StrName, CSingleton<PlayerData>.Instance.m_Material[CSingleton<DataManager>.Instance.ExecReturnIdx(CSingleton<SwordDataManager>.Instance.GetIngreNumber(SwordLv(type), 3) - 1)]);
			

			// Dia is deducted only after the materials have passed and been subtracted.
			CSingleton<PlayerData>.Instance.SetDia(-Require_Dia);

			GameDataManager.UpdateMission(4, "S");
		
			//1 합격, 0불합격 2 합격은 했으나 제작은 불가
			ObscuredInt R = 0;
			// Random.Range(0, 100) on ints gives 0 to 99, and A < B succeeds. With B = 55, the
			// values 0 to 54 pass, 55 chances in 100. Any B of 100 or more always passes, for
			// example 97 plus the ad 5.
			ObscuredInt A = Random.Range(0, 100);
			ObscuredFloat B = SuccessRate2;

			if(flag) B += 5; //광고시 5퍼증가

			if (A < B)
			{
				R = 1; //합격
			}
			else
			{
				R = 2; //합격은 했으나 제작불가
			}

			return R;
		}
		else
		{
			return 0;
		}
	}
    #endregion
    #region 제작 촉매
    public void Catal_Low()
	{
		// With no stock, the tier is forced off and the method returns without calling PrintRAte.
		// The other three tier methods follow the same pattern with their own index.
		if (CSingleton<PlayerData>.Instance.m_Catal[0] <= 0)
		{
			FlagLow = false;
			Ring[0].SetActive(false);
			m_Label_Rate2.text = string.Empty;
			return;
		}

		// Pressing an active tier turns it off and clears only its own ring and the bonus label.
		// Choosing an inactive tier switches the other three off.
		if(FlagLow)
		{
			FlagLow = false;
			Ring[0].SetActive(false);
			m_Label_Rate2.text = string.Empty;
		}
		else
		{
		FlagLow = true;
		FlagMiddle = false;
		FlagHigh = false;
		FlagSuper = false;
		Ring[0].SetActive(true);
		Ring[1].SetActive(false);
		Ring[2].SetActive(false);
		Ring[3].SetActive(false);
		}
		PrintRAte();
	}
	public void Catal_Middle()
	{
		// Same toggle as Catal_Low, using m_Catal[1], FlagMiddle and Ring[1].
		if (CSingleton<PlayerData>.Instance.m_Catal[1] <= 0)
		{
			FlagMiddle = false;
			Ring[1].SetActive(false);
			m_Label_Rate2.text = string.Empty;
			return;
		}

		if(FlagMiddle)
		{
			FlagMiddle = false;
			Ring[1].SetActive(false);
			m_Label_Rate2.text = string.Empty;
		}
		else
		{
		FlagLow = false;
		FlagMiddle = true;
		FlagHigh = false;
		FlagSuper = false;
		Ring[0].SetActive(false);
		Ring[1].SetActive(true);
		Ring[2].SetActive(false);
		Ring[3].SetActive(false);
		}
		PrintRAte();
	}
	public void Catal_High()
	{
		// Same toggle as Catal_Low, using m_Catal[2], FlagHigh and Ring[2].
		if (CSingleton<PlayerData>.Instance.m_Catal[2] <= 0)
		{
			FlagHigh = false;
			Ring[2].SetActive(false);
			m_Label_Rate2.text = string.Empty;
			return;
		}

		if(FlagHigh)
		{
			FlagHigh = false;
			Ring[2].SetActive(false);
			m_Label_Rate2.text = string.Empty;
		}
		else
		{
		FlagLow = false;
		FlagMiddle = false;
		FlagHigh = true;
		FlagSuper = false;
		Ring[0].SetActive(false);
		Ring[1].SetActive(false);
		Ring[2].SetActive(true);
		Ring[3].SetActive(false);
		}
		PrintRAte();
	}
	public void Catal_Super()
	{
		// Same toggle as Catal_Low, using m_Catal[3], FlagSuper and Ring[3].
		if (CSingleton<PlayerData>.Instance.m_Catal[3] <= 0)
		{
			FlagSuper = false;
			Ring[3].SetActive(false);
			m_Label_Rate2.text = string.Empty;
			return;
		}

		if(FlagSuper)
		{
			FlagSuper = false;
			Ring[3].SetActive(false);
			m_Label_Rate2.text = string.Empty;
		}
		else
		{
		FlagLow = false;
		FlagMiddle = false;
		FlagHigh = false;
		FlagSuper = true;
		Ring[0].SetActive(false);
		Ring[1].SetActive(false);
		Ring[2].SetActive(false);
		Ring[3].SetActive(true);
		}
		PrintRAte();
	}

	void Catal_init()
	{
		// Clears every tier and ring and recomputes the rate. Set_class and MakeSword both rely on
		// it to start with no bonus.
		FlagLow = false;
		FlagMiddle = false;
		FlagHigh = false;
		FlagSuper = false;
		Ring[0].SetActive(false);
		Ring[1].SetActive(false);
		Ring[2].SetActive(false);
		Ring[3].SetActive(false);
		PrintRAte();
	}

    #endregion

    #region 재료창 연금술창 오픈 시 장갑,중갑,경갑 튜토리얼 호출
    public void OnChild_ingredient()
	{
		SoundGM.Instance.CallSound_1();
		// The "ingretuto" pref makes the ingredient tip show only until it has been set once.
		if (!ObscuredPrefs.GetBool("ingretuto"))
		{
			TipGm.Instance.CallTakeIngredient();
			ObscuredPrefs.SetBool("ingretuto", true);
		}
	}
	public void OnChild_Sword()
	{
		SoundGM.Instance.CallSound_2();
	}
	#endregion
	
	void SetCheck(ObscuredInt lv)
	{
		// Queues the effect action once all five tracks are at or above lv. Example: K has just
		// reached 3 and the other four are already at 3 or higher, so the action is queued.
		if(CSingleton<PlayerData>.Instance.KSwordLV >= lv && CSingleton<PlayerData>.Instance.SSwordLV >= lv && CSingleton<PlayerData>.Instance.ASwordLV >= lv && CSingleton<PlayerData>.Instance.WSwordLV >= lv && CSingleton<PlayerData>.Instance.DSwordLV >= lv)
		{
             m_SetEffectCallabck = MemoryPool.Instance.CallSetEffect;
		
		}
	}
}
