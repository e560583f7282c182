/*
 * Runs the rebirth (prestige) flow, diamond revival of single characters, bottom-tab switching,
 * save calls and the return-to-stage popup from a singleton whose instance is set in Awake. A
 * rebirth starts in initData, which chains four mission updates, fetches the tournament rank when
 * one is being played, then calls ExecuteRebirth. ExecuteRebirth grants keys, resets PlayerData
 * and saves, then starts the C_Rebrith coroutine, which rebuilds the battle over about 3.5
 * seconds. ReturnDoing stays true from ExecuteRebirth until the coroutine's first wait ends. A
 * revival needs one of the five window openers to set CharStr before Revival reads it.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Menu : MonoBehaviour
{
//Serialize Start ========================================================================
	[SerializeField] private GameObject BTN_Shop1;
	[SerializeField] private GameObject Tap_Dia;
	/// <summary>
	/// Confirmation window for reviving one character with diamonds; Revival closes it whether or
	/// not the player can pay.
	/// </summary>
	[SerializeField] private GameObject RebrithWindow;
	[SerializeField] private GameObject NoDia;
	[SerializeField] public GameObject Panel_Upgrade;
	[SerializeField] public GameObject Panel_Weapon;
	[SerializeField] private GameObject WEAPON;
	[SerializeField] private GameObject Panel_Relic;
	[SerializeField] private GameObject Panel_pet;
	[SerializeField] private GameObject Panel_Sword;
	[SerializeField] private GameObject ItemGM;
	[SerializeField] private GameObject Panel_Shop;
	[SerializeField] private GameObject AppState;//데이터
	/// <summary>
	/// Opened instead of a panel by every tab handler except Tap_Item whenever DataManager reports
	/// m_BangchiKingOpen.
	/// </summary>
	public GameObject Dungeon;
	
	/// <summary>
	/// Every object here is deactivated by CallActiveFalse each time a tab opens.
	/// </summary>
	[SerializeField] private GameObject[] ActiveFalse;
//Serialize End ========================================================================
//public ============================================================
	public ObscuredBool ReturnDoing = false;//리버스 하는중에 다른행동 못하도록 하는bool
	public UILabel m_PowderCntLabel;
	
//static ============================================================

//private ============================================================
	private ObscuredString CharStr = string.Empty;//부활시킬 캐릭터 구분값  S, K, A, W 
	//메뉴
	static Menu instance = null;//메뉴 인스턴스
	public static Menu Instance
	{
		get { return instance; }
	}
	
	private ABCPrint abcprint;

	private RelicKeyCalculate RelicCalcul;
	
	
	// cPopup
	private CPopup cpopup;


    private void Awake()
    {
        // A later Awake on another Menu would replace this reference, so Instance points to the
        // most recently awakened one.
        instance = this;

		abcprint = new ABCPrint();
		
		RelicCalcul = new RelicKeyCalculate();
    }
	
    void Start() {
        // This popup is fetched and sized to 570 by 380 here, but BackBtnWindow_On uses
        // IdleGameManager's popup instead.
        cpopup = CpopupManager.Instance.Call();
        cpopup.SetWidget( 570, 380 );
    }

//========================================================================================================
//리버스===================================================================================================
	/// <summary>리버스 공통 부분.</summary>
	public void initData(ObscuredInt multiple, System.Action callback)
	{
		
		Time.timeScale = 1; //2배속 썼다가 리버스시에 원상복귀시킴
		//미션 업데이트
		try
		{
			//레벨 15 도달  보스 클리어
			GameDataManager.UpdateMission(3, "D", () => {
				GameDataManager.UpdateMission(8, "S", () => {
					GameDataManager.UpdateMission(2, "I", () => {
						GameDataManager.UpdateMission(3, "W", () => {
							//지옥의 경로에 들어가 있었다면
							if(CSingleton<DataManager>.Instance.m_PlayingTournament)
							{
								// In a tournament, the rebirth waits for the rank request to
								// return before it resets anything.
								TournamentManager.Instance.GetUserRank(() => {
									ExecuteRebirth(multiple, callback);
								});
							}
							else
							{
								ExecuteRebirth(multiple, callback);
							}
						});
					});
				});
			});
		}
		catch (System.Exception ex)
		{
			// If the chain throws while it is being set up, powers and gold are still reset to
			// their starting values and the exception is logged.
			LvData1();
			CLogManager.Log(ex);
		}
	}
	private void ExecuteRebirth(ObscuredInt multiple, System.Action callback = null)
	{
		ReturnDoing = true;//리버스 중 다른행동 방지
		//적 이동 스탑
		Enemy.Instance.AllAttackStop();
		Enemy.Instance.BackFlag = true;


		// This local shadows the RelicCalcul field, and the loop uses the fresh instance.
		RelicKeyCalculate RelicCalcul = new RelicKeyCalculate();
		// One key grant per multiple; a multiple of 0 or less grants nothing.
		for(ObscuredInt i = 0; i< multiple; i++)
		{
			ObscuredDouble masterKeyPlus = 0;
			
			//마스터 키
			ObscuredFloat keyPlusPercent = CSingleton<CharInfo>.Instance.KeyPlus();
			
			// The bonus is the relic key amount times the KeyPlus percentage. For example, a base
			// of 100 with KeyPlus 20 gives 100 × 0.2 = 20, so 120 is passed to SetKey on each
			// pass.
			masterKeyPlus = (RelicCalcul.RelicCaculate(0)) * (keyPlusPercent / 100);
			CSingleton<PlayerData>.Instance.SetKey(RelicCalcul.RelicCaculate(0) + masterKeyPlus);
		}
		// 배경화면 다시
		CSingleton<PlayerData>.Instance.BGImgNumber = 1;
		//몬스터 다시
		CSingleton<PlayerData>.Instance.EnemyNumber = 0;
		//환생 +1
		CSingleton<PlayerData>.Instance.Rebirth = CSingleton<PlayerData>.Instance.Rebirth + 1;
		//스테이지 다시
		CSingleton<PlayerData>.Instance.Stage = 1;
		//게임레벨 다시
		LvData1();
		// 리버스 횟수 리더보드 기록
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			// The leaderboard report is attempted only when some network is reachable, and it uses
			// the already incremented Rebirth count.
			CSingleton<GPGSManager>.Instance.ReportScore(CSingleton<PlayerData>.Instance.Rebirth, 2);

		}

		// The flag is only ever turned on here, so it records that at least one rebirth has
		// happened.
		if (!ObscuredPrefs.GetBool("FirsTReturn"))//첫번째 리버스인지 체크
		{
			ObscuredPrefs.SetBool("FirsTReturn", true);
		}
		//팀 레벨 다시
		CSingleton<PlayerData>.Instance.Teamlv = 0;
		// Saves the reset stage, level and rebirth count before the visual rebuild starts.
		ItemDataSave();
		//펫스킬 그림자 다시
		if (CSingleton<PlayerData>.Instance.BgNum < 2)
		{
			CSingleton<PlayerData>.Instance.BgNum += 1;
		}
		else
		{
			CSingleton<PlayerData>.Instance.BgNum = 0;
		}
		
		// StartCoroutine runs the coroutine up to its first wait right away, so the enemy cleanup
		// and win poses happen before the callback below.
		StartCoroutine(C_Rebrith());
			
		if(callback != null)
		{
			// The callback fires while the coroutine is still waiting, so it runs before
			// ReturnDoing is cleared and before the characters are revived.
			callback();
			callback = null;
		}
	}
		
	/// <summary>
	/// The coroutine has two phases. The first clears the field and plays win poses while m_Init is
	/// true. After 1.97 s it restores state, revives all five characters and refreshes their data.
	/// After another 1.5 s it restarts combat.
	/// </summary>
	private IEnumerator C_Rebrith()
	{
		Enemy.Instance.TeamWalk(false);
		BGMove.Instance.MoveStop();
		Enemy.Instance.Stop_Coroutine();
		Enemy.Instance.AllAttackStop();
		Enemy.Instance.EnemyDelete();
		Enemy.Instance.Monsterselect(1.7f);
		MemoryPool.Instance.WhiteOn();
		Enemy.Instance.knight.Winpose();
		Enemy.Instance.assassin.Winpose();
		Enemy.Instance.archer.Winpose();
		Enemy.Instance.wizard.Winpose();
		Enemy.Instance.doctor.Winpose();
		// A second reset after the one in ExecuteRebirth, made while m_Init is set.
		LvData1();

		CSingleton<PlayerData>.Instance.m_Init = true;
		
		yield return new WaitForSeconds(1.97f);
		// Rebirth has already been incremented, so the relic tutorial opens right after the
		// player's second rebirth.
		if(CSingleton<PlayerData>.Instance.Rebirth == 2)
		{
			Tutorial.Instance.OpenRelicNew();
		}
		CSingleton<PlayerData>.Instance.m_Init = false;
		
		// From here, actions that check ReturnDoing are allowed again.
		ReturnDoing = false;
		Time.timeScale = 1; //2배속 썼다가 리버스시에 원상복귀시킴
		IdleGameManager.Instance.Label_RebirthLV_Print();
		FreeCheck.Instance.FreeWArmor();
		BGMove.Instance.BGChange();
		Enemy.Instance.EnemyLive = true;
		Enemy.Instance.BackFlag = false;
		MemoryPool.Instance.CallPetskillEF("K", false);
		MemoryPool.Instance.CallPetskillEF("S", false);
		MemoryPool.Instance.CallPetskillEF("A", false);
		MemoryPool.Instance.CallPetskillEF("W", false);
		MemoryPool.Instance.CallPetskillEF("D", false);
		MemoryPool.Instance.CallAssPetPaticle(false);

		// A second save, made after the pet-skill effects and free armor are refreshed.
		ItemDataSave();

		
		// Revives all five characters with false, which differs from the true that a paid diamond
		// revival passes.
		Enemy.Instance.knight.Revival(false);
		Enemy.Instance.archer.Revival(false);
		Enemy.Instance.wizard.Revival(false);
		Enemy.Instance.assassin.Revival(false);
		Enemy.Instance.doctor.Revival(false);           
		
		Enemy.Instance.AllAttackStop();                
		Enemy.Instance.knight.ALLOFF(0);
		Enemy.Instance.archer.ALLOFF(0);
		// The wizard and the doctor take different ALLOFF arguments (2 and 1) from the other three
		// (0).
		Enemy.Instance.wizard.ALLOFF(2);
		Enemy.Instance.assassin.ALLOFF(0);
		Enemy.Instance.doctor.ALLOFF(1);  

		Enemy.Instance.EDataSetting();
		Enemy.Instance.knight.DataSetting();
		Enemy.Instance.assassin.DataSetting();
		Enemy.Instance.archer.DataSetting();
		Enemy.Instance.wizard.DataSetting();    
		Enemy.Instance.doctor.DataSetting();  
		
		Enemy.Instance.HealthBarOn(true);
		IdleGameManager.Instance.Label_StagePrint();
		Enemy.Instance.MonsterPosition(1.7f);
		yield return new WaitForSeconds(1.5f);
		
		// Attacks are stopped and then started only after the final 1.5 s wait, so combat resumes
		// once the monsters have been positioned.
		Enemy.Instance.StopEnemyAttack();
		Enemy.Instance.AllAttackStart();
	}
	/// <summary> 캐릭터 파워와 골드를 초기화하고 비용을 다시 출력함.
	/// </summary>
	private void LvData1()
	{
		// Sets all five character powers back to 1 and gold to 0, then reprints each upgrade cost
		// to match.
		CSingleton<PlayerData>.Instance.KPower = 1;
		CSingleton<PlayerData>.Instance.SPower = 1;
		CSingleton<PlayerData>.Instance.APower = 1;
		CSingleton<PlayerData>.Instance.WPower = 1;
		CSingleton<PlayerData>.Instance.DPower = 1;
		CSingleton<PlayerData>.Instance.Gold = 0;
		
		Enemy.Instance.knight.PrintCost(true);
		Enemy.Instance.assassin.PrintCost(true);
		Enemy.Instance.archer.PrintCost(true);
		Enemy.Instance.wizard.PrintCost(true);
		Enemy.Instance.doctor.PrintCost(true);
	}
	
//dia부활================================================================================================
	/// <summary>부활창 열기//
	/// </summary>
	/// 
	//Knight 부활창
	public void KRebrithWindow_ON()
	{
		// If all five characters are dead, the window stays closed and CharStr keeps its previous
		// value.
		if(AllDieCheack())
		{
			return;
		}
		
		SoundGM.Instance.CallSound_1();
		RebrithWindow.SetActive(true);
		CharStr = "K";
	}
	
	//Archer 부활창
	public void ARebrithWindow_ON()
	{
		if(AllDieCheack())
		{
			return;
		}
		
		SoundGM.Instance.CallSound_1();
		RebrithWindow.SetActive(true);
		CharStr = "A";
	}
	
	//Wizard 부활창
	public void WRebrithWindow_ON()
	{
		if(AllDieCheack())
		{
			return;
		}
		SoundGM.Instance.CallSound_1();
		RebrithWindow.SetActive(true);
		CharStr = "W";
	}

	//Assassin 부활창
	public void SRebrithWindow_ON()
	{
		if(AllDieCheack())
		{
			return;
		}
		SoundGM.Instance.CallSound_1();
		RebrithWindow.SetActive(true);
		CharStr = "S";
	}
	//Doctor 부활창
	public void DRebrithWindow_ON()
	{
		if(AllDieCheack())
		{
			return;
		}
		SoundGM.Instance.CallSound_1();
		RebrithWindow.SetActive(true);
		CharStr = "D";
	}
	
	/// <summary>
	/// Returns false as soon as any of knight, assassin, wizard, archer or doctor has LiveFlag set;
	/// returns true only when all five are dead.
	/// </summary>
	private ObscuredBool AllDieCheack()
	{
		if(!Enemy.Instance.knight.LiveFlag)
		{
			
		}
		else
		{
			return false;
		}

		if(!Enemy.Instance.assassin.LiveFlag)
		{
			
		}
		else
		{
			return false;
		}

		if(!Enemy.Instance.wizard.LiveFlag)
		{
			
		}
		else
		{
			return false;
		}
		
		if(!Enemy.Instance.archer.LiveFlag)
		{
			
		}
		else
		{
			return false;
		}

		if(!Enemy.Instance.doctor.LiveFlag)
		{
			
		}
		else
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 부활.
	/// </summary>
	public void Revival()
	{
		// A revival costs 10 diamonds. With 9 or fewer, the window closes and the no-diamond
		// prompt appears instead.
		if (CSingleton<PlayerData>.Instance.Dia < 10) {
			RebrithWindow.SetActive(false);
			NoDia.SetActive(true);
			
		} else {
			
			GameDataManager.UpdateMission(10, "W", () => {});
			// Takes the 10 diamonds before the character is chosen.
			CSingleton<PlayerData>.Instance.SetDia(-10);

			// CharStr holds the letter set by whichever window opener ran last.
			if(CSingleton<StringManager>.Instance.Compare(CharStr, "K"))//Knight
			{
				Enemy.Instance.knight.Revival(true);
			}
			else if(CSingleton<StringManager>.Instance.Compare(CharStr, "A"))//Archer
			{
				Enemy.Instance.archer.Revival(true);
			}
			else if(CSingleton<StringManager>.Instance.Compare(CharStr, "W"))//Wizard
			{
				Enemy.Instance.wizard.Revival(true);
			}
			else if(CSingleton<StringManager>.Instance.Compare(CharStr, "S"))//Assassin
			{
				Enemy.Instance.assassin.Revival(true);
			}
			else if(CSingleton<StringManager>.Instance.Compare(CharStr, "D"))//Docter
			{
				Enemy.Instance.doctor.Revival(true);
			}

			// Refreshes the diamond label after the payment.
			IdleGameManager.Instance.Label_Dia_Print();
			RebrithWindow.SetActive(false);
		}
	}
	/// <summary> ============================================= 부활 ============================================= 부활창 닫기
	/// </summary>
	public void RebrithWindow_OFF()
	{
		RebrithWindow.SetActive(false);
	}
//dia부흘 끝==============================================================================================

//Tab 선택====================================================================================================
	/// <summary>
	/// 팝업 켜짐.///
	/// </summary>
	/// 
	//업그레이드===========================================================
	public void Tap_Upgrade()
	{

		// Acts only when the toggle raising the event is this tab's own button and it has just
		// turned on, so switch-off events and other buttons are ignored.
		if(CSingleton<StringManager>.Instance.Compare(UIToggle.current.name, "BTN_UpgradeGroup") && UIToggle.current.value)
		{
			// While m_BangchiKingOpen is set, the tab opens the dungeon instead of its own panel;
			// the same switch appears in each toggle-checked tab handler.
			if(CSingleton<DataManager>.Instance.m_BangchiKingOpen)
			{
				Tutorial.Instance.Go_Menu_Dunjeon();
				Dungeon.SetActive(true);
				BangchiGM.Instance.OnClickBtn();
			}
			else
			{
				SoundGM.Instance.CallSound_1();
				Panel_Upgrade.GetComponent<UIScrollView>().ResetPosition();
				CallActiveFalse();
			}
		}
	}
	//무기강화
	public void Tap_Sword()
	{
		if(CSingleton<StringManager>.Instance.Compare(UIToggle.current.name, "BTN_Sword") && UIToggle.current.value)
		{
			if(CSingleton<DataManager>.Instance.m_BangchiKingOpen)
			{
				Tutorial.Instance.Go_Menu_Dunjeon();
				Dungeon.SetActive(true);
				BangchiGM.Instance.OnClickBtn();
			}
			else
			{
				// Shows the magic powder count cast to int, with thousands separators.
				m_PowderCntLabel.text = CSingleton<StringManager>.Instance.AddComma((int)CSingleton<PlayerData>.Instance.MagicPowder);
				
				SoundGM.Instance.CallSound_1();
				CallActiveFalse();
				Panel_Sword.GetComponent<UIScrollView>().ResetPosition();
			}
		}
	}
    //장비강화
    public void Tap_Weapon()
    {
        if (CSingleton<StringManager>.Instance.Compare(UIToggle.current.name, "BTN_Weapon") && UIToggle.current.value) {
	        
	        if(CSingleton<DataManager>.Instance.m_BangchiKingOpen)
	        {
		        Tutorial.Instance.Go_Menu_Dunjeon();
		        Dungeon.SetActive(true);
		        BangchiGM.Instance.OnClickBtn();
	        }
	        else
	        {
		        SoundGM.Instance.CallSound_1();
		        // Clears the new-item marker when the weapon tab opens.
		        MemoryPool.Instance.NewiconCheck(false);

		        CallActiveFalse();
		        Panel_Weapon.GetComponent<UIScrollView>().ResetPosition();
	        }
        }
    }

	//펫강화
	public void Tap_Pet()
	{
		if(CSingleton<StringManager>.Instance.Compare(UIToggle.current.name, "BTN_Pet") && UIToggle.current.value)
		{
			if(CSingleton<DataManager>.Instance.m_BangchiKingOpen)
			{
				Tutorial.Instance.Go_Menu_Dunjeon();
				Dungeon.SetActive(true);
				BangchiGM.Instance.OnClickBtn();
			}
			else
			{
				SoundGM.Instance.CallSound_1();
				Panel_pet.GetComponent<UIScrollView>().ResetPosition();
				MemoryPool.Instance.NewiconCheck(false);
				CallActiveFalse();
			}
		}
	}
    
    //유물
    public void Tap_Relic()
    {

		if(CSingleton<StringManager>.Instance.Compare(UIToggle.current.name, "BTN_Relic") && UIToggle.current.value)
		{
			if(CSingleton<DataManager>.Instance.m_BangchiKingOpen)
			{
				Tutorial.Instance.Go_Menu_Dunjeon();
				Dungeon.SetActive(true);
				BangchiGM.Instance.OnClickBtn();
			}
			else
			{
				SoundGM.Instance.CallSound_1();
				Panel_Relic.GetComponent<UIScrollView>().ResetPosition();
				CallActiveFalse();
			}
		}
    }

    //버프
    public void Tap_Item()
    {
        // Unlike the other tabs, this one runs for any event, with no toggle check and no dungeon
        // redirect.
        SoundGM.Instance.CallSound_1();
        CallActiveFalse();
    }
	//상점
	public void Tap_Shop()
	{
		if(CSingleton<StringManager>.Instance.Compare(UIToggle.current.name, "BTN_Shop") && UIToggle.current.value)
		{
			if(CSingleton<DataManager>.Instance.m_BangchiKingOpen)
			{
				Tutorial.Instance.Go_Menu_Dunjeon();
				Dungeon.SetActive(true);
				BangchiGM.Instance.OnClickBtn();
			}
			else
			{
				SoundGM.Instance.CallSound_1();
				MemoryPool.Instance.NewiconCheck(false);
				MemoryPool.Instance.NewIconShop(false, 0);
				//상점 광고창 출력
				Item.Instance.PrintCatal_1();
				Item.Instance.PrintCatal_2();
				Item.Instance.PrintCatal_3();
				Item.Instance.PrintCatal_4();
				Item.Instance.PrintAllItem();
				
				CallActiveFalse();
				Item.Instance.SetPowderCnt();
				Item.Instance.printItem1Value();
				Item.Instance.SetBuffItemTimer();
			}
		}
	}
	//Weaponn -> active false
	private void CallActiveFalse()
	{
		// Closes the armor detail view before hiding the ActiveFalse objects.
		Enemy.Instance.Weapon.GetComponent<Weapon>().OffDetialArmor();
		for(int i = 0; i < ActiveFalse.Length; i+=1)
		{
		        ActiveFalse[i].SetActive(false);
		}
	}
//종료==========================================================================
//Tab 선택끝====================================================================================================

//no dia=========================================================================
	/// <summary>
	/// 다이아몬드 상점으로 가기 이동.
	/// </summary>
	public void Btn_Nodia_On()
	{
		NoDia.SetActive(true);
	}
	public void Btn_Nodia_GoShop()
	{
		NoDia.SetActive(false);
		// Turns on the shop tab first and then its diamond sub-tab, so the player lands on the
		// diamond page.
		BTN_Shop1.GetComponent<UIToggle>().value = true;
		Tap_Dia.GetComponent<UIToggle>().value = true;
		// Unity's FindWithTag returns only an active object, so the null check covers the case
		// where no SMW window is open.
		GameObject sMW = GameObject.FindWithTag("SMW");
		if(sMW != null)
		{
			sMW.SetActive(false);
		}
	}
//no dia종료=========================================================


	/// <summary>======================================= 데이터 세이브 =============================================
	/// 아이템 데이터세이브///
	/// </summary>
	public void ItemDataSave()
	{
		// Both ItemDataSave and DataSave end in the same AppState save call.
		this.AppState.GetComponent<AppState>().DataSvae();
	}
	public void DataSave()
	{
		this.AppState.GetComponent<AppState>().DataSvae();
	}
	public void printItem1ValueMenu()
	{
		ItemGM.GetComponent<Item>().printItem1Value();
	}
//리버스창

	// BackBtnWindow_ON
	public void BackBtnWindow_On()
	{

        SoundGM.Instance.CallSound_1();

		IdleGameManager.Instance.cpopup.SetBtnLabel(CSingleton<StringManager>.Instance.GetString("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString("popup_btn_no"), string.Empty );
		// The message puts the InitStage number in front of the localized back text. Yes hides the
		// popup and kills every character; no and the last handler only hide it, and the third
		// handler is null.
		IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, CSingleton<StringManager>.Instance.GetString("str_back"), CSingleton<StringManager>.Instance.Concat( new string[] {CSingleton<PlayerData>.Instance.InitStage.ToString(), CSingleton<StringManager>.Instance.GetString("str_back_btn")} ), 
		                                        () => {
			IdleGameManager.Instance.cpopup.Hide();
			Enemy.Instance.CallCharAllDie();
		}, 
		                                        () => {
			IdleGameManager.Instance.cpopup.Hide();
		}
		                                        ,null
		                                        ,() => {
			IdleGameManager.Instance.cpopup.Hide();
		});
	}

    public void CharInfoOpen() {

        SoundGM.Instance.CallSound_1();

        CharacterInfoManager.Instance.Show();
    }
}
