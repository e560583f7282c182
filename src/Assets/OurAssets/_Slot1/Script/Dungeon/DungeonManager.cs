/*
 * Keeps a first-wins static instance and fills a list view with three DungeonCellManager rows,
 * handing each its index and a detail callback. OnEnable registers the list callbacks only once,
 * guarded by m_ActiveObj; m_FirstActive is never cleared, so every later enable resets the list.
 * Detail taps map index 0, 1 and any other value to the three detail types.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class DungeonManager : MonoBehaviour {

	private static DungeonManager m_Instance = null;
	public static DungeonManager Instance {
		get {
			return m_Instance;
		}
	}

	private ObscuredInt DUNGEON_CNT = 3;

	[SerializeField] private CUIListView m_ListView;

	public ObscuredBool m_ActiveObj = false;
	private ObscuredBool m_FirstActive = false;
	void Awake() {
		if (m_Instance == null) {
			m_Instance = this;
		}
	}

	void OnEnable() {
		if (!m_ActiveObj) {
			Init ();
			m_ActiveObj = true;
			m_FirstActive = true;
		}

		if( m_FirstActive && m_ActiveObj ) {
			m_ListView.Reset ();
		}
	}

	void Start() {
		if (m_ListView != null && m_ActiveObj) {
			m_ListView.Reset ();
		}
	}

	void Init() {

		// Each visible item gets its list index, and its detail taps route back to
		// ShowDungeonDetails.
		m_ListView.OnUpdateItem +=
			delegate(int idx, GameObject obj) {
				DungeonCellManager com = obj.GetComponent<DungeonCellManager>();
				com.SetData(idx,(ObscuredInt dungeon_idx) => {
					ShowDungeonDetails( dungeon_idx );
				});
			};
		
		m_ListView.OnGetItemCount += delegate { return DUNGEON_CNT; };
		
		m_ListView.Init();
	}

	private void ShowDungeonDetails( ObscuredInt idx ) {
		if (idx == 0) {
			DungeonDetailManager.Instance.Init (DungeonDetailManager.DungeonType.BANGCHIKING);
		} else if (idx == 1) {
			DungeonDetailManager.Instance.Init (DungeonDetailManager.DungeonType.TOURNAMENT_N);
		} else {
			DungeonDetailManager.Instance.Init (DungeonDetailManager.DungeonType.TOURNAMENT_C);
		}
	}

	public void ResetListView() {
		if (m_ListView != null) {
			m_ListView.Reset ();
		}
	}
}
