/*
 * Abstract Unity base for a player-side battle character. It keeps health, attack power,
 * skill-gauge state and accessory effect values in anti-cheat obscured types, and draws them onto
 * UI bars and labels. It also builds stat multipliers from accessory, relic, legend and ancient
 * tables held in singleton managers. Awake registers the first instance as the static Instance,
 * creates the helper objects and caches accessory values, so those helpers exist only after Awake.
 * Subclasses fill in the empty virtual hooks (UpgradPower, Revival, InitPower, InitHealth,
 * PrintLV, Cure, AutoSkill, Acc18), while this class runs the death, spotlight and pause
 * coroutines and the random accessory rolls, each against Random.Range(0,100).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public abstract class HomeTeam : MonoBehaviour
{
	//Lock 버튼
	[SerializeField] GameObject LockBtn	= null;
	// 캐릭터 능력치
	[SerializeField] public UISprite SKillBar = null;
	[SerializeField] protected UILabel LV_Power	= null;
	[SerializeField] protected UILabel Label_Health = null;
	[SerializeField] protected UILabel Value_Power = null;
	[SerializeField] protected UILabel Value_Health = null;
	[SerializeField] protected UILabel Label_Cost1 = null;
	/// <summary>
	/// GoldCost shows or hides element 0 depending on whether the player's gold covers cost1.
	/// </summary>
	[SerializeField] protected GameObject[] OBJ_Lock = null;
	[SerializeField] protected UILabel DemageFont = null;
	/// <summary>
	/// Pool of heal-number labels; PrintHealFont writes into the first one that is inactive.
	/// </summary>
	[SerializeField] protected UILabel[] HealFont = null;
	[SerializeField] protected GameObject CC = null;
	[SerializeField] protected GameObject SkillLight = null;
	[SerializeField] protected GameObject Pet = null;
	/// <summary>
	/// Fetched from this GameObject in Awake; every animation trigger in this class goes through
	/// it.
	/// </summary>
	protected Animator ani = null;
	protected ABCPrint abcprint = null;
	[SerializeField] protected GameObject DeathIcon = null;
    [SerializeField] protected GameObject UpLock = null;
	/// <summary>
	/// C_Timer turns this object and the next two on together.
	/// </summary>
	[SerializeField] protected GameObject OBJ10 = null;
	[SerializeField] protected GameObject OBJ100 = null;
	[SerializeField] protected GameObject OBJ1000 = null;
	//chargoldLock
	[SerializeField] protected GameObject[] Lock = null;

	/// <summary>
	/// Created in Awake, so it is null until Awake has run.
	/// </summary>
	protected ItemTimer itemtimer = null;
    protected ObscuredFloat PetCooltime = 0f;

	/// <summary>
	/// Cached by Set_m_AccPower and multiplied with RelicPower in AccPercentFloat.
	/// </summary>
	protected ObscuredFloat m_AccPower = 0f;

    [SerializeField] public UISprite HealthBar = null;
	/** 레이저 Debug 플래그 */
	public GameObject m_Razer = null;
	/** infovalue */
	public InfoValue infovalue = null;
	/** 전직상태 */
	protected ObscuredString m_Job = string.Empty;
	/** 힐루틴 */
	protected Coroutine m_CureCorou = null;
	// casting Buffer
	protected ObscuredInt m_ValueStore = 0;
	/** 캐릭터 체인지 Ani 로직 */
	private CharChange m_CharChange = null;

	/** 몬스터 체력 */
    public ObscuredDouble Nhealth = 0;
	/** 스킬 파워 */
	protected ObscuredDouble SkillPower = 0;
	/** 공격 스피드 */
	protected ObscuredFloat AttackSpeed = 0;
	/** 스킬 풀 찼늬? */
	protected ObscuredBool SKillFlag = false;
	/** 잠금 경과 초 */
	[SerializeField] protected ObscuredFloat Dtime = 0;
	/** ChemicalReaction */
	protected ObscuredFloat tempSpeed = 0;
	/** ChemicalReaction */
	protected ObscuredFloat tempSkillTime = 0;
	/** Relic페널티 */
	protected ObscuredFloat RelicUpPower = 0.1f;
	/** Relic페널티 */
	protected ObscuredFloat RelicUpHealth = 0.1f;
	/** 공격 플래그 */
	public ObscuredBool Attackfalg = false;
	protected ObscuredBool firstAttack = false;
	/// <summary>힐러 전용 비용</summary>
	protected ObscuredDouble cost1 = 0;
	protected ObscuredInt UpLockCnt = 0;
	protected ObscuredDouble TempAP = 0;
	protected ObscuredDouble TempHP = 0;
	/// <summary>10티어초과할시 상시 ColorOrigin</summary>
	protected Color deepColor = new Color(0.3f, 0.3f, 0.3f,1f);
	//원래색상
	protected Color Yellow = new Color(1f, 1f, 0.2f, 1f);
    protected Color ori = new Color(1f,0.78f,0.67f,1f);
	///<summary>펫정령왕 On/Off</summary>
	protected ObscuredBool m_PetSkillFlag = false;

	/******************************************************************************/
	/** 전투중인가? */
	public ObscuredBool LiveFlag = false;
	/** 캐릭별 최대 체력 */
	public ObscuredDouble Fhealth = 0;
	/** 공격력 */
	public ObscuredDouble AttackPower = 0;
	/** 전체 업그레이드 바인드 */
	public ObscuredBool AllLvUp = false;
	/// <summary>힐러 방어막 On/Off</summary>
	public ObscuredBool UpLockFlag = true;
	/// <summary>Acc28</summary>
	protected ObscuredFloat m_Acc28value = 0;
	/// <summary>Acc29</summary>
	protected ObscuredFloat m_Acc29value = 0;
	/// <summary>
	/// Stage in which Acc21 last rolled, so its dodge roll runs at most once per stage change.
	/// </summary>
	protected ObscuredInt m_StageStore = 0;
	/// <summary>Acc26</summary>
	protected ObscuredInt m_TripleAttack = 0;
	protected ObscuredBool m_SkillIng = false;	//스킬이펙트 before?
	protected ObscuredBool m_AccPowerUpFlag = false;
	protected ObscuredFloat Time_duration = 0;	//스킬 지속시간
    /// <summary>
    /// Stage seen by OneKillCheck; used together with m_oneskillCount.
    /// </summary>
    protected ObscuredInt m_oneskillstage = 0;
	/// <summary>Acc14</summary>
	protected ObscuredInt m_oneskillCount = 0;
	///<summary>Pet 지속지간체크용</summary>
	protected ObscuredBool m_PetskillPlaying = false;
    /// <summary>Vector3 pos 캐싱</summary>
	private Vector3 vec3_pos = new Vector3(0,0,0);
    /// <summary>
    /// z stays 1 because C_SpotLight only overwrites x and y before assigning it as a child's
    /// scale.
    /// </summary>
    private Vector3 vec3_scale = new Vector3(0,0,1);

    /// <summary>
    /// Indexed by PlayerData.KPet in ShieldValue; its 16 entries cover pet levels 0 to 15.
    /// </summary>
    private ObscuredFloat[] KPetValue = new ObscuredFloat[] { 1.0f, 0.93f, 0.86f, 0.79f, 0.79f, 0.72f, 0.65f, 0.65f, 0.58f, 0.51f, 0.51f, 0.44f, 0.37f, 0.37f, 0.3f, 0.3f };
    /// <summary>
    /// Indexed by PlayerData.SPet in SpetSkill; same 16-entry range as KPetValue.
    /// </summary>
    private ObscuredFloat[] SPetValue = new ObscuredFloat[] { 0f, 0.15f, 0.3f, 0.45f, 0.45f, 0.6f, 0.75f, 0.75f, 0.9f, 1.05f, 1.05f, 1.2f, 1.35f, 1.35f, 1.5f, 1.5f };
    /// <summary>
    /// Five values; PetSpeed maps pet-level bands onto indices 0 to 4.
    /// </summary>
    private ObscuredFloat[] PetSpeedValue = new ObscuredFloat[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.50f };

	/// <summary>
	/// Protected because the class is abstract; Unity instantiates the concrete MonoBehaviour
	/// subclasses itself.
	/// </summary>
	protected HomeTeam(){}
	/// <summary>
	/// Returns the first HomeTeam registered through Awake or Set_Instance; later instances never
	/// replace it.
	/// </summary>
	public static HomeTeam Instance
	{
		get { return instance;}
	}
	private static HomeTeam instance = null;
	protected static ObscuredFloat PowValue = 1.025f;
	protected static ObscuredFloat GoldValue = 1.03f;

	/// <summary>
	/// Order matters here. CC must be assigned in the inspector before GetComponent is called on
	/// it. Set_m_AccPower runs before the two accessory reads, and those reads use whatever m_Job
	/// holds at this point. SetHP refreshes both values later.
	/// </summary>
	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		ani = GetComponent<Animator>();
		abcprint = new ABCPrint();
		itemtimer = new ItemTimer();
		infovalue = new InfoValue();
		m_CharChange = CC.GetComponent<CharChange>();
        Set_m_AccPower();
		m_Acc28value = AccAbility.Instance.Get_Ability(m_Job, 28);	//부활시 증가효과
		m_Acc29value = AccAbility.Instance.Get_Ability(m_Job, 29);	//부활시 증가효과
	}

	/// <summary>
	/// Registers this object only if none is registered yet; Set_m_AccPower calls it so Instance is
	/// set even before Awake.
	/// </summary>
	public void Set_Instance()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Resets the gauge using the first colour scheme; InitCharW and InitCharD do the same with
	/// schemes 3 and 2.
	/// </summary>
	public void InitChar()
	{
		SKillFlag = false;
		SkillFullCharge(false);
		SkillLight.SetActive(false);
		SKillBar.fillAmount = 0;
	}
	public void InitCharW()
	{
		SKillFlag = false;
		SkillFullCharge3(false);
		SkillLight.SetActive(false);
		SKillBar.fillAmount = 0;
	}
	public void InitCharD()
	{
		SKillFlag = false;
		SkillFullCharge2(false);
		SkillLight.SetActive(false);
		SKillBar.fillAmount = 0;
	}

	public void Btn_UpgradPower()
	{
		AllLvUp = false;
		UpgradPower(false);
	}

	/// <summary>
	/// false gives the resting gauge colour and true the full-charge colour; SkillFullCharge2 and 3
	/// apply the same pattern with other colours.
	/// </summary>
	protected void SkillFullCharge(ObscuredBool flag)
	{
		Color TempColor = new Color();
		if (flag == false)
		{
			TempColor.r = 0.88f;
			TempColor.g = 0.76f;
			TempColor.b = 0.20f;
			TempColor.a = 1.0f;
		}
		else
		{
			TempColor.r = 1.0f;
			TempColor.g = 0.35f;
			TempColor.b = 0.0f;
			TempColor.a = 1.0f;
		}
		SKillBar.color = TempColor;
	}

	protected void SkillFullCharge2(ObscuredBool flag)
	{
		Color TempColor = new Color();
		if (flag == false)
		{
			TempColor.r = 0.43f;
			TempColor.g = 0.82f;
			TempColor.b = 0.47f;
			TempColor.a = 1.0f;
		}
		else
		{
			TempColor.r = 0.20f;
			TempColor.g = 1.00f;
			TempColor.b = 0.07f;
			TempColor.a = 1.0f;
		}
		SKillBar.color = TempColor;
	}

	protected void SkillFullCharge3(ObscuredBool flag)
	{
		Color TempColor = new Color();
		if (flag == false)
		{
			TempColor.r = 0.13f;
			TempColor.g = 0.44f;
			TempColor.b = 0.99f;
			TempColor.a = 1.0f;
		}
		else
		{
			TempColor.r = 0.13f;
			TempColor.g = 0.22f;
			TempColor.b = 1.0f;
			TempColor.a = 1.0f;
		}
		SKillBar.color = TempColor;
	}
	/// <summary>
	/// Colours the health bar red at or below 20% fill and green above; for example a fill of 0.2
	/// gives red and 0.21 gives green.
	/// </summary>
	protected void HealthPercent()
	{
		ObscuredFloat num = HealthBar.fillAmount;
		Color TempColor = new Color();
		if (num <= 0.2f)
		{
			TempColor.r = 1.0f;
			TempColor.g = 0.0f;
			TempColor.b = 0.0f;
			TempColor.a = 1.0f;
		}
		else
		{
			TempColor.r = 0.0f;
			TempColor.g = 0.68f;
			TempColor.b = 0.07f;
			TempColor.a = 1.0f;
		}
		HealthBar.color = TempColor;
	}
	/// <summary>
	/// num 0, 1 and 2 choose the same colour schemes as InitChar, InitCharD and InitCharW. Any
	/// other value leaves the colour as it is but still clears the gauge.
	/// </summary>
	public void ALLOFF(ObscuredInt num)
	{
		//반전
		if (num == 0)
			SkillFullCharge(false);
		if (num == 1)
			SkillFullCharge2(false);
		if (num == 2)
			SkillFullCharge3(false);
		SKillFlag = false;
		SkillLight.SetActive(false);
		SKillFlag = false;	//재부팅
		SKillBar.fillAmount = 0;	//재부팅js
	}

	/// <summary>
	/// The guard zeroes the bar for a dead or non-fighting character before any division. Otherwise
	/// Nhealth 250 over Fhealth 1000 gives a fill of 0.25, which HealthPercent then colours green.
	/// </summary>
	protected void BarReset()
	{
		if (Nhealth <= 0 || LiveFlag == false)
		{
			HealthBar.fillAmount = 0;
		}
		else
		{
			ObscuredDouble num = Nhealth / Fhealth;
			HealthBar.fillAmount = (float)num;
			HealthPercent();
		}
	}
	/// <summary>
	/// Only the first inactive label gets the value. If every label is already active, this heal
	/// number is not shown.
	/// </summary>
	protected void PrintHealFont(ObscuredDouble value)
	{
		for (ObscuredInt i = 0; i < HealFont.Length; i++)
		{
			if (!HealFont[i].gameObject.activeSelf)
			{
				HealFont[i].text = abcprint.Calcul(value);
				HealFont[i].gameObject.SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Plays the death trigger and waits 0.8 s. It then spawns the ghost at the spot where the
	/// character fell, waits 0.2 s more, moves it to the death position, shows the lock button, and
	/// finally rolls the accessory revival chances.
	/// </summary>
	protected IEnumerator C_DieCharHome()	
	{
		ani.SetTrigger("die");
		yield return new WaitForSeconds(0.8f);
		MemoryPool.Instance.CallGost(transform);
		yield return new WaitForSeconds(0.2f);
		this.gameObject.transform.position = IdleGameManager.Instance.DiePosition.position;
		DieLockBtn(true);
        AccDeath();
	}
    /// <summary>
    /// Random.Range(0,100) yields 0 to 99, so an ability value of 0.05 becomes 5 and revives on
    /// rolls 0 to 4. A second roll, with revival plus an automatic skill, happens only when
    /// OneKillCheck left m_oneskillCount at 1.
    /// </summary>
    private void AccDeath()
    {
        int num = Random.Range(0, 100);
        if (num < AccAbility.Instance.Get_Ability(m_Job, 22) * 100)
        {
            Revival(true);
            return;
        }
		if(m_oneskillCount == 1)
		{
	        num = Random.Range(0, 100);
	        if (num < AccAbility.Instance.Get_Ability(m_Job, 14) * 100)
	        {
	            Revival(true);
	            AutoSkill(true);
	            return;
	        }
		}
    }


	/// <summary>
	/// The first call in a new stage sets the count to 1 and every later call in that stage sets it
	/// to 0. For example, at stage 5 the calls give 1, then 0, then 0.
	/// </summary>
	protected void OneKillCheck()
	{
		if(m_oneskillstage != PlayerData.Instance.Stage)
		{
			m_oneskillstage = PlayerData.Instance.Stage;
			m_oneskillCount = 1;
		}
		else
		{
			m_oneskillCount = 0;
		}
	}

	/// <summary>
	/// The text is rewritten even while the label is hidden, so it is already current when the
	/// label reappears.
	/// </summary>
	protected void PrintHealth()
	{
		if (Nhealth <= 0 || LiveFlag == false)
		{
			Label_Health.gameObject.SetActive(false);
		}
		else
		{
			Label_Health.gameObject.SetActive(true);
		}
    	Label_Health.text = StringManager.Instance.Concat(abcprint.Calcul(Nhealth), "/", abcprint.Calcul(Fhealth));
	}
    /// <summary>
    /// Takes the armor "power" index as a percent and adds an Acc8 share scaled by lv+1, plus a
    /// Relic26 share, then applies the Legend1 bonus. For example, index 50 gives 0.5; Acc8 0.01 at
    /// lv 4 adds 0.025, Relic 0.2 adds 0.1, total 0.625; a legend value of 10 then gives 0.6875.
    /// </summary>
    public ObscuredFloat WeaponPowerValue(ObscuredInt lv)
    {
        float num = (float)ArmorDataManager.Instance.ArmorIndex(lv, "power") * 0.01f;
        //Acc8
        float num2 = num * ((float)AccAbility.Instance.Get_Ability(m_Job, 8) * (int)(lv + 1));
        //Relic26
        float num3 = num * (float)RelicAbility.Instance.Get_Main(26);
        num += num3 + num2;
        //Legend1
        if (DataManager.Instance.m_LegendLvList[0] > 0)
        {
            num = num + num * ((float)DataManager.Instance.m_LegendAbilityList[0] * 0.01f);
        }
        return num;
    }

    /// <summary>
    /// Starts from 3 plus relic main 11, fixed bonuses for set costume and sword bits, and four
    /// class passives. It then builds each class's sword "cri" value with CriPlus and the ancient
    /// level-1 bonus. For every threshold reached by all five classes, it adds that class letter's
    /// ability 36. Last comes a 2% bonus per ancient level 0.
    /// </summary>
    public ObscuredFloat FatalValue()
    {
		ObscuredFloat TempValue = 0;
		// Each masked flag that is set adds a fixed amount; the flags are independent and can all
		// stack.
		ObscuredInt Costume = PlayerData.Instance.CostumeS & 64;
		if(Costume == 64)
		{
			TempValue += 0.3f;
		}
		ObscuredInt Brace = PlayerData.Instance.CSwordK & 1;
		if(Brace == 1)
		{
			TempValue += 0.5f;
		}
		Costume = PlayerData.Instance.CostumeS & 524288;
		if(Costume == 524288)
		{
			TempValue += 0.3f;
		}
		Brace = PlayerData.Instance.CSwordK & 2048;
		if(Brace == 2048)
		{
			TempValue += 0.5f;
		}
		Brace = PlayerData.Instance.CSwordK & 33554432;
		if(Brace == 33554432)
		{
			TempValue += 0.5f;
		}
		ObscuredFloat num = (3f + (float)RelicAbility.Instance.Get_Main(11)) + TempValue + Enemy.Instance.knight.PassiveK5()+Enemy.Instance.archer.PassiveA4() + Enemy.Instance.wizard.PassiveW3() + Enemy.Instance.doctor.PassiveD2();
        ObscuredFloat num3 = num;
		// num4 to num8 are the K, S, A, W and D sword values; each gets the same ancient-relic
		// scaling.
		ObscuredFloat num4 = SwordDataManager.Instance.SwordIndex(PlayerData.Instance.KSwordLV, "cri");
		num4 += (int)Enemy.Instance.knight.CriPlus() * 0.1f;
        if (DataManager.Instance.m_AncientLvList[1] > 0)
        {
			num4 = num4 + num4 * (int)DataManager.Instance.m_AncientLvList[1] * (float)GameDataManager.GetAncientRelicByNo(2).INCREASE * 0.010f;
        }
		ObscuredFloat num5 = SwordDataManager.Instance.SwordIndex(PlayerData.Instance.SSwordLV, "cri");
		num5 += (int)Enemy.Instance.assassin.CriPlus() * 0.1f;
        if (DataManager.Instance.m_AncientLvList[1] > 0)
        {
            num5 = num5 + num5 * (int)DataManager.Instance.m_AncientLvList[1] * (float)GameDataManager.GetAncientRelicByNo(2).INCREASE * 0.010f;
        }
		ObscuredFloat num6 = SwordDataManager.Instance.SwordIndex(PlayerData.Instance.ASwordLV, "cri");
		num6 += (int)Enemy.Instance.archer.CriPlus() * 0.1f;
        if (DataManager.Instance.m_AncientLvList[1] > 0)
        {
            num6 = num6 + num6 * (int)DataManager.Instance.m_AncientLvList[1] * (float)GameDataManager.GetAncientRelicByNo(2).INCREASE * 0.010f;
        }
		ObscuredFloat num7 = SwordDataManager.Instance.SwordIndex(PlayerData.Instance.WSwordLV, "cri");
		num7 += (int)Enemy.Instance.wizard.CriPlus() * 0.1f;
        if (DataManager.Instance.m_AncientLvList[1] > 0)
        {
            num7 = num7 + num7 * (int)DataManager.Instance.m_AncientLvList[1] * (float)GameDataManager.GetAncientRelicByNo(2).INCREASE * 0.010f;
        }
		ObscuredFloat num8 = SwordDataManager.Instance.SwordIndex(PlayerData.Instance.DSwordLV, "cri");
		num8 += (int)Enemy.Instance.doctor.CriPlus() * 0.1f;
        if (DataManager.Instance.m_AncientLvList[1] > 0)
        {
            num8 = num8 + num8 * (int)DataManager.Instance.m_AncientLvList[1] * (float)GameDataManager.GetAncientRelicByNo(2).INCREASE * 0.010f;
        }
		ObscuredString[] strArr = new ObscuredString[]
		{
			"K",
			"S",
			"A",
			"W",
			"D"
		};
		ObscuredInt[] numArr = new ObscuredInt[]
		{
			5,
			10,
			20,
			30,
			40
		};
		// Letters and thresholds pair by index: K needs all five values at 5 or more, S at 10, up
		// to D at 40, so a higher tier also collects every lower one.
		for (ObscuredInt i = 0; i < strArr.Length; i++)
		{
			if (num4 >= (int)numArr[i] && num5 >= (int)numArr[i] && num6 >= (int)numArr[i] && num7 >= (int)numArr[i] && num8 >= (int)numArr[i])
			{
				num3 = num3 + AccAbility.Instance.Get_Ability(strArr[i], 36);
			}
		}
        // For example, ancient level 3 multiplies the total by 1.06.
        if (DataManager.Instance.m_AncientLvList[0] > 0)
        {
            num3 = num3 + num3 * (DataManager.Instance.m_AncientLvList[0] * 0.02f);
        }
        return num3;
    }
	public void Winpose()
	{
		ani.SetTrigger("win");
	}
	public void IdlePos()
	{
		ani.SetTrigger("idle");
	}
	/// <summary>
	/// Immediate death with no animation. It shows the death icon, clears the gauge, marks the
	/// character as out of battle and locks its skill image.
	/// </summary>
	protected void StartDie()
	{
		DeathIcon.SetActive(true);
		this.gameObject.transform.position = IdleGameManager.Instance.DiePosition.position;
		SKillBar.fillAmount = 0;
		LiveFlag = false;
		DieLockBtn(true);
		m_CharChange.LockSkillimg();
	}

	/// <summary>
	/// true shows the lock button only while m_BangchiKingOpen is false; false always hides it.
	/// </summary>
	protected void DieLockBtn(ObscuredBool flag)
	{
		if (flag == true)
		{
            if (DataManager.Instance.m_BangchiKingOpen == false)
                LockBtn.SetActive(true);
		}
		else
		{
			LockBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Pulls the character to z -3 and enlarges child 0 to 1.2 for 1.3 s, then restores the scale.
	/// After another 0.7 s it sets z back to 0. The position is read again before restoring, so x
	/// and y changes made meanwhile are kept.
	/// </summary>
	protected IEnumerator C_SpotLight()
	{
        vec3_pos = gameObject.transform.localPosition;
        vec3_pos.z = -3f;
        gameObject.transform.localPosition = vec3_pos;
        vec3_scale.x = 1.2f;
        vec3_scale.y = 1.2f;
        gameObject.transform.GetChild(0).localScale = vec3_scale;
		yield return new WaitForSeconds(1.3f);
        vec3_scale.x = 1.0f;
        vec3_scale.y = 1.0f;
        gameObject.transform.GetChild(0).localScale = vec3_scale;
		yield return new WaitForSeconds(0.7f);
        vec3_pos = gameObject.transform.localPosition;
        vec3_pos.z = 0f;
        gameObject.transform.localPosition = vec3_pos;
	}

    /// <summary>
    /// Uses the same z values as C_SpotLight: -3 when flag is true and 0 otherwise.
    /// </summary>
    public void ZposInOut(ObscuredBool flag)
    {
        vec3_pos = this.gameObject.transform.localPosition;
        if (flag == true)
        {
            vec3_pos.z = -3f;
            this.gameObject.transform.localPosition = vec3_pos;
        }
        else
        {
            vec3_pos.z = 0f;
            this.gameObject.transform.localPosition = vec3_pos;
        }
    }

	/// <summary>
	/// Slows the world to 0.001 while this animator runs on unscaled time, so only this character
	/// keeps moving. WaitForSeconds counts scaled time, so 0.0012 s lasts about 1.2 real seconds;
	/// timeScale is then set back to 1.
	/// </summary>
	protected IEnumerator C_SkillPuase()
	{
		ani.updateMode = AnimatorUpdateMode.UnscaledTime;
		Time.timeScale = 0.001f;

		yield return new WaitForSeconds(0.0012f);
		Time.timeScale = 1;
		ani.updateMode = AnimatorUpdateMode.Normal;
	}
	/// <summary>
	/// Adds 300 for the team skill and 25 for each of the two set bits, plus ability 23 times 1000
	/// rounded up, for example 0.5 giving 500.
	/// </summary>
	public ObscuredInt CriPlus()
	{
		int num = 0;
		if (PlayerData.Instance.TeamSkill2Flag == true)
		{
			num += 300;
		}
		ObscuredInt Costume = 0;
		Costume = PlayerData.Instance.CostumeS & 32;
		if (Costume == 32)
		{
			num += 25;
		}
		Costume = PlayerData.Instance.CSwordS & 1024;
		if (Costume == 1024)
		{
			num += 25;
		}
		int num2 = Mathf.CeilToInt((float)AccAbility.Instance.Get_Ability(m_Job, 23) * 1000f);
		num += num2;
		return num;
	}

	/// <summary>
	/// Parks the character at the death position and takes it out of battle, without the death icon
	/// or lock button that StartDie shows.
	/// </summary>
	protected void NopurChase()
	{
		this.gameObject.transform.position = IdleGameManager.Instance.DiePosition.position;
		LiveFlag = false;
		m_CharChange.LockSkillimg();
	}

	/// <summary>
	/// For example, KPet 3 with a K ability 17 of 0.05 gives 0.79 - 0.05 = 0.74; KPet must stay
	/// between 0 and 15.
	/// </summary>
	protected ObscuredFloat ShieldValue()
	{
		ObscuredFloat num = (KPetValue[PlayerData.Instance.KPet] - (float)AccAbility.Instance.Get_Ability("K", 17));
		return num;
	}
	/// <summary>
	/// For example, SPet 2 with a zero ability gives 1 + 0.3 = 1.3.
	/// </summary>
	protected ObscuredFloat SpetSkill()
	{
		ObscuredFloat num = (1f + SPetValue[PlayerData.Instance.SPet] + (float)AccAbility.Instance.Get_Ability("S", 17));
		return num;
	}
	/// <summary>
	/// Levels 1-3 give 0.1, 4-6 give 0.2, 7-9 give 0.3, 10-12 give 0.4 and 13 or more give 0.5;
	/// level 0 returns 0. A negative level matches no branch and gets index 0.
	/// </summary>
	protected ObscuredFloat PetSpeed(ObscuredInt _PetLV)
	{
		ObscuredInt num = 0;
		if (_PetLV >= 13)
		{
			num = 4;
		}
		else if (_PetLV >= 10)
		{
			num = 3;
		}
		else if (_PetLV >= 7)
		{
			num = 2;
		}
		else if (_PetLV >= 4)
		{
			num = 1;
		}
		else if (_PetLV >= 1)
		{
			num = 0;
		}
		else if (_PetLV == 0)
		{
			return 0f;
		}
		return PetSpeedValue[num];
	}
	/// <summary>
	/// Accessory side value, raised by the fourth legend ability as a percent when that legend is
	/// unlocked.
	/// </summary>
	public ObscuredFloat AccPower()
	{
		ObscuredFloat num = 0;
		num = AccAbility.Instance.GetAccSide();
		if (DataManager.Instance.m_LegendLvList[3] > 0)
		{
			num = num + num * (DataManager.Instance.m_LegendAbilityList[3] * 0.01f);
		}
		return num;
	}
	/// <summary>
	/// Must run again whenever accessories or legend levels change, because AccPercentFloat reads
	/// only this cached value.
	/// </summary>
	public void Set_m_AccPower()
	{
		Set_Instance();
		m_AccPower = AccPower();
	}
	/// <summary>
	/// Same shape as WeaponPowerValue, but uses sword data, Acc9, Relic25 and the Legend2 bonus.
	/// </summary>
	public ObscuredFloat SwordPower(ObscuredInt lv)
	{
		float num = (float)SwordDataManager.Instance.SwordIndex(lv, "power") * 0.01f;
		//Acc9
		float num2 = num * ((float)AccAbility.Instance.Get_Ability(m_Job, 9) * (int)(lv + 1));
		//Relic25
		float num3 = num * (float)RelicAbility.Instance.Get_Main(25);
		num = num + num3 + num2;
		//Legend2
		if (DataManager.Instance.m_LegendLvList[1] > 0)
		{
			num = num + num * (DataManager.Instance.m_LegendAbilityList[1] * 0.01f);
		}
		return num;
	}

	/// <summary>
	/// Adds the side value of every listed relic, then 100 times ability 38 of each class for every
	/// accessory the player owns of that class's type. Types 1 to 5 map in order to K, S, A, W and
	/// D. The Legend3 bonus comes last.
	/// </summary>
	public ObscuredFloat RelicPower()
	{
		ObscuredFloat num = 0;
		for (int i = 0; i < RelicAbility.Instance.RelicNum.Length; i++)
		{
			num += RelicAbility.Instance.Get_Side(RelicAbility.Instance.RelicNum[i]);
		}
		for (ObscuredInt i = 0; i < 5; i++)
		{
			List<Dictionary<string, int>> list = GameDataManager.GetUserAccessoryDataByType(i + 1);
			if (i == 0)
			{
				num += (float)list.Count * AccAbility.Instance.Get_Ability("K", 38) * 100;
			}
			else if (i == 1)
			{
				num += (float)list.Count * AccAbility.Instance.Get_Ability("S", 38) * 100;
			}
			else if (i == 2)
			{
				num += (float)list.Count * AccAbility.Instance.Get_Ability("A", 38) * 100;
			}
			else if (i == 3)
			{
				num += (float)list.Count * AccAbility.Instance.Get_Ability("W", 38) * 100;
			}
			else if (i == 4)
			{
				num += (float)list.Count * AccAbility.Instance.Get_Ability("D", 38) * 100;
			}
		}
		if (DataManager.Instance.m_LegendLvList[2] > 0)
		{
			num = num + num * (DataManager.Instance.m_LegendAbilityList[2] * 0.01f);
		}
		return num;
	}

	/// <summary>
	/// Product of RelicPower and the cached m_AccPower, so it is stale until Set_m_AccPower is
	/// called again.
	/// </summary>
	public ObscuredFloat AccPercentFloat()
	{
		ObscuredFloat num = 0;
		num = (ObscuredFloat)(RelicPower() * (float)m_AccPower);
		return num;
	}

	/// <summary>
	/// Any type other than "AP" or "HP" returns "0". System.Math.Round rounds halves to even, so
	/// 12.5 gives "12" and 13.5 gives "14". The "n0" format adds group separators from the current
	/// culture.
	/// </summary>
	public ObscuredString AccPercentString(string type)
	{
		string result = string.Empty;
		ObscuredFloat tempValue = 0f;
		ObscuredDouble tempValue2 = 0;
		if(StringManager.Instance.Compare(type, "AP"))
		{
			tempValue = AccPercentFloat() * 100 + (float)AccAbility.Instance.Get_AccAP() * 100;
		}
		else if (StringManager.Instance.Compare(type, "HP"))
		{
			tempValue = AccPercentFloat() * 100 + (float)AccAbility.Instance.Get_AccHP() * 100;
		}
		tempValue2 = (float)tempValue;
        tempValue2 = System.Math.Round((double)tempValue2);
		result = tempValue2.ToString("n0");
		return result;
	}
	/// <summary>
	/// Gold exactly equal to cost1 counts as affordable and hides the lock overlay.
	/// </summary>
	public ObscuredDouble GoldCost()
	{
		if (cost1 <= PlayerData.Instance.Gold)
		{
			OBJ_Lock[0].SetActive(false);
		}
		else
		{
			OBJ_Lock[0].SetActive(true);
		}
		return cost1;
	}

	/// <summary>
	/// Turns on the three objects and then only waits until about 4 s of scaled time have passed.
	/// </summary>
	protected IEnumerator C_Timer()
	{
		ObscuredFloat timeLL = 4f;
		OBJ10.SetActive(true);
		OBJ100.SetActive(true);
		OBJ1000.SetActive(true);
		while (timeLL > 0)
		{
			timeLL -= Time.deltaTime;
			yield return null;
		}
	}

	public ObscuredDouble ReturnValue1()
	{
		return AttackPower;
	}
	public ObscuredFloat ReturnValue4()
	{
		return RelicPower();
	}
	public ObscuredDouble ReturnValue10()
	{
		return Fhealth;
	}

	/// <summary>
	/// If the given class's pet level is 0, the method returns without touching the locks.
	/// Otherwise false shows Lock[0] and true shows Lock[1]. A class letter not listed skips the
	/// check and still toggles.
	/// </summary>
	public void petFlag(ObscuredBool _flag, ObscuredString _class)
	{
		if (_class == "K")
		{
			if (PlayerData.Instance.KPet == 0)
			{
				return;
			}
		}
		else if (_class == "S")
		{
			if (PlayerData.Instance.SPet == 0)
			{
				return;
			}
		}
		else if (_class == "A")
		{
			if (PlayerData.Instance.APet == 0)
			{
				return;
			}
		}
		else if (_class == "W")
		{
			if (PlayerData.Instance.WPet == 0)
			{
				return;
			}
		}
		else if (_class == "D" && PlayerData.Instance.DPet == 0)
		{
			return;
		}
		if (_flag == false)
		{
			Lock[0].SetActive(true);
			Lock[1].SetActive(false);
		}
		else
		{
			Lock[0].SetActive(false);
			Lock[1].SetActive(true);
		}
	}

	/// <summary>
	/// Activates the shared parent of the lock objects so that petFlag's toggles become visible.
	/// </summary>
	public void PetLockOpen()
	{
		Lock[0].transform.parent.gameObject.SetActive(true);
	}

	public ObscuredDouble CostReturn()
	{
		return cost1;
	}

	/// <summary>
	/// Unlike BarReset, it has no dead-character guard; it divides and recolours directly.
	/// </summary>
	protected void HBarSetting()
	{
		ObscuredDouble num = Nhealth / Fhealth;
		HealthBar.fillAmount = (float)num;
		HealthPercent();
	}

	/// <summary>
	/// Stores the stage even when the roll fails, so a failed roll is not retried in the same
	/// stage. Returns 1 and spawns the miss effect on success, otherwise 0.
	/// </summary>
	protected ObscuredInt Acc21()
	{
		if(m_StageStore != PlayerData.Instance.Stage)
		{
			m_StageStore = PlayerData.Instance.Stage;
			int num = Random.Range(0,100);
			if (num < AccAbility.Instance.Get_Ability(m_Job, 21) * 100)
			{
				MemoryPool.Instance.CallCharMiss(transform);
				return 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Triple attack sets the counter to 3 and speeds the animator to 1.5; AniSpeedOne restores
	/// speed 1 only after the counter reaches zero. The second, independent roll heals 10% of
	/// maximum health.
	/// </summary>
	protected void Acc24and26()
	{
		int num = Random.Range(0,100);
		if (num < AccAbility.Instance.Get_Ability(m_Job, 26))
		{
			m_TripleAttack = 3;
			ani.speed = 1.5f;
		}
		num = Random.Range(0,100);
		if (num < AccAbility.Instance.Get_Ability(m_Job, 24) * 100)
		{
			Cure((ObscuredDouble)((double)Fhealth * 0.10f), 0);
		}
	}

	/// <summary>
	/// Two independent rolls: ability 20 triggers the automatic skill and ability 18 triggers the
	/// Acc18 hook, so both can fire.
	/// </summary>
	protected void RevivalHome()
	{
		int num = Random.Range(0,100);
		if (num < AccAbility.Instance.Get_Ability(m_Job, 20) * 100)
		{
			AutoSkill(true);
		}
		num = Random.Range(0,100);
		if (num < AccAbility.Instance.Get_Ability(m_Job, 18) * 100)
		{
			Acc18();
		}
	}
	protected ObscuredBool Acc19()
	{
		int num = Random.Range(0,100);
		if (num < AccAbility.Instance.Get_Ability(m_Job, 19) * 100)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Empty hooks that subclasses override; calls from the rolls above do nothing in a class that
	/// leaves them empty.
	/// </summary>
	protected virtual void Acc18(){}
	public virtual void AutoSkill(ObscuredBool flag){}
	public virtual void Cure(ObscuredDouble value, ObscuredInt cnt){}

	protected void AniSpeedOne()
	{
		if(m_TripleAttack <= 0)
			ani.speed = 1;
	}

	protected void AccTa1()
	{

	}
	/// <summary>
	/// Same fill as HBarSetting, without the colour update.
	/// </summary>
	protected void SetGauge()
	{
		ObscuredDouble num = Nhealth / Fhealth;
		HealthBar.fillAmount = (float)num;
	}
	/// <summary>
	/// Below 1 health nothing changes. At or below 30% of maximum health both accessory values are
	/// enabled, otherwise they are zeroed; for example 300/1000 enables them. The subclass hooks
	/// then recompute power, health and level text with these values.
	/// </summary>
	protected void SetHP()
	{
		if (Nhealth < 1)
		{
			return;
		}
		if ((Nhealth / Fhealth) <= 0.3f)
		{
			m_Acc28value = AccAbility.Instance.Get_Ability(m_Job, 28);
			m_Acc29value = AccAbility.Instance.Get_Ability(m_Job, 29);
		}
		else
		{
			m_Acc28value = 0f;
			m_Acc29value = 0f;
		}
		InitPower();
		InitHealth();
		PrintLV();
	}

	/// <summary>
	/// Rolls with the given job instead of m_Job; ability 30 is compared with the roll without the
	/// ×100 scaling.
	/// </summary>
	protected ObscuredBool Acc30(string job)
	{
		ObscuredBool flag = false;
		int num = Random.Range(0, 100);
		if (num < AccAbility.Instance.Get_Ability(job, 30))
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		return flag;
	}

	/// <summary>
	/// Counts ten independent flag checks, five costume and five sword, so the result ranges from 0
	/// to 10.
	/// </summary>
	protected ObscuredInt CostumeCount()
	{
		ObscuredInt num = 0;
		ObscuredInt num2 = PlayerData.Instance.CostumeK & 2048;
		if (num2 == 2048)
		{
			num++;
		}
		num2 = PlayerData.Instance.CostumeS & 2048;
		if (num2 == 2048)
		{
			num++;
		}
		num2 = PlayerData.Instance.CostumeA & 2048;
		if (num2 == 2048)
		{
			num++;
		}
		num2 = PlayerData.Instance.CostumeW & 2048;
		if (num2 == 2048)
		{
			num++;
		}
		num2 = PlayerData.Instance.CostumeD & 2048;
		if (num2 == 2048)
		{
			num++;
		}
		num2 = PlayerData.Instance.CSwordK & 4;
		if (num2 == 4)
		{
			num++;
		}
		num2 = PlayerData.Instance.CSwordS & 4;
		if (num2 == 4)
		{
			num++;
		}
		num2 = PlayerData.Instance.CSwordA & 4;
		if (num2 == 4)
		{
			num++;
		}
		num2 = PlayerData.Instance.CSwordW & 4;
		if (num2 == 4)
		{
			num++;
		}
		num2 = PlayerData.Instance.CSwordD & 4;
		if (num2 == 4)
		{
			num++;
		}
		return num;
	}

	//다른 캐릭에 대해 가상함수로 인해 virtual 추가.기능 구현은 안함.
	public virtual void UpgradPower(ObscuredBool all){}
	/// <summary>
	/// Empty hooks; each character type provides its own upgrade, revival, stat and level-display
	/// logic.
	/// </summary>
	public virtual void Revival(ObscuredBool flag){}
	public virtual void InitPower(){}
	public virtual void InitHealth(){}
	public virtual  void PrintLV(){}

	public void RazerEf()
	{
		m_Razer.SetActive(true);
	}
	
	public ObscuredDouble GetHP()
	{
		return Nhealth;
	}

	/// <summary>
	/// Stores hp without clamping to Fhealth, then refreshes the label and the bar, which are
	/// hidden or zeroed if hp is 0 or less.
	/// </summary>
	public void SetHP(ObscuredDouble hp)
	{
		Nhealth = hp;
		PrintHealth();
		BarReset();
	}

	/// <summary>
	/// Undoes StartDie's visible changes: it unlocks the skill image, hides the death icon and
	/// returns to idle.
	/// </summary>
	public void CharClear()
	{
		m_CharChange.UnlockSkillimg();
		DeathIcon.SetActive(false);
		ani.SetTrigger("idle");
	}

	/// <summary>
	/// The parameter hides the component's own transform property; only the argument's world
	/// position is copied.
	/// </summary>
	public void RePosition(Transform transform)
	{
		this.gameObject.transform.position = transform.position;
	}
	/// <summary>
	/// Inverted: true takes the character out of battle and false puts it back in.
	/// </summary>
	protected void SetLiveFlag(ObscuredBool flag)
	{
		if (flag == true)
		{
			LiveFlag = false;
		}
		else
		{
			LiveFlag = true;
		}
	}

	/// <summary>
	/// Sets the animator's "walk" bool directly from flag.
	/// </summary>
	public void WalkStart(ObscuredBool flag)
	{
		ani.SetBool("walk", flag);
	}
}
