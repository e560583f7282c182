/*
 * Runs the ad list popup. On its first enable it wires a CUIListView to four AdsCellManager cells,
 * and on later enables it only resets the list. Each cell's callback first goes through
 * LinkManager.LinkToVersion, then shows the ad type for that slot. When the ad completes it resets
 * the list so that cooldowns and captions are redrawn.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdsManager : MonoBehaviour {
	#region MEMBER VAR
	private static AdsManager m_Instance = null;
	public CUIListView m_ListView = null;
	
	private ObscuredInt CELL_CNT = 4;

	public ObscuredBool m_ActiveObj = false;
	#endregion

	#region GET, SET
	public static AdsManager Instance
	{
		get { return m_Instance; }
	}
	#endregion
	
	#region MONOBEHAVIOUR METHOD
	void Awake()
	{
		// The first instance wins; a later one still runs, but Instance keeps pointing at the
		// first.
		if (m_Instance == null)
			m_Instance = this;
	}
	
	void OnEnable()
	{
		SoundGM.Instance.CallSound_1 ();

		IdleGameManager.Instance.CheckAdsBtnState();
		// Runs before the flag is set, so the reset happens only on re-enables; the first enable
		// initializes instead.
		if (m_ActiveObj)
		{
			m_ListView.Reset();
		}

		if (!m_ActiveObj)
		{
			m_ActiveObj = true;
			Initialize();
		}
	}
	#endregion

	#region PROTECTED METHOD
	private void Initialize()
	{
		// Reached only once because of the m_ActiveObj guard, so repeat enables don't subscribe
		// the handlers twice.
		m_ListView.OnUpdateItem += OnUpdateItem;
		m_ListView.OnGetItemCount += delegate()
		{
			return CELL_CNT;
		};
		m_ListView.Init();
	}
	#endregion
	
	#region PUBLIC METHOD
	/// <summary>
	/// Raises the update cell event.
	/// </summary>
	/// <param name="idx">Index.</param>
	/// <param name="obj">Cell object.</param>
	private void OnUpdateItem(int idx, GameObject obj)
	{
		AdsCellManager cell = obj.GetComponent<AdsCellManager>();
		cell.SetData(idx, (ObscuredInt index)=>{

			CSingleton<LinkManager>.Instance.LinkToVersion((WWW N)=>{
				switch ((int)index)
				{
				// Slot 3 has no case because its button opens the offerwall without calling this
				// callback.
				case 0: CSingleton<AdvertisementManager>.Instance.ShowDiaAds(delegate(){ Reset();});break;
				case 1: CSingleton<AdvertisementManager>.Instance.ShowHonorAds(delegate(){ Reset();});break;
				case 2: CSingleton<AdvertisementManager>.Instance.ShowItemAds(delegate(){ Reset();});break;
				}	
			}, IdleGameManager.Instance.cpopup);
		});
	}
	
	public void Reset()
	{
		// Before the first OnEnable the list isn't initialized, so Reset does nothing.
		if (m_ActiveObj)
		{
			IdleGameManager.Instance.CheckAdsBtnState();

			if (m_ListView != null)
			{
				m_ListView.Reset();
			}
		}
	}
	#endregion
}
