/*
 * Drives the monster book screen. BookGM fills two scrolling lists, one for normal and one for
 * special monsters, and switches between them with two tabs. Each list row is an ItemNormal that
 * draws one monster from GameDataManager by its index. A row shows a black silhouette until the
 * 'MonsetNum' pref for that monster is set, and special rows can pay a one-time diamond reward
 * whose claim is stored under 'RedBtnNum'. Rows whose number is pending in
 * DataManager.m_MonsterNoList with a true 'Show_Mon' pref get a new mark, and those prefs are
 * cleared when the book closes.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class BookGM : MonoBehaviour
{
	public static BookGM Instance
	{
		get
		{
			return BookGM.instance;
		}
	}

	/// <summary>
	/// Stores the singleton, then builds index lists 0..Count-1 so each list view reports as many
	/// rows as there are monsters. The special list starts hidden; OnEnable then selects the normal
	/// tab.
	/// </summary>
	private void Awake()
	{
		BookGM.instance = this;
		for (int i = 0; i < GameDataManager.GetNormalMonsters().Count; i++)
		{
			this.m_NormalMonsterList.Add(i);
		}
		this.m_NormalListView.OnUpdateItem += new Action<int, GameObject>(this.OnUpdateItem_Normal);
		this.m_NormalListView.OnGetItemCount += new Func<int>(this.OnGetItemCount_Normal);
		this.m_NormalListView.Init();
		for (int j = 0; j < GameDataManager.GetSpecialMonsters().Count; j++)
		{
			this.m_SpecialMonsterList.Add(j);
		}
		this.m_SpecialListView.OnUpdateItem += new Action<int, GameObject>(this.OnUpdateItem_Special);
		this.m_SpecialListView.OnGetItemCount += new Func<int>(this.OnGetItemCount_Special);
		this.m_SpecialListView.Init();
		this.m_SpecialListView.m_scItemList.SetActive(false);
	}

	private void OnEnable()
	{
		this.TopTabDogam();
	}

	/// <summary>
	/// Turns off every pending 'Show_Mon' flag and empties the shared list, so the next time the
	/// book opens these monsters no longer show the new mark.
	/// </summary>
	private void OnDisable()
	{
		for (int i = 0; i < CSingleton<DataManager>.Instance.m_MonsterNoList.Count; i++)
		{
			ObscuredString key = "Show_Mon" + CSingleton<DataManager>.Instance.m_MonsterNoList[i].ToString();
			ObscuredPrefs.SetBool(key, false);
		}
		CSingleton<DataManager>.Instance.m_MonsterNoList.Clear();
	}

	/// <summary>
	/// idx is the row position, which equals the monster's index in GetNormalMonsters because the
	/// list holds 0..Count-1; "N" selects the normal branch of ItemNormal.SetData.
	/// </summary>
	public void OnUpdateItem_Normal(int idx, GameObject go)
	{
		ItemNormal component = go.GetComponent<ItemNormal>();
		component.SetData(idx, "N");
	}

	public int OnGetItemCount_Normal()
	{
		return this.m_NormalMonsterList.Count;
	}

	public void OnUpdateItem_Special(int idx, GameObject go)
	{
		ItemNormal component = go.GetComponent<ItemNormal>();
		component.SetData(idx, "S");
	}

	public int OnGetItemCount_Special()
	{
		return this.m_SpecialMonsterList.Count;
	}

	/// <summary>
	/// Shows tab 0 and the normal list, and resets both views whichever tab is chosen; TopTabStory
	/// mirrors this for tab 1 and the special list.
	/// </summary>
	public void TopTabDogam()
	{
		SoundGM.Instance.CallSound_2();
		this.Tab[0].SetActive(true);
		this.Tab[1].SetActive(false);
		this.m_NormalListView.Reset();
		this.m_SpecialListView.Reset();
		this.m_NormalListView.m_scItemList.SetActive(true);
		this.m_SpecialListView.m_scItemList.SetActive(false);
	}

	public void TopTabStory()
	{
		SoundGM.Instance.CallSound_2();
		this.Tab[0].SetActive(false);
		this.Tab[1].SetActive(true);
		this.m_NormalListView.Reset();
		this.m_SpecialListView.Reset();
		this.m_NormalListView.m_scItemList.SetActive(false);
		this.m_SpecialListView.m_scItemList.SetActive(true);
	}

	[SerializeField]
	private GameObject[] Tab;

	public CUIListView m_NormalListView;

	public CUIListView m_SpecialListView;

	/// <summary>
	/// Holds only 0..Count-1; its length is the row count reported to the list view.
	/// </summary>
	private List<int> m_NormalMonsterList = new List<int>();

	private List<int> m_SpecialMonsterList = new List<int>();

	private static BookGM instance = null;
}
public class ItemNormal : MonoBehaviour
{
	/// <summary>
	/// Fills one row. op "S" reads GetSpecialMonsters, loads sprites from the special folder and
	/// fills the place, reward and drop-material fields; any other op reads GetNormalMonsters. The
	/// sprite path is path + NO + "a", e.g. NO 12 in the special list gives
	/// Image/Monster/special/12a.
	/// </summary>
	public void SetData(int idx, string op)
	{
		ObscuredString path = "Image/Monster/";
		List<Monster> list = GameDataManager.GetNormalMonsters();
		if (CSingleton<StringManager>.Instance.Compare(op, "S"))
		{
			path = CSingleton<StringManager>.Instance.Concat(new string[]
			{
				path,
				"special/"
			});
			list = GameDataManager.GetSpecialMonsters();
			this.m_PlaceLabel.text = list[idx].PLACE;
			this.m_DiaValue = (int)list[idx].REWARD;
			this.m_Material_Path = GameDataManager.GetMaterialPath(this.m_Material_Path, list[idx].DROP_MATERIAL);
			this.m_Material_cnt.text = list[idx].DROP_MATERIAL_CNT;
			this.m_RewardLabel.text = CSingleton<StringManager>.Instance.Concat(new string[]
			{
				"x ",
				list[idx].REWARD.ToString()
			});
		}
		else
		{
			path = CSingleton<StringManager>.Instance.Concat(new string[]
			{
				path,
				"normal/"
			});
		}
		this.m_NoLabel.text = CSingleton<StringManager>.Instance.Concat(new string[]
		{
			"No. ",
			CSingleton<StringManager>.Instance.SetZero(list[idx].NO)
		});
		this.m_NameLabel.text = list[idx].NAME;
		this.m_MonsterImage.sprite2D = (Resources.Load(CSingleton<StringManager>.Instance.Concat(new string[]
		{
			path,
			list[idx].NO.ToString(),
			"a"
		}), typeof(Sprite)) as Sprite);
		this.m_MonsterImage.MakePixelPerfect();
		// Applied after MakePixelPerfect, so the sprite's native size is scaled to 45 percent.
		this.m_MonsterImage.transform.localScale = new Vector3(0.45f, 0.45f, 0f);
		// The mark turns on for the first pending number that matches this row's PATH with its
		// pref set; each non-match turns it off, and with an empty list the mark keeps its
		// previous state.
		for (int i = 0; i < CSingleton<DataManager>.Instance.m_MonsterNoList.Count; i++)
		{
			ObscuredString key = "Show_Mon" + CSingleton<DataManager>.Instance.m_MonsterNoList[i].ToString();
			if (ObscuredPrefs.GetBool(key) && CSingleton<StringManager>.Instance.StringToInteger(list[idx].PATH) == CSingleton<DataManager>.Instance.m_MonsterNoList[i])
			{
				this.m_NewMark.SetActive(true);
				break;
			}
			else
			{
				this.m_NewMark.SetActive(false);
			}
		}
		this.CheckMonster(idx, op);
	}

	/// <summary>
	/// Reads ownership from the 'MonsetNum'+PATH pref. Unowned rows draw the sprite in black, and
	/// when the row has a reward button it is hidden, unclickable and covered by Lock. Owned rows
	/// draw normally and store PATH as m_Index; the button stays clickable until 'RedBtnNum'+PATH
	/// is set.
	/// </summary>
	private void CheckMonster(int idx, string op)
	{
		List<Monster> list = GameDataManager.GetNormalMonsters();
		if (CSingleton<StringManager>.Instance.Compare(op, "S"))
		{
			list = GameDataManager.GetSpecialMonsters();
		}
		ObscuredString key = "MonsetNum" + list[idx].PATH;
		if (!ObscuredPrefs.GetBool(key))
		{
			this.m_MonsterImage.color = new Color(0f, 0f, 0f, 1f);
			if (this.RedBtn != null)
			{
				this.RedBtn.SetActive(false);
				this.RedBtn.GetComponent<Collider>().enabled = false;
				this.Lock.SetActive(true);
			}
		}
		else
		{
			this.m_MonsterImage.color = new Color(1f, 1f, 1f, 1f);
			if (this.RedBtn != null)
			{
				this.m_Index = CSingleton<StringManager>.Instance.StringToInteger(list[idx].PATH);
				ObscuredString key2 = "RedBtnNum" + list[idx].PATH;
				if (!ObscuredPrefs.GetBool(key2))
				{
					this.RedBtn.GetComponent<Collider>().enabled = true;
					this.RedBtn.SetActive(true);
					this.Lock.SetActive(false);
				}
				else
				{
					this.RedBtn.SetActive(false);
					this.Lock.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Claims the reward: records the claim under 'RedBtnNum' plus m_Index, hides the button, adds
	/// m_DiaValue diamonds and plays the pickup effect. Only the special branch of SetData sets
	/// m_DiaValue.
	/// </summary>
	public void Btn_Redbot()
	{
		SoundGM.Instance.CallSound_3();
		ObscuredString key = "RedBtnNum" + this.m_Index.ToString();
		ObscuredPrefs.SetBool(key, true);
		this.RedBtn.SetActive(false);
		CSingleton<PlayerData>.Instance.SetDia(this.m_DiaValue);
		IdleGameManager.Instance.GetEffect.GetComponent<GetEffect>().GetDia(this.m_DiaValue);
		// Sets bit value 8 in SpecialState only when it is not already set.
		ObscuredInt specialFlag = CSingleton<PlayerData>.Instance.SpecialState & 8;
		if (specialFlag == 0)
		{
			PlayerData playerData = CSingleton<PlayerData>.Instance;
			playerData.SpecialState |= 8;
		}
	}

	[SerializeField]
	private UI2DSprite m_MonsterImage;

	[SerializeField]
	private UILabel m_NoLabel;

	[SerializeField]
	private UILabel m_NameLabel;

	[SerializeField]
	private GameObject RedBtn;

	[SerializeField]
	private GameObject Lock;

	public GameObject m_NewMark;

	public UILabel m_PlaceLabel;

	public UISprite m_Material_Path;

	public UILabel m_Material_cnt;

	private int m_Index;

	public UILabel m_RewardLabel;

	private ObscuredInt m_DiaValue = 0;
}
