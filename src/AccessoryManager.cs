/*
 * Drives the accessory screen. For each of five accessory types it builds an index list sized by
 * the stored slot count and hooks a list view whose rows are filled by AccessoryItemManager. It
 * also fills totals for owned items, completed sets, honor and relic rate. OnEnable builds
 * everything when DataManager's accessory flag is set, and OnDisable clears the flag and calls
 * Initialize. Rebuilds after enchanting or shopping call Initialize before SetNetwork, because
 * SetNetwork only appends to the index lists and adds handlers.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class AccessoryManager : MonoBehaviour
{
	public CUIListView m_BroochListView;

	public CUIListView m_EarringListView;

	public CUIListView m_NecklaceListView;

	public CUIListView m_RingListView;

	public CUIListView m_HankieListView;

	public UILabel m_HonorCntLabel;

	public UILabel m_TotalRelicRateLabel;

	public UILabel m_TotalCntLabel;

	public UILabel m_TotalSetCntLabel;

	/// <summary>
	/// Background objects, one per tab, indexed like m_ListView. ShowTab expects at least five.
	/// </summary>
	public GameObject[] m_Back;

	public GameObject m_Popup;

	public UILabel m_PopupCommentLabel;

	private List<int> m_BroochList = new List<int>();

	private List<int> m_EarringList = new List<int>();

	private List<int> m_NecklaceList = new List<int>();

	private List<int> m_RingList = new List<int>();

	private List<int> m_HankieList = new List<int>();

	/// <summary>
	/// Holds each list view's item container. SetListView fills these in B, E, N, R, H order,
	/// Initialize clears them, and ShowTab toggles them.
	/// </summary>
	private GameObject[] m_ListView = new GameObject[5];

	private ObscuredInt m_AccNo = 0;

	private ObscuredInt m_TabNo = 0;

	private void OnEnable()
	{
		if ((bool)CSingleton<DataManager>.Instance.m_AccessoryActive)
		{
			m_TabNo = 1;
			SetNetwork();
		}
	}

	private void SetNetwork()
	{
		// The letter order sets both the slot list index and the accessory number i + 1 used to
		// fetch the user's data.
		ObscuredString[] array = new ObscuredString[5]
		{
			"B",
			"E",
			"N",
			"R",
			"H"
		};
		for (ObscuredInt i = 0; i < array.Length; i++)
		{
			// SetList calls the delegate before returning, so the captured loop variable still
			// holds this iteration's value when i + 1 is read.
			SetList(array[(int)i], CSingleton<DataManager>.Instance.m_AccessorySlotList[(int)i], delegate(ObscuredString type, ObscuredInt cnt)
			{
				SetListView(type, GameDataManager.GetUserAccessoryDataByType(i + 1), cnt);
			});
			// Stored slot counts above 50 are capped at 50 once this type's list has been built.
			if (CSingleton<DataManager>.Instance.m_AccessorySlotList[(int)i] > 50)
			{
				CSingleton<DataManager>.Instance.m_AccessorySlotList[(int)i] = 50;
			}
		}
		ObscuredInt setCount = 0;
		// Checks set numbers 1 to 50. A set counts when GetAccessorySet returns five or more
		// entries.
		for (ObscuredInt setIdx = 0; setIdx < 50; setIdx++)
		{
			List<int> accessorySet = GameDataManager.GetAccessorySet(setIdx + 1);
			if (accessorySet.Count >= 5)
			{
				setCount++;
			}
		}
		ObscuredInt totalCount = GameDataManager.GetUserAccessoryData().Count;
		m_TotalCntLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_total_accessory_have_cnt"), totalCount);
		m_TotalSetCntLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_total_accessory_set_cnt"), setCount);
		m_HonorCntLabel.text = CSingleton<StringManager>.Instance.AddComma(CSingleton<PlayerData>.Instance.Honor);
		// Shows AccPower as a percentage: for example, 0.35 becomes 35 before the % is appended.
		ObscuredFloat relicRate = (float)HomeTeam.Instance.AccPower() * 100f;
		m_TotalRelicRateLabel.text = CSingleton<StringManager>.Instance.Concat(string.Format(CSingleton<StringManager>.Instance.GetString("str_total_relic_rate_increase"), CSingleton<StringManager>.Instance.AddComma(relicRate)), "%");
		// Reapplies the current tab. Rebuilds through Initialize keep the tab in use, since
		// Initialize leaves m_TabNo alone, while OnEnable sets it to 1 first.
		ShowTab(m_TabNo);
	}

	private void OnDisable()
	{
		if ((bool)CSingleton<DataManager>.Instance.m_AccessoryActive)
		{
			CSingleton<DataManager>.Instance.m_AccessoryActive = false;
			Initialize();
		}
	}

	/// <summary>
	/// Returns the screen to its unbuilt state. It empties the five index lists, drops the
	/// container references and removes the list view handlers, so the += subscriptions in
	/// SetListView do not pile up across rebuilds.
	/// </summary>
	private void Initialize()
	{
		if (m_BroochList.Count > 0)
		{
			m_BroochList.Clear();
		}
		if (m_EarringList.Count > 0)
		{
			m_EarringList.Clear();
		}
		if (m_NecklaceList.Count > 0)
		{
			m_NecklaceList.Clear();
		}
		if (m_RingList.Count > 0)
		{
			m_RingList.Clear();
		}
		if (m_HankieList.Count > 0)
		{
			m_HankieList.Clear();
		}
		for (ObscuredInt i = 0; i < m_ListView.Length; i++)
		{
			m_ListView[(int)i] = null;
		}
		m_BroochListView.OnUpdateItem = null;
		m_BroochListView.OnGetItemCount = null;
		m_EarringListView.OnUpdateItem = null;
		m_EarringListView.OnGetItemCount = null;
		m_NecklaceListView.OnUpdateItem = null;
		m_NecklaceListView.OnGetItemCount = null;
		m_RingListView.OnUpdateItem = null;
		m_RingListView.OnGetItemCount = null;
		m_HankieListView.OnUpdateItem = null;
		m_HankieListView.OnGetItemCount = null;
	}

	/// <summary>
	/// Appends indices 0 to cnt - 1 to this letter's list; for example, cnt 3 adds 0, 1 and 2. An
	/// unknown letter, or a cnt of 0 or less, adds nothing, but the callback still runs.
	/// </summary>
	private void SetList(ObscuredString type, ObscuredInt cnt, Action<ObscuredString, ObscuredInt> act)
	{
		for (ObscuredInt i = 0; i < cnt; i++)
		{
			switch ((string)type)
			{
			case "B":
				m_BroochList.Add(i);
				break;
			case "E":
				m_EarringList.Add(i);
				break;
			case "N":
				m_NecklaceList.Add(i);
				break;
			case "R":
				m_RingList.Add(i);
				break;
			case "H":
				m_HankieList.Add(i);
				break;
			}
		}
		if (act != null)
		{
			act(type, cnt);
		}
	}

	/// <summary>
	/// Each row index goes to AccessoryItemManager.SetData with the user's entries N, so rows
	/// beyond N's count show as empty slots. The row count is the length of the type's index list.
	/// </summary>
	private void SetListView(ObscuredString type, List<Dictionary<string, int>> N, ObscuredInt slot_cnt)
	{
		Action<int, GameObject> action = delegate(int idx, GameObject obj)
		{
			AccessoryItemManager component = obj.GetComponent<AccessoryItemManager>();
			component.SetData(N, type, idx, GetSlotCount(type) - 1, delegate(ObscuredInt setNo, ObscuredInt accNo, ObscuredInt lv)
			{
				// Once the enchant window finishes, the whole screen is cleared and rebuilt, so
				// levels and totals reflect the change.
				AccessoryEnchantManager.Instance.Show(setNo, accNo, lv, delegate
				{
					Initialize();
					SetNetwork();
				});
			}, delegate(ObscuredInt accNo)
			{
				// Records which accessory number asked for more slots before showing the popup.
				m_AccNo = accNo;
				m_Popup.SetActive(true);
			});
		};
		switch ((string)type)
		{
		case "B":
			m_BroochListView.OnUpdateItem += action;
			m_BroochListView.OnGetItemCount += () => m_BroochList.Count;
			m_BroochListView.Init();
			m_ListView[0] = m_BroochListView.m_scItemList;
			break;
		case "E":
			m_EarringListView.OnUpdateItem = action;
			m_EarringListView.OnGetItemCount += () => m_EarringList.Count;
			m_EarringListView.Init();
			m_ListView[1] = m_EarringListView.m_scItemList;
			break;
		case "N":
			m_NecklaceListView.OnUpdateItem = action;
			m_NecklaceListView.OnGetItemCount += () => m_NecklaceList.Count;
			m_NecklaceListView.Init();
			m_ListView[2] = m_NecklaceListView.m_scItemList;
			break;
		case "R":
			m_RingListView.OnUpdateItem = action;
			m_RingListView.OnGetItemCount += () => m_RingList.Count;
			m_RingListView.Init();
			m_ListView[3] = m_RingListView.m_scItemList;
			break;
		case "H":
			m_HankieListView.OnUpdateItem = action;
			m_HankieListView.OnGetItemCount += () => m_HankieList.Count;
			m_HankieListView.Init();
			m_ListView[4] = m_HankieListView.m_scItemList;
			break;
		}
	}

	/// <summary>
	/// Returns the index list length for the type letter, or 0 for any other letter.
	/// </summary>
	private ObscuredInt GetSlotCount(ObscuredString type)
	{
		ObscuredInt result = 0;
		switch ((string)type)
		{
		case "B":
			result = m_BroochList.Count;
			break;
		case "E":
			result = m_EarringList.Count;
			break;
		case "N":
			result = m_NecklaceList.Count;
			break;
		case "R":
			result = m_RingList.Count;
			break;
		case "H":
			result = m_HankieList.Count;
			break;
		}
		return result;
	}

	/// <summary>
	/// idx is 1-based: tab 1 maps to m_ListView[0] and m_Back[0]. Every m_ListView entry must be
	/// set, so this runs only after SetListView has handled all five types.
	/// </summary>
	private void ShowTab(ObscuredInt idx)
	{
		m_TabNo = idx;
		for (int i = 0; i < m_ListView.Length; i++)
		{
			if (i == idx - 1)
			{
				m_ListView[i].SetActive(true);
				m_Back[i].SetActive(true);
				switch ((int)idx)
				{
				case 1:
					m_BroochListView.Reset();
					break;
				case 2:
					m_EarringListView.Reset();
					break;
				case 3:
					m_NecklaceListView.Reset();
					break;
				case 4:
					m_RingListView.Reset();
					break;
				case 5:
					m_HankieListView.Reset();
					break;
				}
			}
			else
			{
				m_ListView[i].SetActive(false);
				m_Back[i].SetActive(false);
			}
		}
		CSingleton<DataManager>.Instance.m_AccessoryBuyFlag = false;
	}

	public void OnClickTab(GameObject obj)
	{
		SoundGM.Instance.CallSound_1();
		// Reads the clicked object's name as the tab number; for example, an object named 3 shows
		// the third list, N.
		ObscuredInt idx = CSingleton<StringManager>.Instance.StringToInteger(obj.name);
		ShowTab(idx);
	}

	public void OnClickBuyBtn()
	{
		// The shop's completion callback rebuilds the screen in the same way an enchant does.
		AccessoryShopManager.Instance.Show(delegate
		{
			Initialize();
			SetNetwork();
		});
	}

	public void OnClickCloseBtn()
	{
		// Refreshes the knight's accessory power before hiding. Hiding runs OnDisable, which
		// clears the lists if the accessory flag is still set.
		Enemy.Instance.knight.Set_m_AccPower();
		gameObject.SetActive(false);
	}

	public void OnClickBookBtn()
	{
		AccessoryBookManager.Instance.Show();
	}
}
