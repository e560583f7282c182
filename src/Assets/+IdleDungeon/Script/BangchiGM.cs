/*
 * Runs the Bangchi dungeon mode as a scene singleton: it restores or clears dungeon UI at Start,
 * counts stage clears into three progress sliders that grant diamonds, honor and keys, and
 * switches between start, play and end states. ChangeState drives the transitions, swapping the
 * player's stage and character powers with copies kept in DataManager and, on end, crediting the
 * run's rewards through GameEnd. Progress lives in DataManager fields (BangchiEnded,
 * m_BangchiKingOpen, m_Local_Mission1-3, m_Local_Dia/Honor/Key), so it survives this component.
 * Clear must be called once per cleared stage while the dungeon is open for counters and rewards
 * to advance.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class BangchiGM : MonoBehaviour {

	private ItemTimer m_Timer = new ItemTimer();

	/// <summary>
	/// Shows the best dungeon stage, written by PrintMaxStage as BangchiMaxStage + 1.
	/// </summary>
	public UILabel m_MaxStage;
	public GameObject m_Stagebase;

	/// <summary>
	/// These three arrays are parallel by index: 0 is the diamond track (every STAGE_DIA clears), 1
	/// the honor track (STAGE_HONOR), 2 the key track (STAGE_KEY).
	/// </summary>
	public UILabel[] m_Item_title;
	public UILabel[] m_RewardLabels;
	public UISlider[] m_Item_Slider;

	/// <summary>
	/// After ChangeState exactly one of these two currency panels is active: the Bangchi one only
	/// in the play state.
	/// </summary>
	public GameObject m_Main_gold_dia_honor;
	public GameObject m_Bangchi_gold_dia_honor;

	public UILabel m_Dia;
	public UILabel m_Honor;
	public UILabel m_Key;

	/// <summary>
	/// Diamond and honor popup labels, switched on one after another by FontDia and FontHonor.
	/// </summary>
	public UILabel[] m_FontDia;
	public UILabel[] m_FontHonor;
	public UILabel m_FontKey;

	public UILabel m_RemainLabel;
	/// <summary>
	/// While true, Load_data drops the exit callback; ChangeState clears it for every state except
	/// play.
	/// </summary>
	private ObscuredBool m_Lockbtn = false;
	private Coroutine m_Coroutine;

	private static BangchiGM instance = null;

	private int ClearCount;
	/// <summary>
	/// Between Clear and PrintTitle these hold how many full thresholds have passed; PrintTitle
	/// overwrites them with the next threshold to show.
	/// </summary>
	private int m_10stage;
	private int m_50stage;
	private int m_100stage;

	/// <summary>
	/// Clears needed to fill each slider once.
	/// </summary>
	ObscuredInt STAGE_DIA = 10;
	ObscuredInt STAGE_HONOR = 50;
	ObscuredInt STAGE_KEY = 100;

	/// <summary>
	/// Per-fill rewards; both are doubled while GetCurrentEvent(1) is true.
	/// </summary>
	ObscuredInt REWARD_DIA = 10;
	ObscuredInt REWARD_HONOR = 5;

	public GameObject m_BackBtn;
	public GameObject m_SpecialAttend;

	private RelicKeyCalculate RelicCalcul;

	/// <summary>
	/// Set in Awake, so it is null until this component has woken.
	/// </summary>
	public static BangchiGM Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public UILabel m_StageLabel;

	void Start()
	{
		// PlayCheck must come first: it sets m_BangchiKingOpen, which Btn_Setting reads to relabel
		// the exit button.
		PlayCheck();
		PrintMaxStage();
		PrintTitle();
		Print_and_Reward();

		Btn_Setting();
		m_StageLabel.text = CSingleton<StringManager>.Instance.GetString("str_bangchi_dungeon_stage");
	}

	private void PlayCheck()
	{
		// 던전중
		m_Bangchi_gold_dia_honor.SetActive(false);
		// BangchiEnded 1 is the play state, so a run in progress is restored: dungeon panels on,
		// back and attend buttons off, pet skills re-enabled.
		if (CSingleton<DataManager>.Instance.BangchiEnded == 1)
		{
			CSingleton<DataManager>.Instance.m_BangchiKingOpen = true;
			IdleGameManager.Instance.Label_StagePrint();
			m_BackBtn.SetActive(false);
			m_SpecialAttend.SetActive(false);
			Print_print();
			PrintMaxStage();
			m_Bangchi_gold_dia_honor.SetActive(CSingleton<DataManager>.Instance.m_BangchiKingOpen == true ? true : false);
			m_Main_gold_dia_honor.SetActive(false);
			PetskillOn();
			SoundGM.Instance.CallBmgNormal();
			BGMove.Instance.BGChange();
			m_Stagebase.SetActive(true);
			ItemIcon.Instance.Hide();
            
            // Sliders are refilled from the saved counters 0.15 seconds later, after Exception has
            // cleared any that showed full.
            StartCoroutine(C_Delay());
			m_DungeonContent.SetActive(true);
			Exception();

			if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
			{
				Tutorial.Instance.Go_Menu_Dunjeon();
			}
		}
		// Exception
		else if (CSingleton<DataManager>.Instance.BangchiEnded < 1)
		{
			// State 0 (or below) starts clean by zeroing all three clear counters; BangchiEnded 2
			// takes neither branch and leaves the UI as set in the scene.
			Exception();
			CSingleton<DataManager>.Instance.m_Local_Mission1 = 0;
			CSingleton<DataManager>.Instance.m_Local_Mission2 = 0;
			CSingleton<DataManager>.Instance.m_Local_Mission3 = 0;
		}
	}

	private void PrintMaxStage()
	{
		// Adds 1 for display and formats with "n0", so 1234 shows with a group separator.
		ObscuredInt abc = CSingleton<DataManager>.Instance.BangchiMaxStage + 1;
		m_MaxStage.text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.GetString("str_dungeon_bangchi_maxstage"), " ", abc.ToString("n0"));
	}

	/// <summary>
	/// Empties any slider already at or above 1 so a track never shows as full on entry.
	/// </summary>
	private void Exception()
	{
		if (m_Item_Slider[0].value >= 1f)
		{
			m_Item_Slider[0].value = 0f;
		}

		if (m_Item_Slider[1].value >= 1f)
		{
			m_Item_Slider[1].value = 0f;
		}

		if (m_Item_Slider[2].value >= 1f)
		{
			m_Item_Slider[2].value = 0f;
		}
	}

    private IEnumerator C_Delay()
	{
		yield return new WaitForSeconds(0.15f);
		Print_Local_Mission();
	}

	[SerializeField]
	private GameObject m_DungeonContent;

	public void Btn_Setting() 
	{
		// Exit label text only changes when the dungeon is open; otherwise the label keeps its
		// current text.
		ObscuredInt NowValue = ServerBrigde.Instance.GetCurrentBangchiVar();

		if( CSingleton<DataManager>.Instance.m_BangchiKingOpen)
		{
			m_RemainLabel.text = CSingleton<StringManager>.Instance.GetString("str_exit");
		}
	}

	/// <summary>
	/// Does nothing unless the dungeon is open; confirming asks Load_data to run ChangeState(2),
	/// while No and the close action only hide the popup.
	/// </summary>
	public void OnClickBtn()
	{
		if (CSingleton<DataManager>.Instance.m_BangchiKingOpen == true)
		{
			IdleGameManager.Instance.cpopup.SetBtnLabel(CSingleton<StringManager>.Instance.GetString("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString("popup_btn_no"), string.Empty);
			IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_dungeon_bangchi_exit"),
				() =>
				{
					IdleGameManager.Instance.cpopup.Hide();
					Load_data(()=>
						{
							StartCoroutine(ChangeState(2));
						});
				},
				() => {
					IdleGameManager.Instance.cpopup.Hide();
				},
				null,
				() => {
					IdleGameManager.Instance.cpopup.Hide();
				});
		}
	}

	public void OnClickDetailBtn()
	{
		DungeonDetailManager.Instance.Init(DungeonDetailManager.DungeonType.BANGCHIKING);
	}

	//idx 0:start 1:play 2:end
	public IEnumerator ChangeState(ObscuredInt idx)
	{
		// The spinner stays up until Enemy.EnemyLive becomes true, so this coroutine blocks until
		// the enemy side reports live.
		LoadingSpinManager.Instance.Show();
		while (!Enemy.Instance.EnemyLive)
		{
			yield return null;
		}

		// The dungeon counts as open only in state 1; the new state is stored in BangchiEnded so
		// PlayCheck can restore it on the next Start.
		CSingleton<DataManager>.Instance.m_BangchiKingOpen = (idx == 1 ? true : false);
		CSingleton<DataManager>.Instance.BangchiEnded = idx;

		// The dungeon list view is rebuilt for states 0 and 2, not for play.
		if( 1<idx || idx<1 )
			DungeonManager.Instance.ResetListView();

		Btn_Setting();
		LoadingSpinManager.Instance.Hide();
		Enemy.Instance.EnemyLive = false;
		Enemy.Instance.AllAttackStop();
		Enemy.Instance.Stop_Coroutine();
		Enemy.Instance.TeamWalk(false);
		Menu.Instance.DataSave();
		BGMove.Instance.MoveStop();
		MemoryPool.Instance.WhiteOn();
		// Combat is stopped and data saved before the 2.5 second pause, so the saved state is the
		// one before the switch.
		yield return new WaitForSeconds(2.5f);

		m_BackBtn.SetActive((idx == 1 ? false : true));
		// The special attend button stays hidden once either AttendValue or AcquireValue reaches
		// 7, whatever the state.
		if (CSingleton<PlayerData>.Instance.AttendValue >= 7.0 || CSingleton<PlayerData>.Instance.AcquireValue >= 7.0)
		{
			m_SpecialAttend.SetActive(false);
		}
		else
		{
			m_SpecialAttend.SetActive((idx == 1 ? false : true));
		}

		m_Bangchi_gold_dia_honor.SetActive((idx == 1 ? true : false));
		m_Main_gold_dia_honor.SetActive((idx == 1 ? false : true));

		if (idx == 1)
		{
			IdleGameManager.Instance.AllBtnLock(false);
			Print_print();
			PrintMaxStage();
			PetskillOn();
		}

		else
		{
			m_Lockbtn = false;
		}

		SoundGM.Instance.CallBmgNormal();
		Enemy.Instance.EnemyDelete();
		BGMove.Instance.BGChange();
		m_Stagebase.SetActive((idx == 1 ? true : false));

		if (idx == 1)
		{
			ItemIcon.Instance.Hide();
		}
		else
		{
			ItemIcon.Instance.Show();
		}

		IdleGameManager.Instance.Label_StagePrint();

		// Every party member is revived and put in a fixed idle or die effect before new data is
		// loaded, so none keeps its old-state pose.
		Enemy.Instance.knight.Revival(false);
		Enemy.Instance.archer.Revival(false);
		Enemy.Instance.wizard.Revival(false);
		Enemy.Instance.assassin.Revival(false);
		Enemy.Instance.doctor.Revival(false);

		Enemy.Instance.TeamAttackStop();
		Enemy.Instance.knight.ALLOFF((int)Character.Eff.DIE);
		Enemy.Instance.archer.ALLOFF((int)Character.Eff.DIE);
		Enemy.Instance.wizard.ALLOFF((int)Character.Eff.ATTACK_IDLE);
		Enemy.Instance.assassin.ALLOFF((int)Character.Eff.DIE);
		Enemy.Instance.doctor.ALLOFF((int)Character.Eff.HEAL_IDLE);

		// State 2 puts back the main-game stage and powers that Save_data stored; this must happen
		// before the GameEnd callback resets those stored copies to 1.
		if (idx >1)
		{
			m_DungeonContent.SetActive(false);
			
			CSingleton<PlayerData>.Instance.Stage = CSingleton<DataManager>.Instance.BangchiStage;

			CSingleton<PlayerData>.Instance.KPower = CSingleton<DataManager>.Instance.BKnight;
			CSingleton<PlayerData>.Instance.SPower = CSingleton<DataManager>.Instance.BAssassin;
			CSingleton<PlayerData>.Instance.APower = CSingleton<DataManager>.Instance.BArcher;
			CSingleton<PlayerData>.Instance.WPower = CSingleton<DataManager>.Instance.BWizard;
			CSingleton<PlayerData>.Instance.DPower = CSingleton<DataManager>.Instance.BDoctor;

			//랭킹 보고
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				// The best dungeon stage is reported as a score only when the device has some
				// network reachability; otherwise the report is skipped.
				CSingleton<GPGSManager>.Instance.ReportScore(CSingleton<DataManager>.Instance.BangchiMaxStage, (int)GoogleEventName.MONUMENT_type.BANGCHI);
			}
			
		}
		else
		{
			m_DungeonContent.SetActive(true);
		}

		// Character data is rebuilt after the power restore above, so the party fights with the
		// restored values.
		Enemy.Instance.EDataSetting();
		Enemy.Instance.knight.DataSetting();
		Enemy.Instance.assassin.DataSetting();
		Enemy.Instance.archer.DataSetting();
		Enemy.Instance.wizard.DataSetting();
		Enemy.Instance.doctor.DataSetting();
		Enemy.Instance.Monsterselect(1.7f);
		yield return new WaitForSeconds(1.5f);
		Enemy.Instance.AllAttackStart();
		
		if (idx > 1)
		{
			// GameEnd credits the run's rewards before its callback zeroes the local totals and
			// counters; in the reverse order the rewards would be lost.
			GameEnd(() =>
			{
				Init_Local_Reward();
				PrintTitle();
				Enemy.Instance.EDataSetting();

				if (m_Item_Slider[0].value >= 0f)
				{
					m_Item_Slider[0].value = 0f;
				}

				if (m_Item_Slider[1].value >= 0f)
				{
					m_Item_Slider[1].value = 0f;
				}

				if (m_Item_Slider[2].value >= 0f)
				{
					m_Item_Slider[2].value = 0f;
				}
			});
		}
	}

	/// <summary>
	/// Adds the run's local diamonds, honor and keys to the player and refreshes the labels. If the
	/// restored stage is above 10, a confirm popup shows first and either of its actions runs the
	/// callback; otherwise the callback runs at once.
	/// </summary>
	private void GameEnd(System.Action callback)
	{
		System.Action act_yes = () =>
		{
			if(IdleGameManager.Instance.cpopup._isActive)
			{
				IdleGameManager.Instance.cpopup.Hide();
			}
			if( callback != null )
			{
				callback();
			}
		};

		BGMove.Instance.BGChange();

		CSingleton<PlayerData>.Instance.Dia += CSingleton<DataManager>.Instance.m_Local_Dia;
		CSingleton<PlayerData>.Instance.Honor += CSingleton<DataManager>.Instance.m_Local_Honor;
		CSingleton<PlayerData>.Instance.Key += CSingleton<DataManager>.Instance.m_Local_Key;
		
		IdleGameManager.Instance.Label_Dia_Print();
		IdleGameManager.Instance.Print_Honor();
		IdleGameManager.Instance.Label_Key_Print();

		IdleGameManager.Instance.Label_StagePrint();

		if (CSingleton<PlayerData>.Instance.Stage > 10)
		{
			IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
			IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM,
				CSingleton<StringManager>.Instance.GetString("popup_title_alert"),
				CSingleton<StringManager>.Instance.GetString("str_get_reward"),
				null, null,
				() =>
				{
					act_yes();
				},
				() =>
				{
					act_yes();
				});
		}
		else
		{
			act_yes();
		}
	}

	/// <summary>
	/// Example: Stage 13 gives ClearCount 12; if BangchiMaxStage is below 12 it becomes 11, shown
	/// as 12. Then m_10stage = 11/10 = 1, which PrintTitle turns into the next target 20, while the
	/// 50 and 100 tracks stay at 50 and 100.
	/// </summary>
	public void Clear()
	{
		if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
		{
			ClearCount = CSingleton<PlayerData>.Instance.Stage -1;

			if (CSingleton<DataManager>.Instance.BangchiMaxStage < ClearCount)
			{
				CSingleton<DataManager>.Instance.BangchiMaxStage = ClearCount - 1;
				PrintMaxStage();
			}

			m_10stage = (ClearCount - 1) / STAGE_DIA;
			m_50stage = (ClearCount - 1) / STAGE_HONOR;
			m_100stage = (ClearCount - 1) / STAGE_KEY;

			PrintTitle();

			// Each clear advances all three tracks by one before Print_and_Reward checks them.
			CSingleton<DataManager>.Instance.m_Local_Mission1++;
			CSingleton<DataManager>.Instance.m_Local_Mission2++;
			CSingleton<DataManager>.Instance.m_Local_Mission3++;
			Print_and_Reward();
		}
	}

	/// <summary>
	/// Each slider is counter / threshold. A track at 1 or more pays its reward into the local
	/// totals (doubled under event 1), and RunStart then resets the finished counters.
	/// </summary>
	private void Print_and_Reward()
	{
		// The counter is cast to float before dividing, so 7 clears give 0.7, not integer 0.
		m_Item_Slider[0].value = (float)(ObscuredInt)CSingleton<DataManager>.Instance.m_Local_Mission1 / STAGE_DIA;
		m_Item_Slider[1].value = (float)(ObscuredInt)CSingleton<DataManager>.Instance.m_Local_Mission2 / STAGE_HONOR;
		m_Item_Slider[2].value = (float)(ObscuredInt)CSingleton<DataManager>.Instance.m_Local_Mission3 / STAGE_KEY;

		if (m_Item_Slider[0].value >= 1f)
		{
			ObscuredInt dia = REWARD_DIA;

			if( CSingleton<DataManager>.Instance.GetCurrentEvent(1) )
			{
				dia = dia * 2;
			}

			StartCoroutine(FontDia(dia));
			CSingleton<DataManager>.Instance.m_Local_Dia +=  dia;
			m_Dia.text = CSingleton<DataManager>.Instance.m_Local_Dia.ToString();
		}

		if (m_Item_Slider[1].value >= 1f)
		{

			ObscuredInt honor = REWARD_HONOR;

			if( CSingleton<DataManager>.Instance.GetCurrentEvent(1) )
			{
				honor = honor * 2;
			}

			StartCoroutine(FontHonor(honor));
			CSingleton<DataManager>.Instance.m_Local_Honor += honor;
			m_Honor.text = CSingleton<DataManager>.Instance.m_Local_Honor.ToString();
		}

		if (m_Item_Slider[2].value >= 1f)
		{
			// The key amount comes from ReturnKey rather than a fixed constant, and its label is
			// formatted through abcprint.Calcul.
			ObscuredDouble key = ReturnKey();
			
			if( CSingleton<DataManager>.Instance.GetCurrentEvent(1) )
			{
				key = key * 2;
			}
			
			CSingleton<DataManager>.Instance.m_Local_Key += key;
			m_Key.text = (ObscuredString)IdleGameManager.Instance.abcprint.Calcul(CSingleton<DataManager>.Instance.m_Local_Key);
			FontKey(m_Key.text);
		}

		RunStart();
	}

	/// <summary>
	/// A counter that is a whole multiple of its threshold is reset to 0 and its slider drained; a
	/// counter of 0 also matches, so the drain starts even when nothing was earned.
	/// </summary>
	public void RunStart()
	{
		if( CSingleton<DataManager>.Instance.m_Local_Mission1 % STAGE_DIA == 0f)
		{
			CSingleton<DataManager>.Instance.m_Local_Mission1 = 0;
			StartCoroutine(C_Motion1());
		}

		if( CSingleton<DataManager>.Instance.m_Local_Mission2 % STAGE_HONOR == 0f)
		{
			CSingleton<DataManager>.Instance.m_Local_Mission2 = 0;
			StartCoroutine(C_Motion2());
		}

		if( CSingleton<DataManager>.Instance.m_Local_Mission3 % STAGE_KEY == 0f)
		{
			CSingleton<DataManager>.Instance.m_Local_Mission3 = 0;
			StartCoroutine(C_Motion3());
		}
	}

	/// <summary>
	/// After 0.5 seconds the slider falls from 1 by 1.7 per second, emptying in about 0.6 seconds,
	/// and the loop stops once the value is no longer above 0.
	/// </summary>
	private IEnumerator C_Motion1()
	{
		yield return new WaitForSeconds(0.5f);
		float value1 = 1f;
		while (m_Item_Slider[0].value > 0f)
		{
			value1 -= Time.deltaTime * 1.7f;
			m_Item_Slider[0].value = value1/1f;
			yield return null;
		}
	}

	private IEnumerator C_Motion2()
	{
		yield return new WaitForSeconds(0.5f);
		float value1 = 1f;
		while (m_Item_Slider[1].value > 0f)
		{
			value1 -= Time.deltaTime * 1.7f;
			m_Item_Slider[1].value = value1/1f;
			yield return null;
		}
	}

	private IEnumerator C_Motion3()
	{
		yield return new WaitForSeconds(0.5f);
		float value1 = 1f;
		while (m_Item_Slider[2].value > 0f)
		{
			value1 -= Time.deltaTime * 1.7f;
			m_Item_Slider[2].value = value1/1f;
			yield return null;
		}
	}

	private ObscuredDouble ReturnKey()
	{
		/* relic 사용하는 곳 추가 2016.04.19*/
		if(RelicCalcul == null)
		{
			RelicCalcul =  new RelicKeyCalculate();
		}
		
		// The result is CharInfo.KeyPlus() converted to float and then to double.
		ObscuredDouble GetKey = System.Convert.ToDouble((float)CSingleton<CharInfo>.Instance.KeyPlus());
		return GetKey;
	}

	/// <summary>
	/// Turns the index fields into next targets: an index of 1 on the diamond track becomes
	/// (1+1)*10 = 20. Called again without a fresh index, it would move the target further, so
	/// every call must follow Clear or Init_Local_Reward.
	/// </summary>
	private void PrintTitle()
	{
		m_10stage = (m_10stage +1) * STAGE_DIA;
		m_50stage = (m_50stage +1) * STAGE_HONOR;
		m_100stage = (m_100stage +1) * STAGE_KEY;
		ObscuredString addStr = CSingleton<StringManager>.Instance.GetString("str_dungeon_bangchi_stageclear");
		m_Item_title[0].text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.AddComma(m_10stage), addStr);
		m_Item_title[1].text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.AddComma(m_50stage), addStr);
		m_Item_title[2].text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.AddComma(m_100stage), addStr);

		ObscuredInt dia = REWARD_DIA;
		ObscuredInt honor = REWARD_HONOR;
		
		if( CSingleton<DataManager>.Instance.GetCurrentEvent(1) )
		{
			dia = dia * 2;
			honor = honor * 2;
		}
		
		m_RewardLabels[0].text = CSingleton<StringManager>.Instance.Concat("X ", dia.ToString());
		m_RewardLabels[1].text = CSingleton<StringManager>.Instance.Concat("X ", honor.ToString());
		// The key track shows "Stage" instead of an amount because its reward varies.
		m_RewardLabels[2].text = "Stage";
	}

	/// <summary>
	/// Resets the stored stage, the stored powers, the local reward totals and the counters for the
	/// next run; the index fields go to 0 so that PrintTitle shows 10, 50 and 100.
	/// </summary>
	private void Init_Local_Reward()
	{
		CSingleton<DataManager>.Instance.BangchiStage = 1;

		CSingleton<DataManager>.Instance.BKnight = 1;
		CSingleton<DataManager>.Instance.BAssassin = 1;
		CSingleton<DataManager>.Instance.BArcher = 1;
		CSingleton<DataManager>.Instance.BWizard = 1;
		CSingleton<DataManager>.Instance.BDoctor = 1;

		CSingleton<DataManager>.Instance.m_Local_Dia = 0;
		CSingleton<DataManager>.Instance.m_Local_Honor = 0;
		CSingleton<DataManager>.Instance.m_Local_Key = 0;
		CSingleton<DataManager>.Instance.m_Local_Mission1 = 0;
		CSingleton<DataManager>.Instance.m_Local_Mission2 = 0;
		CSingleton<DataManager>.Instance.m_Local_Mission3 = 0;

		m_10stage = 0;
		m_50stage = 0;
		m_100stage = 0;
	}

	// 스테이지, 캐릭터 레벨 저장
	public void Save_data(System.Action callback)
	{
		// Moves the player's current stage and five powers into DataManager and drops the live
		// values to 1; ChangeState(2) copies them back.
		CSingleton<DataManager>.Instance.BangchiStage = CSingleton<PlayerData>.Instance.Stage;
		CSingleton<PlayerData>.Instance.Stage = 1;

		CSingleton<DataManager>.Instance.BKnight = CSingleton<PlayerData>.Instance.KPower;
		CSingleton<DataManager>.Instance.BAssassin = CSingleton<PlayerData>.Instance.SPower;
		CSingleton<DataManager>.Instance.BArcher = CSingleton<PlayerData>.Instance.APower;
		CSingleton<DataManager>.Instance.BWizard = CSingleton<PlayerData>.Instance.WPower;
		CSingleton<DataManager>.Instance.BDoctor = CSingleton<PlayerData>.Instance.DPower;

		CSingleton<PlayerData>.Instance.KPower = 1;
		CSingleton<PlayerData>.Instance.SPower = 1;
		CSingleton<PlayerData>.Instance.APower = 1;
		CSingleton<PlayerData>.Instance.WPower = 1;
		CSingleton<PlayerData>.Instance.DPower = 1;

		if( callback != null )
		{
			callback();
			callback = null;
		}
	}

	private void Load_data(System.Action callback)
	{
		// While m_Lockbtn is set, the callback is dropped without being run.
		if(m_Lockbtn)
		{
			return;
		}

		if(callback != null)
		{
			callback();
			callback = null;
		}
	}

	private IEnumerator FontDia(ObscuredInt num)
	{
		// Reward labels are switched on one at a time 0.2 seconds apart; labels that are already
		// active are left as they are.
		for (int i = 0; i < m_FontDia.Length; i++)
		{
			if (m_FontDia[i].gameObject.activeSelf == false)
			{
				m_FontDia[i].gameObject.SetActive(true);
			}

			yield return new WaitForSeconds(0.2f);
		}
	}

	private IEnumerator FontHonor(ObscuredInt num)
	{
		for (int i = 0; i < m_FontHonor.Length; i++)
		{
			if (m_FontHonor[i].gameObject.activeSelf == false)
			{
				m_FontHonor[i].gameObject.SetActive(true);
			}

			yield return new WaitForSeconds(0.2f);
		}
	}

	private void FontKey(string str)
	{
		// Unlike diamonds and honor, the key popup is shown at once with the formatted total.
		m_FontKey.gameObject.SetActive(true);
		m_FontKey.text = str;
	}

	private void Print_print()
	{
		//리스트 값 리로딩 
		m_Dia.text = CSingleton<DataManager>.Instance.m_Local_Dia.ToString();
		m_Honor.text = CSingleton<DataManager>.Instance.m_Local_Honor.ToString();
		m_Key.text = (ObscuredString)IdleGameManager.Instance.abcprint.Calcul(CSingleton<DataManager>.Instance.m_Local_Key);		
	}

	private void Print_Local_Mission()
	{
		// Sets the sliders from the counters without paying or resetting anything, unlike
		// Print_and_Reward.
		m_Item_Slider[0].value = (float)(ObscuredInt)CSingleton<DataManager>.Instance.m_Local_Mission1 / STAGE_DIA;
		m_Item_Slider[1].value = (float)(ObscuredInt)CSingleton<DataManager>.Instance.m_Local_Mission2 / STAGE_HONOR;
		m_Item_Slider[2].value = (float)(ObscuredInt)CSingleton<DataManager>.Instance.m_Local_Mission3 / STAGE_KEY;
	}

	private void PetskillOn()
	{
		// Turns the pet flag on for all five party members.
		Enemy.Instance.knight.PetFlagOn();
		Enemy.Instance.assassin.PetFlagOn();
		Enemy.Instance.archer.PetFlagOn();
		Enemy.Instance.wizard.PetFlagOn();
		Enemy.Instance.doctor.PetFlagOn();
	}
}
