/*
 * Shows, for each of the five job letters, the equipped armor and sword sprites. The atlas comes
 * from the shop or costume data when PlayerData's flag for that job is set, and from the normal
 * data otherwise. Start registers the first instance as the static Instance and then hides the
 * window. Show activates it, fills the sprites, and repositions the grid.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 문서 : 캐릭터창 매니저.
/// </summary>
public class CharacterInfoManager : MonoBehaviour 
{

	#region 필드 (Field)

	static CharacterInfoManager 		m_Instance = null;	/// 싱글톤.

	public UIGrid						m_Grid;				/// 유아이 그리드.

	public UISprite[]					m_ArmorList;		/// 방어구 스프라이트 리스트.

	public UISprite[]					m_SwordList;		/// 무기 스프라이트 리스트.

	/// <summary>
	/// Order K, S, A, W, D; the position here indexes m_ArmorList, m_SwordList and PlayerData's
	/// per-job arrays, so each needs at least five elements.
	/// </summary>
	ObscuredString[]					m_Jobs = new ObscuredString[]{"K", "S","A","W", "D"};		/// 직업군.

	#endregion 필드 끝

	#region 프로퍼티 (Property)

	public static CharacterInfoManager Instance
	{ 
		get
		{
			return m_Instance;
		} 
	} /// 싱글톤.

	#endregion 프로퍼티 끝

	void Start()
	{
		///싱글톤 제작.
		if(Instance == null){
			// Only the first instance is kept; any later one leaves Instance unchanged.
			m_Instance = this; 
		}

		Hide();
	}

	/// <summary>
	/// 창 활성화.
	/// </summary>
	#region Show
	public void Show()
	{
		this.gameObject.SetActive(true);

		FreeCheck.Instance.FreeAArmor();

		for(ObscuredInt i = 0; i < m_Jobs.Length; i++){
			m_ArmorList[i].atlas = CSingleton<PlayerData>.Instance.NowArmorFlag[i]? CSingleton<DataManager>.Instance.m_ShopArmorAtlas : CSingleton<DataManager>.Instance.m_NormalArmorAtlas;
			if(CSingleton<PlayerData>.Instance.NowArmorFlag[i]){
				// A costume path holds one '/'-separated sprite per job, and segment i is the
				// sprite for job i, so the path needs at least i+1 segments.
				string[] result = GameDataManager.GetCostumeArmorListForCloset()[CSingleton<PlayerData>.Instance.NowArmorIdx[i]].PATH.ToString().Split(new char[]{'/'});
				m_ArmorList[i].spriteName = result[i];
			}
			else
			{
				m_ArmorList[i].spriteName = CSingleton<ArmorDataManager>.Instance.Get_SpriteName(m_Jobs[i], CSingleton<PlayerData>.Instance.NowArmorIdx[i]).ToString();
			}
			m_ArmorList[i].MakePixelPerfect();
		}
		
		for(ObscuredInt i = 0; i < m_Jobs.Length; i++){
			
			m_SwordList[i].atlas = CSingleton<PlayerData>.Instance.NowSwordFlag[i]? CSingleton<DataManager>.Instance.m_ShopSwordAtlas : CSingleton<DataManager>.Instance.m_NormalSwordAtlas;
			if(CSingleton<PlayerData>.Instance.NowSwordFlag[i]){
				string[] result = GameDataManager.GetCostumeSwordListForCloset()[CSingleton<PlayerData>.Instance.NowSwordIdx[i]].PATH.ToString().Split(new char[]{'/'});
				m_SwordList[i].spriteName = result[i];
			}
			else
			{
				m_SwordList[i].spriteName = CSingleton<SwordDataManager>.Instance.Get_SpriteName(m_Jobs[i], CSingleton<PlayerData>.Instance.NowSwordIdx[i]);
			}

			m_SwordList[i].MakePixelPerfect();
			
			// Set after MakePixelPerfect, which would otherwise override it; this halves the
			// native sword size.
			m_SwordList[i].transform.localScale = new Vector3(0.5f,0.5f,0);
		}

		// Runs after all sprite sizes have changed, so the grid lays out their final sizes.
		m_Grid.Reposition();
		
	}
	#endregion Show

	/// <summary>
	/// 창 비활성화.
	/// </summary>
	#region Hide
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	#endregion Hide

	#region OnClickTab
	public void OnClickTab()
	{
		///사운드 매니저 - Sound_1
		SoundGM.Instance.CallSound_1();
	}
	#endregion OnClickTab

}
