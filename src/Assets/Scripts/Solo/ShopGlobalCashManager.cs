/*
 * At Start, converts the inspector-set cash amount through ConvertCashManager.GetGlobalCash and
 * shows the result in the label.
 */
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;

public class ShopGlobalCashManager : MonoBehaviour 
{
	[SerializeField] private ObscuredInt m_Cash;
	
	public UILabel m_CashLabel;
	
	void Start() 
	{
		ObscuredString str = ConvertCashManager.Instance.GetGlobalCash(m_Cash);
		m_CashLabel.text = str;
	}
}
