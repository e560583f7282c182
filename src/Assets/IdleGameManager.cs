/*
 * Drives the main idle-game screen as a scene singleton: Awake sizes the screen and preloads
 * shared popups under the NGUI root, and Start wires the popup, labels, costumes, pets and enemies
 * before starting the per-frame C_PlayTime loop. Most Open/Show methods share one lazy pattern:
 * instantiate a prefab under uiroot on first use, then only reactivate the cached object. After
 * login a chain of POST callbacks runs CheckBug, then register, then SendUserState,
 * CheckPostCount, DailyReward and SetOperationEventState, each step starting only when the
 * previous request succeeded. Reward methods named SendPost_* change PlayerData and DataManager
 * values and persist purchase flags through ObscuredPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;

public class IdleGameManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake and never cleared, so Instance returns the most recently awakened manager, or
	/// null before any Awake has run.
	/// </summary>
	private static IdleGameManager instance = null;

	public Transform DiePosition;
	public Transform KPosition;
	public Transform SPosition;
	public Transform APosition;
	public Transform WPosition;
	public Transform DPosition;

	/// <summary>
	/// Converts between stored play-time seconds and day/hour/minute arrays, and formats the event
	/// countdown in SetOperationEventState.
	/// </summary>
	public ItemTimer m_Timer = new ItemTimer();

	public UILabel Label_Stage;
	[SerializeField] private UILabel Label_Gold;
	[SerializeField] private UILabel Label_Dia;
	[SerializeField] private UILabel[] Label_Key;
	[SerializeField] private UILabel[] Label_Honor;
	[SerializeField] private UILabel Label_Rebirth;
	[SerializeField] public GameObject KnightCharChange;
	[SerializeField] public GameObject AssassinCharChange;
	[SerializeField] public GameObject ArcherCharChange;
	[SerializeField] public GameObject WizardCharChange;
	[SerializeField] public GameObject DoctorCharChange;
	[SerializeField] public UIRoot uiroot;
	[SerializeField] private GameObject[] LockTeamSkill;
	[SerializeField] private UILabel[] m_LabelTeamSkillStage;
	public Menu menu;

	public ABCPrint abcprint;
	[SerializeField] public GameObject RELIC;
	[SerializeField] private GameObject[] CharLock;
	public GameObject GetEffect;
	[SerializeField] private GameObject AllLvUpLock;
	[SerializeField] private GameObject BangChi;
	
	public CPopup cpopup;

	public GameObject m_MissionClear;
	/// <summary>
	/// Set to true only inside the C_PlayTime loop; Start checks it before starting that coroutine.
	/// </summary>
	private ObscuredBool IsPlay = false;
	private GameObject m_Book;
	private GameObject m_Option;
	private GameObject m_Mission;
	private GameObject m_Roulette;
	private GameObject m_StoryBook;
	private GameObject m_Material;
	public GameObject m_SpecialAttendBtn;
	public UI2DSprite m_SynopStory;
	private GameObject m_Rebirth;
	private GameObject m_Accessory;
	private GameObject m_PetShop;
	public Pet m_Pet;
	/// <summary>
	/// The three pet arrays are sized for the five characters and filled from m_PetSkins in Start,
	/// so SetPetSkins and SetPetAnimations need Start to have run first.
	/// </summary>
	private UISprite[] m_PetImages = new UISprite[5];
	private UISpriteAnimation[] m_PetAnimations = new UISpriteAnimation[5];
	private Animator[] m_PetAnimators = new Animator[5];
	private GameObject m_AncientRelic;
	private GameObject m_LegendRelic;
	private GameObject m_Closet;

	public GameObject m_MissionNew;
	public UISprite m_DoorImg;

	public UILabel m_MagicPower;

	public GameObject m_ALlBtnLock;

	public GameObject m_PetObj;
	public GameObject[] m_PetParents;
	public GameObject[] m_PetSkins;

	private GameObject m_EndingContents;
	private GameObject m_Post;
	[SerializeField] private GameObject m_PostNewIcon;
	[SerializeField] private GameObject m_BlockPopup;

	private GameObject m_LoginObj;

	[SerializeField] private UISprite m_AdsSprite;
	[SerializeField] private GameObject m_AdsNewIcon;

	[SerializeField] private UIGrid m_TopTableView;
	[SerializeField] private UIGrid m_BottomTableView;
	[SerializeField] private GameObject m_RouletteNewIcon;

	private Attendance m_AttendInstance;

	private GameObject m_TournamentPersonalRank;
	private GameObject m_TournamentPersonalResult;
	private GameObject m_TournamentPersonalReward;

	private GameObject m_TournamentTeamRank;
	private GameObject m_TournamentTeamResult;
	private GameObject m_TournamentTeamReward;
	private GameObject m_TournamentTeamRankByGroup;
	[SerializeField] private GameObject[] TeamSkillLight;

	/// <summary>
	/// Local copy of DataManager's operation event list, taken in Start; SetOperationEventState
	/// pops entries off its end.
	/// </summary>
	private List<Dictionary<string, int>> m_OperationEventList = new List<Dictionary<string, int>>();

	/// <summary>
	/// One entry per ad slot, 1 when that slot can still be watched and 0 when it cannot; Awake
	/// adds the three entries that CheckAdsBtnState overwrites by index.
	/// </summary>
	private List<ObscuredInt> m_AdListArray = new List<ObscuredInt>();
	private ObscuredInt m_AdListIndex = 0;



	public static IdleGameManager Instance 
	{
		get
		{
			return instance;
		}
	}

    private void Awake()
	{
		// Assigned first so that code called later in Awake and Start can already reach the
		// manager through Instance.
		instance = this;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The sound prefab is added before the next line, which reaches it through
		// SoundGM.Instance.
		NGUITools.AddChild (this.uiroot.gameObject, Resources.Load ("Prefab/Sound/SoundGM") as GameObject);
		SoundGM.Instance.CallItemOff ();

        //현재 해상도 조절
		int width = (int)Screen.width;
        //화면 높이가 2800 넘어가면 div 단말로 운영한다
		if(Screen.height > 2800)
		{
			// Tall screens get a 37:18 height-to-width ratio, for example width 1080 gives 1080 *
			// 37 / 18 = 2220; integer division drops any remainder.
			Screen.SetResolution (width, width * 37 / 18, true);
		}
		else
		{
		    // Other screens use 16:9 portrait, for example width 1080 gives 1080 * 16 / 9 = 1920.
		    Screen.SetResolution (width, width * 16 / 9, true);
		}
		

		if(CSingleton<DataManager>.Instance.CheckMissionData() == true)
		{
			this.SetMissionNew(true);
		}

		this.abcprint = new ABCPrint();
		this.BangChiState ();

		// These popups are created once here at startup; unlike the Open methods below they are
		// not cached in fields, except for Attendance and the ending talk.
		NGUITools.AddChild (this.uiroot.gameObject, Resources.Load ("Prefab/Dungeon/pop_dungeon_detail") as GameObject);
		NGUITools.AddChild (this.uiroot.gameObject, Resources.Load ("Prefab/Main/Accessary/pop_accessory_shop") as GameObject);
		NGUITools.AddChild (this.uiroot.gameObject, Resources.Load ("Prefab/Main/Accessary/pop_accessory_enchant") as GameObject);
		NGUITools.AddChild (this.uiroot.gameObject, Resources.Load ("Prefab/Main/Accessary/pop_accessory_book") as GameObject);
		NGUITools.AddChild (this.uiroot.gameObject, Resources.Load ("Prefab/Common/loading_spin") as GameObject);
		NGUITools.AddChild (this.uiroot.gameObject, Resources.Load ("Prefab/Main/Materials/pop_material_combine") as GameObject);
		NGUITools.AddChild (this.uiroot.gameObject, Resources.Load ("Prefab/Main/Option/Country") as GameObject);
		NGUITools.AddChild (this.uiroot.gameObject, Resources.Load ("Prefab/Main/Option/Language") as GameObject);
		NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Attend/SpecialAttendance") as GameObject);

		GameObject attend = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Attend/Attendance") as GameObject);
		this.m_AttendInstance = attend.GetComponent<Attendance>();

        NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Pet/PetDetail") as GameObject);
		NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Relic/RelicDetail") as GameObject);
		NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Shop/ShopADPopup") as GameObject);

		// The ending talk object is created now but kept hidden until something else activates it.
		this.m_EndingContents = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Common/Talk_END") as GameObject);
		this.m_EndingContents.SetActive(false);

		// Fills the three ad slots with 0 so that CheckAdsBtnState can write to indices 0 to 2
		// without going out of range.
		for (ObscuredInt i = 0; i < 3; i++)
		{
			this.m_AdListArray.Add(0);
		}

		// Both button grids are laid out once after all children exist.
		this.m_TopTableView.Reposition();
		this.m_BottomTableView.Reposition();

		Resources.UnloadUnusedAssets();
		// The synopsis sprite starts hidden; OpenStorySynop shows it again.
		this.m_SynopStory.gameObject.SetActive(false);
	}

	public void OnClickTapjoyOfferwallBtn()
	{
		TapjoyGM.Instance.ExecuteTapjoyOfferWallAds(null);
	}

	/// <summary>
	/// Rebuilds the three ad slots from the shop reward counters: a counter of 0 or less marks the
	/// slot as watchable. For example ShopRaward = 0 and the other two at 2 gives [1, 0, 0], so the
	/// button uses the "tv" sprite and shows the new icon; when all three counters are above 0 it
	/// switches to "tv2" and hides the icon.
	/// </summary>
	public void CheckAdsBtnState()
	{
		this.m_AdListArray[0] = (int)CSingleton<PlayerData>.Instance.ShopRaward > 0 ? 0 : 1;
		this.m_AdListArray[1] = (int)CSingleton<PlayerData>.Instance.ShopRaward2 > 0 ? 0 : 1;
		this.m_AdListArray[2] = (int)CSingleton<PlayerData>.Instance.ShopReward3 > 0 ? 0 : 1;

		ObscuredBool flag = false;
		for (ObscuredInt i = 0; i < this.m_AdListArray.Count; i++)
		{
			if ((int)this.m_AdListArray[i] > 0)
			{
				flag = true;
				break;
			}
		}

		if ((bool)flag)
		{
			this.m_AdsSprite.spriteName = "tv";
		}
		else
		{
			this.m_AdsSprite.spriteName = "tv2";
		}

		// MakePixelPerfect resets the sprite to its native size, so the 0.8 scale has to be
		// applied after it each time.
		this.m_AdsSprite.MakePixelPerfect();
		this.m_AdsSprite.transform.localScale = new Vector2(0.8f, 0.8f);

		this.m_AdsNewIcon.SetActive((bool)flag);
	}

	/// <summary>
	/// Plays the first slot whose counter is 0 or less, checked in the order dia, honor, item; only
	/// one ad is started per click. Each completion callback refreshes the button and resets
	/// AdsManager only when it exists and its object is active.
	/// </summary>
	public void OpenAds()
	{
		if ((int)CSingleton<PlayerData>.Instance.ShopRaward <= 0)
		{
			//0
			CSingleton<AdvertisementManager>.Instance.ShowDiaAds(delegate
			{
				this.CheckAdsBtnState();
				if (AdsManager.Instance != null && AdsManager.Instance.m_ActiveObj)
				{
					AdsManager.Instance.Reset();
				} return;
			});
		}
		else if ((int)CSingleton<PlayerData>.Instance.ShopRaward2 <= 0)
		{
			//1
			CSingleton<AdvertisementManager>.Instance.ShowHonorAds(delegate
			{
				this.CheckAdsBtnState();
				if (AdsManager.Instance != null && AdsManager.Instance.m_ActiveObj)
				{
					AdsManager.Instance.Reset();
				} return;
			});
		}
		else if ((int)CSingleton<PlayerData>.Instance.ShopReward3 <= 0)
		{
			//2
			CSingleton<AdvertisementManager>.Instance.ShowItemAds(delegate
			{
				this.CheckAdsBtnState();
				if (AdsManager.Instance != null && AdsManager.Instance.m_ActiveObj)
				{
					AdsManager.Instance.Reset();
				} return;
			});
		}
		else
		{
			// No slot is left, so the button is refreshed and a confirm popup says there are no
			// ads; both popup callbacks only hide it.
			this.CheckAdsBtnState();
			//팝업
			this.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
			this.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_shop_ad_empty"), null, null, delegate { this.cpopup.Hide(); return; }, delegate { this.cpopup.Hide(); return; });
		}
	}

	/// <summary>
	/// Clears the post icon and marks the post box active in DataManager before showing it, whether
	/// the prefab is new or cached.
	/// </summary>
	public void OpenPost()
	{
		this.m_PostNewIcon.SetActive(false);

		CSingleton<DataManager>.Instance.m_PostActive = true;
		// Lazy pattern used by all the Open methods: the first call instantiates the prefab under
		// uiroot, later calls only reactivate the stored object.
		if (this.m_Post != null)
		{
			this.m_Post.SetActive(true);
		}
		else
		{
			this.m_Post = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Post/Post") as GameObject);
		}
	}

	public void OpenCloset()
	{
		if (this.m_Closet != null)
		{
			this.m_Closet.SetActive(true);
		}
		else
		{
			this.m_Closet = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Closet/Closet") as GameObject);
		}
	}

	//도감 오픈
	public void OpenBook()
	{
		SoundGM.Instance.CallSound_1();
		if (this.m_Book != null)
		{
			this.m_Book.SetActive(true);
		}
		else
		{
			this.m_Book = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Book/Book") as GameObject);
		}
	}

	//옵션 오픈
	public void OpenOption()
	{
		// While a tournament is running the option button becomes an exit prompt instead of the
		// option window.
		if (CSingleton<DataManager>.Instance.m_PlayingTournament == true)
		{
			ObscuredString msg = CSingleton<StringManager>.Instance.GetString("str_dungeon_bangchi_exit");
			// The prompt uses the second line of the string, so "str_dungeon_bangchi_exit" must
			// contain at least one newline or temp[1] throws.
			string[] temp = msg.ToString().Split('\n');

			this.cpopup.SetBtnLabel(CSingleton<StringManager>.Instance.GetString("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString("popup_btn_no"), string.Empty);
			// Yes hides the popup and calls TournamentManager.Instance.Exeunt; No and close only
			// hide it.
			this.cpopup.Init(CPopup.TYPE.SELECT, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), temp[1], delegate { this.cpopup.Hide(); TournamentManager.Instance.Exeunt(); }, delegate { this.cpopup.Hide(); return; }, null, delegate { this.cpopup.Hide(); return; });
		}
		else if ((int)CSingleton<DataManager>.Instance.BangchiEnded == 1)
		{
			BangchiGM.Instance.OnClickBtn();
		}
		else
		{
			SoundGM.Instance.CallSound_1();

			if (this.m_Option != null)
			{
				this.m_Option.SetActive(true);
			}
			else
			{
				this.m_Option = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Option/Option") as GameObject);
			}
		}
	}

	//미션 오픈
	public void OpenMission()
	{
		SoundGM.Instance.CallSound_1();

		CSingleton<DataManager>.Instance.m_MissionActive = true;
		if (this.m_Mission != null)
		{
			this.m_Mission.SetActive(true);
		}
		else
		{
			this.m_Mission = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Quest/Quest") as GameObject);
		}
	}

	/// <summary>
	/// Expects OpenMission to have created m_Mission already; clears the DataManager flag before
	/// hiding.
	/// </summary>
	public void CloseMission()
	{
		CSingleton<DataManager>.Instance.m_MissionActive = false;
		this.m_Mission.SetActive(false);
	}


	//룰렛
	public void OpenRoulette()
	{
		// The roulette stays locked below best stage 40; stage 40 and above opens it.
		if ((int)CSingleton<PlayerData>.Instance.BestStage < 40)
		{
			this.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
			this.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_mission_lock"), null, null, delegate { this.cpopup.Hide(); return; }, delegate { this.cpopup.Hide(); return; });
		}
		else
		{
			SoundGM.Instance.CallSound_1();

			CSingleton<DataManager>.Instance.m_RouletteActive = true;
			if (this.m_Roulette != null)
			{
				this.m_Roulette.SetActive(true);
			}
			else
			{
				this.m_Roulette = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Roulette/Roulette") as GameObject);
			}
		}
	}

	//미션 클리어 상단 보이기
	public void ClearMission()
	{
		// The guard keeps a second call from starting another hide coroutine while the banner is
		// still shown.
		if(this.m_MissionClear.activeInHierarchy == false)
		{
			this.m_MissionClear.SetActive(true);
			StartCoroutine(HideMissionClear());
		}
	}


    /// <summary>
    /// Starts the alpha tween, waits 3 seconds through DataManager's timer, then hides the banner;
    /// ClearMission relies on it being inactive again to allow the next show.
    /// </summary>
    private IEnumerator HideMissionClear()
    {
        TweenAlpha.Begin(m_MissionClear, 3, 150);
        yield return StartCoroutine(CSingleton<DataManager>.Instance.WaitForRealSeconds(3.0f));
		this.m_MissionClear.SetActive(false);
    }

	//스토리북 열기
	public void OpenStoryBook()
    {
		SoundGM.Instance.CallSound_1();

        if (this.m_StoryBook != null)
        {
			this.m_StoryBook.SetActive(true);
        }
        else
        {
			this.m_StoryBook = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Storybook/StoryBook") as GameObject);
        }
    }

	/// <summary>
	/// Shows the synopsis sprite even when StorySpriteManager is missing; the action is passed on
	/// only when the manager exists, so it does not run otherwise.
	/// </summary>
	public void OpenStorySynop(ObscuredString story_id, Action action)
	{
		SoundGM.Instance.CallSound_1();

		this.m_SynopStory.gameObject.SetActive(true);

		if (StorySpriteManager.Instance != null)
		{
			StorySpriteManager.Instance.SetSprite(story_id, action);
		}
	}

	/// <summary>
	/// Turning the mark on always calls SetActive; turning it off only touches the object when it
	/// is active in the hierarchy.
	/// </summary>
	public void SetMissionNew(ObscuredBool active)
    {
		if((bool)active)
		{
			this.m_MissionNew.SetActive((bool)active);
		}
		else
		{
			if (this.m_MissionNew.activeInHierarchy)
				this.m_MissionNew.SetActive((bool)active);
		}
		
    }

	public void OpenRebirth()
	{
		SoundGM.Instance.CallSound_1();
		// Rebirth needs the current stage, not the best stage, to be at least 101.
		if ((int)CSingleton<PlayerData>.Instance.Stage < 101)
		{
			this.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
			this.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_rebirth_stage"), null, null, delegate { this.cpopup.Hide(); return; }, delegate { this.cpopup.Hide(); return; });
		}
		else
		{
			// The delegate is built and run right away: it hides any open popup, marks rebirth
			// active, then shows or creates the Revival window.
			Action danger = delegate
			{
                if (IdleGameManager.Instance.cpopup._isActive)
                {
                    IdleGameManager.Instance.cpopup.Hide();
                }

				CSingleton<DataManager>.Instance.m_RebirthActive = true;
				if (this.m_Rebirth != null)
				{
					this.m_Rebirth.SetActive(true);
				}
				else
				{
					this.m_Rebirth = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Rebirth/Revival") as GameObject);
				}
			};
			danger();
		}

	}

	public void OpenAccessory()
	{
        SoundGM.Instance.CallSound_1();
		// Bit 0x10 of SpecialState must be set for the accessory window to open; otherwise an
		// alert popup is shown.
		ObscuredInt flag = (int)CSingleton<PlayerData>.Instance.SpecialState & 0x10;
		if ((int)flag == 0)
		{
			this.cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_OK"));
			this.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_Acc_lock"), null, null, delegate { this.cpopup.Hide(); }, null);
		}
		else
		{
			CSingleton<DataManager>.Instance.m_AccessoryActive = true;
			if (this.m_Accessory != null)
			{
				this.m_Accessory.SetActive(true);
			}
			else
			{
				this.m_Accessory = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Accessary/pop_accessory") as GameObject);
			}
		}
	}

	public void OpenMaterial()
    {
        SoundGM.Instance.CallSound_1();
		CSingleton<DataManager>.Instance.m_MaterialActive = true;
        if (this.m_Material != null)
        {
			this.m_Material.SetActive(true);
        }
        else
        {
			this.m_Material = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Materials/pop_material") as GameObject);
        }
		// The ingredient tip runs once per install: the "ingretuto" pref is set to true right
		// after the first tip call.
		if (!ObscuredPrefs.GetBool("ingretuto"))
		{
			TipGm.Instance.CallTakeIngredient();
			ObscuredPrefs.SetBool("ingretuto", true);
		}
	}

	public void OpenSpecialAttend()
	{
		SpecialAttendManager.Instance.Show(null);
	}

	public void HideSpecialAttendBtn()
	{
		this.m_SpecialAttendBtn.SetActive(false);
	}

	public void OpenPetShop()
    {
		// The pet shop needs all five pet values above 0; if any is 0 or less, an alert is shown
		// instead.
		if ((int)CSingleton<PlayerData>.Instance.KPet > 0 &&
			(int)CSingleton<PlayerData>.Instance.SPet > 0 &&
			(int)CSingleton<PlayerData>.Instance.APet > 0 &&
			(int)CSingleton<PlayerData>.Instance.WPet > 0 &&
			(int)CSingleton<PlayerData>.Instance.DPet > 0)
		{

			if (this.m_PetShop != null)
			{
				this.m_PetShop.SetActive(true);
			}
			else
			{
				this.m_PetShop = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Pet/PetShop") as GameObject);
			}
		}
		else
		{
			this.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
			this.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_pet_shop_open"), null, null, delegate { this.cpopup.Hide(); return; }, delegate { this.cpopup.Hide(); return; });
		}
    }

    public void OnClickAncientRelic()
    {
		// Ancient relics need best stage 1000 or more; the alert inserts 1000 into the same format
		// string the legend relic uses.
		if ((int)CSingleton<PlayerData>.Instance.BestStage >= 1000)
        {
			CSingleton<DataManager>.Instance.m_AncientRelicActive = true;
            if (this.m_AncientRelic != null)
            {
				this.m_AncientRelic.SetActive(true);
            }
            else
            {
				this.m_AncientRelic = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Relic/AncientRelic") as GameObject);
            }
        }
		else
		{
			this.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_OK"));
			this.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), string.Format(CSingleton<StringManager>.Instance.GetString("str_relic_menu_open"), 1000), null, null, delegate { this.cpopup.Hide(); return; }, delegate { this.cpopup.Hide(); return; });
		}
    }

	 public void OnClickLegendRelic()
	{
		// Legend relics need best stage 2000 or more, shown in the alert through the same format
		// string.
		if ((int)CSingleton<PlayerData>.Instance.BestStage >= 2000)
		{
			CSingleton<DataManager>.Instance.m_LegendRelicActive = true;
			if (this.m_LegendRelic != null)
			{
				this.m_LegendRelic.SetActive(true);
			}
			else
			{
				this.m_LegendRelic = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Relic/LegendRelic") as GameObject);
			}
		}
		else
		{
			this.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_OK"));
			this.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), string.Format(CSingleton<StringManager>.Instance.GetString("str_relic_menu_open"), 2000), null, null, delegate { this.cpopup.Hide(); return; }, delegate { this.cpopup.Hide(); return; });
		}
	}

	/// <summary>
	/// The two-letter codes passed to RelicDetailManager choose which detail set it shows.
	/// </summary>
	public void OnClickAccDetail()
	{
		RelicDetailManager.Instance.Show("AC");
	}

	public void OnClickAncientDetail()
	{
		RelicDetailManager.Instance.Show("AN");
	}

	public void OnClickLegendDetail()
	{
		RelicDetailManager.Instance.Show("LE");
	}

	public void OnClickDetailAD(ObscuredInt idx)
	{
		ShopDetailManager.Instance.Show(idx);
	}

	/// <summary>
	/// The Attendance component comes from the prefab created in Awake; both attendance methods do
	/// nothing if it was not found.
	/// </summary>
	public void OpenNormalAttend()
	{
		if (this.m_AttendInstance != null)
		{
			this.m_AttendInstance.OpenAttendance();
		}
	}

	public void OpenReturnAttend()
	{
		if (this.m_AttendInstance != null)
		{
			this.m_AttendInstance.OpenBokgi();
		}
	}

	public void ResetPowderCnt()
	{
		// Shows the magic powder count with thousand separators through StringManager.AddComma.
		this.m_MagicPower.text = CSingleton<StringManager>.Instance.AddComma((int)CSingleton<PlayerData>.Instance.MagicPowder);
	}

    /// <summary>
    /// Shows the panel when PlayerData.BangChiState is true and hides it otherwise; Awake calls
    /// this once, and C_PlayTime can show the panel later.
    /// </summary>
    private void BangChiState()
    {
        if (CSingleton<PlayerData>.Instance.BangChiState == false)
        {
            this.BangChi.SetActive(false);
        }
        else
        {
            this.BangChi.SetActive(true);
        }
    }
	
    //회귀 끄기
	public void Btn_NoBangChi()
    {
        this.BangChi.GetComponent<BangChi>().Btn_x();
    }

    /// <summary>
    /// Main timer loop started once from Start; it runs every frame on unscaled time, so it keeps
    /// counting when timeScale is 0. Separate accumulators fire the auto level-up every second, the
    /// offline-time save every 10 seconds, FreeCheck every 15 seconds, mission and score reports
    /// every 60 seconds, and the tournament rank refresh every 300 seconds.
    /// </summary>
    IEnumerator C_PlayTime()
    {
        ObscuredFloat AutoLvUpTimer = 0;
        // Seconds of BangChiTime after which the panel is forced visible.
        ObscuredFloat m_BangchiTime = 300;
        float OneSecond = 0f;
        float FreecheckTime = 0f;
        ObscuredFloat minute = 0f;

        ObscuredFloat logoutTime = 0; //로그아웃 체크 10초

        ObscuredFloat tournament_rank_timer = 0;

		// If DataManager holds no play time yet (day, hour and minute all 0 or less), it is built
		// from the saved PlayerData.PlayTime seconds; otherwise the saved seconds are rebuilt from
		// the DataManager parts, so the two stay in step.
		if ((int)CSingleton<DataManager>.Instance.m_PlayTimeDay <= 0 && (int)CSingleton<DataManager>.Instance.m_PlayTimeHour <= 0 && (int)CSingleton<DataManager>.Instance.m_PlayTimeMinute <= 0)
		{
			ObscuredInt[] timeInfo = this.m_Timer.PlayTimeString(CSingleton<PlayerData>.Instance.PlayTime);

			CSingleton<DataManager>.Instance.m_PlayTimeDay = timeInfo[0];
			CSingleton<DataManager>.Instance.m_PlayTimeHour = timeInfo[1];
			CSingleton<DataManager>.Instance.m_PlayTimeMinute = timeInfo[2];
		}
		else
		{
			ObscuredInt[] tempArray = { CSingleton<DataManager>.Instance.m_PlayTimeDay, CSingleton<DataManager>.Instance.m_PlayTimeHour, CSingleton<DataManager>.Instance.m_PlayTimeMinute };
			CSingleton<PlayerData>.Instance.PlayTime = this.m_Timer.DateToTimestamp(tempArray);
		}
		// Same two-way sync for the neglect time, between DataManager's parts and
		// PlayerData.TotalWaitTime.
		if ((int)CSingleton<DataManager>.Instance.m_NeglectTimeDay <= 0 && (int)CSingleton<DataManager>.Instance.m_NeglectTimeHour <= 0 && (int)CSingleton<DataManager>.Instance.m_NeglectTimeMinute <= 0)
		{
			ObscuredInt[] timeInfo = this.m_Timer.PlayTimeString(CSingleton<PlayerData>.Instance.TotalWaitTime);

			CSingleton<DataManager>.Instance.m_NeglectTimeDay = timeInfo[0];
			CSingleton<DataManager>.Instance.m_NeglectTimeHour = timeInfo[1];
			CSingleton<DataManager>.Instance.m_NeglectTimeMinute = timeInfo[2];
		}
		else
		{
			ObscuredInt[] tempArray = { CSingleton<DataManager>.Instance.m_NeglectTimeDay, CSingleton<DataManager>.Instance.m_NeglectTimeHour, CSingleton<DataManager>.Instance.m_NeglectTimeMinute };
			CSingleton<PlayerData>.Instance.TotalWaitTime = this.m_Timer.DateToTimestamp(tempArray);
		}

		// Counts whole seconds toward the next DataManager minute; it starts at 0 on each run, so
		// a partial minute from an earlier session is not carried over.
		ObscuredInt temp_second = 0;
		while (true)
		{
			this.IsPlay = true;

			// With auto level-up on, LowLvCheack runs about once per second; the accumulator is
			// reset to 0, so leftover fractions are dropped.
			if ((bool)Item.Instance.m_AutoLvUpFlag)
			{
				AutoLvUpTimer += Time.unscaledDeltaTime;
				if (AutoLvUpTimer >= 1f)
				{
					AutoLvUpTimer = 0;
					this.LowLvCheack();
				}
			}

			// At 300 seconds or more the panel is shown; below that the counter grows only while
			// m_BangchiKingOpen is false.
			if (CSingleton<PlayerData>.Instance.BangChiTime >= m_BangchiTime)
			{
				if (this.BangChi.activeSelf == false)
				{
					this.BangChi.SetActive(true);
				}
			}
			else
			{
				if ((bool)CSingleton<DataManager>.Instance.m_BangchiKingOpen == false)
				{
					CSingleton<PlayerData>.Instance.BangChiTime += Time.unscaledDeltaTime;
				}
			}

            //경과시간초
            ObscuredInt currentTime = (int)CSingleton<ServerSource>.Instance.GetCurrentTime();

            // Once a second: the save counter and total play time each gain 1, and the dungeon
            // door and ad button are refreshed.
            OneSecond += Time.unscaledDeltaTime;
            //1초
            if (OneSecond >= 1f)
			{
				OneSecond = 0f;

				CSingleton<PlayerData>.Instance.PTsvae += 1f;

                //총플레이타입 1초씩 저장.
                CSingleton<PlayerData>.Instance.PlayTime += 1f;

				this.DunjeonLightOn();
				this.CheckAdsBtnState();

				temp_second++;

				// Carries seconds into minutes, minutes into hours and hours into days; for
				// example 23:59 plus one minute becomes hour 0 of the next day.
				if ((int)temp_second >= 60)
				{
					temp_second = 0;

					CSingleton<DataManager>.Instance.m_PlayTimeMinute++;

					if ((int)CSingleton<DataManager>.Instance.m_PlayTimeMinute >= 60)
					{
						CSingleton<DataManager>.Instance.m_PlayTimeMinute = 0;
						CSingleton<DataManager>.Instance.m_PlayTimeHour++;

						if ((int)CSingleton<DataManager>.Instance.m_PlayTimeHour >= 24)
						{
							CSingleton<DataManager>.Instance.m_PlayTimeHour = 0;
							CSingleton<DataManager>.Instance.m_PlayTimeDay++;
						}
					}
				}
			}

			logoutTime += Time.unscaledDeltaTime;

			// Every 10 seconds the server time read this frame is stored as OffLineTime, which
			// LoginRewardCheck later tests for being above 0.
			if (logoutTime >= 10f)
			{
                //로그아웃 타임 저장
                CSingleton<DataManager>.Instance.OffLineTime = currentTime;
                
                logoutTime = 0;
			}

			//15초
			FreecheckTime += Time.unscaledDeltaTime;
			if (FreecheckTime >= 15f)
			{
				FreeCheck.Instance.FreeAArmor();

				FreecheckTime = 0f;
			}

			minute += Time.unscaledDeltaTime;
			// Once a minute, and only with a network connection, PTsvae is reported as a score
			// with id 4.
			if (minute >= 60f)
			{
				minute = 0f;

				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					CSingleton<GPGSManager>.Instance.ReportScore((int)(float)CSingleton<PlayerData>.Instance.PTsvae, 4);
				}

				// Mission updates are chained through callbacks: the "D" update runs first, and
				// only when its callback sees PTsvae at 3600 or more is the counter reset and the
				// "W" and then "I" updates sent.
				GameDataManager.UpdateMission(6, "D", delegate
				{
					if ((float)CSingleton<PlayerData>.Instance.PTsvae >= 3600f)
					{
						CSingleton<PlayerData>.Instance.PTsvae = 0;

						GameDataManager.UpdateMission(8, "W", delegate
						{
							GameDataManager.UpdateMission(3, "I", null);
						});
					}
				});
			}

			//대회중이면 5분마다 갱신
			if ((bool)CSingleton<DataManager>.Instance.m_PlayingTournament)
			{
				tournament_rank_timer += Time.unscaledDeltaTime;
				// Rank refresh happens only while a tournament is running; the timer keeps its
				// value between tournaments because it is not reset when the flag turns off.
				if (tournament_rank_timer >= 300f)
				{
					tournament_rank_timer = 0;
					TournamentManager.Instance.GetUserRank(null);
				}
			}

			yield return null;
		}
    }

    /// <summary>
    /// Runs after every Awake, so the preloaded popups and SoundGM already exist; the steps below
    /// depend on cpopup being fetched before anything that can show a popup.
    /// </summary>
    public void Start()
    {
		// The prologue synopsis plays until its callback sets StoryPrologue to true.
		if ((bool)CSingleton<PlayerData>.Instance.StoryPrologue == false)
		{
			this.OpenStorySynop("synop1", delegate { CSingleton<PlayerData>.Instance.StoryPrologue = true; });
		}

		// Every popup in this class goes through this shared CPopup with the fixed 570 x 380 size
		// set here.
		this.cpopup = CpopupManager.Instance.Call();
		this.cpopup.SetWidget(570, 380);

		if ((bool)this.IsPlay == false)
		{
	        StartCoroutine(C_PlayTime());
		}
		
		SetSound();
		SoundGM.Instance.SoundOFF(true);
		SoundGM.Instance.CallBmgNormal ();


		DisableSystemUI.DisableNavUI();
		// Resolution is set again with the current size after Awake's change, and timeScale is
		// restored to 1.
		Screen.SetResolution(Screen.width, Screen.height, true);
		Time.timeScale = 1f;

		TeamSkillManager();

		//캐릭터 잠금 init
		InitCharLock();

        //수치 뿌리기
		Label_Gold_Print();
		Label_StagePrint();
		Label_Dia_Print();
		Print_Honor();
		Label_Key_Print();
		Label_RebirthLV_Print();

		//갑옷 변경 체크
		KnightCharChange.GetComponent<CharChange>().Change("K", CSingleton<PlayerData>.Instance.NowArmorIdx[0], CSingleton<PlayerData>.Instance.NowArmorFlag[0]);
		AssassinCharChange.GetComponent<CharChange>().Change("S", CSingleton<PlayerData>.Instance.NowArmorIdx[1], CSingleton<PlayerData>.Instance.NowArmorFlag[1]);
		ArcherCharChange.GetComponent<CharChange>().Change("A", CSingleton<PlayerData>.Instance.NowArmorIdx[2], CSingleton<PlayerData>.Instance.NowArmorFlag[2]);
		WizardCharChange.GetComponent<CharChange>().Change("W", CSingleton<PlayerData>.Instance.NowArmorIdx[3], CSingleton<PlayerData>.Instance.NowArmorFlag[3]);
		DoctorCharChange.GetComponent<CharChange>().Change("D", CSingleton<PlayerData>.Instance.NowArmorIdx[4], CSingleton<PlayerData>.Instance.NowArmorFlag[4]);

		//무기 변경 체크
		KnightCharChange.GetComponent<CharChange>().ReplaceSword("K", CSingleton<PlayerData>.Instance.NowSwordIdx[0], CSingleton<PlayerData>.Instance.NowSwordFlag[0]);
		AssassinCharChange.GetComponent<CharChange>().ReplaceSword("S", CSingleton<PlayerData>.Instance.NowSwordIdx[1], CSingleton<PlayerData>.Instance.NowSwordFlag[1]);
		ArcherCharChange.GetComponent<CharChange>().ReplaceSword("A", CSingleton<PlayerData>.Instance.NowSwordIdx[2], CSingleton<PlayerData>.Instance.NowSwordFlag[2]);
		WizardCharChange.GetComponent<CharChange>().ReplaceSword("W", CSingleton<PlayerData>.Instance.NowSwordIdx[3], CSingleton<PlayerData>.Instance.NowSwordFlag[3]);
		DoctorCharChange.GetComponent<CharChange>().ReplaceSword("D", CSingleton<PlayerData>.Instance.NowSwordIdx[4], CSingleton<PlayerData>.Instance.NowSwordFlag[4]);

		//펫 팀 스킬 초기화
		CSingleton<PlayerData>.Instance.ApetSkill = false;
		CSingleton<PlayerData>.Instance.SpetSkill = false;
		CSingleton<PlayerData>.Instance.WpetSkill = false;
		CSingleton<PlayerData>.Instance.TeamShield = 0;

        StartCoroutine(C_SoundTimer());

		Enemy.Instance.CustomStart();
		Enemy.Instance.knight.CustomStart();
		Enemy.Instance.assassin.CustomStart();
		Enemy.Instance.archer.CustomStart();
		Enemy.Instance.wizard.CustomStart();
		Enemy.Instance.doctor.CustomStart();

		// Caches the sprite, sprite animation and animator of each of the five skins; m_PetSkins
		// needs at least five entries.
		for (ObscuredInt i = 0; i < 5; i++)
		{
			m_PetImages[i] = m_PetSkins[i].GetComponent<UISprite>();
			m_PetAnimations[i] = m_PetSkins[i].GetComponent<UISpriteAnimation>();
			m_PetAnimators[i] = m_PetSkins[i].GetComponent<Animator>();
		}

		// Pet skins are applied only when a pet is equipped; SetPetSkins also re-checks this
		// itself.
		if ((int)CSingleton<PlayerData>.Instance.EquipedPet > 0)
		{
            SetPetSkins();
		}

		Tutorial.Instance.CustomStart();
		
		StartCoroutine(C_timer());

		if ((int)CSingleton<PlayerData>.Instance.BestStage > 40)
		{
			GameDataManager.UpdateMission(5, "S", null);
		}

		GameDataManager.SetAncientRelicLv();
		GameDataManager.SetLegendRelicLv();

		// Ad counts grow with best stage by integer division, for example best stage 1250 gives 12
		// dia ads and 2 honor ads.
		CSingleton<DataManager>.Instance.m_DiaAdCnt = (int)CSingleton<PlayerData>.Instance.BestStage / 100;
		CSingleton<DataManager>.Instance.m_HonorAdCnt = (int)CSingleton<PlayerData>.Instance.BestStage / 500;

		// Copies the event list so that SetOperationEventState can remove entries without changing
		// DataManager's list.
		if (CSingleton<DataManager>.Instance.m_OperationEventLists.Count > 0)
		{
			this.m_OperationEventList.Clear();

			for (ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_OperationEventLists.Count; i++)
			{
				m_OperationEventList.Add(CSingleton<DataManager>.Instance.m_OperationEventLists[i]);
			}
		}

		// Reports a retention event named "GameStart" through the plugin call.
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("GameStart");
		this.CheckAdsBtnState();

		CSingleton<TimeManager>.Instance.ExecuteTimer();
		// Starts the login request chain that ends in DailyReward and the event popups.
		CheckBug();
    }

	private void SetSound()
	{
		// Mutes when the "SoundFlag" pref is true and unmutes when it is false or unset.
		SoundGM.Instance.Mute(ObscuredPrefs.GetBool("SoundFlag") == false ? false : true);
	}

	public void SetRouletteNewIcon(ObscuredBool flag)
	{
		this.m_RouletteNewIcon.SetActive((bool)flag);
	}

	/// <summary>
	/// Freezes gameplay by setting timeScale to 0; with bug false a confirm popup quits the
	/// application on either button, and with bug true the dedicated block popup is shown.
	/// </summary>
	public void ShowBlockPopup(bool bug = false)
	{
		Time.timeScale = 0f;

        //보안 팝업
        if (bug == false)
        {
            this.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
            this.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("popup_msg_system_check"), null, null, delegate { this.cpopup.Hide(); Application.Quit(); }, delegate { this.cpopup.Hide(); Application.Quit(); });
        }
        else
        {
			m_BlockPopup.SetActive(true);
        }
	}

	/// <summary>
	/// Asks the server whether this user is flagged; a positive "flag" value hides any open popup
	/// and shows the block popup, otherwise the user is registered with version and system language
	/// and SendUserState follows. A failed request stops the chain with no further call.
	/// </summary>
	void CheckBug()
	{
		ObscuredBool flag = false;

		WWWForm form = new WWWForm();
		form.AddField("user_id", (string)CSingleton<PlayerData>.Instance.id);

		CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/check_bugs.php", form, delegate (WWW www) {

			if (www != null && www.error == null) 
            {

				JSONNode json = JSON.Parse(www.text);
				ObscuredInt temp = json["flag"].AsInt;
				if((int)temp > 0)
				{
					flag = true;
				}
				
				//블락팝업
				if ((bool)flag == true)
				{
                    if (cpopup._isActive)
                    {
                        cpopup.Hide();
                    }

					this.ShowBlockPopup(true);
				}
				else
				{
					
					WWWForm join_form = new WWWForm();
					join_form.AddField("user_id", (string)CSingleton<PlayerData>.Instance.id);
					join_form.AddField("version", CSingleton<PlayerData>.Instance.m_GameVersion);
					join_form.AddField("nation", Application.systemLanguage.ToString());

					CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/idle_data/register_user.php", join_form, delegate (WWW join_www) {
						if (join_www != null && join_www.error == null) {
							this.SendUserState();
						}
					}, this.cpopup,false,true);
				}
            }
		},this.cpopup,false,true);
	}

	/// <summary>
	/// Sends stage, dia, honor, rebirth and play time; when DataManager has no play time parts yet,
	/// they are derived from PlayerData.PlayTime seconds instead.
	/// </summary>
	void SendUserState()
	{
		WWWForm form = new WWWForm();
		form.AddField("user_id", (string)CSingleton<PlayerData>.Instance.id);
		form.AddField("stage", (int)CSingleton<PlayerData>.Instance.BestStage);
		form.AddField("dia", (int)CSingleton<PlayerData>.Instance.Dia);
		form.AddField("honor", (int)CSingleton<PlayerData>.Instance.Honor);
		form.AddField("rebirth", (int)CSingleton<PlayerData>.Instance.Rebirth);

		ObscuredInt day = 0;
		ObscuredInt hour = 0;
		ObscuredInt minute = 0;
		if ((int)CSingleton<DataManager>.Instance.m_PlayTimeDay <= 0 && (int)CSingleton<DataManager>.Instance.m_PlayTimeHour <= 0 && (int)CSingleton<DataManager>.Instance.m_PlayTimeMinute <= 0)
		{
			ObscuredInt[] timeInfo = this.m_Timer.PlayTimeString(CSingleton<PlayerData>.Instance.PlayTime);

			day = timeInfo[0];
			hour = timeInfo[1];
			minute = timeInfo[2];
		}
		else
		{
			day = CSingleton<DataManager>.Instance.m_PlayTimeDay;
			hour = CSingleton<DataManager>.Instance.m_PlayTimeHour;
			minute = CSingleton<DataManager>.Instance.m_PlayTimeMinute;
		}

		// Joins the parts as day.hour.minute, for example 2 days 5 hours 7 minutes becomes
		// "2.5.7".
		ObscuredString playtime = CSingleton<StringManager>.Instance.Concat(day.ToString(), ".", hour.ToString(), ".", minute.ToString());

		form.AddField("playtime", (string)playtime);

		CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/idle_data/update_user_stat.php", form, delegate (WWW www) {
			if (www != null && www.error == null) {
				this.CheckPostCount();
            }
			}, this.cpopup,false,true);
	}

    /// <summary>
    /// Shows the post new icon when any post in post_list has open_flag "N", then moves on to
    /// DailyReward; both happen only when the request succeeds.
    /// </summary>
    void CheckPostCount()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", (string)CSingleton<PlayerData>.Instance.id);

        CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/post/get_user_post.php", form, delegate (WWW www) {

            if (www != null && www.error == null) 
            {
                JSONNode json = JSON.Parse(www.text);

                ObscuredBool flag = false;
				for (ObscuredInt i = 0; i < json["post_list"].Count; i++)
				{
					if (CSingleton<StringManager>.Instance.Compare(json["post_list"][(int)i]["open_flag"].Value, "N"))
					{
                        flag = true;
                        break;
					}
				}

				m_PostNewIcon.SetActive((bool)flag);

                DailyReward();
            }
        }, this.cpopup,false,true);

    }

	/// <summary>
	/// Fetches daily data and then pays the monthly packs. When the server reports res above 0 the
	/// stored values are reused; otherwise the data is first written with ReceiveDailyReward and
	/// its reply is used. A remaining-day value of -1 is passed for a pack with no purchase.
	/// </summary>
	private void DailyReward()
	{
		ObscuredInt purchased_dia = 0;
		ObscuredInt purchased_honor = 0;
        ObscuredInt purchased_dia_day = 0;
        ObscuredInt purchased_honor_day = 0;

		Instance.GetDailyData(delegate (JSONNode args)
		{
            if (args["res"].AsInt > 0)
            {
                //기존 정보 가져옴
                purchased_dia = args["purchased_dia"].AsInt > 0 ? args["purchased_dia"].AsInt : 0;
                purchased_honor = args["purchased_honor"].AsInt > 0 ? args["purchased_honor"].AsInt : 0;
               
                //광고제거 유저는 갱신 X
                purchased_dia_day = (int)purchased_dia > 0 ? args["remain_dia_day"].AsInt : -1;
                purchased_honor_day = (int)purchased_honor > 0 ? args["remain_honor_day"].AsInt : -1;

                //광고제거 구매 유저는 만료 서버메일 폐기
                if ((int)purchased_dia > 0) { ServerBrigde.Instance.EvnetMonthPack2Over(); }
                if ((int)purchased_honor > 0) { ServerBrigde.Instance.EvnetMonthPack1Over(); }
                
                //즉시지급
                ServerBrigde.Instance.Thirtiethday1(purchased_honor, purchased_honor_day);
                ServerBrigde.Instance.Thirtiethday2(purchased_dia, purchased_dia_day);
            }
            else
            {       
                // First-time path: missing purchase keys count as 0, and MonthPack2 runs only from
                // MonthPack1's callback.
                Instance.ReceiveDailyReward((JSONNode temp) =>
                {
                    //최초는 이걸로 체크
                    purchased_dia = (temp["purchased_dia"] != null) ? temp["purchased_dia"].AsInt : 0;
                    purchased_honor = (temp["purchased_honor"] != null) ? temp["purchased_honor"].AsInt : 0;
                    
                    purchased_dia_day = (int)purchased_dia > 0 ? temp["remained_dia_date"].AsInt : -1;
                    purchased_honor_day = (int)purchased_honor > 0 ? temp["remained_honor_date"].AsInt : -1;

                    //광고제거 구매 유저는 만료 서버메일 폐기
                    if ((int)purchased_dia > 0) { ServerBrigde.Instance.EvnetMonthPack2Over(); }
                    if ((int)purchased_honor > 0) { ServerBrigde.Instance.EvnetMonthPack1Over(); }
                    
                    //서버 send 후 즉시지급
                    ServerBrigde.Instance.MonthPack1(purchased_honor, purchased_honor_day, () => {ServerBrigde.Instance.MonthPack2(purchased_dia, purchased_dia_day, () => {});});
                });
            }
		});

		// Started right after the request is sent, so the event popups do not wait for the daily
		// reward callbacks.
		StartCoroutine(this.SetOperationEventState());
	}

	public void InActivePostIcon()
	{
		this.m_PostNewIcon.SetActive(false);
	}

	/// <summary>
	/// Shows the last event in m_OperationEventList with a live countdown to its end_time. Either
	/// popup button removes that entry, sets distance to 0 so this loop ends, and starts a new run,
	/// so events appear one at a time from last to first until the list is empty.
	/// </summary>
	private IEnumerator SetOperationEventState()
	{
		if (m_OperationEventList.Count > 0)
		{
			Dictionary<string, int> dict = m_OperationEventList[m_OperationEventList.Count - 1];

			ObscuredString event_name = string.Empty;

			// event_idx 1 to 5 select a reward text key; any other value leaves the key empty.
			switch (dict["event_idx"])
			{
				case 1:
					event_name = "str_event_reward_solo";
					break;
				case 2:
					event_name = "str_event_reward_mileage";
					break;
				case 3:
					event_name = "str_event_reward_tournament";
					break;
				case 4:
					event_name = "str_event_reward_ads";
					break;
				case 5:
					event_name = "str_event_reward_rebirth";
					break;
			}

			this.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));

			// Seconds left until end_time by server time; a value already at 0 or below skips the
			// countdown and only the first message is shown.
			ObscuredFloat distance = dict["end_time"] - (int)CSingleton<ServerSource>.Instance.GetCurrentTime();
			ObscuredInt[] times = this.m_Timer.itemtimer(distance);

			ObscuredString hour = CSingleton<StringManager>.Instance.SetZero(times[2], 2);
			ObscuredString minute = CSingleton<StringManager>.Instance.SetZero(times[0], 2);
			ObscuredString second = CSingleton<StringManager>.Instance.SetZero(times[1], 2);

			this.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("str_title_event"), CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.GetString(event_name), "\n( ", string.Format(CSingleton<StringManager>.Instance.GetString("str_dungeon_next_enter"), hour, minute, second), " )"), null, null, delegate { this.cpopup.Hide(); m_OperationEventList.RemoveAt(m_OperationEventList.Count - 1); distance = 0f; StartCoroutine(this.SetOperationEventState()); }, delegate { this.cpopup.Hide(); m_OperationEventList.RemoveAt(m_OperationEventList.Count - 1); distance = 0f; StartCoroutine(this.SetOperationEventState()); });

			// Updates the popup text once per real second, so the countdown keeps running while
			// timeScale is 0, and counts distance down by 1 each pass.
			while (distance > 0)
			{
				times = this.m_Timer.itemtimer(distance);

				hour = CSingleton<StringManager>.Instance.SetZero(times[2], 2);
				minute = CSingleton<StringManager>.Instance.SetZero(times[0], 2);
				second = CSingleton<StringManager>.Instance.SetZero(times[1], 2);

				this.cpopup._msg.text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.GetString(event_name), "\n( ", string.Format(CSingleton<StringManager>.Instance.GetString("str_dungeon_next_enter"), hour, minute, second), " )");

				yield return new WaitForSecondsRealtime(1f);

				distance -= 1f;
			}
		}
	}

	/// <summary>
	/// With all five pets above 0 and a pet equipped, each character's sprite and animation prefix
	/// are built from the pet's "path" value, for example a path "p3" gives sprite "p3_K_1" and
	/// prefix "p3_K_" for K. Pet parents of dead characters are hidden; any pet value of 0 or less
	/// hides the whole pet object.
	/// </summary>
	public void SetPetSkins()
    {
		if ((int)CSingleton<PlayerData>.Instance.KPet > 0 &&
			(int)CSingleton<PlayerData>.Instance.SPet > 0 &&
			(int)CSingleton<PlayerData>.Instance.APet > 0 &&
			(int)CSingleton<PlayerData>.Instance.WPet > 0 &&
			(int)CSingleton<PlayerData>.Instance.DPet > 0)
		{

			if ((int)CSingleton<PlayerData>.Instance.EquipedPet > 0)
			{
				this.m_PetObj.SetActive(true);
				ObscuredString[] tags = { "K", "S", "A", "W", "D" };
				Dictionary<string, string> temp = GameDataManager.GetPetShopListByNo((int)CSingleton<PlayerData>.Instance.EquipedPet);
				for (int i = 0; i < tags.Length; i++)
				{
					m_PetImages[i].spriteName = CSingleton<StringManager>.Instance.Concat(temp["path"], "_", tags[i], "_1");
					m_PetAnimations[i].namePrefix = CSingleton<StringManager>.Instance.Concat(temp["path"], "_", tags[i], "_");
				}
			}
			else
			{
				this.m_PetObj.SetActive(false);
			}

			this.m_PetParents[0].SetActive(CSingleton<PlayerData>.Instance.KDieflag ? false : true);
			this.m_PetParents[1].SetActive(CSingleton<PlayerData>.Instance.SDieflag ? false : true);
			this.m_PetParents[2].SetActive(CSingleton<PlayerData>.Instance.ADieflag ? false : true);
			this.m_PetParents[3].SetActive(CSingleton<PlayerData>.Instance.WDieflag ? false : true);
			this.m_PetParents[4].SetActive(CSingleton<PlayerData>.Instance.DDieflag ? false : true);
		}
		else
		{
			this.m_PetObj.SetActive(false);
		}
    }

	/// <summary>
	/// Sets the "Run" parameter only on animators of living characters, indexed in K, S, A, W, D
	/// order; when flag is false every skin, dead or alive, is also reset to its local origin and
	/// rotation.
	/// </summary>
	public void SetPetAnimations(ObscuredBool flag)
	{
		if ((int)CSingleton<PlayerData>.Instance.EquipedPet > 0)
		{
			for (ObscuredInt i = 0; i < this.m_PetAnimators.Length; i++)
			{
				if ((i == 0) && !CSingleton<PlayerData>.Instance.KDieflag)
				{
					this.m_PetAnimators[i].SetBool("Run", flag);
				}
				if ((i == 1) && !CSingleton<PlayerData>.Instance.SDieflag)
				{
					this.m_PetAnimators[i].SetBool("Run", flag);
				}
				if ((i == 2) && !CSingleton<PlayerData>.Instance.ADieflag)
				{
					this.m_PetAnimators[i].SetBool("Run", flag);
				}
				if ((i == 3) && !CSingleton<PlayerData>.Instance.WDieflag)
				{
					this.m_PetAnimators[i].SetBool("Run", flag);
				}
				if ((i == 4) && !CSingleton<PlayerData>.Instance.DDieflag)
				{
					this.m_PetAnimators[i].SetBool("Run", flag);
				}
			}

			for (ObscuredInt i = 0; i < this.m_PetSkins.Length; i++)
			{
				if (!(bool)flag)
				{
					m_PetSkins[i].transform.localRotation = Quaternion.identity;
					m_PetSkins[i].transform.localPosition = Vector3.zero;
				}
			}
		}
	}

    /// <summary>
    /// Plays the item sound after a short delay instead of in the same frame as Start.
    /// </summary>
    private IEnumerator C_SoundTimer()
    {
        yield return new WaitForSeconds(0.01f);
        SoundGM.Instance.CallItem();
    }

    /// <summary>
    /// Calls the weapon effect after 0.1 seconds and then clears Skill3second.
    /// </summary>
    IEnumerator C_timer()
    {
        yield return new WaitForSeconds(0.1f);
        MemoryPool.Instance.CallWeaponEffect();
        CSingleton<PlayerData>.Instance.Skill3second = false;
    }

	//스테이지출력
	public void Label_StagePrint() 
	{
		// Clears the enemy move flag each time the stage label is redrawn.
		Enemy.Instance.m_MoveFlag = false;

		ObscuredInt temp = 0;
		temp = CSingleton<PlayerData>.Instance.Stage;

		// Every tenth stage is drawn in gold, for example stage 120 is gold and stage 121 is
		// white.
		if((int)temp % 10 == 0)
		{
			Label_Stage.color = new Color(0.8f, 0.7f, 0.2f);
		}
		else
		{
			Label_Stage.color = new Color(1f, 1f, 1f);
		}

		Label_Stage.fontSize = 30;
		Label_Stage.transform.localPosition = new Vector3(0f, 1f, 0f);

		// Stages above 30000 show the infinity sign instead of a number.
		if((int)CSingleton<PlayerData>.Instance.Stage <= 30000)
		{
			Label_Stage.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_stage_label"), temp.ToString());
		}
		else
		{
			Label_Stage.text = "∞";
		}
	}

	//골드출력
	public void Label_Gold_Print() 
	{
		// Gold below 1 prints "0"; otherwise ABCPrint shortens the value.
		if ((double)CSingleton<PlayerData>.Instance.Gold < 1)
		{
			Label_Gold.text = "0";
		}
		else
		{
			Label_Gold.text = abcprint.Calcul (CSingleton<PlayerData>.Instance.Gold);
		}

		// Sums the upgrade costs of unlocked characters whose power is above 0; when all five
		// powers are above 0, the all-level-up lock is hidden only if gold covers that total. For
		// example costs 100, 200, 300, 400, 500 against 1400 gold keep the lock shown.
		ObscuredDouble temp = 0;

		if (Enemy.Instance.knight.UpLockFlag && (int)CSingleton<PlayerData>.Instance.KPower > 0)
		{
			temp += Enemy.Instance.knight.GoldCost ();
		}

		if (Enemy.Instance.assassin.UpLockFlag && (int)CSingleton<PlayerData>.Instance.SPower > 0)
		{
			temp +=  Enemy.Instance.assassin.GoldCost ();
		}

		if (Enemy.Instance.archer.UpLockFlag && (int)CSingleton<PlayerData>.Instance.APower > 0)
		{
			temp += Enemy.Instance.archer.GoldCost ();
		}
	
		if (Enemy.Instance.wizard.UpLockFlag && (int)CSingleton<PlayerData>.Instance.WPower >0)
		{
			temp += Enemy.Instance.wizard.GoldCost ();
		}
		
		if (Enemy.Instance.doctor.UpLockFlag && (int)CSingleton<PlayerData>.Instance.DPower > 0)
		{
			temp += Enemy.Instance.doctor.GoldCost ();
		}

		if ((int)CSingleton<PlayerData>.Instance.KPower > 0 &&
			(int)CSingleton<PlayerData>.Instance.SPower > 0 &&
			(int)CSingleton<PlayerData>.Instance.APower > 0 &&
			(int)CSingleton<PlayerData>.Instance.WPower > 0 &&
			(int)CSingleton<PlayerData>.Instance.DPower > 0)
		{
			if ((double)temp <= CSingleton<PlayerData>.Instance.Gold)
			{
				this.AllLvUpLock.SetActive(false);
			}
			else
			{
				this.AllLvUpLock.SetActive(true);
			}
		}
	}

	//보석
	public void Label_Dia_Print()
	{
		// Special-cases 0 because the "###,###" custom format produces an empty string for zero.
		if ((int)CSingleton<PlayerData>.Instance.Dia == 0)
		{
			Label_Dia.text = "0";
		}
		else
		{
			Label_Dia.text = CSingleton<PlayerData>.Instance.Dia.ToString("###,###");
		}
	}

	//열쇠
	public void Label_Key_Print()
	{
		// Both key labels show the same value, and the relic costs are recalculated on every call.
		if (CSingleton<PlayerData>.Instance.Key == 0L)
		{
			Label_Key[0].text = "0";
			Label_Key[1].text = "0";
		}
		else
		{
			Label_Key[0].text = abcprint.Calcul (CSingleton<PlayerData>.Instance.Key);
			Label_Key[1].text = abcprint.Calcul (CSingleton<PlayerData>.Instance.Key);
		}

		this.RELIC.GetComponent<Relic> ().initCost ();
	}

	//명예
	public void Print_Honor()
	{
		// Honor uses the same zero special case, applied to every honor label.
		for(int i=0; i<Label_Honor.Length; i++)
		{
			if((int)CSingleton<PlayerData>.Instance.Honor == 0)
			{
				Label_Honor[i].text = "0";
			}
			else
			{
				Label_Honor[i].text = CSingleton<PlayerData>.Instance.Honor.ToString("###,###");
			}
		}
		
	}

	//환생
	public void Label_RebirthLV_Print()
	{
		Label_Rebirth.text = CSingleton<PlayerData>.Instance.Rebirth.ToString();
	}

	/// <summary>
	/// Each team skill unlocks after stage 80, 180 or 280 and stays unlocked through its saved
	/// flag; the light and stage label are set only on the call that first unlocks it.
	/// </summary>
	public void TeamSkillManager()
	{
		if ((int)CSingleton<PlayerData>.Instance.TeamSkill1 == 1)
		{
			this.LockTeamSkill[0].SetActive(false);
		}
		else if ((int)CSingleton<PlayerData>.Instance.Stage > 80)
		{
			this.LockTeamSkill[0].SetActive(false);
			CSingleton<PlayerData>.Instance.TeamSkill1 = 1;

			this.TeamSkillLight[0].SetActive(true);
			this.m_LabelTeamSkillStage[0].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_team_skill_stage"), 80);
		}

		if ((int)CSingleton<PlayerData>.Instance.TeamSkill2 == 1)
		{
			this.LockTeamSkill[1].SetActive(false);
		}
		else if ((int)CSingleton<PlayerData>.Instance.Stage > 180)
		{
			this.LockTeamSkill[1].SetActive(false);
			CSingleton<PlayerData>.Instance.TeamSkill2 = 1;

			this.TeamSkillLight[1].SetActive(true);
			this.m_LabelTeamSkillStage[1].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_team_skill_stage"), 180);
		}

		if ((int)CSingleton<PlayerData>.Instance.TeamSkill3 == 1)
		{
			this.LockTeamSkill[2].SetActive(false);
		}
		else if ((int)CSingleton<PlayerData>.Instance.Stage > 280)
		{
			this.LockTeamSkill[2].SetActive(false);
			CSingleton<PlayerData>.Instance.TeamSkill3 = 1;

			this.TeamSkillLight[2].SetActive(true);
			this.m_LabelTeamSkillStage[2].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_team_skill_stage"), 280);
		}
	}

	//캐릭터 잠금
	private void InitCharLock()
	{
		// Sets locks only for characters with power 0 and never clears them; CallCharLock removes
		// them. K has no lock entry, so CharLock index 0 belongs to S.
		if ((int)CSingleton<PlayerData>.Instance.SPower == 0)
		{
			this.CharLock[0].SetActive(true);
		}

		if ((int)CSingleton<PlayerData>.Instance.APower == 0)
		{
			this.CharLock[1].SetActive(true);
		}

		if ((int)CSingleton<PlayerData>.Instance.WPower == 0)
		{
			this.CharLock[2].SetActive(true);
		}
		
		if ((int)CSingleton<PlayerData>.Instance.DPower == 0)
		{
			this.CharLock[3].SetActive(true);
		}
	}

	/// <summary>
	/// Maps S, A, W and D to CharLock indices 0 to 3; any other value, K included, does nothing.
	/// </summary>
	public void CallCharLock(ObscuredString _str)
	{
            if(_str == "S")
            {
                this.CharLock[0].SetActive(false);
            }
            else if(_str == "A")
            {
                this.CharLock[1].SetActive(false);
            }
            else if(_str == "W")
            {
                this.CharLock[2].SetActive(false);
            }
            else if(_str == "D")
            {
                this.CharLock[3].SetActive(false);
            } 
	}

	//최저 레벨 캐릭터 자동 강화
	private void LowLvCheack()
	{
        // Picks the unlocked character with the lowest power and upgrades it once if gold covers
        // the cost. Locked characters get 999999 so they sort last; for example K 10 and S 5
        // unlocked with the rest locked sorts to [5, 10, 999999, 999999, 999999] and S is
        // upgraded.
        int[] minus = new int[5];

        if (Enemy.Instance.knight.UpLockFlag)
        {
            minus[0] = (int)CSingleton<PlayerData>.Instance.KPower;
        }
        else
        {
            minus[0] = 999999;
        }

        if (Enemy.Instance.assassin.UpLockFlag)
        {
            minus[1] = (int)CSingleton<PlayerData>.Instance.SPower;
        }
        else
        {
            minus[1] = 999999;
        }

        if (Enemy.Instance.archer.UpLockFlag)
        {
            minus[2] = (int)CSingleton<PlayerData>.Instance.APower;
        }
        else
        {
            minus[2] = 999999;
        }

        if (Enemy.Instance.wizard.UpLockFlag)
        {
            minus[3] = (int)CSingleton<PlayerData>.Instance.WPower;
        }
        else
        {
            minus[3] = 999999;
        }

        if (Enemy.Instance.doctor.UpLockFlag)
        {
            minus[4] = (int)CSingleton<PlayerData>.Instance.DPower;
        }
        else
        {
            minus[4] = 999999;
        }

        Array.Sort(minus);


        // On equal power the first match in K, S, A, W, D order wins, and at most one character is
        // upgraded per call.
        if (minus[0] == (int)CSingleton<PlayerData>.Instance.KPower && Enemy.Instance.knight.UpLockFlag == true) //K먼저
		{
            if (Enemy.Instance.knight.CostReturn() <= CSingleton<PlayerData>.Instance.Gold)
            {
                Enemy.Instance.knight.UpgradPowerAuto();
            }
        }

        else if (minus[0] == (int)CSingleton<PlayerData>.Instance.SPower && Enemy.Instance.assassin.UpLockFlag == true)
        {
            if (Enemy.Instance.assassin.CostReturn() <= CSingleton<PlayerData>.Instance.Gold)
            {
                Enemy.Instance.assassin.UpgradPowerAuto();
            }
        }

        else if (minus[0] == (int)CSingleton<PlayerData>.Instance.APower && Enemy.Instance.archer.UpLockFlag == true)
        {
            if (Enemy.Instance.archer.CostReturn() <= CSingleton<PlayerData>.Instance.Gold)
            {
                Enemy.Instance.archer.UpgradPowerAuto();
            }
        }
        else if (minus[0] == (int)CSingleton<PlayerData>.Instance.WPower && Enemy.Instance.wizard.UpLockFlag == true)
        {
            if (Enemy.Instance.wizard.CostReturn() <= CSingleton<PlayerData>.Instance.Gold)
            {
                Enemy.Instance.wizard.UpgradPowerAuto();
            }
        }

        else if (minus[0] == (int)CSingleton<PlayerData>.Instance.DPower && Enemy.Instance.doctor.UpLockFlag == true)
        {
            if (Enemy.Instance.doctor.CostReturn() <= CSingleton<PlayerData>.Instance.Gold)
            {
                Enemy.Instance.doctor.UpgradPowerAuto();
            }
        }
    }

	//던전 밝기 체크
	public void DunjeonLightOn()
	{
		//기본 꺼져있음
		this.m_DoorImg.spriteName = "bottom_5_off ";

		//회귀중 체크
		if ((int)CSingleton<DataManager>.Instance.BangchiEnded < 1)
		{
			// The door lights blue while BangchiEnded is below 1, or when a personal tournament
			// inning is above 0 and not in ready state.
			this.m_DoorImg.spriteName = "bottom_5_blue";
		}

		//대회 있으면 밝게
		if ((int)CSingleton<TimeManager>.Instance.m_DungeonPersonalTournamentInning > 0 &&
			!CSingleton<TimeManager>.Instance.m_DungeonPersonalTournamentReady)
		{
			this.m_DoorImg.spriteName = "bottom_5_blue";
		}
		
		this.m_DoorImg.MakePixelPerfect();
	}

	/* 개인 히든 상점 */
	public void SendPost_GrowPack(ObscuredInt stage, Action callback)
	{
		// Grants the grow pack for the stage: dia, honor and powder are added, and BUFF is given
		// in minutes and converted to seconds, for example BUFF 30 gives 1800 seconds.
		Growth growth = GameDataManager.GetGrowPackAtStage(stage);

		//다이아
		CSingleton<PlayerData>.Instance.SetDia(growth.DIA);

		//명예
		CSingleton<PlayerData>.Instance.Honor += (int)growth.HONOR;

		//자속
		CSingleton<PlayerData>.Instance.MagicPowder += (int)growth.POWDER;

		//아이템추가(초)
		if ((int)stage >= 3100 && (int)stage < 4101)
		{
			// Stages 3100 to 4100 use Pack4, 2100 to 3099 Pack3, 1100 to 2099 Pack2, and every
			// other stage falls back to Itemx2_power.
			Item.Instance.Pack4((int)growth.BUFF * 60);
		}
		else if ((int)stage >= 2100 && (int)stage < 3100)
		{
			Item.Instance.Pack3((int)growth.BUFF * 60);
		}
		else if ((int)stage >= 1100 && (int)stage < 2100)
		{
			Item.Instance.Pack2((int)growth.BUFF * 60);
		}
		else
		{
			Item.Instance.Itemx2_power((int)growth.BUFF * 60);
		}

		// The callback runs after every reward is applied, and only when it is not null.
		if (callback != null) { callback(); }
	}

    /* 후속 추가 상품, 득템 데몬용 */
    public void SendPost_Month_Dia(ObscuredInt value)
    {
        CSingleton<PlayerData>.Instance.SetDia(value);
    }
    public void SendPost_Month_Honor(ObscuredInt value)
    {
        CSingleton<PlayerData>.Instance.Honor += value;
    }

	public void SendPost_Honor(ObscuredInt num) {
		CSingleton<PlayerData>.Instance.Honor += num;
    }

    public void SendPost_Dia(ObscuredInt value)
    {
        CSingleton<PlayerData>.Instance.SetDia(value);
    }

    /// <summary>
    /// Type 1 pays dia and any other type pays honor; closet 1 ORs a costume bit into all five
    /// characters and any other closet value ORs a sword bit, after the matching Shop completion
    /// call.
    /// </summary>
    public void SendPost_ClosetPack(ObscuredInt type, ObscuredInt closet, ObscuredInt value)
	{
		if((int)type == 1)
		{
			CSingleton<PlayerData>.Instance.SetDia(value);

			if((int)closet == 1)
			{
				//갑옷
				Shop.Instance.Vip3PurchaseCompleted();
				CSingleton<PlayerData>.Instance.CostumeK = (int)CSingleton<PlayerData>.Instance.CostumeK | (int)0x40;
				CSingleton<PlayerData>.Instance.CostumeS = (int)CSingleton<PlayerData>.Instance.CostumeS | (int)0x40;
				CSingleton<PlayerData>.Instance.CostumeA = (int)CSingleton<PlayerData>.Instance.CostumeA | (int)0x40;
				CSingleton<PlayerData>.Instance.CostumeW = (int)CSingleton<PlayerData>.Instance.CostumeW | (int)0x40;
				CSingleton<PlayerData>.Instance.CostumeD = (int)CSingleton<PlayerData>.Instance.CostumeD | (int)0x40;
			}
			else
			{
				//무기
				Shop.Instance.Vip4PurchaseCompleted();
				CSingleton<PlayerData>.Instance.CSwordK = (int)CSingleton<PlayerData>.Instance.CSwordK | (int)0x1;
				CSingleton<PlayerData>.Instance.CSwordS = (int)CSingleton<PlayerData>.Instance.CSwordS | (int)0x1;
				CSingleton<PlayerData>.Instance.CSwordA = (int)CSingleton<PlayerData>.Instance.CSwordA | (int)0x1;
				CSingleton<PlayerData>.Instance.CSwordW = (int)CSingleton<PlayerData>.Instance.CSwordW | (int)0x1;
				CSingleton<PlayerData>.Instance.CSwordD = (int)CSingleton<PlayerData>.Instance.CSwordD | (int)0x1;
			}
		}
		else
		{
			CSingleton<PlayerData>.Instance.Honor += value;

			if((int)closet == 1)
			{
				//갑옷
				Shop.Instance.BuyCompleted_Honor_Armor();
				CSingleton<PlayerData>.Instance.CostumeK = (int)CSingleton<PlayerData>.Instance.CostumeK | (int)0x80000;
				CSingleton<PlayerData>.Instance.CostumeS = (int)CSingleton<PlayerData>.Instance.CostumeS | (int)0x80000;
				CSingleton<PlayerData>.Instance.CostumeA = (int)CSingleton<PlayerData>.Instance.CostumeA | (int)0x80000;
				CSingleton<PlayerData>.Instance.CostumeW = (int)CSingleton<PlayerData>.Instance.CostumeW | (int)0x80000;
				CSingleton<PlayerData>.Instance.CostumeD = (int)CSingleton<PlayerData>.Instance.CostumeD | (int)0x80000;
			}
			else
			{
				//무기
				Shop.Instance.BuyCompleted_Honor_Weapon();
				CSingleton<PlayerData>.Instance.CSwordK = (int)CSingleton<PlayerData>.Instance.CSwordK | (int)0x0800;
				CSingleton<PlayerData>.Instance.CSwordS = (int)CSingleton<PlayerData>.Instance.CSwordS | (int)0x0800;
				CSingleton<PlayerData>.Instance.CSwordA = (int)CSingleton<PlayerData>.Instance.CSwordA | (int)0x0800;
				CSingleton<PlayerData>.Instance.CSwordW = (int)CSingleton<PlayerData>.Instance.CSwordW | (int)0x0800;
				CSingleton<PlayerData>.Instance.CSwordD = (int)CSingleton<PlayerData>.Instance.CSwordD | (int)0x0800;
			}
		}
	}

    /// <summary>
    /// Value 1 grants 4000 dia, 2 grants 400 honor, and any other value grants Pack2 for 3 * 3600 =
    /// 10800 seconds; each case saves its one-time purchase flag in prefs and shows the finished
    /// popup.
    /// </summary>
    public void SendPost_OncePackageItem(ObscuredInt value)
	{
		//다이아
		//package1_1 = 1 package1_2 =  2 package1_3 =  3
		if ((int)value == 1)
		{
			CSingleton<PlayerData>.Instance.SetDia(4000);
			CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag[0] = 1;
			ObscuredPrefs.SetInt("package1_1", (int)CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag[0]);

			//팝업
			PackageManager.Instance.OnFinishedPurchase(false);

		}
		else if ((int)value == 2)
		{
			CSingleton<PlayerData>.Instance.Honor += 400;
			CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag[1] = 1;
			ObscuredPrefs.SetInt("package1_2", (int)CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag[1]);

			//팝업
			PackageManager.Instance.OnFinishedPurchase(false);
		}
		else
		{
			Item.Instance.Pack2(3600 * 3);
			CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag2 = 1;
			ObscuredPrefs.SetInt("package1_3", (int)CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag2);

			//팝업
			PackageManager.Instance.OnFinishedPurchase(false);

		}
	}

	/* 환생 각인 파워 */
	public void SendPost_OncePackageNewItem(ObscuredInt Type,ObscuredInt value)
	{
		//다이아
		//package2 다이아 2,000
		//명예 200
		//환생 큐브 3

		ObscuredInt m_Dia = 2000;
		ObscuredInt m_Honor = 200;
		ObscuredInt m_RebirthItem = 3;
		
		//플래그
		CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3[value - 1] = 1;
		ObscuredString flag_key = CSingleton<StringManager>.Instance.Concat("package2_", value.ToString());
		ObscuredPrefs.SetInt(flag_key, (int)CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3[value - 1]);

		//보상
		CSingleton<PlayerData>.Instance.SetDia(m_Dia * value);
		CSingleton<PlayerData>.Instance.Honor += m_Honor * value;
		CSingleton<DataManager>.Instance.m_PackageRebirthCtn += m_RebirthItem * value;

		//팝업
		PackageManager.Instance.OnFinishedPurchase(true);
		CSingleton<DataManager>.Instance.m_RebirthBuy[value - 1] = (int)CSingleton<DataManager>.Instance.m_ThisMonth;

		ObscuredString key = CSingleton<StringManager>.Instance.Concat("m_RebirthBuy_", value.ToString());

		ObscuredPrefs.SetInt(key, (int)CSingleton<DataManager>.Instance.m_RebirthBuy[value - 1]);
	}

    //토너먼트
	public void SendPost_OnceTournamentPackage(ObscuredInt type, ObscuredInt value)
	{
		//다이아
		//package4 다이아 6000
		//명예 600
		ObscuredInt m_Dia = 6000;
		ObscuredInt m_Honor = 600;

		//플래그
		CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag[value - 1] = 1;
		ObscuredString flag_key = CSingleton<StringManager>.Instance.Concat("package4_", value.ToString());
		ObscuredPrefs.SetInt(flag_key, (int)CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag[value - 1]);

		//보상
		CSingleton<PlayerData>.Instance.SetDia(m_Dia * value);
		CSingleton<PlayerData>.Instance.Honor += m_Honor * value;

		if (value == 1)
		{
			Item.Instance.Pack4(3600);
		}
		else if (value == 2)
		{
			Item.Instance.Pack4(7200);
		}
		else
		{
			Item.Instance.Pack4(10800);
		}


		//팝업
		PackageManager.Instance.OnFinishedPurchase(true);
		CSingleton<DataManager>.Instance.m_BuffBuy[value - 1] = (int)CSingleton<DataManager>.Instance.m_ThisMonth;

		ObscuredString key = CSingleton<StringManager>.Instance.Concat("m_BuffBuy_", value.ToString());

		ObscuredPrefs.SetInt(key, (int)CSingleton<DataManager>.Instance.m_BuffBuy[value - 1]);
	}

	//LoginReward Check
	public void LoginRewardCheck()
	{
		// Opens the login reward only after an offline time above 0 has been recorded, which
		// C_PlayTime does every 10 seconds.
		if ((int)CSingleton<DataManager>.Instance.OffLineTime > 0)
		{
			CSingleton<DataManager>.Instance.m_LoginManagerActive = true;
			if (this.m_LoginObj != null)
			{
				this.m_LoginObj.SetActive(true);
			}
			else
			{
				this.m_LoginObj = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Login/LoginReward") as GameObject);
			}
		}
	}

	//갑옷 세트 계산
	public ObscuredInt ArmorSetCheck()
	{
		ObscuredInt temp = 0;

		for (int i = 0; i < CSingleton<ArmorDataManager>.Instance.GetArmorList().Count; i++)
		{
			if ((int)CSingleton<PlayerData>.Instance.KWeaponLV > i && (int)CSingleton<PlayerData>.Instance.SWeaponLV > i && 
				(int)CSingleton<PlayerData>.Instance.AWeaponLV > i && (int)CSingleton<PlayerData>.Instance.WWeaponLV > i && 
				(int)CSingleton<PlayerData>.Instance.DWeaponLV > i)
			{
				temp = i+1;
			}
		}

		return temp;
	}

	//검 세트 계산
	public ObscuredInt SwordSetCheck()
	{
		ObscuredInt temp = 0;

		for (int i = 0; i < CSingleton<SwordDataManager>.Instance.GetSwordList().Count; i++)
		{
			if ((int)CSingleton<PlayerData>.Instance.KSwordLV > i && (int)CSingleton<PlayerData>.Instance.SSwordLV > i && (int)CSingleton<PlayerData>.Instance.ASwordLV > i &&
				(int)CSingleton<PlayerData>.Instance.WSwordLV > i && (int)CSingleton<PlayerData>.Instance.DSwordLV > i)
			{
				temp = i+1;
			}
		}

		return temp;
	}

	//무기 프리 자동 체크
	public ObscuredInt CallFreeDWeapon()
	{
		ObscuredInt temp = 0;
		temp = (int)CSingleton<PlayerData>.Instance.KWeaponLV + (int)CSingleton<PlayerData>.Instance.SWeaponLV + (int)CSingleton<PlayerData>.Instance.AWeaponLV + 
				(int)CSingleton<PlayerData>.Instance.WWeaponLV + (int)CSingleton<PlayerData>.Instance.DWeaponLV +5;

		temp += ArmorCount((int)CSingleton<PlayerData>.Instance.CostumeK);
		temp += ArmorCount((int)CSingleton<PlayerData>.Instance.CostumeS);
		temp += ArmorCount((int)CSingleton<PlayerData>.Instance.CostumeA);
		temp += ArmorCount((int)CSingleton<PlayerData>.Instance.CostumeW);
		temp += ArmorCount((int)CSingleton<PlayerData>.Instance.CostumeD);

		return temp;
	}

	/// <summary>
	/// Counts closet armor entries whose BIT_NO bits are all set in the flag; for example flag 5
	/// against entries 1, 2 and 4 counts 2.
	/// </summary>
	public ObscuredInt ArmorCount(int BitFlag)
	{
		int cnt = 0;

		List<Costume> list = GameDataManager.GetCostumeArmorListForCloset();
		for(int i=0; i<list.Count; i++)
		{
			ObscuredInt temp = 0;
			temp = BitFlag & (int)list[i].BIT_NO;
			if(temp == (int)list[i].BIT_NO)
			{
				cnt++;
			}
		}
		return cnt;
	}

	//코스튬 총갯수 검사
	public ObscuredInt CallSwordCnt()
	{
		ObscuredInt temp = 0;
		temp = (int)CSingleton<PlayerData>.Instance.KSwordLV + (int)CSingleton<PlayerData>.Instance.SSwordLV + (int)CSingleton<PlayerData>.Instance.ASwordLV + (int)CSingleton<PlayerData>.Instance.WSwordLV + (int)CSingleton<PlayerData>.Instance.DSwordLV;
		temp += 5;
		temp += SwordCount((int)CSingleton<PlayerData>.Instance.CSwordK);
		temp += SwordCount((int)CSingleton<PlayerData>.Instance.CSwordS);
		temp += SwordCount((int)CSingleton<PlayerData>.Instance.CSwordA);
		temp += SwordCount((int)CSingleton<PlayerData>.Instance.CSwordW);
		temp += SwordCount((int)CSingleton<PlayerData>.Instance.CSwordD);

		return temp;
	}

	/// <summary>
	/// Counts closet sword entries whose BIT_NO bits are all present in the flag, the same test
	/// ArmorCount uses.
	/// </summary>
	private ObscuredInt SwordCount(int BitFlag)
	{
		int cnt = 0;

		List<Costume> list = GameDataManager.GetCostumeSwordListForCloset();
		for(int i=0; i<list.Count; i++)
		{
			ObscuredInt temp = 0;
			temp = BitFlag & (int)list[i].BIT_NO;
			if(temp == (int)list[i].BIT_NO)
			{
				cnt++;
			}
		}
		return cnt;
	}

	//전투중에 업그레이드 막기
	public void AllBtnLock(ObscuredBool flag)
	{
		this.m_ALlBtnLock.SetActive((bool)flag);
	}

	
	/// <summary>
	/// Maps K, S, A, W, D to indices 0 to 4; an unknown code also returns 0, the same as K.
	/// </summary>
	public ObscuredInt Get_JobIdx(ObscuredString job)
	{
		ObscuredInt temp = 0;

		if(CSingleton<StringManager>.Instance.Compare(job, "K"))
		{
			temp = 0;
		}
		else if( CSingleton<StringManager>.Instance.Compare(job, "S"))
		{
			temp = 1;
		}
		else if( CSingleton<StringManager>.Instance.Compare(job, "A"))
		{
			temp = 2;
		}
		else if( CSingleton<StringManager>.Instance.Compare(job, "W"))
		{
			temp = 3;
		}
		else if( CSingleton<StringManager>.Instance.Compare(job, "D"))
		{
			temp = 4;
		}

		return temp;
	}

	//로열 서버 갱신
    public void ReceiveDailyReward(Action<JSONNode> callback = null)
    {
        WWWForm join_form = new WWWForm();
        join_form.AddField("user_id", (string)CSingleton<PlayerData>.Instance.id);

        CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/in_game/daily/set_daily_data.php", join_form, delegate (WWW www)
        {
            if (www != null && www.error == null)
            {
				JSONNode json = JSON.Parse(www.text);
                if (callback != null)
                {
                    callback(json);
                }
			} 
        }, this.cpopup, false, true);
    }

    //로열 데이터 가져오기
	public void GetDailyData(Action<JSONNode> callback = null)
	{
        WWWForm join_form = new WWWForm();
        join_form.AddField("user_id", (string)CSingleton<PlayerData>.Instance.id);

        CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/in_game/daily/get_daily_data.php", join_form, delegate (WWW www)
        {
            if (www != null && www.error == null)
            {
                JSONNode json = JSON.Parse(www.text);
                if (callback != null)
                {
                    callback(json);
                }
            } 
        }, this.cpopup, false, true);
	}

    /// <summary>
    /// The tournament list and result windows below follow the same lazy pattern: created under
    /// uiroot on first call, then only reactivated.
    /// </summary>
    public void ShowTournamentPersonalRewardList()
    {
        if (this.m_TournamentPersonalReward != null)
        {
            this.m_TournamentPersonalReward.SetActive(true);
        }
        else
        {
            this.m_TournamentPersonalReward = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Tournament/Reward/Personal/reward_tournament") as GameObject);
        }
    }

    public void ShowTournamentTeamRewardList()
    {
        if (this.m_TournamentTeamReward != null)
        {
            this.m_TournamentTeamReward.SetActive(true);
        }
        else
        {
            this.m_TournamentTeamReward = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Tournament/Reward/Team/reward_tournament") as GameObject);
        }
    }

	public void ShowTournamentPersonalRankList()
	{
		if (this.m_TournamentPersonalRank != null)
		{
			this.m_TournamentPersonalRank.SetActive(true);
		}
		else
		{
			this.m_TournamentPersonalRank = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Tournament/Rank/Personal/rank_tournament") as GameObject);
		}
	}

	public void ShowTournamentTeamRankList()
	{
		if (this.m_TournamentTeamRank != null)
		{
			this.m_TournamentTeamRank.SetActive(true);
		}
		else
		{
			this.m_TournamentTeamRank = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Tournament/Rank/Team/rank_tournament") as GameObject);
		}
	}

	public void ShowTournamentPersonalResult()
	{
		if (this.m_TournamentPersonalResult != null)
		{
			this.m_TournamentPersonalResult.SetActive(true);
		}
		else
		{
			this.m_TournamentPersonalResult = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Tournament/Result/Personal/result_tournament") as GameObject);
		}
	}

	public void ShowTournamentTeamResult()
	{
		if (this.m_TournamentTeamResult != null)
		{
			this.m_TournamentTeamResult.SetActive(true);
		}
		else
		{
			this.m_TournamentTeamResult = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Tournament/Result/Team/result_tournament") as GameObject);
		}
	}

    public void ShowTournamenetTeamRankByGroup()
    {
        if (this.m_TournamentTeamRankByGroup != null )
        {
            this.m_TournamentTeamRankByGroup.SetActive(true);
        }
        else
        {
            this.m_TournamentTeamRankByGroup = NGUITools.AddChild(this.uiroot.gameObject, Resources.Load("Prefab/Main/Tournament/TeamRank/team_rank") as GameObject);
        }
    }
}
