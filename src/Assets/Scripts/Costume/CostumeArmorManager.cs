/*
 * Runs the armor costume shop: it feeds rows to a list view, receives buy requests from those rows
 * and carries out the diamond purchase. Start loads the shop list and wires OnGetItemCount and
 * OnUpdateItem into the list view, which binds each row with Callback. Callback sends a fully
 * unowned costume through a yes/no popup and a partly owned one through a separate price popup,
 * whose buttons call OnClickOkBtn and OnClickNoBtn. BuyItem charges diamonds, grants the costume
 * to all five classes and refreshes the list. The DataManager buy flag stays set from the start of
 * a purchase until it completes, fails or is cancelled.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class CostumeArmorManager : MonoBehaviour {

	// 데이터
	private List<int> m_List = new List<int>();
	private List<Costume> m_ArmorList = new List<Costume>();
	
	private ObscuredInt m_Index = 0;
	private ObscuredInt m_OwnFlag = 0;
	private ObscuredInt m_Price = 0;
	
	// NGUI
	public CUIListView m_ListView;

	// 갑옷 코스튬 
	public GameObject m_KnightCloth;
	public GameObject m_AssassinCloth;
	public GameObject m_ArcherCloth;
	public GameObject m_WizardCloth;
	public GameObject m_DoctorCloth;

	// PopUp
	public GameObject m_BuyPopup;
	public UILabel m_BuyPriceLabel;

	private void Start() {
		m_ArmorList = GameDataManager.GetCostumeArmorListForShop ();

		// m_List only holds 0..n-1 for the loaded entries, and only its count is read, as the list
		// view's item count.
		for (ObscuredInt i = 0; i < m_ArmorList.Count; i++) {
			m_List.Add (i);
		}
		
		// The handlers are attached before Init so the list view can ask for the count and fill
		// rows while it initialises.
		m_ListView.OnUpdateItem += OnUpdateItem;
		m_ListView.OnGetItemCount += OnGetItemCount;
		m_ListView.Init ();
	}
	
	private int OnGetItemCount() {
		return m_List.Count;
	}

	private void OnUpdateItem(int idx, GameObject obj) {
		CostumeArmorCellManager script = obj.GetComponent<CostumeArmorCellManager> ();
		
		script.SetData (m_ArmorList, idx, Callback, "A");
	}

	/// <summary>
	/// idx here is the costume's NO, not a row index. The three values are kept for OnClickOkBtn,
	/// while the yes branch below uses the captured arguments.
	/// </summary>
	private void Callback(ObscuredInt idx, ObscuredInt ownFlag, ObscuredInt price) {
		m_Index = idx;
		m_OwnFlag = ownFlag;
		m_Price = price;

		// Flag 1 (already owned by every class) matches neither branch and does nothing.
		if (ownFlag == 3) {
			IdleGameManager.Instance.cpopup.SetBtnLabel (CSingleton<StringManager>.Instance.GetString ("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString ("popup_btn_no"), string.Empty);
			IdleGameManager.Instance.cpopup.Init (CPopup.TYPE.SELECT, CSingleton<StringManager>.Instance.GetString ("popup_title_alert"), CSingleton<StringManager>.Instance.GetString ("str_purchase"),
			()=>
		    {
				CSingleton<DataManager>.Instance.m_CostumeBuyFlag = true;
				BuyItem (idx, ownFlag, price);				
			},
		    ()=>
		    {
				IdleGameManager.Instance.cpopup.Hide();
			},
		    null,
		    ()=>
		    {
				IdleGameManager.Instance.cpopup.Hide();
			});
			
		} else if (ownFlag == 2) {
			// The flag is raised before the popup is shown, so rows ignore buy clicks until No
			// clears it or BuyItem finishes.
			CSingleton<DataManager>.Instance.m_CostumeBuyFlag = true;

			m_BuyPriceLabel.text = "X " + CSingleton<StringManager>.Instance.AddComma (price);			
			m_BuyPopup.SetActive(true);
		}
	}

	/// <summary>
	/// This button belongs to the flag-2 price popup and buys with the values Callback stored.
	/// </summary>
	public void OnClickOkBtn() {
		IdleGameManager.Instance.cpopup.Hide ();

		m_BuyPopup.SetActive (false);
		
		BuyItem (m_Index, m_OwnFlag, m_Price);
	}

	public void OnClickNoBtn() {
		IdleGameManager.Instance.cpopup.Hide ();

		CSingleton<DataManager>.Instance.m_CostumeBuyFlag = false;

		m_BuyPopup.SetActive (false);
		
		m_Index = 0;
		m_OwnFlag = 0;
		m_Price = 0;
	}

	//아이템 구매하기 
	private void BuyItem(ObscuredInt idx, ObscuredInt ownFlag, ObscuredInt price) {
		
		// The costume is looked up by the number rows pass as idx. Its BIT_NO is then OR-ed into
		// every class mask, granting it to all five classes. Classes that already had it stay
		// unchanged, which matches the flag-2 price that charged only for missing classes.
		Costume tempCostume = GameDataManager.GetCostumeArmorForShopByNo (idx);

		//다이아 체크 
		if( CSingleton<PlayerData>.Instance.Dia < price) {
			// With too few diamonds, the no-diamond screen is shown and the buy flag is released
			// so another purchase can start.
			IdleGameManager.Instance.cpopup.Hide ();

			Menu.Instance.Btn_Nodia_On();
			
			CSingleton<DataManager>.Instance.m_CostumeBuyFlag = false;
			return;
		}else {

			//결제 
			CSingleton<PlayerData>.Instance.SetDia (-price);
			
			//아이템 추가 
			CSingleton<PlayerData>.Instance.CostumeK |= tempCostume.BIT_NO;
			CSingleton<PlayerData>.Instance.CostumeS |= tempCostume.BIT_NO;
			CSingleton<PlayerData>.Instance.CostumeA |= tempCostume.BIT_NO;
			CSingleton<PlayerData>.Instance.CostumeW |= tempCostume.BIT_NO;
			CSingleton<PlayerData>.Instance.CostumeD |= tempCostume.BIT_NO;

			FreeCheck.Instance.FreeDArmor();

			// The character changers receive the costume number minus one.
			idx--;
			
			m_KnightCloth.GetComponent<CharChange> ().Change ("K", idx, true);
			m_AssassinCloth.GetComponent<CharChange> ().Change ("S", idx, true);
			m_ArcherCloth.GetComponent<CharChange> ().Change ("A", idx, true);
			m_WizardCloth.GetComponent<CharChange> ().Change ("W", idx, true);
			m_DoctorCloth.GetComponent<CharChange> ().Change ("D", idx, true);
			
			// Refresh makes the list view rebind its rows, so the bought row recomputes its
			// ownership flag and disables its buy button.
			m_ListView.Refresh ();
			
			//작업 끝나고 팝업창 
			IdleGameManager.Instance.cpopup.Hide ();
			
			IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
			// Both the confirm handler and the close handler clear the buy flag, which ends the
			// purchase.
			IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_purchase_complete"), 
				null, null,
				()=>
				{
					IdleGameManager.Instance.cpopup.Hide();
					
					CSingleton<DataManager>.Instance.m_CostumeBuyFlag = false;
			},
			    ()=>
			    {
					IdleGameManager.Instance.cpopup.Hide();
					
					CSingleton<DataManager>.Instance.m_CostumeBuyFlag = false;
				});
		}
	}	
}
