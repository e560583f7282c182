/*
 * Runs the one on-screen enemy of an idle battle. It works out the monster's attack, health and
 * gold from the current stage, and runs a C_loop coroutine that makes the monster strike a random
 * living hero. Damage comes in through EnemyHit, which pays gold on every hit and calls DieEnemy
 * once health falls below 1. DieEnemy advances the stage, pays boss rewards when the new stage
 * ends in 1, and then runs a chain of mission callbacks that ends in C_ChangeEnemy, which rolls
 * the next monster and walks it in with C_EnemyMove. When every hero is down, C_CharAllDie resets
 * the stage and the team, and the flags EnemyLive, EnemyAF, m_MoveFlag and BackFlag control which
 * of these coroutines may act.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance is expected. Awake stores itself in the static instance, so whichever Enemy wakes
/// last is the one Instance returns.
/// </summary>
public class Enemy : MonoBehaviour
{
	// ⓖ 적 몬스터

	// ⓥ 클래스
	public Knight knight;
	public Doctor doctor;
	public Assassin assassin;
	public Wizard wizard;
	public Archer archer;

	// ⓥ UnityEngine
	public GameObject OBJ_knight, OBJ_assassin, OBJ_wizard, OBJ_archer, OBJ_doctor;

	// ⓥ UnityEngine UI
	public UISprite GoldColor;

	// ⓥ UnityEngine.UI
	// body
	[SerializeField] private GameObject m_HealthParent;             // 체력 관련 부모오브젝트
	/// <summary>
	/// Resized by HealthBarlength: boss stages get a wider base and bar than normal stages.
	/// </summary>
	[SerializeField] private UISprite 	HealthBarBase;		        // 적 체력 바 Base 사진 
	/// <summary>
	/// Its fillAmount is always set to EHealth / fullHealth, so a full-health monster shows 1 and a
	/// dead one shows 0.
	/// </summary>
	[SerializeField] private UISprite 	HealthBar;                  // 적 체력 바
	[SerializeField] private UILabel 	Label_Health;               // 체력 수치 (위의 바와 연결)
	[SerializeField] private UILabel 	Label_EName;                // 몬스터 이름

	/// <summary>
	/// Switched on in DieEnemy when the stage it has just advanced to is a multiple of 10.
	/// </summary>
	[SerializeField] private GameObject BossEffect;                 // 보스 등장 연출
	/// <summary>
	/// Switched on in DieEnemy when the new stage ends in 1, which means the monster just killed
	/// was a boss.
	/// </summary>
	[SerializeField] private GameObject BossClear;                  // 보스 클리어 연출

	// ⓥ UnityEngine
	Vector3 vec3_pos;
	/// <summary>
	/// Scratch position reused by C_ChangeEnemy and C_Sturn to shift the body to (1.8, 1.52) and
	/// back.
	/// </summary>
	Vector3 vec3_pos2 = new Vector3(0f,0f,0f);

	// ⓥ C Class
	[SerializeField] private GameObject Pet;                        // 방생 펫
	/// <summary>
	/// Fetched from Pet in Awake. TeamWalk and AllAttackStart drive the five pet walk animations
	/// through it.
	/// </summary>
	private Pet m_PetObj;                                           // 펫 스크립트
	/// <summary>
	/// Created in CustomStart. PrintHealth formats every health number through it, so CustomStart
	/// must run before any health is printed.
	/// </summary>
	private ABCPrint				abcprint;						// 단위 변환용 함수
	/// <summary>
	/// Created in CustomStart and asked for the key reward when a boss dies.
	/// </summary>
	private RelicKeyCalculate 		RelicCalcul;					// 열쇠 획득 함수

	[SerializeField] public GameObject Weapon;                      // 무기 파티클 값 넘기기

	/// <summary>
	/// Its BoxCollider is disabled during the boss-clear sequence and enabled again when the next
	/// monster reaches its fighting spot.
	/// </summary>
	[SerializeField] private GameObject Btn_back;               // 백그라운드 버튼

	[SerializeField] private BangChi bangchi;                       // 방치왕 클래스 불러오기
	[SerializeField] private GameObject m_Curse;                    // 저주 효과 가져오기
	/// <summary>
	/// Holds the running C_EnemyMove so that Stop_Coroutine can cancel a walk-in during a team
	/// wipe.
	/// </summary>
	private Coroutine 				 m_Coroutine = null;            // 적 이동 코루틴을 담을 변수


	public GameObject m_MonsterParent;                              // Monster 오브젝트 가져오기
	public SpriteRenderer m_MonsterImage1;                          // Monster 이미지1 가져오기
	public SpriteRenderer m_MonsterImage2;                          // Monster 이미지2 가져오기
	public SpriteRenderer m_MonsterShadowImage;                     // Monster 그림자 이미지 가져오기
	public GameObject m_MonsterOaura;                               // Monster 오오라 이미지 가져오기

	/// <summary>
	/// Taken from Btn_back in Awake. It blocks touches while it is disabled.
	/// </summary>
	private BoxCollider m_TouchCollider = null;                     // 터치 비활성화용 콜라이더
	/// <summary>
	/// The MonsterItem on the monster root. It receives the chosen monster number, its name and
	/// catalyst number, and handles drops and boss ingredients.
	/// </summary>
	MonsterItem m_DropedItem;                                       // 몬스터가 가지고 있는 드랍리스트 가져오기


	// ⓥ ObscuredTypes
	ObscuredDouble EAttackPower = 0;		                        // 몬스터 공격력
	/// <summary>
	/// False from the killing hit until the next spawn or reset. While it is false, EnemyHit and
	/// Stun ignore calls and C_HitAni stops in the middle of its flash.
	/// </summary>
	public ObscuredBool EnemyLive = false;                          // 몬스터 생존 여부 확인
	/// <summary>
	/// Current health. It is lowered only through HP_Cut, which clamps each cut to the health that
	/// remains.
	/// </summary>
	private ObscuredDouble EHealth = 0;				                // 현재 적 체력
	/// <summary>
	/// Seconds between monster strikes. EDataSetting resets it to 3, TeamAttack rerolls it after
	/// each strike, and a fifth stun shortens it.
	/// </summary>
	private ObscuredFloat  EAttackSpeed = 0;		                // 적과 아군과의 전투속도
	/// <summary>
	/// Health at spawn. It is the denominator both for the bar fill and for the share of gold paid
	/// on each hit.
	/// </summary>
	private ObscuredDouble fullHealth = 0;					        // 풀 체력
	/// <summary>
	/// Base kill gold from InitGold. EnemyHit pays 20% of it spread over the damage dealt, and
	/// DieEnemy pays 80% on the kill.
	/// </summary>
	private ObscuredDouble GoldValue = 0;                           // 몬스터 골드 기본량
	/// <summary>
	/// True while an archer stun is in progress. It suppresses the hit flash so the stun tint stays
	/// visible.
	/// </summary>
	private ObscuredBool ArcSturn = false;			                // 아쳐에 의해 기절해있는지 구별하는 flag 
	/// <summary>
	/// Set during a team-wipe reset so that hits and stuns are ignored until C_CharAllDie finishes.
	/// </summary>
	public ObscuredBool BackFlag = false;                           // 백그라운드에 있는지 판단하는 flag
	private ObscuredBool BossKill = false;			                // 보스몬스터 처치 여부
	/// <summary>
	/// C_loop exits as soon as this is false. stopC_loop clears it, and startC_loop and
	/// AllAttackStart set it.
	/// </summary>
	public ObscuredBool EnemyAF = false;			                // 공격가능 상태(앞에 모든 기절 유닛이 없는 상태, 보스는 쿨타임 후 다시 공격)
	/// <summary>
	/// Game speed computed by C_Incre, then overwritten with TimeScale when a monster finishes
	/// walking in.
	/// </summary>
	public ObscuredFloat RunTimeScale = 0;                          // 본 게임 배속
	/// <summary>
	/// Set by Monsterselect when a special monster was rolled. It switches the aura on every time
	/// the sprites are redrawn.
	/// </summary>
	private ObscuredBool m_Special = false;                         // 특수 몬스터인지 구별
	/// <summary>
	/// C_CharAllDie sets this as soon as it starts, so the one-second C_Delay fallback does not run
	/// the reset a second time.
	/// </summary>
	private ObscuredBool m_Delay = false;			                // 기절시 리스폰 중복 방지 flag
	/// <summary>
	/// True while a monster is walking in. EnemyHit ignores hits and C_loop exits until C_EnemyMove
	/// clears it on arrival.
	/// </summary>
	public ObscuredBool m_MoveFlag = false;                         // 몬스터 이동 flag

    // ⓥ Static
    private static Enemy instance = null;
    // ⓥ ObscuredTypes.ObscuredInt
    ObscuredInt[] m_NormalMonsterNoList =                           // 1스테이지마다 나올 일반 몬스터 번호 리스트
    {
        1,
        4,
        5,
        42,
        41,
        69,
        17,
        7,
        28,
        51,
        12,
        38,
        8,
        9,
        32,
        3,
        2,
        73,
        35,
        114,
        115,
        74,
        11,
        13,
        55,
        15,
        81,
        58,
        75,
        21,
        63,
        53,
        113,
        24,
        33,
        117,
        66,
        45,
        34,
        54,
        118,
        39,
        119,
        112,
        96,
        102,
        30,
        116,
        10,
        16,
        43,
        62,
        44,
        60,
        23,
        61,
        111,
        82,
        100,
        71,
        19,
        65,
        76,
        77,
        78,
        46,
        120,
        49,
        59,
        110,
        83,
        92,
        72,
        121,
        25,
        6,
        122,
        123,
        124,
        64,
        125,
        126,
        109,
        84,
        90,
        48,
        20,
        80,
        127,
        128,
        129,
        130,
        131,
        14,
        67,
        50,
        85,
        98,
        31,
        70,
        22,
        132,
        40,
        133,
        37,
        18,
        36,
        57,
        56,
        86,
        94,
        26,
        29,
        134,
        135,
        136,
        52,
        137,
        79,
        27,
        47,
        138,
        68,
        88,
    };
    /// <summary>
    /// Special monster numbers, read with EnemyNumber - 1. ChoiceRare sets EnemyNumber from 1 to
    /// 31, which matches the 31 entries here.
    /// </summary>
    ObscuredInt[] m_SpecialMonsterPathList =                        // 특수 몬스터 목록 리스트
	{
		87,
        89,
        91,
        93,
        95,
        97,
        99,
        101,
        103,
        104,
        105,
        106,
        107,
        108,
        139,
        140,
        141,
        142,
        143,
        144,
        145,
        146,
        147,
        148,
        149,
        150,
        151,
        152,
        153,
        154,
        155,
    };

    // ⓥ ObscuredTypes.ObscuredFloat
    ObscuredFloat[] APetValue = //펫에 적용될 값
    {
		0,
		0.3f,
		0.6f,
		0.9f,
		0.9f,
		1.2f,
		1.5f,
		1.5f,
		1.8f,
		2.1f,
		2.1f,
		2.4f,
		2.7f,
		2.7f,
		3,
		3,
	};
	/// <summary>
	/// Applied to Time.timeScale when each monster arrives. This replaces the speed that C_Incre
	/// set after the kill.
	/// </summary>
	[SerializeField] private ObscuredFloat TimeScale = 1f;			//일반 배속
	/// <summary>
	/// Scale for stages that are a multiple of 10; vec3_normalScale is used on every other stage.
	/// EnemyScale picks between them.
	/// </summary>
	Vector3 vec3_bossScale = new Vector3(0.75f,0.75f,1f);
	Vector3 vec3_normalScale = new Vector3(0.6f, 0.6f, 1);

	// ⓥ ObscuredTypes.ObscuredInt
	private ObscuredInt StunCnt = 0;

	// ⓖ 함수
	// ⓕ unity function
	public static Enemy Instance // 시작시 적 설정
	{
		// Can be null before the first Awake. EnemyInstance fills it in if it is still null.
		get { return instance; }
	}
	/// <summary>
	/// Runs before CustomStart and caches every component the other methods use, so the serialized
	/// objects must all be assigned.
	/// </summary>
	private void Awake()
	{
		instance = this;

		// MonsterItem must sit on m_MonsterParent, because every spawn writes the monster number
		// into it.
		m_DropedItem = m_MonsterParent.GetComponent<MonsterItem>();

		// OFF ON시 이미지 출력 문제로 강제출력
		m_MonsterImage1.gameObject.SetActive(true);
		m_MonsterImage2.gameObject.SetActive(false);
		// m_Special is still false at this point, so the aura starts hidden.
		m_MonsterOaura.SetActive((m_Special == true) ? true : false);

		knight = OBJ_knight.GetComponent<Knight>();
		assassin = OBJ_assassin.GetComponent<Assassin>();
		wizard = OBJ_wizard.GetComponent<Wizard>();
		archer = OBJ_archer.GetComponent<Archer>();
		doctor = OBJ_doctor.GetComponent<Doctor>();

		// 펫 스크립트 불러오기
		m_PetObj = this.Pet.GetComponent<Pet>();

		// The collider is found on the background button, so disabling it blocks taps on that
		// button during boss sequences.
		m_TouchCollider = Btn_back.GetComponent<BoxCollider>();
	}
	// @@@@@@@@@@@@@@@@@@@@@@@@ 게임시작지점 (pp_teamMovement의 가장 끝에서 접근)
	public void CustomStart()
	{
		// 계산 스크립트 참조
		RelicCalcul = new RelicKeyCalculate();
		// Must exist before EDataSetting below, because EDataSetting ends in PrintHealth, which
		// calls abcprint.
		abcprint = new ABCPrint();

		// 게임 시작 첫 자료 초기화
		EDataSetting();
		// Marks the first monster as hittable. Fighting itself starts later through EnemyStart or
		// a walk-in.
		EnemyLive = true;

		// Waits 0.1 s before FreePet so that a stage-reward pet is released after setup has
		// finished.
		StartCoroutine(C_StartDelay());

		// 방생 펫 0.1초 뒤 풀어주기
	}
	private IEnumerator C_StartDelay()
	{
		yield return new WaitForSeconds(0.1f);
		FreePet();
	}

	/// <summary>
	/// Starts combat against the monster of the current EnemyNumber, without the walk-in that
	/// C_EnemyMove performs.
	/// </summary>
	public void EnemyStart()
	{
		StartCoroutine(C_EnemyStart());
	}
	private IEnumerator C_EnemyStart()
	{
		// A short pause of 0.01 s before StartEnemy places the sprite and startC_loop begins the
		// strike timer.
		yield return new WaitForSeconds(0.01f);
		StartEnemy(); // 몬스터 새롭게 시작
		startC_loop();
	}
	/// <summary>
	/// The order matters. InitGold and InitPower are independent, but InitHealth sets fullHealth,
	/// which the bar ratio below divides by.
	/// </summary>
	public void EDataSetting()
	{
		// ⓘ 로직 ⓘ
		// 적 골드 초기화 
		// 적 데미지 초기화
		InitGold();
		InitPower();

		// 적 체력 초기화
		InitHealth();

		// 체력바 초기화
		ObscuredDouble temp = EHealth / fullHealth;
		// EHealth equals fullHealth here, so the bar starts full.
		HealthBar.fillAmount = (float)(double)temp;
		PrintHealth(EHealth);

		// 몬스터의 전투 간격 고유
		EAttackSpeed = 3;
		// @@@@@@@@@@@@@@@@@스킬 "파워업"적용@@@@@@@@@@@@@@@@@@
		if (CSingleton<PlayerData>.Instance.WpetSkill)
		{
			// When the wizard pet skill is on, a fraction of full health is removed at once, so
			// the monster spawns already wounded.
			WizardPetAB(true);
		}
	}
	// ⓕ Etc function
	public void InitPower() // 몬스터데미지 계산
	{
		// Attack grows in steps of one every three stages up to stage 50, then exponentially. For
		// stage 10: 1 + 9/3 = 4 with integer division.
		ObscuredInt stage = CSingleton<PlayerData>.Instance.Stage;
		if (stage < 51)
		{
			EAttackPower = 1 + (stage - 1) / 3;
		}
		else
		{
			// Example: for stage 51, 7 × 1.02^51 ≈ 7 × 2.745 ≈ 19.2, which rounds to 19.
			EAttackPower = 7 * Math.Pow(1.02f, stage);
		}
		EAttackPower = Math.Round(EAttackPower);

		ObscuredFloat levelWeight = 1;

		// Boss stages, which are multiples of 10, get a weight chosen by the tens digit. Stage 30
		// gives 1.26, and stage 100 (tens digit 0) gives 1.4.
		if (stage % 10 == 0)
		{
			ObscuredInt tenth = stage / 10 % 10;

			if (tenth == 1 || tenth == 6)
				levelWeight = 1.2f;
			else if (tenth == 2 || tenth == 7)
				levelWeight = 1.22f;
			else if (tenth == 3 || tenth == 8)
				levelWeight = 1.26f;
			else if (tenth == 4 || tenth == 9)
				levelWeight = 1.32f;
			else if (tenth == 5 || tenth == 0)
				levelWeight = 1.4f;
		}
		EAttackPower *= levelWeight;
		// Relic 23 and the accessory monster-attack stat remove a fraction of attack. For example,
		// 0.1 + 0.05 leaves 85%.
		EAttackPower = EAttackPower - EAttackPower * (RelicAbility.Instance.Get_Main(23) + AccAbility.Instance.Get_MonsterAP());
		// Each level of ancient entry 3 removes a further 1% of what remains.
		if (CSingleton<DataManager>.Instance.m_AncientLvList[3] > 0)
		{
			EAttackPower = EAttackPower - EAttackPower * CSingleton<DataManager>.Instance.m_AncientLvList[3] * 0.01f;
		}
		EAttackPower = Math.Round(EAttackPower);

	}
	/// <summary>
	/// Also chooses the bar size: boss stages get the long bar. Example for stage 20: 35 + 680 − 34
	/// = 681, times 1.6 = 1089.6, which rounds to 1090.
	/// </summary>
	public void InitHealth()//몬스터 체력 계산
	{
		EHealth = 0;                                    // 적 체력 초기화

		ObscuredInt stage = CSingleton<PlayerData>.Instance.Stage;
		ObscuredFloat levelWeight = 1;

		// 레벨 가중치 설정 -> 위 말자리 숫자가 체력에 결정함.
		// 즉, 스테이지 100의 경우에는 0으로 3.1배가 가중됨.
		if (stage % 10 == 0)
		{
			ObscuredInt tenth = stage / 10 % 10;

			if (tenth == 1 || tenth == 6)
				levelWeight = 1.5f;
			else if (tenth == 2 || tenth == 7)
				levelWeight = 1.6f;
			else if (tenth == 3 || tenth == 8)
				levelWeight = 1.9f;
			else if (tenth == 4 || tenth == 9)
				levelWeight = 2.4f;
			else if (tenth == 5 || tenth == 0)
				levelWeight = 3.1f;

			// Must run on every call, because the previous monster may have left the bar in the
			// other size.
			HealthBarlength(1);
		}
		else
			HealthBarlength(0);

		// 최초 체력 설정
		if (stage < 51)
		{
			// Linear up to stage 50: stage 1 gives 35, and each further stage adds 34.
			EHealth = 35 + (stage * 34 - 34);
		}
		else
		{
			// Exponential from stage 51: 80 × 8 × 1.02^51 ≈ 640 × 2.745 ≈ 1757 before weights.
			EHealth = 80 * (8 * Math.Pow(1.02f, stage));
		}
		// 가중치 반영
		EHealth *= levelWeight;
		EHealth = Math.Round(EHealth);
		// 50스테이지마다 0.2% 체력 상승
		// 50으로 나누기
		ObscuredInt floorSx = stage;
		// Adds 0.2% for every full 50 stages, using integer division. Stage 120 gives 120 / 50 =
		// 2, so health is multiplied by 1.004.
		if (floorSx > 50)
		{
			floorSx = floorSx / 50;
			EHealth = EHealth * (1f + floorSx * 0.002f);
			EHealth = Math.Round(EHealth);
		}
		// Relic 22 and the accessory monster-health stat remove a fraction, in the same way
		// InitPower handles attack.
		EHealth = EHealth - EHealth * (RelicAbility.Instance.Get_Main(22) + AccAbility.Instance.Get_MonsterHP());

		// 몬스터 체력 저주사용시 레벨당 1% 감소
		if (DataManager.Instance.m_AncientLvList[2] > 0)
		{
			// Each level of ancient entry 2 removes a further 1% of the health that remains.
			EHealth = EHealth - EHealth * (DataManager.Instance.m_AncientLvList[2] * 0.01f);
		}

		EHealth = Math.Round(EHealth);
		// fullHealth is set only after every modifier. SuperRareMonster may raise both values
		// again later.
		fullHealth = EHealth;
	}
	/// <summary>
	/// Three gold tiers that all grow by 1.5% per stage. Stage 7: 11 × 1.015^7 ≈ 12.2, which rounds
	/// to 12. Stage 10: 143 × 1.1605 ≈ 166. Stage 50: 275 × 2.105 ≈ 579.
	/// </summary>
	public ObscuredDouble InitGold()// 몬스터 잡을 시 나오는 Gold 계산
	{
		ObscuredDouble Gold = 0;
		ObscuredInt stage = CSingleton<PlayerData>.Instance.Stage;
		if (stage % 10 == 0)
		{
			if (stage % 50 == 0)
			{
				Gold = 275 * (Math.Pow(1.015f, stage));
				Gold = Math.Round(Gold);
			}
			else
			{
				Gold = 143 * (Math.Pow(1.015f, stage));
				Gold = Math.Round(Gold);
			}
		}
		else
		{
			Gold = 11 * (Math.Pow(1.015f, stage));
			Gold = Math.Round(Gold);
		}

		// Stored so EnemyHit and DieEnemy can pay fractions of it. SuperRareMonster multiplies it
		// by 5 for one monster type.
		GoldValue = Gold;

		return Gold;
		
	}

	/// <summary>
	/// Starts from the base value, adds percentage bonuses, then applies the passives, a
	/// double-gold flag and random jackpots, credits the result and returns it. The type argument
	/// picks the jackpot stats: 1 for a normal kill and 2 for a boss kill. Per-hit gold uses 0 and
	/// never gets a jackpot.
	/// </summary>
	public ObscuredDouble GoldGive(ObscuredDouble value, ObscuredBool _kill, ObscuredInt type)
	{
		// A local that hides the GoldValue field. Within this method it only collects the bonus.
		ObscuredDouble GoldValue = 0;

		// Relic 3 gives a fraction of the base value. For example, 0.5 on a base of 100 adds 50.
		GoldValue += value * RelicAbility.Instance.Get_Main(3);

		if (CSingleton<PlayerData>.Instance.ApetSkill)
		{
			// APetValue holds 16 entries and is read at the assassin pet level APet, plus the
			// accessory stat A17.
			GoldValue += value * (APetValue[CSingleton<PlayerData>.Instance.APet] + AccAbility.Instance.Get_Ability("A", 17));
		}
		// 의상 골드획 증가 *전설의 의상
		List<Costume> tempList = GameDataManager.GetCostumeArmorListForCloset();
		// Each armor costume owned in the CostumeS bitmask adds 20% of the base value. Four BIT_NO
		// values are skipped, and one owned bit adds 50% instead.
		for (int i = 0; i < tempList.Count; i++)
		{
			if (tempList[i].BIT_NO != 32)
			{
				if (tempList[i].BIT_NO != 64)
				{
					if (tempList[i].BIT_NO != 2048)
					{
						if (tempList[i].BIT_NO != 524288)
						{
							ObscuredInt temp = 0;
							// The AND equals BIT_NO only when every bit of that costume is set in
							// the owned mask.
							temp = CSingleton<PlayerData>.Instance.CostumeS & tempList[i].BIT_NO;

							if (temp == tempList[i].BIT_NO)
							{
								// 골드러쉬
								// *전설의 무기
								if (temp == 33554432)
								{
									GoldValue += value * 0.5f;
								}
								else
								{
									GoldValue += value * 0.2f;
								}
							}
						}
					}
				}
			}
		}

		// 무기 골드획 증가
		List<Costume> templt = GameDataManager.GetCostumeSwordListForCloset();
		// The same ownership test applied to swords in CSwordK, skipping five BIT_NO values. Each
		// owned sword adds 20%.
		for (int i = 0; i < templt.Count; i++)
		{
			if (templt[i].BIT_NO != 1)
			{
				if (templt[i].BIT_NO != 4)
				{
					if (templt[i].BIT_NO != 1024)
					{
						if (templt[i].BIT_NO != 2048)
						{
							if (templt[i].BIT_NO != 33554432)
							{
								ObscuredInt temp = 0;
								temp = CSingleton<PlayerData>.Instance.CSwordK & templt[i].BIT_NO;

								if (temp == templt[i].BIT_NO)
								{
									GoldValue += value * 0.2f;
								}
							}
						}
					}
				}
			}
		}


		// 펫 5성업적 반영
		List<ObscuredInt> templt2 = DataManager.Instance.m_PetShopList;
		// Each pet shop entry above zero adds another 20% of the base value.
		for (int i = 0; i < templt2.Count; i++)
		{
			if (templt2[i] > 0)
			{
				GoldValue += value * 0.2f;
			}
		}

		// 유물효과(골드) 적용
		GoldValue += GameDataManager.GetRelicGoldCnt();

		// 수저 적용
		value += GoldValue;

		// 효과 적용
		ObscuredDouble pgem = 0;

		// The four hero passives are fractions of the total so far, bonuses included, so they
		// compound. On 150 with passives summing to 0.1, the result is 165.
		pgem += value * (float)assassin.PassiveS2();
		pgem += value * (float)archer.PassiveA5();
		pgem += value * (float)wizard.PassiveW4();
		pgem += value * (float)doctor.PassiveD3();

		value += pgem;

		// 골드 잭팟부스터
		if(Item.Instance.m_GoldX2Flag)
        {
			// The double-gold flag doubles everything computed up to this point.
			value *= 2;
        }

		// Only in BangChiState does a first jackpot roll apply. Random.Range(0, 100) gives 0–99,
		// so an ability of 0.15 wins when the roll is below 15, a 15% chance.
		if (CSingleton<PlayerData>.Instance.BangChiState)
		{
			int jackpot = UnityEngine.Random.Range(0, 100);
			if (type == 1)
			{
				if (jackpot < (float)AccAbility.Instance.Get_Ability("A", 12) * 100f)
				{
					value *= 2;
				}
			}
			else if (type == 2)
			{
				if (jackpot < (float)AccAbility.Instance.Get_Ability("W", 12) * 100f)
				{
					value *= 2;
				}
			}
		}
		// A second, independent roll. It can double again, so a kill whose rolls both succeed pays
		// four times the value, or eight with the flag.
		ObscuredInt jackpot2 = UnityEngine.Random.Range(0, 100);
		if (type == 1)
		{
			if (jackpot2 < AccAbility.Instance.Get_Ability("S", 37) * 100f)
			{
				value *= 2;
			}
		}
		else if (type == 2)
		{
			if (jackpot2 < AccAbility.Instance.Get_Ability("W", 37) * 100f)
			{
				value *= 2;
			}
		}
		// The final value is shown as floating text, added to the tracker, stored in PlayerData
		// and printed on the gold label.
		MemoryPool.Instance.CallGoldfont(value);
		bangchi.PlusGold(value);
		CSingleton<PlayerData>.Instance.SetGold(value); 
		IdleGameManager.Instance.Label_Gold_Print();

		return value;
	}

	/// <summary>
	/// Adds up frame time and calls TeamAttack once the effective interval has passed. It is
	/// started by name so that StopCoroutine("C_loop") can stop it.
	/// </summary>
	private IEnumerator C_loop()
	{
		ObscuredFloat time = 0;

		while (true)
		{
			// Ends the loop once attacks are disabled or a walk-in begins. Restarting it requires
			// startC_loop.
			if (!EnemyAF || m_MoveFlag)
				break;

			time += Time.deltaTime; // Attack Increase

			ObscuredFloat temp = EAttackSpeed;
			// With speed-up above 1 the interval is shortened by m_AttackSpeedInterval, and above
			// 0 by the normal interval. For example, 3 s with 0.5 gives 1.5 s.
			if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 1)
			{
				temp -= temp * CSingleton<TimeManager>.Instance.m_AttackSpeedInterval;
			}
			else if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 0)
			{
				temp -= temp * CSingleton<TimeManager>.Instance.m_AttackSpeedIntervalNormal;
			}
			else
			{
				temp = EAttackSpeed;
			}

			if (temp <= time)
			{
				// Resetting to zero rather than subtracting drops any overshoot, so each strike
				// waits at least a full interval.
				time = 0;
				TeamAttack(); // 아군 죽음유무 판단
			}
			yield return null;
		}
	}
	/// <summary>
	/// Fills the static instance only when it is null, then returns it.
	/// </summary>
	private Enemy EnemyInstance()
	{
		if (null == Instance)
		{
			instance = this;
		}
		return Instance;
	}
	/// <summary>
	/// Either handles a team wipe or picks the next strike interval and attacks. The wipe branch
	/// returns before any attack is launched.
	/// </summary>
	private void TeamAttack()
	{
		// 아군 모두 사망 시
		if (!knight.LiveFlag && !assassin.LiveFlag && !wizard.LiveFlag && !archer.LiveFlag && !doctor.LiveFlag)
		{
			// Counts every wipe, including wipes in the BangchiKing mode.
			CSingleton<PlayerData>.Instance.TotalAllDie++;
			if (null == instance)
			{
				EnemyInstance();
			}

			// Exceptions thrown while starting these coroutines are caught and dropped, so the
			// mission update that follows still runs.
			try
			{
				// In BangchiKing mode the wipe is checked again after one second instead of
				// resetting the stage.
				if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
				{
					StartCoroutine(C_BangchiDie_Delay());
				}
				else
				{
					// Cleared first so that C_Delay sees the right value. C_CharAllDie runs up to
					// its first yield immediately and sets it back to true.
					m_Delay = false;
					StartCoroutine(C_Delay());
					StartCoroutine(C_CharAllDie());
				}
			}
			catch (Exception)
			{
			}

			// @@@@@@@@@@@@@@@@@@@@@@@@퀘스트 갱신 @@@@@@@@@@@@@@@@@@@@@@@@@
		GameDataManager.UpdateMission(11, "D"); // 퀘스트 번호, 직업 이니셜

			return;
		}

		// 아군에게 공격
		ObscuredFloat temp1 = UnityEngine.Random.Range(1.8f, 4f); // 공격 주기
		// The next interval is random between 1.8 and 4 s, shortened by a stage-based fraction.
		// For example, 3 s with 0.1 gives 2.7 s.
		EAttackSpeed = (temp1) - ((temp1) * AccAbility.Instance.Get_MonsterSpeed(CSingleton<PlayerData>.Instance.Stage));
		StartCoroutine(C_AttackTarget());
	}

	/// <summary>
	/// Gives revive effects a second to act. If the heroes are still all dead, the BangchiKing
	/// state changes to 2 and attacks stop; otherwise combat continues.
	/// </summary>
	private IEnumerator C_BangchiDie_Delay()
	{
		yield return new WaitForSeconds(1);

		// 아군 모두 사망 시
		if (!knight.LiveFlag && !assassin.LiveFlag && !wizard.LiveFlag && !archer.LiveFlag && !doctor.LiveFlag)
		{
			StartCoroutine(BangchiGM.Instance.ChangeState(2));
			stopC_loop();
		}
		else
		{
			// 아군에게 공격
			ObscuredFloat temp1 = UnityEngine.Random.Range(1.8f, 4f); // 공격 주기
			EAttackSpeed = (temp1) - ((temp1) * AccAbility.Instance.Get_MonsterSpeed(CSingleton<PlayerData>.Instance.Stage));
			StartCoroutine(C_AttackTarget());
		}
	}
	/// <summary>
	/// Applies a ±5% jitter to EAttackPower itself, so the drift builds up over strikes until
	/// InitPower runs again.
	/// </summary>
	private IEnumerator C_AttackTarget()
    {
		// 공격력에 변수 부여
		EAttackPower *= UnityEngine.Random.Range(0.95f, 1.05f);
		EAttackPower = Math.Round(EAttackPower);

		while (true)
		{
			// The roll 0–99 picks a target: knight 43%, assassin 18%, archer 14%, wizard 13%,
			// doctor 12%. If the chosen hero is dead, it rolls again on the next frame until a
			// living hero is hit.
			ObscuredInt RanNum = UnityEngine.Random.Range(0, 100);

			if (RanNum <= 42)
			{
				if (knight.LiveFlag == true)
				{
					knight.HitChar(EAttackPower);
					break;
				}
			}
			else if (RanNum <= 60)
			{
				if (assassin.LiveFlag == true)
				{
					assassin.HitChar(EAttackPower);
					break;
				}
			}
			else if (RanNum <= 74)
			{
				if (archer.LiveFlag == true)
				{
					archer.HitChar(EAttackPower);
					break;
				}
			}
			else if (RanNum <= 87)
			{
				if (wizard.LiveFlag == true)
				{
					wizard.HitChar(EAttackPower);
					break;
				}
			}
			else
			{
				if (doctor.LiveFlag == true)
				{
					doctor.HitChar(EAttackPower);
					break;
				}
			}
			yield return null;
		}
	}
	//실질적 적 HP 프린터
	public void PrintHealth(ObscuredDouble hp)
    {
		// Uses abcprint's unit formatting, which CustomStart creates.
		Label_Health.text = abcprint.Calcul(hp);
	}
	// 적에게 나오는 폰트 설정
	public void PrintEnemyFont(ObscuredDouble value, ObscuredBool fatal, ObscuredBool skill)
	{
		// 폰트 출력
		if (value != 1e+10)
		{
			// A value of exactly 1e10 shows no number. Fatal hits get the fatal effect, font and
			// sound, while other hits get a normal or skill font.
			if (fatal == false)
			{
				if (skill == false)
					MemoryPool.Instance.EDemageFont(value);
				else
					MemoryPool.Instance.SkillDemageFont(value);
			}
			else
			{
				MemoryPool.Instance.CallFatal();
				MemoryPool.Instance.EFatalDemageFont(value);
				SoundGM.Instance.CallFatal();
			}
		}
	}
	// 스킬 연계
	public void PrintSkillFont(ObscuredDouble value)
	{
		MemoryPool.Instance.SkillDemageFont(value);
	}
	/// <summary>
	/// The 16-entry table is read at wizard pet level WPet. With flag set, it removes fullHealth ×
	/// (table value + accessory W17). Level 5 (0.12) on 1000 health cuts 120. It returns only the
	/// table value.
	/// </summary>
	public ObscuredFloat WizardPetAB(ObscuredBool flag) // 마법사 펫 스킬
	{
		ObscuredFloat[] WpetValue =
		{
			0f,
			0.03f,
			0.06f,
			0.09f,
			0.09f,
			0.12f,
			0.15f,
			0.15f,
			0.18f,
			0.21f,
			0.21f,
			0.24f,
			0.27f,
			0.27f,
			0.3f,
			0.3f
		};
		ObscuredInt temp = CSingleton<PlayerData>.Instance.WPet;

		if (flag == true)
		{
			ObscuredDouble cut = fullHealth * (WpetValue[temp] + AccAbility.Instance.Get_Ability("W", 17));
			HP_Cut(cut);
		}

		return WpetValue[temp];
	}
	/// <summary>
	/// Clamps the cut to the remaining health, so for non-negative input EHealth reaches 0 at the
	/// lowest. The bar and label are refreshed afterwards.
	/// </summary>
	public void HP_Cut(ObscuredDouble value)
	{
		if (value > EHealth)
		{
			value = EHealth;

		}

		EHealth -= value;
		// UI 바 업데이트
		ObscuredDouble temp = EHealth / fullHealth;
		HealthBar.fillAmount = (float)(double)temp;
		PrintHealth(EHealth);
	}
	// 적에게 화살이 꽂히는 시점 - 무기.CS에서 참조 팀공격때
	//*****************************************************
	public void EnemyHit(ObscuredDouble value, ObscuredBool teamskill, ObscuredBool fatal, ObscuredBool skill)
	{
		// Hits count only on a living monster that is standing in place and not during a wipe
		// reset.
		if (!EnemyLive || BackFlag || m_MoveFlag)
			return;

		// While stunned the flash is skipped, so the red stun tint is not overwritten.
		if (!ArcSturn)
		{
			StopCoroutine(C_HitAni());
			StartCoroutine(C_HitAni());
		}

		ObscuredDouble temp1 = EHealth / fullHealth;
		HealthBar.fillAmount = (float)(double)temp1;

		// 아트 소드 스킬 연계
		if (teamskill)
		{
			// The team skill ignores the incoming value and uses the sum of all five hero attacks
			// × (10 + relic 12). For example, 500 × 10.5 = 5250.
			value = knight.AttackPower + assassin.AttackPower + archer.AttackPower + wizard.AttackPower + doctor.AttackPower;
			value *= 10f + RelicAbility.Instance.Get_Main(12);
			value = Math.Round(value);

			PrintSkillFont(value);
		}

		// -111 kills outright: damage becomes full health and no damage number is shown.
		if (value == -111)
			value = fullHealth;
		else
			PrintEnemyFont(value, fatal, skill);

		// Damage is clamped here so the gold share below never counts overkill.
		if (EHealth < value)
			value = EHealth;

		HP_Cut(value);

		ObscuredDouble tempGold = 0;
		// Pays damage / fullHealth of 20% of GoldValue. GoldValue 100 and fullHealth 1000: a hit
		// of 300 pays 6, and a hit of 10 pays 0.2, rounded up to 1.
		tempGold = (value / fullHealth) * (GoldValue * 0.2f);
		if (tempGold < 1)
			tempGold = Math.Ceiling(tempGold);
		else
			tempGold = Math.Round(tempGold);
		GoldGive(tempGold, false, 0);

		MemoryPool.Instance.CallCoinEffect();

		// 몬스터 체력 0 이하일 시 
		if (EHealth < 1)
		{
			// Stops the monster loop and the heroes before the death sequence, so no strike lands
			// in between.
			AllAttackStop();// 멈추기

			HealthBarOn(false);
			// Cleared before DieEnemy so that hits and stuns arriving during the transition are
			// ignored.
			EnemyLive = false;
			MemoryPool.Instance.CallCoinEffect("T");
			DieEnemy();
		}
	}
	/// <summary>
	/// Slows time to 0.65. WaitForSeconds counts scaled time, so the 1.5 s wait lasts about 2.3
	/// real seconds. Speed is then restored with the same formula C_Incre uses.
	/// </summary>
	private IEnumerator C_SlowVideo()
	{
		Time.timeScale = 0.65f;

		// 1.5초동안 슬로우 상태 유지
		yield return new WaitForSeconds(1.5f);

		ObscuredFloat speed = 1 + RelicAbility.Instance.Get_Main(16);

		if(CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 1)
        {
			speed *= 2;
		}
		else if(CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 0)
        {
			speed += speed * CSingleton<TimeManager>.Instance.m_AttackSpeedIntervalNormal;
        }
        else
        {
			speed = speed;
        }

		Time.timeScale = speed;

		// 다시 베속으로 원상복귀
	}
	/// <summary>
	/// Flash on hit: the first frame shows briefly, then the second frame for 0.2 s, then the first
	/// again. It stops early if the monster dies in between.
	/// </summary>
	private IEnumerator C_HitAni() // 몬스터 쳤을 때 번쩍임
	{
		m_MonsterOaura.SetActive((m_Special == true) ? true : false);
		m_MonsterImage1.gameObject.SetActive(true);
		m_MonsterImage2.gameObject.SetActive(false);


		yield return new WaitForSeconds(0.001f);

		if (!EnemyLive)
			yield break;

		m_MonsterImage1.gameObject.SetActive(false);
		m_MonsterImage2.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.2f);

		if (!EnemyLive)
			yield break;

		m_MonsterImage1.gameObject.SetActive(true);
		m_MonsterImage2.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Spawns the monster of the current EnemyNumber without rolling a new one. It resets game
	/// speed to 1 and places the body straight at its fighting spot, x = 1.7.
	/// </summary>
	private void StartEnemy()
	{
		Time.timeScale = 1;

		m_DropedItem.CatalystNum = 0;

		// 최초 스테이지 등장 몬스터 번호
		m_DropedItem.MonsetNum = m_NormalMonsterNoList[CSingleton<PlayerData>.Instance.EnemyNumber];		
		m_DropedItem.SetName(m_DropedItem.MonsetNum, false);
		string _mpath = "Image/Monster/normal/";

		_mpath = _mpath + GameDataManager.GetNormalMonsterBySysNo(m_NormalMonsterNoList[CSingleton<PlayerData>.Instance.EnemyNumber]).NO.ToString();

		// Each monster has two sprites, path + "a" and path + "b", which the hit and stun code
		// swap between.
		m_MonsterImage1.sprite = Resources.Load(_mpath + "a", typeof(Sprite)) as Sprite;
		m_MonsterImage2.sprite = Resources.Load(_mpath + "b", typeof(Sprite)) as Sprite;

		vec3_pos = m_MonsterParent.transform.localPosition;
		vec3_pos.x = 1.7f;
		m_MonsterParent.transform.localPosition = vec3_pos;
		m_MonsterParent.SetActive(true);

		CurseOn();
		EnemyScale();

	}
	/// <summary>
	/// Speed is 1 + relic 16, doubled under the strong speed-up or raised by the normal interval
	/// under the weak one. For example, 1.2 becomes 2.4. It is applied at the end of the frame.
	/// </summary>
	private IEnumerator C_Incre()
	{
		ObscuredFloat speed = 1 + RelicAbility.Instance.Get_Main(16);
		if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 1)
		{
			speed *= 2;
		}
		else if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 0)
		{
			speed += speed * CSingleton<TimeManager>.Instance.m_AttackSpeedIntervalNormal;
		}
		else
		{
			speed = speed;
		}
		RunTimeScale = speed;

		yield return new WaitForEndOfFrame();
		Time.timeScale = RunTimeScale;
	}
	private void DieEnemy()
	{
		// Restores game speed after the kill. C_SlowVideo overrides it on boss kills.
		StartCoroutine(C_Incre());

		StopCoroutine("C_Sturn");
		ArcSturn = false;

		StunCnt = 0;

		bangchi.PlusKillCnt(1);

		// The stage advances only below 30002. At the cap the stage stays the same and the kill
		// counts as a normal kill.
		if (CSingleton<PlayerData>.Instance.Stage < 30002)
		{
			CSingleton<PlayerData>.Instance.Stage = CSingleton<PlayerData>.Instance.Stage + 1;
			BangchiGM.Instance.Clear();
		}
		else
		{
			BossKill = false;
		}

		BestStage();

		// The stage just entered is a boss stage, so the boss intro and music start now.
		if (CSingleton<PlayerData>.Instance.Stage % 10 == 0)
		{
			BossEffect.SetActive(true);

			SoundGM.Instance.CallBmgBoss();
		}

		// Runs only at the end of the mission callback chain. It updates relic levels and counters
		// and then starts C_ChangeEnemy, so no new monster spawns until that chain calls it.
		Action condition = () =>
		{
			GameDataManager.SetAncientRelicLv();
			GameDataManager.SetLegendRelicLv();

			// Moves the mission best stage forward by at most one per kill, and only while it is
			// not ahead of the stage just cleared.
			if (CSingleton<DataManager>.Instance.m_BestStageForMission <= CSingleton<PlayerData>.Instance.Stage - 1)
            {
				CSingleton<DataManager>.Instance.m_BestStageForMission += 1;
            }

			if (BossKill)
				CSingleton<PlayerData>.Instance.KillBossMonster += 1;
			else
				CSingleton<PlayerData>.Instance.KillNormalMonster += 1;

			StartCoroutine(C_ChangeEnemy(BossKill));
		};

		// After the increment, a stage ending in 1 means the monster just killed sat on a multiple
		// of 10, so it was a boss.
		if (CSingleton<PlayerData>.Instance.Stage % 10 == 1) // 보스 잡힘
		{
			// 보스 스테이지 연출 시 아무것도 못누르도록
			m_TouchCollider.enabled = false;
			// 보스 스테이지 연출
			BossClear.SetActive(true);
			SoundGM.Instance.CallBmgNormal();
			StartCoroutine(C_SlowVideo());

			MemoryPool.Instance.NewiconCheck(true);

			// All heroes are reinitialised on a boss kill. Wizard and doctor use their own
			// variants.
			knight.InitChar();
			assassin.InitChar();
			archer.InitChar();
			wizard.InitCharW();
			doctor.InitCharD();

			ObscuredDouble reward = RelicCalcul.BossKillKey(0);
			// Guarantees at least one key even when the calculator returns 0.
			if(reward == 0)
            {
				reward = 1;
            }

			// 열쇠조각퀘스트
			CSingleton<PlayerData>.Instance.SetKey(reward);
			bangchi.PlusKey(reward);
			MemoryPool.Instance.CallKeyEffect(1);

			// 아이템 모으기
			m_DropedItem.IngredientCollect_Boss();

			// 보스 몬스터 잡았다.
			BossKill = true;
			DataManager.Instance.m_BossMonsterKillFlag = true;

			// 보스 골드 계산
			ObscuredDouble tempGold = GoldValue * 0.8f;
			// The boss kill pays 80% of the base through GoldGive with type 2, so the wizard-stat
			// jackpots apply.
			GoldGive(tempGold, true, 2);

			// 매 100스테이지 -> 다이아 광고 횟수
			if (CSingleton<PlayerData>.Instance.Stage % 100 == 1 && !CSingleton<DataManager>.Instance.m_BangchiKingOpen)
			{
				CSingleton<DataManager>.Instance.m_DiaAdCnt = CSingleton<PlayerData>.Instance.BestStage / 100;
			}

			// 매 50 스테이지 -> 3다이아
			if (CSingleton<PlayerData>.Instance.Stage % 50 == 1 && !CSingleton<DataManager>.Instance.m_BangchiKingOpen)
			{
				CSingleton<PlayerData>.Instance.SetDia(3);
				MemoryPool.Instance.CallDiaEffect(3);
				bangchi.PlusDia(3);
			}

			// 매 500 스테이지 -> 명예의 증표
			if (CSingleton<PlayerData>.Instance.Stage % 500 == 1)
			{
				CSingleton<DataManager>.Instance.m_HonorAdCnt = CSingleton<PlayerData>.Instance.BestStage / 500;
			}

			// @@@@@@@@@@@@@@@@@@@@@@@@미션 갱신 @@@@@@@@@@@@@@@@@@@@@@@@@
			GameDataManager.UpdateMission(5, "I", () =>
			{
				GameDataManager.UpdateMission(5, "W", () =>
				{
					GameDataManager.UpdateMission(9, "D", () =>
					{
						if (CSingleton<PlayerData>.Instance.Stage == 11)
						{
							GameDataManager.UpdateMission(1, "S");
						}

						if (CSingleton<PlayerData>.Instance.Stage == 41)
						{
							GameDataManager.UpdateMission(5, "S");
						}

						condition();
					});
				});
			});

		}
		else
		{
			// Clears the boss flags so the counters and C_ChangeEnemy treat this as a normal kill.
			CSingleton<DataManager>.Instance.m_BossMonsterKillFlag = false;
			BossKill = false;

			// @@@@@@@@@@@@@@@@@@@@@@@@미션 갱신 && 특정스테이지 처리 @@@@@@@@@@@@@@@@@@@@@@@@@
			GameDataManager.UpdateMission(10, "D", () =>
			{
				GameDataManager.UpdateMission(6, "W", () =>
				{
					// 아이템 드랍 
					m_DropedItem.ItemDrop();

					// 골드 계산
					ObscuredDouble tempGold = GoldValue * 0.8f;
					GoldGive(tempGold, true, 1);

					condition();
				});
			});
		}
	}
	/// <summary>
	/// Unlocks every hero except the knight.
	/// </summary>
	public void UnLockChar2()
    {
		assassin.UnLockChar(true);
		archer.UnLockChar(true);
		wizard.UnLockChar(true);
		doctor.UnLockChar(true);
	}


	/// <summary>
	/// Fades the dead monster, builds the next one off-screen and, unless a wipe reset is in
	/// progress, walks it in. After a boss kill it first plays the victory, revive and background
	/// steps.
	/// </summary>
	private IEnumerator C_ChangeEnemy(ObscuredBool _bosskill)
	{
		if (m_Special == true)
		{
			m_MonsterOaura.SetActive(true);
		}
		else
		{
			m_MonsterOaura.SetActive(false);
		}
		m_MonsterImage1.gameObject.SetActive(false);
		// The fade uses the second sprite, which the loop below turns transparent.
		m_MonsterImage2.gameObject.SetActive(true);


		// 연출 올라가는 위치 변경
		vec3_pos2.x = 1.8f;
		vec3_pos2.y = 1.52f;
		m_MonsterParent.transform.localPosition = vec3_pos2;

		SpriteRenderer spr = m_MonsterImage2; // 사진 리스트 참조
		SpriteRenderer shadow = m_MonsterShadowImage; // 그림자 이미지 참조
		Color colr = new Color(1, 1, 1, 1); // 색깔을 수정해야하기 때문에 참조

		// Alpha drops by 0.8 per scaled second, so the fade takes about 1.25 s. The shadow fades
		// with it.
		while (spr.color.a > 0)
		{
			colr.a -= 0.8f * Time.deltaTime;

			spr.color = colr;

			shadow.color = colr;

			yield return null;
		}

		// 새로운 몬스터 진행
		m_MonsterParent.SetActive(false); // 가로로 넓은 몬스터를 새로 불러오기 위해 기존거 비활성화
		CurseOn();

		// The alpha must be reset, or the next monster's second frame would stay invisible.
		colr.a = 1;
		spr.color = colr;
		shadow.color = colr;

		// New stage stats must be set before Monsterselect, because SuperRareMonster multiplies
		// the values that EDataSetting produces.
		EDataSetting();

		// Spawns at x = 6.5, off-screen, so C_EnemyMove can walk it in to 1.7.
		Monsterselect(6.5f);
		EnemyScale();

		if (_bosskill)
		{
			AllWinPose();
			MemoryPool.Instance.WhiteOn();
			// Waits for the win pose and white flash before reviving the heroes and unloading
			// unused assets.
			yield return new WaitForSeconds(1.35f);

			Resources.UnloadUnusedAssets();

			knight.Revival(false);
			archer.Revival(false);
			wizard.Revival(false);
			assassin.Revival(false);
			doctor.Revival(false);

			// 포지션 초기화
			AllIdlePos();
			yield return new WaitForSeconds(0.15f);

			//배경 이미지 교체
			if (CSingleton<PlayerData>.Instance.Stage == 11)
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("changeMAP", true);
				BGMove.Instance.BGChange();
			}
			if (CSingleton<PlayerData>.Instance.Stage%50 == 1)
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("changeMAP", true);
				BGMove.Instance.BGChange();
			}

			yield return new WaitForSeconds(0.3f);


			MemoryPool.Instance.CallWeaponEffect();
		}


		// m_Init is true only during C_CharAllDie's 1.97 s pause. In that case the reset spawns
		// its own monster and the walk-in is skipped.
		if (!CSingleton<PlayerData>.Instance.m_Init)
		{
			yield return new WaitForSeconds(0.5f);

			// 배경 움직이기
			BGMove.Instance.Move();

			//몬스터 움직이기
			m_Coroutine = StartCoroutine(C_EnemyMove(0f));

			// 팀 걷기
			TeamWalk(true);
		}
	}
	/// <summary>
	/// Blocks hits and attacks with m_MoveFlag, runs the per-arrival checks, then slides the body
	/// left until it is at x ≤ 1.7 and at least 1.5 scaled seconds have passed. From 6.5 at 3.2
	/// units/s, that is exactly 1.5 s.
	/// </summary>
	public IEnumerator C_EnemyMove(float delay)
	{
		m_MoveFlag = true;

		yield return new WaitForEndOfFrame();

		IdleGameManager.Instance.TeamSkillManager();

		ObscuredFloat TargetTime = 1.5f;

		ObscuredFloat MoveSpeed = 3.2f;

		// 스토리 유무 체크
		Story();

		Tutorial.Instance.TutoCheck();

		//아이템성 상품 유무 체크   
		Shop.Instance.ItemVipManager();

		// 방생 펫 히어로 조각 및 디오 조각 적용
		FreePet();

		ObscuredFloat time = 0f;
		// 움직이기
		m_MonsterImage1.color = Color.white;
		m_MonsterImage2.color = Color.white;
		// Both conditions must be met, so a monster that starts close still waits the full 1.5 s
		// before fighting.
		while (time < TargetTime || m_MonsterParent.transform.localPosition.x > 1.7f)
		{
			time += Time.deltaTime;
			if (m_MonsterParent.transform.localPosition.x > 1.7f)
			{
				m_MonsterParent.transform.Translate(Vector3.left * MoveSpeed * Time.deltaTime);
			}

			yield return null;
		}
		// Replaces the speed set by C_Incre with the TimeScale field, which is 1 by default.
		RunTimeScale = TimeScale;
		Time.timeScale = TimeScale;

		// '스테이지 N' 출력
		IdleGameManager.Instance.Label_StagePrint();

		// 도착 시
		vec3_pos.x = 1.7f;
		m_MonsterParent.transform.localPosition = vec3_pos;

		// 체력바 On
		HealthBarOn(true);
		m_TouchCollider.enabled = true;

		// Cleared only after arrival, just before AllAttackStart re-enables hits and the strike
		// loop.
		m_MoveFlag = false;
		AllAttackStart();
	}
	// 스토리모드 진행 여부 확인
	private void Story()
    {
		// 방치왕 활성화시 스토리 무시
		if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen && CSingleton<PlayerData>.Instance.BestStage < 10001)
		{
			// A story plays once, on a best stage of the form 500k + 1 that is at least 50 and
			// below 10001. For example, 501 opens "trial_50".
			ObscuredInt temp = CSingleton<PlayerData>.Instance.BestStage % 500;
			if (temp == 1 && CSingleton<PlayerData>.Instance.m_StoyOneView < CSingleton<PlayerData>.Instance.BestStage && CSingleton<PlayerData>.Instance.BestStage >= 50)
			{
				// Recording the best stage shown stops the same story from opening again.
				CSingleton<PlayerData>.Instance.m_StoyOneView = CSingleton<PlayerData>.Instance.BestStage;
				IdleGameManager.Instance.OpenStorySynop("trial_" + ((CSingleton<PlayerData>.Instance.BestStage - 1) / 10), null);
			}
		}
	}
	// 체력바 껐다 켰다
	public void HealthBarOn(bool flag)
	{
		m_HealthParent.SetActive(flag);
	}

	// 모두 멈추기
	public void AllAttackStop()
	{
		// Stops the monster's loop through stopC_loop, which also clears EnemyAF, and stops the
		// heroes' attacks.
		stopC_loop();
		knight.AttackStop();
		assassin.AttackStop();
		wizard.AttackStop();
		archer.AttackStop();
		doctor.AttackStop();
	}
	// 모두 시작
	public void AllAttackStart()
	{
		// The flags must be set before startC_loop, because C_loop ends immediately while EnemyAF
		// is false.
		EnemyLive = true;
		EnemyAF = true;

		startC_loop();

		knight.AttackStart();
		assassin.AttackStart();
		wizard.AttackStart();
		archer.AttackStart();
		doctor.AttackStart();

		// 방치왕일 경우 스킬 딜레이
		if (m_Special == true && CSingleton<PlayerData>.Instance.BangChiState)
		{
			int jackpot = UnityEngine.Random.Range(0, 100);
			if (jackpot < AccAbility.Instance.Get_Ability("D", 12) * 100f)
			{
				knight.AutoSkill(true);
				assassin.AutoSkill(true);
				archer.AutoSkill(true);
				wizard.AutoSkill(true);
				doctor.AutoSkill(true);
			}
		}
		// 펫 스킬
		m_PetObj.PetKWalk(false);
		m_PetObj.PetSWalk(false);
		m_PetObj.PetAWalk(false);
		m_PetObj.PetWWalk(false);
		m_PetObj.PetDWalk(false);
		IdleGameManager.Instance.SetPetAnimations(false);
	}
	// 모두 움직이기
	public void TeamWalk(bool flag)
	{
		knight.WalkStart(flag);
		assassin.WalkStart(flag);
		wizard.WalkStart(flag);
		archer.WalkStart(flag);
		doctor.WalkStart(flag);

		//펫은 다른 곳이 위치가 다름
		m_PetObj.PetKWalk(flag);
		m_PetObj.PetSWalk(flag);
		m_PetObj.PetAWalk(flag);
		m_PetObj.PetWWalk(flag);
		m_PetObj.PetDWalk(flag);
		IdleGameManager.Instance.SetPetAnimations(flag);
	}
	// 모두 멈추기
	public void TeamAttackStop()
	{
		// Stops only the heroes. The monster's C_loop keeps running.
		knight.AttackStop();
		assassin.AttackStop();
		wizard.AttackStop();
		archer.AttackStop();
		doctor.AttackStop();

	}
	public void TeamAttackStart()
	{
		knight.AttackStart();
		assassin.AttackStart();
		wizard.AttackStart();
		archer.AttackStart();
		doctor.AttackStart();
	}

	/// <summary>
	/// Fallback reset: if C_CharAllDie has not started within one second, it is started here.
	/// </summary>
	private IEnumerator C_Delay()
	{
		yield return new WaitForSeconds(1f); // 최소 시간으로 다 못데려옴

		if (!m_Delay)
			StartCoroutine(C_CharAllDie());
	}
	/// <summary>
	/// Resets the battle the same way a team wipe does, but adds a sound. BackFlag blocks hits
	/// during the reset.
	/// </summary>
	public void CallCharAllDie()
	{
		SoundGM.Instance.CallSound_1();
		BackFlag = true;
		AllAttackStop();

		StartCoroutine(C_CharAllDie());
	}
	// @@@@@@@@@@@@@@@@@@@@@모두 우는 지점@@@@@@@@@@@@@@@@@@@@@@@@@@
	private IEnumerator C_CharAllDie()
	{
		// Set before the first yield so the pending C_Delay check finds it true.
		m_Delay = true; // 보스 몬스터 연계시 중복 방지
		// Returns to the stage stored as InitStage. Every later step reads this reset stage.
		CSingleton<PlayerData>.Instance.Stage = CSingleton<PlayerData>.Instance.InitStage;//스테이지 초기화
		TeamWalk(false);
		BGMove.Instance.MoveStop();
		// Cancels any walk-in, so its arrival cannot restart combat during the reset.
		Stop_Coroutine();
		AllAttackStop();
		// Rolls EnemyNumber for the reset stage, and StartEnemy later spawns that monster. No
		// special monster is rolled here.
		NormalMonsterSelect();


		MemoryPool.Instance.WhiteOn();
		// Kept true for the 1.97 s pause so a C_ChangeEnemy already in progress skips its walk-in.
		CSingleton<PlayerData>.Instance.m_Init = true;
		yield return new WaitForSeconds(1.97f);

		SoundGM.Instance.CallBmgNormal();
		CSingleton<PlayerData>.Instance.m_Init = false;

		EnemyLive = true;
		BackFlag = false;

		ObscuredString[] jobs =
		{
			"K",
			"S",
			"A",
			"W",
			"D"
		};
		// Turns off the pet skill effect for each of the five job letters.
		for (ObscuredInt i = 0; i < jobs.Length; i++) // 펫 스킬
		{
			MemoryPool.Instance.CallPetskillEF(jobs[i], false);
		}
		MemoryPool.Instance.CallAssPetPaticle(false);


		//데이터 저장
		Menu.Instance.ItemDataSave();

		//팀 부활
		knight.Revival(false);
		archer.Revival(false);
		wizard.Revival(false);
		assassin.Revival(false);
		doctor.Revival(false);

		//스킬 업적 초기화
		knight.ALLOFF(0);
		archer.ALLOFF(0);
		wizard.ALLOFF(2);
		assassin.ALLOFF(0);
		doctor.ALLOFF(1);

		// Stats for the reset stage must exist before StartEnemy shows the monster.
		EDataSetting();

		knight.DataSetting();
		assassin.DataSetting();
		archer.DataSetting();
		Instance.wizard.DataSetting();
		doctor.DataSetting();

		HealthBarOn(true);

		IdleGameManager.Instance.Label_StagePrint();

		// Hidden first so that StartEnemy re-activates it at x = 1.7 with the new sprites.
		m_MonsterParent.SetActive(false);
		StartEnemy();
		// Stops any running loop before AllAttackStart sets the flags and starts it again.
		StopEnemyAttack();
		AllAttackStart();

	}

	/// <summary>
	/// The same reset as CallCharAllDie, without the sound.
	/// </summary>
	public void StartBokgi()
	{
		BackFlag = true;
		AllAttackStop();

		StartCoroutine(C_CharAllDie());
	}
	// @@@@@@@@@@@@@@@@@@@@@@@@ 특정 스테이지 도달 시 방생 펫 @@@@@@@@@@@@@@@@@@@@@@@@
	private void FreePet()
    {
		// Each listed stage releases one pet. The S, A, W and D pets are skipped once their saved
		// flag is true, while the K pet has no such check.
		if ((int)CSingleton<PlayerData>.Instance.Stage == 151)
        {
			m_PetObj.Stage200FreePetK();
		}
        else if ((int)CSingleton<PlayerData>.Instance.Stage == 301)
        {
			if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("FreeSpetGet") == false)
				m_PetObj.Stage200FreePetS();
		}
        else if ((int)CSingleton<PlayerData>.Instance.Stage == 501)
        {
			if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("FreeApetGet") == false)
				m_PetObj.Stage200FreePetA();
		}
        else if ((int)CSingleton<PlayerData>.Instance.Stage == 801)
        {
			if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("FreeWpetGet") == false)
				m_PetObj.Stage200FreePetW();
		}
        else if ((int)CSingleton<PlayerData>.Instance.Stage == 1201)
        {
			if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("FreeDpetGet") == false)
				m_PetObj.Stage200FreePetD();
		}
	}
	/// <summary>
	/// 0 selects the normal bar and hides the gold frame. 1 selects the wider boss bar with the
	/// frame. Any other value changes nothing.
	/// </summary>
	private void HealthBarlength(ObscuredInt num)
	{
		if(num==0)
		{
			HealthBarBase.SetDimensions(264, 23);
			HealthBar.SetDimensions(258, 18);
			GoldColor.gameObject.SetActive(false);
		}
		else if(num==1) //BossMonster
		{
			HealthBarBase.SetDimensions(350, 23);
			HealthBar.SetDimensions(346, 18);
			GoldColor.gameObject.SetActive(true);
			GoldColor.SetDimensions(356, 29);
		}
	}
	/// <summary>
	/// Stages that are multiples of 10 use the larger boss scale.
	/// </summary>
	private void EnemyScale()
	{
		m_MonsterParent.transform.localScale = (CSingleton<PlayerData>.Instance.Stage % 10 == 0) ? vec3_bossScale : vec3_normalScale;
	}
	private void AllWinPose()
	{
		knight.Winpose();
		assassin.Winpose();
		archer.Winpose();
		wizard.Winpose();
		doctor.Winpose();
	}
	private void AllIdlePos()
	{
		knight.IdlePos();
		assassin.IdlePos();
		archer.IdlePos();
		wizard.IdlePos();
		doctor.IdlePos();
	}

	/// <summary>
	/// Moves the monster to world z = -2, closer to the camera, or back to 0.
	/// </summary>
	public void EnemySpotlight(ObscuredBool flag)
	{
		// 몬스터 오브젝트 앞당기기
		Vector3 temp = m_MonsterParent.transform.position;

		if(flag == true)
		{
			temp.z = -2;
			m_MonsterParent.transform.position = temp;
		}
		else
		{
			temp.z = 0;
			m_MonsterParent.transform.position = temp;
		}
	}
	public void EnemyDelete()
	{
		StopCoroutine("C_Sturn");
		m_MonsterParent.SetActive(false);
	}

	/// <summary>
	/// Starts the background, the walk-in and the team walk together. The delay is passed on to
	/// C_EnemyMove.
	/// </summary>
	public void TutoTeamWalk(float delay)
    {
		// @@@@@@@@@@@@@ Start 구문에 넣기 문제 @@@@@@@@@@@@@@@@@@
		TeamAttackStop();
		BGMove.Instance.Move();
		m_Coroutine = StartCoroutine(C_EnemyMove(delay));
		// 팀 걷기
		TeamWalk(true);
	}
	/// <summary>
	/// Counts a stun only when archer.StunFlag() allows it. Every fifth stun in a row gets the long
	/// version in C_Sturn.
	/// </summary>
	public void Stun()
	{
		if (!EnemyLive || BackFlag)
			return;

		if (archer.StunFlag())
		{
			StunCnt += 1;
			StartCoroutine(C_Sturn());
		}
	}
	/// <summary>
	/// Stops the strike loop and shows a red-tinted, shifted body. A fifth stun holds for 5 s and
	/// then strikes sooner, after 0.5–1.7 s; other stuns hold for 0.13 s. Afterwards the normal
	/// look returns at (1.7, 1.5).
	/// </summary>
	private IEnumerator C_Sturn()
	{
		m_MonsterOaura.SetActive(m_Special == true ? true : false);
		stopC_loop();
		ArcSturn = true;
		StopCoroutine(C_HitAni());
		m_MonsterImage1.gameObject.SetActive(false);
		m_MonsterImage2.gameObject.SetActive(true);
		m_MonsterImage2.color = new Color(1f, 0.56f, 0.56f, 1f);

		vec3_pos2.x = 1.8f;
		vec3_pos2.y = 1.52f;
		vec3_pos2.z = m_MonsterParent.transform.localPosition.z;
		m_MonsterParent.transform.localPosition = vec3_pos2;


		if (StunCnt == 5)
		{
			StunCnt = 0;
			yield return new WaitForSeconds(5);
			ArcSturn = false;
			EAttackSpeed = UnityEngine.Random.Range(0.5f, 1.7f);
			startC_loop();
		}
		else
		{
			yield return new WaitForSeconds(0.13f);
			ArcSturn = false;
			startC_loop();
		}

		m_MonsterImage1.gameObject.SetActive(true);
		m_MonsterImage2.gameObject.SetActive(false);
		m_MonsterImage2.color = Color.white;

		vec3_pos2.x = 1.7f;
		vec3_pos2.y = 1.5f;
		vec3_pos2.z = m_MonsterParent.transform.localPosition.z;
		m_MonsterParent.transform.localPosition = vec3_pos2;
	}

	// 스테이지에 따른 몬스터 희귀 확률
	private ObscuredBool ChoiceRare(ObscuredInt stage)
	{
		// Boss stages never get a special monster.
		if (stage % 10 == 0)
            return false;

		// The roll is normally uniform over 0–100. A one-time hunting flag, on a K37-chance
		// success, shrinks the range to 49.9, which roughly doubles every chance below. The flag
		// is cleared either way.
		ObscuredFloat NomalMonsterRare = 100;

		if (CSingleton<DataManager>.Instance.m_KillSpecialMonster)
		{
			// 특수 몬스터 헌팅
			// 한번만 사용 가능
			ObscuredInt temp = UnityEngine.Random.Range(0, 100);
			if (temp < AccAbility.Instance.Get_Ability("K", 37) * 100f)
				NomalMonsterRare = 49.9f;

			CSingleton<DataManager>.Instance.m_KillSpecialMonster = false;
		}
		ObscuredFloat RanNum = UnityEngine.Random.Range(0f, NomalMonsterRare);


		// Special monsters appear only after stage 10.
		if (stage > 10)
		{
			// 특수 몬스터 정보들 (1,2,3,4는 10스테이지 나오기전 적용, 5,6은 10스테이지 이후부터 적용 - 10스테이지가 아닌 경우 아래에서 계산)
			// 레인보우 지니 - 1%	최초 출현 : 10스테이지부터
			if (RanNum < 1f)
			{
				// Roll below 1 gives a 1% chance: EnemyNumber 9, boosted with weight set 5, which
				// also multiplies gold by 5.
				CSingleton<PlayerData>.Instance.EnemyNumber = 9;
				SuperRareMonster(5);
				return true;
			}

			// 황금(주니)슬라임 - 5%	최초 출현 : 30스테이지부터
			else if (RanNum < 6f)
			{
				// A roll in 1–6 gives EnemyNumber 13 only while JackpotMon is still 0. Otherwise
				// nothing returns here, and the stage-window checks below may still match.
				if (CSingleton<PlayerData>.Instance.JackpotMon < 1)
				{
					CSingleton<PlayerData>.Instance.JackpotMon = 1;
					CSingleton<PlayerData>.Instance.EnemyNumber = 13;
					SuperRareMonster(3);
					return true;
				}
			}

			// 10스테이지 이후 특수 몬스터들 (6은 위에서 가져옴)
			else if (5f <= RanNum && RanNum < 6.0500001f)
			{
				// The later ranges: 6–6.05 gives 12, 6.05–6.13 gives 11, 6.13–6.23 gives 10,
				// 6.23–6.28 gives 15, and after stage 100, up to 6.38 gives 14.
				CSingleton<PlayerData>.Instance.EnemyNumber = 12;
				SuperRareMonster(3);
				return true;
			}
			else if (6.05f <= RanNum && RanNum < 6.13f)
			{
				CSingleton<PlayerData>.Instance.EnemyNumber = 11;
				SuperRareMonster(2);
				return true;
			}
			else if (6.13f <= RanNum && RanNum < 6.23f)
			{
				CSingleton<PlayerData>.Instance.EnemyNumber = 10;
				SuperRareMonster(1);
				return true;
			}
			else if (6.23 <= RanNum && RanNum < 6.28)
			{
				CSingleton<PlayerData>.Instance.EnemyNumber = 15;
				SuperRareMonster(6);
				return true;
			}
			else if(stage > 100 && RanNum < 6.38)
            {
				CSingleton<PlayerData>.Instance.EnemyNumber = 14;
				SuperRareMonster(6);
				return true;
			}
			// In the last nine stages of each listed hundred, any roll below 6.38 + k that was not
			// claimed above gives a fixed number. At stage 95, for example, a roll of 10 gives
			// EnemyNumber 1. Stages outside every window return false.
			if (stage > 90 && stage <= 99)
			{
				if (RanNum < 6.38 + 7)			// 1%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 1;
					return true;
				}
			}
			else if (stage > 290 && stage <= 299)
			{
				if (RanNum < 6.38 + 9)			// 빛나는샤이닝슬라임        2%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 2;
					return true;
				}
			}
			else if (stage > 590 && stage <= 599)
			{
				if (RanNum < 6.38 + 12)          // 에어리얼바이쿤    3%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 3;
					return true;
				}
			}
			else if (stage > 790 && stage <= 799)
			{
				if (RanNum < 6.38 + 15)          // 스파클바이쿤      3%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 4;
					return true;
				}
			}
			else if (stage > 1090 && stage <= 1099)
			{
				if (RanNum < 6.38 + 16)           // 슈퍼골드슬라임     1%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 5;
					return true;
				}
			}
			else if (stage > 1290 && stage <= 1299)
			{
				if (RanNum < 6.38 + 17)          //   진짜맘슬라임     1%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 6;
					return true;
				}
			}
			else if (stage > 1590 && stage <= 1599)
			{
				if (RanNum < 6.38 + 18)          //  사파이어버터플     1%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 7;
					return true;
				}
			}
			else if (stage > 1790 && stage <= 1799)
			{
				if (RanNum < 6.38 + 19)          //   히든슬라임         1%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 8;
					return true;
				}
			}
			else if (stage > 3090 && stage <= 3099)
			{
				if (RanNum < 6.38 + 26)			// 대장장이몹		1%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 16;
					return true;
				}
			}
			else if (stage > 4090 && stage <= 4099)
			{
				if (RanNum < 6.38 + 27)       // 홈런코끼리		1%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 17;
					return true;
				}
			}
			else if (stage > 3290 && stage <= 3299)  // 퀘스트 : 세계 여행
			{
				if (RanNum < 6.38 + 29)			// 탐험가몹			1%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 18;
					return true;
				}
			}
			else if (stage > 4290 && stage <= 4299)
			{
				if (RanNum < 6.38 + 30)			// 트루맘			1%
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 19;
					return true;
				}
			}
			else if (stage > 3590 && stage <= 3599)
			{
				if (RanNum < 6.38 + 33)			// Black 호텔 <----------- 
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 20;
					return true;
				}
			}
			else if (stage > 4590 && stage <= 4599)
			{
				if (RanNum < 6.38 + 34)			// 트루 매니저
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 21;
					return true;
				}
			}
			else if (stage > 3790 && stage <= 3799)
			{
				if (RanNum < 6.38 + 37)			// 실력자의 유물인줘. <-----------------
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 22;
					return true;
				}
			}
			else if (stage > 4790 && stage <= 4799)
			{
				if (RanNum < 6.38 + 38)			// 여신의 수호자
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 23;
					return true;
				}
			}
			else if (stage > 7090 && stage <= 7099)
			{
				if (RanNum < 6.38 + 45)			// X+F
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 24;
					return true;
				}
			}
			else if (stage > 8090 && stage <= 8099)
			{
				if (RanNum < 6.38 + 46)			// 마파이
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 25;
					return true;
				}
			}
			else if (stage > 7290 && stage <= 7299)
			{
				if (RanNum < 6.38 + 47)			// 아몬드블루터프
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 26;
					return true;
				}
			}
			else if (stage > 8290 && stage <= 8299)
			{
				if (RanNum < 6.38 + 48)			// 바니플로라
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 27;
					return true;
				}
			}
			else if (stage > 7590 && stage <= 7599)
			{
				if (RanNum < 6.38 + 49)			// 세인트로저
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 28;
					return true;
				}
			}
			else if (stage > 8590 && stage <= 8599)
			{
				if (RanNum < 6.38 + 50)	// 가디언제로
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 29;
					return true;
				}
			}
			else if (stage > 7790 && stage <= 7799)
			{
				if (RanNum < 6.38 + 53)
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 30;
					return true;
				}
			}
			else if (stage > 8790 && stage <= 8799)
			{
				if (RanNum < 6.38 + 54)
				{
					CSingleton<PlayerData>.Instance.EnemyNumber = 31;
					return true;
				}
			}
			else
				return false;
		}

		return false;
	}
	//   몬스터 결정(stageInt)
	//---------------------------                
	// @@@@@@@@@@@@@@@@@@@@@@@@ 몬스터 선택 영역 @@@@@@@@@@@@@@@@@@@@@@@@@
	public void Monsterselect(float posX)
	{
		// 몬스터 중복 방지
		if (m_MonsterParent != null)
		{
			m_MonsterParent.SetActive(false);
		}

		// Always rolls a normal EnemyNumber first. ChoiceRare then overwrites it if a special
		// monster wins.
		NormalMonsterSelect();

		ObscuredInt stage = CSingleton<PlayerData>.Instance.Stage;
		ObscuredString _mpath = "Image/Monster/";

		if (!ChoiceRare(stage))
		{
			// ===== normal 디테일 선택 영역 -> normalmonster table 로 변경 ====
			// 최초 스테이지 등장 몬스터 번호
			m_DropedItem.CatalystNum = 0;

			m_DropedItem.MonsetNum = m_NormalMonsterNoList[CSingleton<PlayerData>.Instance.EnemyNumber];
			m_DropedItem.SetName(m_DropedItem.MonsetNum, false);

			_mpath = _mpath + "normal/";

			_mpath = _mpath + GameDataManager.GetNormalMonsterBySysNo(m_NormalMonsterNoList[CSingleton<PlayerData>.Instance.EnemyNumber]).NO.ToString();

			m_Special = false;
		}
		// 특수 몬스터 선택 영역
		else
		{
			// A special monster's catalyst number equals its special number, while normal monsters
			// use 0.
			m_DropedItem.CatalystNum = CSingleton<PlayerData>.Instance.EnemyNumber;

			// Special numbers start at 1, so 1 is subtracted to index the 31-entry list.
			m_DropedItem.MonsetNum = m_SpecialMonsterPathList[CSingleton<PlayerData>.Instance.EnemyNumber - 1];
			m_DropedItem.SetName(m_DropedItem.MonsetNum, true);

			_mpath = _mpath + "special/";

			_mpath = _mpath + GameDataManager.GetSpecialMonsterBySysNo(m_SpecialMonsterPathList[CSingleton<PlayerData>.Instance.EnemyNumber - 1]).NO.ToString();

			m_Special = true;
			// 업적 - 특수 몬스터
			GameDataManager.GoogleAchivement(12);
		}
		m_MonsterImage1.sprite = Resources.Load(_mpath + "a", typeof(Sprite)) as Sprite;
		m_MonsterImage2.sprite = Resources.Load(_mpath + "b", typeof(Sprite)) as Sprite;

		// 새로운 몬스터 등장
		// 기본값 1.7f
		vec3_pos = m_MonsterParent.transform.localPosition;
		// The caller picks the x position: 6.5 when spawning for a walk-in.
		vec3_pos.x = posX;
		m_MonsterParent.transform.localPosition = vec3_pos;
		MonsterAppear();
		CurseOn();
		EnemyScale();
	}
	private void MonsterAppear() // 몬스터 등장
	{
		m_MonsterOaura.SetActive(m_Special == true ? true : false);
		m_MonsterImage1.gameObject.SetActive(true);
		m_MonsterImage2.gameObject.SetActive(false);

		m_MonsterParent.SetActive(true);

	}
	// 특수몬스터 이름
	public void CallLabel_EName(ObscuredString _str)
	{
		Label_EName.text = _str;
	}
	/// <summary>
	/// Multiplies the stats that EDataSetting just computed and rounds them down. For example, 1000
	/// health with set 6 becomes 3100. Set 4 shares set 3's weights, and any other idx leaves both
	/// weights 0, so attack and health become zero.
	/// </summary>
	private void SuperRareMonster(ObscuredInt idx)
	{
		ObscuredFloat powerWeight = 0, healthWeight = 0;

		switch (idx) // 초기화
		{
			case 1: // 샤이닝슬라임 +레인보우슬라임
				powerWeight = 1.26f;
				healthWeight = 1.9f;
				break;
			case 2: // 주니슬라임 +에어리얼 +스파클
				powerWeight = 1.32f;
				healthWeight = 2.4f;
				break;
			case 3: // 골드슬라임 +슈퍼골드 +꼬마주니 +홈런 +황금슬라임
			case 4:
				powerWeight = 1.26f;
				healthWeight = 4f;
				break;
			case 5: // 레인보우 슬라임
				powerWeight = 1.2f;
				healthWeight = 1.5f;
				break;
			case 6:
				powerWeight = 1.4f;
				healthWeight = 3.1f;
				break;
		}

		EAttackPower *= powerWeight;
		EAttackPower = Math.Floor(EAttackPower);

		EHealth *= healthWeight;
		EHealth = Math.Floor(EHealth);

		// Full health is raised too, so the bar still starts full.
		fullHealth = EHealth;

		PrintHealth(EHealth);

		if(idx == 5) // 레인보우 슬라임일 경우 골드 5배
        {
			GoldValue *= 5;
		}
	}
	// 노멀 몬스터 선택
	public void NormalMonsterSelect()
	{
		// Maps the stage to a window of the normal list and picks a random index in it. Stages
		// from 5001 to 30000 are folded back by 5000s, and 30001–40000 by 30000.
		ObscuredInt repeat = 11, breakpoint = 500, stage = CSingleton<PlayerData>.Instance.Stage;

        if (stage > 5000 && stage <= 10000)
        {
			stage = stage - 5000;
		}
        else if(stage > 10000 && stage <= 15000)
        {
			stage = stage - 10000;
		}
		else if (stage > 15000 && stage <= 20000)
		{
			stage = stage - 15000;
		}
		else if (stage > 20000 && stage <= 25000)
		{
			stage = stage - 20000;
		}
		else if (stage > 25000 && stage <= 30000)
		{
			stage = stage - 25000;
		}
		else if (stage > 30000 && stage <= 40000)
		{
			stage = stage - 30000;
		}
		// Each block of 500 stages moves the window. Up to stage 1500 a block is 11 entries wide,
		// and beyond that 13.
		ObscuredInt rank = stage / breakpoint, value = 0;

		// 50단위 제작
		if (stage <= 1500)
		{
			// 0수부터 776 테이블
			if (stage % breakpoint == 0)
				rank = rank - 1;

			// Example for stage 1200: rank 2 gives value 22, and mod = 200 / 50 = 4 gives plus 7,
			// so the index is 22–28.
			value = rank * repeat;
		}
		// goblin 패치 = 50단위에 2마리씩 랜덤 출현
		else
		{
			if (stage % breakpoint == 0)
				rank = rank - 1;

			// Example for stage 1800: 33 + 0 × 13 = 33, and mod 6 gives plus 9, so the index is
			// 33–41.
			value = 3 * repeat + (rank - 3) * (repeat + 2);
		}

		ObscuredInt mod = (stage % breakpoint / 50);
		ObscuredInt plus = 0;

		if (0 <= mod && mod < 4)
			plus = 5;
		else if (4 <= mod && mod < 6)
			plus = 7;
		else if (6 <= mod && mod < 8)
			plus = 9;
        else if(stage <= 1500)
        {
			plus = 11;
        }
        else
        {
			plus = 13;
        }
		// Random.Range with integers excludes the maximum, so the index runs from value up to
		// value + plus − 1.
		CSingleton<PlayerData>.Instance.EnemyNumber = UnityEngine.Random.Range(value, value + plus);

		// Stage 0 gives rank −1 and a negative range, which this clamps to 0.
		if(CSingleton<PlayerData>.Instance.EnemyNumber < 0)
        {
			CSingleton<PlayerData>.Instance.EnemyNumber = 0;
        }
	}
	// 베스트 스테이지  체크
	private void BestStage()
	{
		// Copies the previous best to the mission data before the best is updated.
		CSingleton<DataManager>.Instance.BestStageForMissions = CSingleton<PlayerData>.Instance.BestStage;
		if (CSingleton<PlayerData>.Instance.BestStage < CSingleton<PlayerData>.Instance.Stage)
		{
			// A new best checks the free armor reward and, when the network is reachable, reports
			// the stage to leaderboard 1.
			CSingleton<PlayerData>.Instance.BestStage = CSingleton<PlayerData>.Instance.Stage;
			FreeCheck.Instance.FreeKArmor();
			//위 메서드에서 제한 스테이지가 넘어가면 여신의 갑옷을 지급시킴
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				GPGSManager.Instance.ReportScore(CSingleton<PlayerData>.Instance.Stage, 1); // 순위표 리포트 1 : 일반 스테이지
			}
		}

		if (CSingleton<PlayerData>.Instance.BestStage > 0)
		{
			//다이내믹 초이스 10 + AD_COMP 30
			if (CSingleton<PlayerData>.Instance.BestStage == 1 || CSingleton<PlayerData>.Instance.BestStage == 100 || CSingleton<PlayerData>.Instance.BestStage == 300 || CSingleton<PlayerData>.Instance.BestStage == 600 || CSingleton<PlayerData>.Instance.BestStage == 1000)
			{
				TapjoyUnity.Tapjoy.TrackEvent("Stage", "Stage" + CSingleton<PlayerData>.Instance.BestStage, 1);
				IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("StageClear", "Stage" + CSingleton<PlayerData>.Instance.BestStage);
			}
		}
	} // BestStage

	public void CallOthetDJ()
	{
		SoundGM.Instance.CallSound_1();
		AllAttackStop();
		MemoryPool.Instance.WhiteOn();
	}

	/// <summary>
	/// Recomputes power, health and the level label of all five heroes, in that order.
	/// </summary>
	public void AllInitPower()
	{
		knight.InitPower();
		assassin.InitPower();
		archer.InitPower();
		wizard.InitPower();
		doctor.InitPower();

		knight.InitHealth();
		assassin.InitHealth();
		archer.InitHealth();
		wizard.InitHealth();
		doctor.InitHealth();

		knight.PrintLV();
		assassin.PrintLV();
		archer.PrintLV();
		wizard.PrintLV();
		doctor.PrintLV();
	}
	public void AllInitPower2()
    {
		knight.InitPower2();
		assassin.InitPower2();
		archer.InitPower2();
		wizard.InitPower2();
		doctor.InitPower2();
	}
	public void AllInitHealth2()
    {
		knight.InitHealth2();
		assassin.InitHealth2();
		archer.InitHealth2();
		wizard.InitHealth2();
		doctor.InitHealth2();
	}
	/// <summary>
	/// Clearing EnemyAF also makes a loop that is still running exit on its next check.
	/// </summary>
	private void stopC_loop() // 모두 공격 중지
	{
		EnemyAF = false;
		StopCoroutine("C_loop");
	}
	/// <summary>
	/// Stops the loop but leaves EnemyAF unchanged.
	/// </summary>
	public void StopEnemyAttack() // 적만 중지
	{
		StopCoroutine("C_loop");
	}
	/// <summary>
	/// Stops any running copy first, so at most one C_loop runs.
	/// </summary>
	public void startC_loop()
	{
		EnemyAF = true;
		StopCoroutine("C_loop");
		StartCoroutine("C_loop");
	}

	// 저주사용시 활성화
	public void CurseOn()
	{
		if (CSingleton<PlayerData>.Instance.WpetSkill)
		{
			StartCoroutine(C_CurseOn());
		}

		else
			m_Curse.SetActive(false);
	}
	//@@@@@@@@@@@@@@@@몬스터 스킨 붙이기@@@@@@@@@@@@@@@@@@@
	private IEnumerator C_CurseOn()
    {
        // Waits until the monster root exists before attaching the overlay to it.
        while (m_MonsterParent == null)
        {
			yield return null;
        }
		//Monster 저주 명암이미지 활성화
		m_Curse.SetActive(true);
		// Re-parented to the monster so the overlay moves and scales with it.
		m_Curse.transform.parent = m_MonsterParent.transform;
		m_Curse.transform.localScale = new Vector2(1f, 1f);
		m_Curse.transform.localPosition = new Vector2(0f, 0.5f);
	}
	//@@@@@@@@@@ 파일 불러오기 용@@@@@@@@@@@
	public ObscuredDouble GetEHP()
    {
		return EHealth;
    }
	/// <summary>
	/// Restores saved health only when it is above 0 and no higher than full health. Otherwise
	/// current health is kept. The bar refreshes in both cases.
	/// </summary>
	public void SetEHP(ObscuredDouble hp)
    {
        if (fullHealth >= hp)
        {
            if (hp != 0)
            {
				EHealth = hp;
            }
        }

		ObscuredDouble temp1 = EHealth / fullHealth;
		HealthBar.fillAmount = (float)(double)temp1;
		PrintHealth(EHealth);
	}

	/// <summary>
	/// Only x is changed. y and z come from the last vec3_pos stored by StartEnemy, Monsterselect
	/// or C_EnemyMove.
	/// </summary>
	public void MonsterPosition(float value)
    {
		vec3_pos.x = value;
		m_MonsterParent.transform.localPosition = vec3_pos;
	}

	/// <summary>
	/// Cancels only the walk-in stored by TutoTeamWalk or C_ChangeEnemy, and clears the reference
	/// so a second call does nothing.
	/// </summary>
	public void Stop_Coroutine()
	{
		if (m_Coroutine != null)
		{
			StopCoroutine(m_Coroutine);
			m_Coroutine = null;
		}
	}
}
