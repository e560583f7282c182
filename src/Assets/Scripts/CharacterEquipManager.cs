/*
 * Builds three index-aligned lists for the equipment list view: a sprite path, a number, and an
 * attribute ("A" for armor, "S" for sword). They are filled in a fixed order: armor, armor
 * costumes, swords, then sword costumes. Start builds them once and attaches the list view, and
 * each cell reads all three lists at its own index. After that, OnEnable only resets the list
 * view.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 문서 : 캐릭터 장착 리스트 매니저.
/// </summary>
public class CharacterEquipManager : MonoBehaviour 
{

	#region 필드 (Field)
	[SerializeField]
	public CUIListView					m_EquipListView;		/// 장착 가능 리스트뷰.

	private List<int>					m_EquiptList = new List<int>();

	/// <summary>
	/// These three lists always grow together, one element each per entry, so an index into one is
	/// valid for all of them.
	/// </summary>
	private List<ObscuredString>		m_PathList = new List<ObscuredString>();
	private List<ObscuredInt>			m_BitList = new List<ObscuredInt>();
	private List<ObscuredString>		m_AttList = new List<ObscuredString>();

	private ObscuredBool m_Open = false;

	#endregion 필드 끝

	void Start() 
	{
		ObscuredString[] classs = {"K","S", "A", "W","D"};
		///방어구
		for(ObscuredInt j = 0; j < CSingleton<ArmorDataManager>.Instance.GetArmorList().Count; j++) 
		{
			for(ObscuredInt i = 0; i < classs.Length; i++)
			{
				// Each armor gives five entries, one per class letter, all sharing the 1-based
				// number j+1.
				m_PathList.Add(CSingleton<StringManager>.Instance.Concat("COMMON-", (ObscuredString)CSingleton<ArmorDataManager>.Instance.Get_SpriteName(classs[i], j)));
				m_BitList.Add(j + 1);
				m_AttList.Add("A");
			}
		}

		List<Costume> armor = GameDataManager.GetCostumeArmorListForCloset();
		
		///방어구 코스튬
		for(ObscuredInt i = 0; i < armor.Count; i++)
		{
			// A costume PATH is split on '/', and each segment becomes its own entry sharing that
			// costume's BIT_NO.
			string[] result = armor[i].PATH.ToString().Split(new char[]{'/'});
			
			for(ObscuredInt j = 0; j < result.Length; j++)
			{
				m_PathList.Add(CSingleton<StringManager>.Instance.Concat("COSTUME-", (ObscuredString)result[j]));
				m_BitList.Add(armor[i].BIT_NO);
				m_AttList.Add("A");
			}
		}

		///무기
		for(ObscuredInt j = 0; j < CSingleton<SwordDataManager>.Instance.GetSwordList().Count; j++) 
		{
			for(ObscuredInt i = 0; i < classs.Length; i++)
			{
				m_PathList.Add(CSingleton<StringManager>.Instance.Concat("COMMON-", (ObscuredString)CSingleton<SwordDataManager>.Instance.Get_SpriteName(classs[i], j)));
				m_BitList.Add(j + 1);
				m_AttList.Add("S");
			}
		}

		List<Costume> sword = GameDataManager.GetCostumeSwordListForCloset();
		
		///무기 코스튬
		for(ObscuredInt i = 0; i < sword.Count; i++)
		{
			string[] result = sword[i].PATH.ToString().Split(new char[]{'/'});
			
			for(ObscuredInt j = 0; j < result.Length; j++)
			{
				m_PathList.Add(CSingleton<StringManager>.Instance.Concat("COSTUME-", (ObscuredString)result[j]));
				m_BitList.Add(sword[i].BIT_NO);
				m_AttList.Add("S");
			}
		}

		for(ObscuredInt i = 0; i < m_PathList.Count; i++)
		{
			// The index list only supplies the count; OnUpdateItem reads the parallel lists
			// directly.
			m_EquiptList.Add(i);
		}
		
		///리스트뷰 제작.
		m_EquipListView.OnUpdateItem += OnUpdateItem;
		m_EquipListView.OnGetItemCount += OnGetItemCount;
		m_EquipListView.Init();

		///오픈 세팅.
		m_Open = true;
	}
	
	/// <summary>
	/// 리스트뷰 아이템 수 초기화 델리게이트.
	/// </summary>
	#region OnGetItemCount
	int OnGetItemCount()
	{
		return m_EquiptList.Count;
	}
	#endregion OnGetItemCount
	
	/// <summary>
	/// 리스트뷰 UI 초기화 델리게이트.
	/// </summary> 
	#region OnUpdateItem
	void OnUpdateItem(int idx, GameObject obj)
	{
		CharacterEquipCellManager cs = obj.GetComponent<CharacterEquipCellManager>();
		
		cs.SetData(m_PathList[idx], m_BitList[idx], m_AttList[idx], idx);
		
	}
	#endregion OnUpdateItem
	

	/// <summary>
	/// 도감창 활성화시 이벤트 함수.
	/// </summary>
	#region OnEnable 
	void OnEnable()
	{
		if(m_Open)
		{
			// m_Open keeps Reset from running on the first enable, which comes before Start has
			// built the lists.
			m_EquipListView.Reset();
		}

	}
	#endregion OnEnable
}
