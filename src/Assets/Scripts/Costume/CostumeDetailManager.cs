/*
 * Popup that shows one sword or armor costume in detail: its name, a comment line and one sprite
 * per PATH entry. It registers itself as the shared instance in Awake and starts hidden.
 * SetCostume fills and shows it, and the special mode changes its position and backdrop.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class CostumeDetailManager : MonoBehaviour {
	// 인스턴스 
	private static CostumeDetailManager m_Instance = null;

	public static CostumeDetailManager Instance {
		get { return m_Instance; }
	}

	// NGUI
	public UILabel m_TitleLabe;
	public UILabel m_CommentLabel;

	public UISprite m_Dark;
	public UIGrid m_Grid;

	public UISprite[] m_Sprites;

	// 변수
	private ObscuredBool m_Special = false;
	
	private void Awake() {
		m_Instance = this;

		Hide ();
	}

	public void SetCostume(ObscuredString type, ObscuredInt idx, ObscuredBool flag, bool special = false) {
		// Stored before Show, because Show reads m_Special to pick the position and the backdrop
		// alpha.
		m_Special = special;

		Show ();
		SoundGM.Instance.CallSound_1 ();

		Costume tempCostume = new Costume ();

		if (CSingleton<StringManager>.Instance.Compare (type, "S")) {
			tempCostume = GameDataManager.GetCostumeSwordForClosetByNo (idx);
		} else {
			tempCostume = GameDataManager.GetCostumeArmorForClosetByNo (idx);
		}

		m_TitleLabe.text = tempCostume.NAME;

		// With flag true the package text is shown. Otherwise special mode shows the ability and
		// plain mode shows nothing. Costumes numbered below 3 always show their ability,
		// overriding all of this.
		if (!flag) {
			if (!special) {
				m_CommentLabel.text = string.Empty;
			} else {
				m_CommentLabel.text = tempCostume.ABILITY;
			}
		} else {
			m_CommentLabel.text = CSingleton<StringManager>.Instance.GetString ("str_shop_package_comment1");
		}

		if (tempCostume.NO < 3) {
			m_CommentLabel.text = tempCostume.ABILITY;
		}

		ObscuredString[] tempName = new ObscuredString[]{"K","S", "A", "W", "D"};
		// PATH is split on '/' and piece i names sprite i, so it needs at least as many pieces as
		// m_Sprites has entries.
		string[] splitPath = tempCostume.PATH.ToString ().Split ('/');

		for (ObscuredInt i = 0; i < m_Sprites.Length; i++) {
			m_Sprites [i].atlas = CSingleton<StringManager>.Instance.Compare (type, "S") ? CSingleton<DataManager>.Instance.m_ShopSwordAtlas : CSingleton<DataManager>.Instance.m_ShopArmorAtlas;
			m_Sprites [i].spriteName = splitPath [i].ToString ();
			m_Sprites [i].MakePixelPerfect ();
			m_Sprites [i].transform.localScale = CSingleton<StringManager>.Instance.Compare (type, "S") ? new Vector3 (0.5f, 0.5f, 0) : new Vector3 (0.8f, 0.8f, 0);
		}

		// Repositioned after the sprites change size so the grid lays them out again.
		m_Grid.Reposition ();
	}

	public void Show() {
		this.gameObject.SetActive (true);

		// Special mode sits higher and uses a stronger dim, while the default backdrop is nearly
		// transparent.
		this.transform.localPosition = !m_Special ? new Vector3 (0, 155, 0) : new Vector3 (0, 515, 0);
		m_Dark.width = 850;
		m_Dark.alpha = m_Special ? 0.627451f : 0.003921569f;
	}
	
	public void Hide() {
		this.gameObject.SetActive (false);
	}
}
