/*
 * Runs the shop screen. Purchase buttons either open a yes/no popup or call InAppPurchaser
 * directly, and every purchase attempt starts C_responseTimer, which shows a notice if the
 * purchase has not finished 1.5 s later. Ownership of the four VIP items is stored as bits 4, 8,
 * 16 and 32 in PlayerData.VipTime1, and daily-pack unlocks as bits 1 and 2 in VipState.
 * ItemVipManager reads these bits at Start to hide owned items and unlock packs by stage, and the
 * completion methods set the same bits when a purchase succeeds. Tab handlers reset scroll views
 * and clear new-icon markers, and the two Space checks turn costume ownership bits into a
 * percentage value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;

public class Shop : MonoBehaviour 
{
	/// <summary>
	/// Index 0 is honor armor, 1 honor weapon, 2 diamond armor and 3 diamond weapon; both the Lock
	/// methods and ItemVipManager rely on this order.
	/// </summary>
	public GameObject[] VipItem;
	[SerializeField] UILabel[] Label3;
	[SerializeField] GameObject[] LockVip;
	[SerializeField] GameObject[] AllItem;
	[SerializeField] GameObject _DailyPack1;
	[SerializeField] GameObject _DailyPack2;
	[SerializeField] GameObject Shop1;
	[SerializeField] GameObject Shop2;
	[SerializeField] GameObject Shop4;
	[SerializeField] GameObject Shop5;
	[SerializeField] GameObject costume_att;
	[SerializeField] GameObject costume_def;
	/// <summary>
	/// Index 0 is the diamond list and index 1 the honor list, matching which lists the Dia and
	/// Honor Lock methods refresh.
	/// </summary>
	public UIGrid[] m_grid;
	public UIScrollView[] m_Scrollview;
	/// <summary>
	/// Obtained in Start and used only by C_responseTimer, so that popup is separate from the
	/// IdleGameManager popup used for confirmations.
	/// </summary>
	CPopup cpopup;
	public UILabel m_DiaLabel;
	public UILabel m_HonorLabel;
	[SerializeField] UILabel m_DiaDailyLabel;
	[SerializeField] UILabel m_HonorDailyLabel;
	[SerializeField] UILabel m_GameSpeedAds;
	/// <summary>
	/// Base ad reward counts shown by Tab_Freedia; both are doubled there while event 4 is active,
	/// so 24 is shown as 48.
	/// </summary>
	ObscuredInt m_AdDiaCnt = 24;
	ObscuredInt m_AdHonorCnt = 6;
	public GameObject m_Detail_Daily;
	public UILabel m_Detail_Daily_name;
	public GameObject[] m_Detail_Daily_OBJ;

	/// <summary>
	/// Set in Awake, so Instance stays null until this component has woken.
	/// </summary>
	private static Shop instance = null;

	public static Shop Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		cpopup = CpopupManager.Instance.Call();
		// The popup is sized once here; C_responseTimer relies on it being created before any
		// purchase button is used.
		cpopup.SetWidget(570, 380);

		// Runs before any purchase so owned items are hidden and stage-based packs are unlocked as
		// soon as the shop opens.
		ItemVipManager();
		Item.Instance.SetPowderCnt();


		// 150 and 250 are one below the stage thresholds of 151 and 251 that ItemVipManager uses
		// to unlock the two daily packs.
		m_DiaDailyLabel.text = string.Format(StringManager.Instance.GetString("str_stage_label"), 150);
		m_HonorDailyLabel.text = string.Format(StringManager.Instance.GetString("str_stage_label"), 250);
	}
	
	//====== VIP 아이템 보유 체크 UI ======//
	public void Lock_Honor_Armor()
	{
		// After an item is hidden, the scroll view is reset and the grid repositioned so the
		// remaining items close the gap it left.
		VipItem[0].SetActive(false);
		m_Scrollview[1].ResetPosition();
		m_grid[1].Reposition();
	}
	
	public void Lock_Honor_Weapon()
	{
		VipItem[1].SetActive(false);
		m_Scrollview[1].ResetPosition();
		m_grid[1].Reposition();
	}
	
	public void Lock_Dia_Armor()
	{
		// The diamond items live in list 0, so index 0 of the scroll views and grids is refreshed,
		// while the honor locks refresh index 1.
		VipItem[2].SetActive(false);
		m_Scrollview[0].ResetPosition();
		m_grid[0].Reposition();
	}
	
	public void Lock_Dia_Weapon()
	{
		VipItem[3].SetActive(false);
		m_Scrollview[0].ResetPosition();
		m_grid[0].Reposition();
	}

	public void Btn_VIP_19900()
	{
		SoundGM.Instance.CallSound_1();

		IdleGameManager.Instance.cpopup.SetBtnLabel(
			StringManager.Instance.GetString("popup_btn_yes"),
			StringManager.Instance.GetString("popup_btn_no"),
			string.Empty
		);
		// Only the first delegate (yes) buys and starts the timer; the other two delegates just
		// close the popup.
		IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_purchase"), 

		delegate 
		{
			IdleGameManager.Instance.cpopup.Hide();
			InAppPurchaser.Instance.PurchaseVip19900();
			
			StartCoroutine(C_responseTimer());
		},
		delegate 
		{
			IdleGameManager.Instance.cpopup.Hide();
		},
		delegate {
			IdleGameManager.Instance.cpopup.Hide(); 
		}, null); 
	}

	public void Btn_VIP_29900()
	{
		SoundGM.Instance.CallSound_1();

		IdleGameManager.Instance.cpopup.SetBtnLabel(
			StringManager.Instance.GetString("popup_btn_yes"),
			StringManager.Instance.GetString("popup_btn_no"),
			string.Empty
		);
		IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_purchase"), 

		delegate 
		{
			IdleGameManager.Instance.cpopup.Hide();
			InAppPurchaser.Instance.PurchaseVip29900();

			StartCoroutine(C_responseTimer());
		},
		delegate 
		{
			IdleGameManager.Instance.cpopup.Hide();
		},
		delegate {
			IdleGameManager.Instance.cpopup.Hide(); 
		}, null); 
	}

	// 다이아모인드 구매 버튼
	public void OnClickDiaBtn(GameObject obj)
	{
		SoundGM.Instance.CallSound_1();

		// The product is chosen by parsing the pressed button's GameObject name as an integer. A
		// name that matches no case buys nothing, but the timer below still starts.
		ObscuredInt Index = StringManager.Instance.StringToInteger(obj.name);

		switch (StringManager.Instance.StringToInteger(obj.name))
		{
		case 1000:
			InAppPurchaser.Instance.Purchase1000();
			break;

		case 5500:
			InAppPurchaser.Instance.Purchase4900();
			break;

		case 9900:
			InAppPurchaser.Instance.Purchase9900();
			break;
		
		case 29000:
			InAppPurchaser.Instance.Purchase29000();
			break;
		
		case 49000:
			InAppPurchaser.Instance.Purchase49000();
			break;

		case 99000:
			InAppPurchaser.Instance.Purchase99000();
			break;
		}

		StartCoroutine(C_responseTimer());
	}
	
	// Month Pack Btn
	public void Btn_MonthPack1()
	{
		SoundGM.Instance.CallSound_1();
		
		SoundGM.Instance.CallSound_1();

		InAppPurchaser.Instance.PurchaseMonth1();
		StartCoroutine(C_responseTimer());
	}
	
	public void Btn_MonthPack2()
	{
		SoundGM.Instance.CallSound_1();
		
		InAppPurchaser.Instance.PurchaseMonth2();
		StartCoroutine(C_responseTimer());
	}

	public void Btn_Buy_Grow()
	{
		// Picks one growth pack by stage band: below 1100, 1100–2099, 2100–3099 and 3100–4099. At
		// stage 4100 or above, none of these calls is made.
		if (CSingleton<PlayerData>.Instance.Stage < 1100) {
			Btn_Buy_GrowUP ();
		} else if (CSingleton<PlayerData>.Instance.Stage < 2100) {
			Btn_Buy_GrowUP2 ();
		} else if (CSingleton<PlayerData>.Instance.Stage < 3100) {
			Btn_Buy_GrowUP3 ();
		} else if (CSingleton<PlayerData>.Instance.Stage < 4100) {
			Btn_Buy_GrowUP4 ();
		}

		// This check does not depend on the stage chain above, so when m_2or3 equals 5 it
		// purchases GrowUP4 whether or not a tier purchase was already made.
		if (GrowUpPack23.Instance.m_2or3 == 5) {
			SoundGM.Instance.CallSound_1 ();

			InAppPurchaser.Instance.PurchaseGrowUP4 ();
			StartCoroutine (C_responseTimer ());
		}
	}

	public void Btn_Buy_GrowUP()
	{
		SoundGM.Instance.CallSound_1();
		
		InAppPurchaser.Instance.PurchaseGrowUP();
		StartCoroutine(C_responseTimer());
	}

	public void Btn_Buy_GrowUP2()
	{
		SoundGM.Instance.CallSound_1();
		
		InAppPurchaser.Instance.PurchaseGrowUP2();
		StartCoroutine(C_responseTimer());
	}

	public void Btn_Buy_GrowUP3()
	{
		SoundGM.Instance.CallSound_1();
		
		InAppPurchaser.Instance.PurchaseGrowUP3();
		StartCoroutine(C_responseTimer());
	}

	public void Btn_Buy_GrowUP4()
	{
		SoundGM.Instance.CallSound_1();
		
		InAppPurchaser.Instance.PurchaseGrowUP4();
		StartCoroutine(C_responseTimer());
	}

	public void Btn_Honor_Armor() 
	{
		SoundGM.Instance.CallSound_1();

		IdleGameManager.Instance.cpopup.SetBtnLabel(
			StringManager.Instance.GetString("popup_btn_yes"),
			StringManager.Instance.GetString("popup_btn_no"),
			string.Empty
		);
		IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_purchase"), 

		delegate 
		{
			IdleGameManager.Instance.cpopup.Hide();
			InAppPurchaser.Instance.PurchaseHonorArmor();

			StartCoroutine(C_responseTimer());
		},
		delegate 
		{
			IdleGameManager.Instance.cpopup.Hide();
		},
		delegate {
			IdleGameManager.Instance.cpopup.Hide(); 
		}, null); 
	}
	
	public void Btn_Honor_Weapon()
	{
		SoundGM.Instance.CallSound_1();

		IdleGameManager.Instance.cpopup.SetBtnLabel(
			StringManager.Instance.GetString("popup_btn_yes"),
			StringManager.Instance.GetString("popup_btn_no"),
			string.Empty
		);
		IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_purchase"), 

		delegate 
		{
			IdleGameManager.Instance.cpopup.Hide();
			InAppPurchaser.Instance.PurchaseHonorWeapon();

			StartCoroutine(C_responseTimer());
		},
		delegate 
		{
			IdleGameManager.Instance.cpopup.Hide();
		},
		delegate {
			IdleGameManager.Instance.cpopup.Hide(); 
		}, null); 
	}

	// 명예 구매 버튼
	public void OnClickHonorBtn(GameObject obj)
	{
		SoundGM.Instance.CallSound_1();

		ObscuredInt Index = StringManager.Instance.StringToInteger(obj.name);
		
		switch (StringManager.Instance.StringToInteger(obj.name))
		{
		case 1000:
			InAppPurchaser.Instance.PurchaseHonor1000();
			break;

		case 5500:
			InAppPurchaser.Instance.PurchaseHonor4900();
			break;

		case 9900:
			InAppPurchaser.Instance.PurchaseHonor9900();
			break;
		
		case 29000:
			InAppPurchaser.Instance.PurchaseHonor29000();
			break;
		
		case 49000:
			InAppPurchaser.Instance.PurchaseHonor49000();
			break;

		case 99000:
			InAppPurchaser.Instance.PurchaseHonor99000();
			break;
		}
		
		StartCoroutine(C_responseTimer());
	}
	
	/// <summary>
	/// Each purchase starts its own copy of this timer. After 1.5 s, if InAppPurchaser has not set
	/// PurchaseOver to true, it shows a one-button notice on the popup created in Start.
	/// </summary>
	IEnumerator C_responseTimer()
	{
		yield return new WaitForSeconds(1.5f);
		if((bool)InAppPurchaser.Instance.PurchaseOver != true)
		{
			cpopup.SetBtnLabel(null, null, StringManager.Instance.GetString("Popup_OK"));
			cpopup.Init(CPopup.TYPE.CONFIRM, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_inapp_message"), null, null, delegate {
				cpopup.Hide(); }, null);
		}
	}
	
	public void Btn_Detail_Dia_Daily()
	{
		SoundGM.Instance.CallSound_1();

		// The same detail panel serves both packs; exactly one of the two content objects is left
		// active, index 0 for diamonds and index 1 for honor.
		m_Detail_Daily.SetActive(true);

		m_Detail_Daily_name.text = StringManager.Instance.GetString("str_daily_dia");

		m_Detail_Daily_OBJ[0].SetActive(true);
		m_Detail_Daily_OBJ[1].SetActive(false);
	}
	
	public void Btn_Detail_Honor_Daily()
	{
		SoundGM.Instance.CallSound_1();

		m_Detail_Daily.SetActive(true);

		m_Detail_Daily_name.text = StringManager.Instance.GetString("str_daily_honor");

		m_Detail_Daily_OBJ[0].SetActive(false);
		m_Detail_Daily_OBJ[1].SetActive(true);
	}

	// 인앱구매 체크 계산 부분 (Vip)!
	public void Vip3PurchaseCompleted()
	{
		Label3[2].text = StringManager.Instance.GetString("str_shop_msg_buy_complete");
		// Disabling the collider on the label's parent button stops the already-bought item from
		// being pressed again during this session.
		Label3[2].transform.parent.GetComponent<Collider>().enabled = false;
		// ItemVipManager tests bit 4 on the next start to keep this item hidden; Vip4 uses bit 8.
		CSingleton<PlayerData>.Instance.VipTime1 |= 4;

		Lock_Dia_Armor();
	}

	public void Vip4PurchaseCompleted()
	{
		Label3[3].text = StringManager.Instance.GetString("str_shop_msg_buy_complete");
		Label3[3].transform.parent.GetComponent<Collider>().enabled = false;
		CSingleton<PlayerData>.Instance.VipTime1 |= 8;

		Lock_Dia_Weapon();
	}
	
	public void BuyCompleted_Honor_Armor()
	{
		// The honor purchases only set their bits (16 and 32) and hide the item; unlike the
		// diamond VIP items, they change no label or collider.
		CSingleton<PlayerData>.Instance.VipTime1 |= 16;

		Lock_Honor_Armor();
	}
	
	public void BuyCompleted_Honor_Weapon()
	{
		CSingleton<PlayerData>.Instance.VipTime1 |= 32;

		Lock_Honor_Weapon();
	}
	
	public void ItemVipManager()
	{
		// Each mask keeps the bit's own value rather than 1, which is why the checks below compare
		// against 4, 8, 16 or 32. The masks are read once here, so bits set later in this method
		// do not change them.
		ObscuredInt Honor_Armor = CSingleton<PlayerData>.Instance.VipTime1 & 16;
		ObscuredInt Honor_Weapon = CSingleton<PlayerData>.Instance.VipTime1 & 32;
		ObscuredInt Dia_Armor = CSingleton<PlayerData>.Instance.VipTime1 & 4;
		ObscuredInt Dia_Weapon = CSingleton<PlayerData>.Instance.VipTime1 & 8;

		ObscuredInt _DailyPack1_ = CSingleton<PlayerData>.Instance.VipState & 1;
		ObscuredInt _DailyPack2_ = CSingleton<PlayerData>.Instance.VipState & 2;

		// The pack unlocks at stage 151 or above, or once bit 1 is already set. For example, at
		// stage 160 with VipState 0 it shows the pack, marks the new icon, sets bit 1 and calls
		// the server. On later runs the bit is set, so only the lock is hidden.
		if (CSingleton<PlayerData>.Instance.Stage >= 151 || _DailyPack1_ == 1)
		{
			if(_DailyPack1_ == 0)
			{
				_DailyPack1.SetActive(true);
				MemoryPool.Instance.NewIconShop(true, 1);
				CSingleton<PlayerData>.Instance.VipState |= 1;

				ServerBrigde.Instance.GetStage60_DailyPack();
			}
			LockVip[0].SetActive(false);
		}
		else 
		{
			LockVip[0].SetActive(true);
		}
		
		// Same rule for the second pack, with threshold 251 and bit 2; an already-set bit keeps
		// the pack unlocked even if the stage is lower.
		if (CSingleton<PlayerData>.Instance.Stage >= 251 || _DailyPack2_ == 2)
		{
			if(_DailyPack2_ == 0)
			{
				_DailyPack2.SetActive(true);
				MemoryPool.Instance.NewIconShop(true, 2);
				CSingleton<PlayerData>.Instance.VipState |= 2;

				ServerBrigde.Instance.GetStage200_DailyPack();
			}
			LockVip[1].SetActive(false);
		}
		else 
		{
			LockVip[1].SetActive(true);
		}
		
		// Hides every VIP item whose ownership bit is set, using the same indices as the Lock
		// methods.
		if(Dia_Armor == 4)
		{
			VipItem[2].SetActive(false);
		}
		
		if(Dia_Weapon == 8)
		{
			VipItem[3].SetActive(false);
		}
		
		if(Honor_Armor == 16)
		{
			VipItem[0].SetActive(false);
		}
		
		if(Honor_Weapon == 32)
		{
			VipItem[1].SetActive(false);
		}
	}

	void ItemArryInit()
	{
		// Starting at y 125, each active item moves the position down by 125 before it is placed,
		// so the first active item lands at y 0. An inactive item takes the position of the
		// previous active one; for active, inactive, active the y values are 0, 0, -125.
		Vector2 PosCount = new Vector2( 0 , 125);
		
		for(int i=0; i<AllItem.Length; i++)
		{
			if (AllItem[i].activeSelf == true) 
			{
				PosCount.y -=125;
			}
			AllItem[i].transform.localPosition = PosCount;
		}
	}

	public void Tab_Dia()
	{
		SoundGM.Instance.CallSound_1();
		
		// Clears the new-icon marker 1 that ItemVipManager sets when the first daily pack unlocks;
		// Tab_Pack clears marker 2.
		MemoryPool.Instance.NewIconShop(false, 1);
		
		Shop1.GetComponent<UIScrollView>().ResetPosition();
	}
	
	public void Tab_Pack()
	{
		SoundGM.Instance.CallSound_1();
		
		MemoryPool.Instance.NewIconShop(false, 2);
		
		Shop5.GetComponent<UIScrollView>().ResetPosition();
	}

	public void Tab_Item()
	{
		SoundGM.Instance.CallSound_1();
		
		Shop2.GetComponent<UIScrollView>().ResetPosition();
		
		Item.Instance.PrintCatal_1();
		Item.Instance.PrintCatal_2();
		Item.Instance.PrintCatal_3();
	}
	
	public void Tap_Costume_Armor()
	{
		SoundGM.Instance.CallSound_1();

		// The list is reset only while its panel is active.
		if (costume_def.activeSelf == true)
		{
			costume_def.GetComponent<CostumeArmorManager>().m_ListView.Reset();
		}
	}
	
	public void Tap_Costume_Sword()
	{
		SoundGM.Instance.CallSound_1();

		if (costume_att.activeSelf == true) 
		{
			costume_att.GetComponent<CostumeSwordManager>().m_ListView.Reset();
		}
	}
	
	public void Tab_Freedia() //광고 씬라벨링
	{
		// Reacts only when the toggle named Tap_Freedia is switched on; switching it off, or any
		// other toggle, does nothing.
		if (StringManager.Instance.Compare(UIToggle.current.name, "Tap_Freedia") == true)
		{
			if (UIToggle.current.value == true)
			{
				SoundGM.Instance.CallSound_1();
				
				System.Action func = delegate () 
				{
					if(IdleGameManager.Instance.cpopup._isActive == true)
						IdleGameManager.Instance.cpopup.Hide();
					
					SoundGM.Instance.CallSound_1();
					
					Shop4.GetComponent<UIScrollView>().ResetPosition();                 
				};

				m_DiaLabel.text = string.Format(StringManager.Instance.GetString("str_video_message"), m_AdDiaCnt, CSingleton<DataManager>.Instance.m_DiaAdCnt);
				m_HonorLabel.text = string.Format(StringManager.Instance.GetString("str_video_message2"), m_AdHonorCnt, CSingleton<DataManager>.Instance.m_HonorAdCnt);
				
				m_GameSpeedAds.text = StringManager.Instance.Concat("[E6961CFF]", StringManager.Instance.GetString("str_game_speed_1"), "[-]");

				// While event 4 is active, both labels are rewritten with doubled base and current
				// ad counts, and the speed label switches to the str_game_speed_5 text.
				if(CSingleton<DataManager>.Instance.GetCurrentEvent(4) == true)
				{
					m_DiaLabel.text = string.Format(
						StringManager.Instance.GetString("str_video_message"), 
						m_AdDiaCnt * 2, 
						CSingleton<DataManager>.Instance.m_DiaAdCnt * 2);
					m_HonorLabel.text = string.Format(
						StringManager.Instance.GetString("str_video_message2"), 
						m_AdHonorCnt * 2, 
						CSingleton<DataManager>.Instance.m_HonorAdCnt * 2);
					
					m_GameSpeedAds.text = StringManager.Instance.Concat("[E6961CFF]", StringManager.Instance.GetString("str_game_speed_5"), "[-]");
				}
				
				// func is called right away rather than handed to a popup, so it hides any open
				// IdleGameManager popup, plays the sound a second time and resets the Shop4 scroll
				// view.
				func();
			}
		}
	}

	public void OnClickHorrorSword()
	{
		// Entry 0 of the closet sword list is opened with "S"; the Indian handlers use entry 1,
		// and the armor handlers use the armor list with "A".
		Costume costume = GameDataManager.GetCostumeSwordListForCloset()[0];
		CostumeDetailManager.Instance.SetCostume("S", costume.NO, false, false);
	}

	public void OnClickHorrorArmor()
	{
		Costume costume = GameDataManager.GetCostumeArmorListForCloset()[0];
		CostumeDetailManager.Instance.SetCostume("A", costume.NO, false, false);
	}
	
	public void OnClickIndianSword()
	{
		Costume costume = GameDataManager.GetCostumeSwordListForCloset()[1];
		CostumeDetailManager.Instance.SetCostume("S", costume.NO, false, false);
	}
	
	public void OnClickIndianArmor()
	{
		Costume costume = GameDataManager.GetCostumeArmorListForCloset()[1];
		CostumeDetailManager.Instance.SetCostume("A", costume.NO, false, false);
	}

	/// <summary>
	/// Counts how many of the five CostumeK/S/A/W/D values have bit 2048 set, then returns 10000
	/// minus 2000 per match: none gives 10000, three give 4000 and all five give 0.
	/// </summary>
	public ObscuredInt Space_Armor_Check()
	{
		ObscuredInt HaveSpaceCount = 0;
		ObscuredInt ckC_Count = 0;
		
		ckC_Count = CSingleton<PlayerData>.Instance.CostumeK & 2048;
		if(ckC_Count == 2048)
			HaveSpaceCount += 1;

		ckC_Count = CSingleton<PlayerData>.Instance.CostumeS & 2048;
		if(ckC_Count == 2048)
			HaveSpaceCount += 1;

		ckC_Count = CSingleton<PlayerData>.Instance.CostumeA & 2048;
		if(ckC_Count == 2048)
			HaveSpaceCount += 1;
		
		ckC_Count = CSingleton<PlayerData>.Instance.CostumeW & 2048;
		if(ckC_Count == 2048)
			HaveSpaceCount += 1;
		
		ckC_Count = CSingleton<PlayerData>.Instance.CostumeD & 2048;
		if(ckC_Count == 2048)
			HaveSpaceCount += 1;
		
		int PercentCount = 10000;
			
		PercentCount-= HaveSpaceCount * 2000;
		
		return PercentCount;
	}
	
	/// <summary>
	/// Same calculation as Space_Armor_Check, but it tests bit 4 on the five CSword values.
	/// </summary>
	public ObscuredInt Space_Weapon_Check()
	{
		ObscuredInt HaveSpaceCount = 0;
		ObscuredInt ckD_Count = 0;
		
		ckD_Count = CSingleton<PlayerData>.Instance.CSwordK & 4;
		if(ckD_Count == 4)
			HaveSpaceCount += 1;
		
		ckD_Count = CSingleton<PlayerData>.Instance.CSwordS & 4;
		if(ckD_Count == 4)
			HaveSpaceCount += 1;
		
		ckD_Count = CSingleton<PlayerData>.Instance.CSwordA & 4;
		if(ckD_Count == 4)
			HaveSpaceCount += 1;
		
		ckD_Count = CSingleton<PlayerData>.Instance.CSwordW & 4;
		if(ckD_Count == 4)
			HaveSpaceCount += 1;
		
		ckD_Count = CSingleton<PlayerData>.Instance.CSwordD & 4;
		if(ckD_Count == 4)
			HaveSpaceCount += 1;
		
		int PercentCount = 10000;
		
		PercentCount-= HaveSpaceCount * 2000;
		
		return PercentCount;
	}
}
