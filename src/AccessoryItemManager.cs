/*
 * Fills one accessory slot row. Given the user's accessory entries of one type and a row index, it
 * either blanks the row or shows icon, level, name, scaled ability text and added relic rate, and
 * turns the button collider on or off. SetData must run before either click handler, because it
 * stores the callbacks and the set number, accessory number and level those handlers pass back.
 * Rows past the end of the entry list zero the set and accessory numbers, so the enchant handler
 * then does nothing.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class AccessoryItemManager : MonoBehaviour
{
	public UISprite m_IconImage;

	public UILabel m_LvLabel;

	public GameObject m_SetImage;

	public UILabel m_NameLabel;

	public UILabel m_CommentLabel;

	public UILabel m_AddedRateLabel;

	public UILabel m_EnchantLabel;

	public GameObject m_HavingSlot;

	public GameObject m_EmptySlot;

	public UIButton m_BuyBtn;

	private BoxCollider m_BoxCollider;

	private Action<ObscuredInt, ObscuredInt, ObscuredInt> m_EnchantCallback;

	private Action<ObscuredInt> m_SlotCallback;

	private ObscuredInt m_SetNo = 0;

	private ObscuredInt m_AccNo = 0;

	private ObscuredInt m_Lv = 0;

	/// <summary>
	/// Base relic rate per level, indexed by level minus one: level 1 gives 2 and level 5 gives 40.
	/// A completed set doubles it in SetData.
	/// </summary>
	private ObscuredInt[] m_AddedRelicRate = new ObscuredInt[5]
	{
		2,
		5,
		10,
		20,
		40
	};

	/// <summary>
	/// idx may point into node or past its end. Each entry needs "set_no" and "lv" keys, and a
	/// stored level of 0 or less would make the rate table lookup below go out of range. Callbacks
	/// are replaced only when non-null, so earlier ones stay otherwise.
	/// </summary>
	public void SetData(List<Dictionary<string, int>> node, ObscuredString type, ObscuredInt idx, ObscuredInt slot_cnt, Action<ObscuredInt, ObscuredInt, ObscuredInt> enchantCallback, Action<ObscuredInt> slotCallback)
	{
		m_BoxCollider = m_BuyBtn.GetComponent<BoxCollider>();
		if (enchantCallback != null)
		{
			m_EnchantCallback = enchantCallback;
		}
		if (slotCallback != null)
		{
			m_SlotCallback = slotCallback;
		}
		// A row with no entry hides its widgets and zeroes the set and accessory numbers, so
		// OnClickEnchantBtn ignores clicks. m_Lv keeps its previous value.
		if (node.Count <= idx)
		{
			m_HavingSlot.SetActive(true);
			m_EmptySlot.SetActive(false);
			m_SetImage.SetActive(false);
			SetVisible(false);
			m_SetNo = 0;
			m_AccNo = 0;
			m_BoxCollider.enabled = false;
			return;
		}
		m_HavingSlot.SetActive(true);
		m_EmptySlot.SetActive(false);
		SetVisible(true);
		ObscuredInt setNo = node[idx]["set_no"];
		// Maps the type letter to an accessory number: B 1, E 2, N 3, R 4, and any other letter 5.
		ObscuredInt accNo = ((CSingleton<StringManager>.Instance.Compare(type, "B") ? 1 : ((CSingleton<StringManager>.Instance.Compare(type, "E") ? 2 : ((CSingleton<StringManager>.Instance.Compare(type, "N") ? 3 : ((!CSingleton<StringManager>.Instance.Compare(type, "R")) ? 5 : 4)))))));
		ObscuredInt lv = node[idx]["lv"];
		// Levels above 5 are clamped, so the label, multiplier and rate table stay within range.
		if (lv > 5)
		{
			lv = 5;
		}
		m_SetNo = setNo;
		m_AccNo = accNo;
		m_Lv = lv;
		Accessary accessaryByAccNo = GameDataManager.GetAccessaryByAccNo(setNo, accNo);
		m_IconImage.spriteName = CSingleton<StringManager>.Instance.Concat(accessaryByAccNo.SET_NO.ToString(), "_", accessaryByAccNo.ACC_NO.ToString());
		m_IconImage.MakePixelPerfect();
		m_LvLabel.text = ((lv >= 5) ? "#" : CSingleton<StringManager>.Instance.Concat("LV.", lv.ToString()));
		List<int> accessorySet = GameDataManager.GetAccessorySet(m_SetNo);
		// A set counts as complete when GetAccessorySet returns five or more entries. The same
		// test doubles the added rate below.
		m_SetImage.SetActive((accessorySet.Count >= 5) ? true : false);
		m_NameLabel.text = CSingleton<StringManager>.Instance.Concat(accessaryByAccNo.NAME, " ", accessaryByAccNo.PARTS);
		ObscuredString ability = accessaryByAccNo.ABILITY;
		string text = ability.ToString();
		float abilityValue = accessaryByAccNo.VALUES;
		// Scales the ability value by level: 5 gives ×2, 4 gives ×1.6, 3 gives ×1.3, 2 gives ×1.1,
		// and level 1 is unchanged. For example, a value of 10 at level 4 shows as 16.
		if (lv == 5)
		{
			abilityValue *= 2f;
		}
		else if (lv == 4)
		{
			abilityValue *= 1.6f;
		}
		else if (lv == 3)
		{
			abilityValue *= 1.3f;
		}
		else if (lv == 2)
		{
			abilityValue *= 1.1f;
		}
		// "__" in the ability text marks a line break, and {0} receives the scaled value.
		m_CommentLabel.text = string.Format(text.Replace("__", "\n"), abilityValue);
		// For example, level 3 gives 10, and a complete set makes it 20.
		ObscuredInt addedRate = m_AddedRelicRate[lv - 1];
		if (accessorySet.Count >= 5)
		{
			addedRate *= 2;
		}
		List<Dictionary<string, int>> userAccessoryDataByType = GameDataManager.GetUserAccessoryDataByType(accessaryByAccNo.ACC_NO);
		// Adds a bonus for each owned accessory with this number: owned count × ability 38 of the
		// matching letter × 100, truncated. For example, 3 owned at 0.02 adds 6.
		if (accessaryByAccNo.ACC_NO == 1)
		{
			addedRate += (int)((float)(userAccessoryDataByType.Count * (float)CSingleton<AccAbility>.Instance.Get_Ability("K", 38)) * 100f);
		}
		else if (accessaryByAccNo.ACC_NO == 2)
		{
			addedRate += (int)((float)(userAccessoryDataByType.Count * (float)CSingleton<AccAbility>.Instance.Get_Ability("S", 38)) * 100f);
		}
		else if (accessaryByAccNo.ACC_NO == 3)
		{
			addedRate += (int)((float)(userAccessoryDataByType.Count * (float)CSingleton<AccAbility>.Instance.Get_Ability("A", 38)) * 100f);
		}
		else if (accessaryByAccNo.ACC_NO == 4)
		{
			addedRate += (int)((float)(userAccessoryDataByType.Count * (float)CSingleton<AccAbility>.Instance.Get_Ability("W", 38)) * 100f);
		}
		else if (accessaryByAccNo.ACC_NO == 5)
		{
			addedRate += (int)((float)(userAccessoryDataByType.Count * (float)CSingleton<AccAbility>.Instance.Get_Ability("D", 38)) * 100f);
		}
		m_AddedRateLabel.text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.Format(CSingleton<StringManager>.Instance.GetString("str_accessary_added_relic_rate"), (int)addedRate));
		m_EnchantLabel.gameObject.SetActive(true);
		m_EnchantLabel.text = ((lv >= 5) ? "MAX" : CSingleton<StringManager>.Instance.GetString("str_accessary_label_enchant"));
		// At max level the button's collider is off, so the button takes no clicks.
		if (lv >= 5)
		{
			m_BoxCollider.enabled = false;
		}
		else
		{
			m_BoxCollider.enabled = true;
		}
	}

	/// <summary>
	/// Switches the six icon and text widgets together. The slot objects, set image and collider
	/// are handled by SetData.
	/// </summary>
	private void SetVisible(ObscuredBool args)
	{
		m_IconImage.gameObject.SetActive(args);
		m_LvLabel.gameObject.SetActive(args);
		m_NameLabel.gameObject.SetActive(args);
		m_CommentLabel.gameObject.SetActive(args);
		m_AddedRateLabel.gameObject.SetActive(args);
		m_EnchantLabel.gameObject.SetActive(args);
	}

	public void OnClickEnchantBtn()
	{
		// Both numbers are positive only after SetData has filled the row, so empty rows never
		// reach the enchant callback.
		if (m_SetNo > 0 && m_AccNo > 0 && m_EnchantCallback != null)
		{
			m_EnchantCallback(m_SetNo, m_AccNo, m_Lv);
		}
	}

	public void OnClickPlusSlotBtn()
	{
		// Passes the row's accessory number, which is 0 for a row that SetData left empty.
		if (m_SlotCallback != null)
		{
			m_SlotCallback(m_AccNo);
		}
	}
}
