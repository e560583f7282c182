/*
 * Fills one row of the sword costume shop list and forwards its buy and detail clicks. It works
 * like the armor row but reads the CSword bitmasks from PlayerData and opens the detail view as a
 * sword. SetData stores the list, row and callback, works out from the five class masks how much
 * of the costume is owned, and sets the price, owned marker and buy button. OnClickBuyBtn returns
 * the costume number, ownership flag and price through the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class CostumeSwordCellManager : MonoBehaviour {
	
	// NGUI
	public UILabel m_NameLabel;
	public UILabel m_AbilityLabel;
	public UILabel m_PriceLabel;
	
	public UISprite m_IconSprite;
	
	public GameObject m_HaveObj;
	public GameObject m_NotHaveObj;
	
	public UIButton m_BuyBtn;
	
	// 함수 포인터  
	private System.Action<ObscuredInt, ObscuredInt, ObscuredInt> m_Action = null;
	
	// 변수 
	private ObscuredInt m_Index = 0;
	private ObscuredString m_Type = string.Empty;
	private ObscuredInt m_OwnFlag = 0;
	private ObscuredInt m_Price = 0;
	
	private List<Costume> m_List = new List<Costume> ();
	
	// 버튼 
	
	private BoxCollider m_Collider = null;
	
	public void SetData(List<Costume> list, int idx, System.Action<ObscuredInt, ObscuredInt, ObscuredInt> act, ObscuredString type) {
		// A null callback leaves the callback from an earlier SetData in place on this reused
		// cell.
		if (act != null) {
			m_Action = act;
		}
		
		m_Type = type;
		m_Index = idx;
		
		m_List = list;
		
		m_Collider = m_BuyBtn.GetComponent<BoxCollider> ();
		
		m_NameLabel.text = list [idx].NAME;
		m_AbilityLabel.text = list [idx].ABILITY;
		
		// Each value is nonzero when that class's sword mask holds this costume's BIT_NO bit.
		ObscuredInt k = CSingleton<PlayerData>.Instance.CSwordK & list [idx].BIT_NO;
		ObscuredInt s = CSingleton<PlayerData>.Instance.CSwordS & list [idx].BIT_NO;
		ObscuredInt a = CSingleton<PlayerData>.Instance.CSwordA & list [idx].BIT_NO;
		ObscuredInt w = CSingleton<PlayerData>.Instance.CSwordW & list [idx].BIT_NO;
		ObscuredInt d = CSingleton<PlayerData>.Instance.CSwordD & list [idx].BIT_NO;
		
		// Flag 1 means every class owns it, so the buy collider is disabled.
		if (k > 0 && s > 0 && a > 0 && w > 0 && d > 0) {
			m_OwnFlag = 1;			
			
			m_HaveObj.SetActive (true);
			m_NotHaveObj.SetActive (false);
			
			m_Collider.enabled = false;
			
		} else if (k < 1 && s < 1 && a < 1 && w < 1 && d < 1) {
			// Flag 3 means no class owns it, so the full price is charged. It is taken from the
			// part of PRICE after its first '/', which must exist.
			m_OwnFlag = 3;			
			
			m_HaveObj.SetActive (false);
			m_NotHaveObj.SetActive (true);
			
			m_Collider.enabled = true;
			
			string[] tempSplitString = list [idx].PRICE.ToString().Split ('/');
			
			m_Price = CSingleton<StringManager>.Instance.StringToInteger (tempSplitString [1]);
			m_PriceLabel.text = CSingleton<StringManager>.Instance.AddComma (CSingleton<StringManager>.Instance.StringToInteger (tempSplitString [1]));
		} else if (k < 1 || s < 1 ||a < 1 ||w < 1 ||d < 1) {
			// Flag 2 means some classes own it, and the fifth of the price is charged once per
			// missing class. For example, 600 with three classes missing gives 600/5*3 = 360, with
			// integer division dropping remainders first.
			m_OwnFlag = 2;			
			
			m_HaveObj.SetActive (false);
			m_NotHaveObj.SetActive (true);
			
			m_Collider.enabled = true;
			
			string[] tempSplitString = list [idx].PRICE.ToString().Split ('/');
			
			ObscuredInt tempPrice = CSingleton<StringManager>.Instance.StringToInteger (tempSplitString [1]);
			tempPrice = tempPrice / 5;
			ObscuredInt count = SetEmptyCostume (k, s, a, w, d);
			tempPrice = tempPrice * count;
			
			m_Price = tempPrice;
			
			m_PriceLabel.text = CSingleton<StringManager>.Instance.AddComma (tempPrice);
		}
		
		// A sword type uses the sword atlas at 0.55 scale, applied after MakePixelPerfect so that
		// call doesn't override it.
		m_IconSprite.atlas = CSingleton<StringManager>.Instance.Compare (type, "S") ? CSingleton<DataManager>.Instance.m_ShopSwordAtlas : CSingleton<DataManager>.Instance.m_ShopArmorAtlas;
		m_IconSprite.spriteName = list [idx].STAND;
		m_IconSprite.MakePixelPerfect ();
		m_IconSprite.transform.localScale = CSingleton<StringManager>.Instance.Compare (type, "S") ? new Vector3 (0.55f, 0.55f, 0) : new Vector3 (0.8f, 0.8f, 0);
	}
	
	public void OnClickDetailBtn() {
		SoundGM.Instance.CallSound_1 ();
		
		// Rows below 2 pass flag false, and later rows pass true, which shows the package comment
		// in the detail view.
		if (m_Index < 2) {
			CostumeDetailManager.Instance.SetCostume ("S", m_List [m_Index].NO, false);
		} else {
			CostumeDetailManager.Instance.SetCostume ("S", m_List [m_Index].NO, true);
		}
	}
	
	public void OnClickBuyBtn() {
		// Buy clicks are ignored while another costume purchase holds the shared flag.
		if (CSingleton<DataManager>.Instance.m_CostumeBuyFlag) {
			return;
		}
		
		SoundGM.Instance.CallSound_1 ();
		
		if (m_Action != null) {
			m_Action (m_List [m_Index].NO, m_OwnFlag, m_Price);
		}
	}
	
	/// <summary>
	/// Returns how many of the five masked values are below 1, which is how many classes lack the
	/// costume, from 0 to 5.
	/// </summary>
	private ObscuredInt SetEmptyCostume(ObscuredInt k_bit, ObscuredInt s_bit, ObscuredInt a_bit, ObscuredInt w_bit, ObscuredInt d_bit) {
		ObscuredInt count = 0;
		
		if (k_bit < 1) {
			count++;
		}
		
		if (s_bit < 1) {
			count++;
		}
		
		if (a_bit < 1) {
			count++;
		}
		
		if (w_bit < 1) {
			count++;
		}
		
		if (d_bit < 1) {
			count++;
		}
		
		return count;
	}
}
