/*
 * Builds a flat list of string dictionaries for the collection list view and hands each cell its
 * entry by index. The entries come in a fixed order: pets, pet shop variants, relics (three fixed
 * ones first), ancient relics, legend relics, then accessories, each tagged with a "type" key.
 * Awake fills the pet and relic path lists before Start calls Init. Init sets m_Open so that later
 * OnEnable calls rebuild everything. OnDisable empties both lists and detaches the list view
 * delegates, so every rebuild starts from empty lists.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 문서 : 캐릭터 도감 매니저.
/// </summary>
public class CharacterCollectManager : MonoBehaviour 
{

	#region 필드 (Field)
	[SerializeField]
	public CUIListView					m_ListView;		/// 도감 리스트뷰.

	/// <summary>
	/// Holds only the indices 0..n-1 of m_CollectDictList; its Count is the item count the list
	/// view asks for.
	/// </summary>
	private List<int>					m_List = new List<int>();
	/// <summary>
	/// Every entry has "step", "path" and "type"; pet entries also carry "worker", and relic
	/// entries carry "maxLv".
	/// </summary>
	private List<Dictionary<string, string>>	m_CollectDictList = new List<Dictionary<string, string>>();

	/// <summary>
	/// Unity calls OnEnable before Start, so this stays false on the first activation and Init is
	/// not run twice.
	/// </summary>
	private ObscuredBool m_Open = false;

	#endregion 필드 끝


	/// <summary>
	/// Runs before Start, so both path lists are filled by the time Init reads them.
	/// </summary>
	void Awake() 
	{
		GameDataManager.SetPetPathList();
		GameDataManager.SetRelicPathList();
	}

	void Start() 
	{
		Init();
	}

	/// <summary>
	/// 초기화.
	/// </summary>
	void Init() 
	{
		///펫 데이터 갖고와서 , 넘겨주기.
		for(ObscuredInt i = 0; i < GameDataManager.GetPetPathList().Count; i++)
		{
			ObscuredString path = GameDataManager.GetPetPathList()[i];
			Dictionary<string,string> temp = new Dictionary<string, string>();

			// The first substring matched wins, in this order, and "D" is the fallback; a path
			// containing both "dragon" and "wolf" gets "K".
			ObscuredString w_Data = 
				path.ToString().Contains("dragon") ? "K" :
					path.ToString().Contains("wolf") ? "S":
						path.ToString().Contains("unicone") ? "A" :
						path.ToString().Contains("bird") ? "W" : "D";

			// The path's last character becomes the step, and steps 1 to 5 map to 1, 4, 7, 10 and
			// 13 (3*step-2); any other value leaves 0. For example, a path ending in "3" gives 7.
			ObscuredInt step = CSingleton<StringManager>.Instance.StringToInteger(path.ToString().Substring(path.ToString().Length - 1));
			ObscuredInt data = 0;
			if(step == 1)
			{
					data = 1;
			}
			else if(step == 2)
			{
				data = 4;
			}
			else if(step == 3)
			{
				data = 7;
			}
			else if(step == 4)
			{
				data = 10;
			}
			else if(step == 5)
			{
				data = 13;
			}
			temp.Add("worker",w_Data);
			temp.Add("step",data.ToString());
			temp.Add("path",path);
			temp.Add("type","P");

			m_CollectDictList.Add(temp);

		}

		///팻들 옵션 갖고와서 , 넘겨주기
		ObscuredString[] classs = {"K","S","A","W","D"};

		// Shop entry 0 is skipped, and every later entry yields five entries, one per class
		// letter, with the shop index as the step.
		for(ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_PetShopList.Count; i++) {
			if(i > 0){
				for(ObscuredInt j = 0; j < classs.Length; j++){

					Dictionary<string, string> t = GameDataManager.GetPetShopListByNo(i);
					ObscuredString path = CSingleton<StringManager>.Instance.Concat((ObscuredString)t["path"],(ObscuredString)"_",classs[j],"_1");

					Dictionary<string, string> temp = new Dictionary<string, string>();

					temp.Add("step",i.ToString());
					temp.Add("path",path);
					temp.Add("type","PS");

					m_CollectDictList.Add(temp);
				}
			}
		}

		///유물 하드코딩.

		Dictionary<string, string> normal = new Dictionary<string, string>();

		normal.Add("step","1");
		normal.Add("maxLv","50");
		normal.Add("path", "icon19");
		normal.Add("type","R");

		m_CollectDictList.Add(normal);

		normal = new Dictionary<string, string>();
		normal.Add("step","4");
		normal.Add("maxLv","20");
		normal.Add("path", "boxfairy");
		normal.Add("type","R");
		
		m_CollectDictList.Add(normal);

		normal = new Dictionary<string, string>();
		normal.Add("step","5");
		normal.Add("maxLv","20");
		normal.Add("path", "explorer");
		normal.Add("type","R");
		
		m_CollectDictList.Add(normal);

		// Maps a relic path position to its relic id, so the relic path list must not have more
		// than these 20 entries or index_Id[i] throws.
		ObscuredInt[] index_Id = {3,24,11,25,26,7,17,18,19,20,21,16,12,23,22,9,15,10,13,14};

		for(ObscuredInt i = 0; i < GameDataManager.GetRelicPathList().Count; i++)
		{
			ObscuredString path = GameDataManager.GetRelicPathList()[i];
			Dictionary<string,string> temp = new Dictionary<string, string>();

			temp.Add("step",index_Id[i].ToString());

			RelicInfo cur = CSingleton<RelicAbility>.Instance.Get_RelicInfo(index_Id[i]);

			temp.Add("maxLv",cur.MaxLv.ToString());

			temp.Add("path",path);
			temp.Add("type","R");
			
			m_CollectDictList.Add(temp);
			
		}

		///유물 에션션트 코드 리스트 갖고와서 , 넘겨주기
		for(ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_AncientLvList.Count; i++)
		{
			// The number is zero-padded to two digits, so i = 0 gives "AncientRelic01".
			ObscuredString path = CSingleton<StringManager>.Instance.Concat("AncientRelic", string.Format("{0:D2}", i + 1));
			Dictionary<string,string> temp = new Dictionary<string, string>();

			temp.Add("step",(i+1).ToString());

			temp.Add("path",path);
			temp.Add("type","AR");
			
			m_CollectDictList.Add(temp);

		}

		///유물 리젼드 코드 리스트 갖고와서 , 넘겨주기
		for(ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_LegendLvList.Count; i++)
		{
			// Named the same way as the ancient relics, for example "LegendRelic01" for i = 0.
			ObscuredString path = CSingleton<StringManager>.Instance.Concat("LegendRelic", string.Format("{0:D2}", i + 1));
			Dictionary<string,string> temp = new Dictionary<string, string>();

			temp.Add("step",(i+1).ToString());
			temp.Add("path",path);
			temp.Add("type","LR");

			m_CollectDictList.Add(temp);
			
		}

		///남은 값들 넘겨주기
		for(ObscuredInt count = GameDataManager.GetAllAccessoryList().Count/5, i = 0; i < count; i++)
		{
			// Accessories are read in groups of five using integer division, so 1 to 4 leftover
			// items get no cell. For i = 1 and j = 2 the path is "2_3", and the step is the user's
			// level for that accessory.
			for(ObscuredInt j = 0; j < 5; j++)
			{

				ObscuredString path = CSingleton<StringManager>.Instance.Concat((i+1).ToString(), "_", (j+1).ToString());
				Dictionary<string,string> temp = new Dictionary<string, string>();

				temp.Add("step",GameDataManager.GetUserAccessoryLevel(i + 1, j + 1).ToString());
				temp.Add("path",path);
				temp.Add("type","A");
				
				m_CollectDictList.Add(temp);
			}
		}

		for(ObscuredInt i = 0; i < m_CollectDictList.Count; i++)
		{
			m_List.Add(i);
		}
		
		///리스트뷰 제작.
		m_ListView.OnUpdateItem += OnUpdateItem;
		// OnDisable sets both delegates to null, so these += subscriptions do not pile up across
		// repeated enables.
		m_ListView.OnGetItemCount += OnGetItemCount;
		// Called after both delegates are attached, so the list view can query the count and fill
		// its cells.
		m_ListView.Init();

		///오픈 세팅.
		m_Open = true;

	}

	/// <summary>
	/// 리스트뷰 UI 초기화 델리게이트.
	/// </summary> 
	#region OnUpdateItem
	public void OnUpdateItem(int idx, GameObject go)
	{
		// The cell gets the whole list plus its index and picks out its own entry.
		CharacterCollectCellManager cs = go.GetComponent<CharacterCollectCellManager>();
		
		cs.SetData(m_CollectDictList, idx);

	}
	#endregion OnUpdateItem
	/// <summary>
	/// 리스트뷰 아이템 수 초기화 델리게이트.
	/// </summary>
	#region OnGetItemCount
	public int OnGetItemCount()
	{
		return m_List.Count;
	}
	#endregion OnGetItemCount
	
	/// <summary>
	/// 도감창 활성화시 이벤트 함수.
	/// </summary>
	#region OnEnable 
	void OnEnable()
	{
		if(m_Open){
			// Reached only after the first Start, with the lists already emptied by OnDisable, so
			// Init appends onto empty lists.
			Init();
		}
	}
	#endregion OnEnable
	
	/// <summary>
	/// 도감창 비활성화시 이벤트 함수.
	/// </summary>
	#region OnDisable 
	void OnDisable()
	{

		if(m_List.Count > 0){
			m_List.Clear();
		}

		if(m_CollectDictList.Count > 0)
		{
			m_CollectDictList.Clear();
		}

		// Detaching here is what makes the next Init's += leave exactly one handler on each
		// delegate.
		m_ListView.OnUpdateItem = null;
		m_ListView.OnGetItemCount = null;
	}
	#endregion OnDisable 


}
