/*
 * Drives a popup that stays loaded across scenes and previews and pays out a combine result. Awake
 * registers the first instance as the static Instance. It also spawns one CombineCell prefab per
 * combine material plus two more under m_ParentGrid, then hides the panel. SetResult must run
 * before payout: it stores the count, the comma-separated amounts, the gold and a reset callback,
 * and passes each parsed amount to the cell at the same position. OnClickOkBtn then credits the
 * amounts to PlayerData by position. It opens a confirm popup, and dismissing that popup runs the
 * reset callback and hides this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class MaterialCombineManager : MonoBehaviour
{
	/// <summary>
	/// Set only by the first Awake; any later instance leaves it pointing at the first one.
	/// </summary>
	private static MaterialCombineManager m_Instance = null;
	public static MaterialCombineManager Instance { get { return m_Instance;  } }

	/// <summary>
	/// Callback kept from SetResult; Show runs it when set, and the reward popup runs it on
	/// dismissal.
	/// </summary>
	private System.Action m_ResetAction;
	/// <summary>
	/// Mirrors the GameObject's active flag; Show and Hide always set both together.
	/// </summary>
	private ObscuredBool m_IsActive = false;

	public UILabel m_TitleLabel;
	public GameObject m_ParentGrid;

	[SerializeField]
	private UILabel m_FreeCombineCntLabel;
	[SerializeField] 
	private GameObject m_BlockIcon;

	/// <summary>
	/// Count shown in the title, kept from the last SetResult call with a positive count.
	/// </summary>
	private ObscuredInt m_ActiveCnt = 0;
	private List<Materials> m_MaterialList = new List<Materials>();
	private List<GameObject> m_CellObj = new List<GameObject>();

	/// <summary>
	/// Per-position amounts from the last SetResult call with a non-empty string; ProvideItem takes
	/// the position-25 payout from m_ResultGold instead.
	/// </summary>
	private string[] m_ResultString;
	private ObscuredDouble m_ResultGold = 0;

	void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this;
		}

		m_MaterialList = GameDataManager.GetCombineList();

		// SetResult indexes cells by position in its string, so that string may have at most
		// m_MaterialList.Count + 2 entries.
		for(ObscuredInt i = 0; i < m_MaterialList.Count + 2; ++i)
		{
			GameObject temp_cell = Instantiate(Resources.Load("Prefab/Main/Materials/CombineCell") as GameObject, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
			temp_cell.transform.parent = m_ParentGrid.transform;
			temp_cell.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

			m_CellObj.Add(temp_cell);
		}

		// Keeps this panel, and with it the Instance reference, alive across scene loads.
		DontDestroyOnLoad(this);

		// Hiding at the end of Awake means the panel starts inactive until Show is called.
		Hide();
	}

	void OnEnable()
	{
		// Runs each time the panel is activated, so the title uses the count set before Show; with
		// a count of 3 the format receives 60 and 3.
		m_TitleLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_ingre_consume"), ((int)m_ActiveCnt * 20), m_ActiveCnt);
	}

	public void SetResult( ObscuredInt cnt, ObscuredString str, ObscuredDouble gold, System.Action action )
	{
		// A count of zero or less, an empty string, gold of zero or less and a null action each
		// keep the earlier stored value, so repeat calls can update fields one at a time.
		if(cnt > 0)
		{
			m_ActiveCnt = cnt;

		}

		// Splitting an empty string yields one empty element, so the cell loop below still runs
		// once for cell 0 even though m_ResultString is left unchanged.
		string[] temp_str = str.ToString().Split(',');


		if(CSingleton<StringManager>.Instance.Compare( str, string.Empty ) == false )
		{
			m_ResultString = temp_str;
			
		}

		if(gold > 0)
		{
			m_ResultGold = gold;
		}

		for(ObscuredInt i = 0; i < temp_str.Length; ++i)
		{
			ObscuredInt temp_catalyst_cnt = CSingleton<StringManager>.Instance.StringToInteger( temp_str[(int)i] );
			// Every cell receives the full material list, its own position, its parsed amount and
			// the same gold value.
			m_CellObj[(int)i].GetComponent< MaterialCombineCellManager >().SetData( m_MaterialList, i, temp_catalyst_cnt, gold );
		}

		if(action != null)
		{
			m_ResetAction = action;
		}
	}

	/// <summary>
	/// Position i in m_ResultString picks the reward: 0 to 19 are ingredients, 20 to 22 catalysts,
	/// 23 diamonds, 24 honor and 25 gold, and positions past 25 credit nothing; flag doubles every
	/// amount.
	/// </summary>
	private void ProvideItem(ObscuredBool flag)
	{
		for(ObscuredInt i = 0; i < m_ResultString.Length; ++i)
		{
			ObscuredInt provide_value = CSingleton<StringManager>.Instance.StringToInteger(m_ResultString[(int)i]);

			if(flag == true)
			{
				// For example, "5" at position 23 with flag true becomes 10, and SetDia receives
				// 1000.
				provide_value = provide_value * 2;
			}

			if(i == 0)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.VANILA, provide_value );		
			}

			else if(i == 1)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.SUGAR, provide_value );		
			}

			else if(i == 2)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.CHOCLAT, provide_value );		
			}

			else if(i == 3)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.MILK, provide_value );		
			}

			else if(i == 4)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.BREAD, provide_value );		
			}

			else if(i == 5)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.BERRY, provide_value );		
			}

			else if(i == 6)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.ICE, provide_value );		
			}

			else if(i == 7)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.CREAM, provide_value );		
			}

			else if(i == 8)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.V_PODA, provide_value );		
			}

			else if(i == 9)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.C_NUT, provide_value );		
			}

			else if(i == 10)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.A_GAR, provide_value );		
			}

			else if(i == 11)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.KESHEW, provide_value );		
			}


			else if(i == 12)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.BLUE_M, provide_value );		
			}

			else if(i == 13)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.ORANGE, provide_value );		
			}

			else if(i == 14)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.JELLO, provide_value );		
			}

			else if(i == 15)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.DAIGU, provide_value );		
			}

			else if(i == 16)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.LIME, provide_value );		
			}

			else if(i == 17)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.MINT, provide_value );		
			}

			else if(i == 18)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.R_BEAN, provide_value );		
			}

			else if(i == 19)
			{
				CSingleton<PlayerData>.Instance.PlusIngre( CONST.INGREDIENTS_TYPE.CHERRY, provide_value );		
			}

			// Catalyst

			else if(i == 20)
			{
				CSingleton<PlayerData>.Instance.PlusCatal( CONST.CATALYST_TYPE.NORMAL_CLICK, provide_value, true );		
			}

			else if(i == 21)
			{
				CSingleton<PlayerData>.Instance.PlusCatal( CONST.CATALYST_TYPE.BID, provide_value, true );		
			}

			else if(i == 22)
			{
				CSingleton<PlayerData>.Instance.PlusCatal( CONST.CATALYST_TYPE.RICH, provide_value, true );		
			}

			// Normal

			else if(i == 23)
			{
				CSingleton<PlayerData>.Instance.SetDia( provide_value * 100 );		
			}

			else if(i == 24)
			{
				CSingleton<PlayerData>.Instance.Honor += provide_value * 10;		
			}

			else if(i == 25)
			{
				// Gold comes from m_ResultGold rather than the parsed text, so the entry at
				// position 25 only has to exist for this branch to run.
				ObscuredDouble temp_value = m_ResultGold;

				if(flag == true)
				{
					temp_value = temp_value * 2;
				}
				
				CSingleton<PlayerData>.Instance.SetGold( temp_value );		
			}

		}

		IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_OK") );
		// Both callbacks do the same thing, so confirming or closing the popup alike runs the
		// reset callback, hides this panel and hides the popup.
		IdleGameManager.Instance.cpopup.Init( CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_get_reward"), null, null, () => {
			m_ResetAction();
			Hide(); 
			IdleGameManager.Instance.cpopup.Hide();
		}, () => { 
			m_ResetAction();
			Hide();
			IdleGameManager.Instance.cpopup.Hide();
		} );

	}

	public void OnClickOkBtn()
	{
		// The OK button always pays the undoubled amounts.
		ProvideItem(false);
	}


	public void Show()
	{
		m_IsActive = true;
		this.gameObject.SetActive( m_IsActive );

		// Because Show also runs the stored reset callback, it fires when the panel opens as well
		// as after payout.
		if(m_ResetAction != null)
		{
			m_ResetAction();
		}
	}

	public void Hide()
	{
		m_IsActive = false;
		this.gameObject.SetActive( m_IsActive );
	}
}
