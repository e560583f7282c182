/*
 * Shows a reward detail panel. Show stores the index, marks the panel active, enables the object
 * and fills in its sprite and text. Index 1 gets the jewel sprite and an amount of 100 diamonds,
 * and any other index gets the trophy sprite and 500 honor. Awake registers the singleton and
 * hides the panel, so it starts inactive.
 */
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;

public class ShopDetailManager : MonoBehaviour 
{
	public UILabel m_ContentsLabel;
	public UISprite m_ContentsImage;
	private ObscuredInt m_Index = 0;
	
	/// <summary>
	/// Mirrors whether the panel is shown; Show and Hide keep it in step with the GameObject's
	/// active state.
	/// </summary>
	private ObscuredBool m_IsActive = false;
	
	public ObscuredBool Active
	{
		get { return m_IsActive; }
		set { m_IsActive = value; }
	}
	
	private static ShopDetailManager instance = null;
	
	public static ShopDetailManager Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
		
		Hide();
	}
	
	void SetContent()
	{
		switch ((int)m_Index)
		{
		case 1: // 보석
			m_ContentsImage.spriteName = "play_jewel";
			break;
		
		default: // 명예
			m_ContentsImage.spriteName = "play_trophy";
			break;
		}
		
		// The sprite is resized to its native size after its name changes, since the jewel and
		// trophy sprites can differ in size.
		m_ContentsImage.MakePixelPerfect();
		
		switch ((int)m_Index)
		{
		case 1: // 보석
			m_ContentsLabel.text = string.Format(StringManager.Instance.GetString("str_shop_ad_comment"), 100, StringManager.Instance.GetString("str_dia"));
			break;
		
		default: // 명예
			m_ContentsLabel.text = string.Format(StringManager.Instance.GetString("str_shop_ad_comment"), 500, StringManager.Instance.GetString("str_honor"));
			break;
		}
	}
	
	public void Show(ObscuredInt idx)
	{
		m_Index = idx;
		m_IsActive = true;
		
		gameObject.SetActive(true);
		
		SetContent();
	}
	
	public void Hide()
	{
		m_IsActive = false;
		
		gameObject.SetActive(false);
	}
}
