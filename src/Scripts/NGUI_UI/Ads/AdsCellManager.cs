/*
 * Fills one row of the ad list for one of four fixed slots. Slots 0 to 2 are ad rewards gated by
 * cooldowns read from PlayerData, and slot 3 opens an offerwall. SetData sets the icon, title and
 * reward text, then either starts a countdown or sets the button caption. The callback handed in
 * by the list owner fires at most once before SetData supplies another. When the countdown ends,
 * it resets the ad list and rechecks the ad button state.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using System;

public class AdsCellManager : MonoBehaviour {
	[SerializeField] private UISprite m_IconSprite = null;
	[SerializeField] private GameObject m_DetailObj = null;
	[SerializeField] private UILabel m_NameLabel = null;
	[SerializeField] private UILabel m_CommentLabel = null;
	[SerializeField] private UILabel m_ButtonLabel = null;

	/// <summary>
	/// Cleared after its first use in OnClickPlayButton, so a slot requests only one ad until
	/// SetData is called again with a callback.
	/// </summary>
	private Action<ObscuredInt> m_Callback = null;
	private ObscuredInt m_Index = 0;

	/// <summary>
	/// Base reward counts shown in the texts for slots 0 and 1. While event 4 is active they are
	/// doubled, so 24 shows as 48.
	/// </summary>
	private ObscuredInt m_AdDiaCnt = 24;
	private ObscuredInt m_AdHonorCnt = 6;

	/// <summary>
	/// Kept so a later SetData can stop the running countdown before starting a new one; otherwise
	/// two coroutines would write the same label.
	/// </summary>
	private IEnumerator m_AdTimerRoutine = null;

	public void SetData(ObscuredInt idx, Action<ObscuredInt> callback = null)
	{
		m_Index = idx;
		// A null callback keeps the earlier one rather than clearing it.
		if (callback != null)
			m_Callback = callback;

		ObscuredString icon = string.Empty;
		switch (idx)
		{
		case 0: icon = "play_jewel"; break;
		case 1: icon = "play_trophy"; break;
		case 2: icon = "play_item"; break;
		case 3: icon = "icon20"; break;
		}
		m_IconSprite.spriteName = icon;
		m_IconSprite.MakePixelPerfect();

		// The detail button appears only for slots 0 and 1, which matches the guard in
		// OnClickDetailObj.
		m_DetailObj.SetActive((int)idx >= 2 ? false : true);

		ObscuredString title = string.Empty;
		switch (idx)
		{
		case 0: title = "str_video_reward"; break;
		case 1: title = "str_video_reward2"; break;
		case 2: title = "str_game_speed_3"; break;
		case 3: title = "str_free_dia"; break;
		}
		m_NameLabel.text = StringManager.Instance.GetString(title);

		ObscuredBool isEvent = CSingleton<DataManager>.Instance.GetCurrentEvent(4) ? true : false;		
		ObscuredString comment = string.Empty;
		switch (idx)
		{
		case 0: comment = string.Format(StringManager.Instance.GetString("str_video_message"), isEvent ? m_AdDiaCnt * 2 : m_AdDiaCnt, isEvent ? CSingleton<DataManager>.Instance.m_DiaAdCnt * 2 : CSingleton<DataManager>.Instance.m_DiaAdCnt); break;
		case 1: comment = string.Format(StringManager.Instance.GetString("str_video_message2"), isEvent ? m_AdHonorCnt * 2 : m_AdHonorCnt, isEvent ? CSingleton<DataManager>.Instance.m_HonorAdCnt * 2 : CSingleton<DataManager>.Instance.m_HonorAdCnt); break;
		case 2: comment = "[E6961CFF]" + (isEvent ? StringManager.Instance.GetString("str_game_speed_5") : StringManager.Instance.GetString("str_game_speed_1")) + "[-]"; break;
		case 3: comment = string.Empty; break;
		}
		m_CommentLabel.text = comment;
		
		if (idx < 3)
		{
			// StartCoroutine cannot run on an inactive object, so an inactive row skips both the
			// timer and the caption and keeps its old button text.
			if (gameObject.activeInHierarchy)
			{
				if (GetAdTime(idx) > 0f)
				{
					if (m_AdTimerRoutine != null)
						StopCoroutine(m_AdTimerRoutine);
					m_AdTimerRoutine = AdTimer(idx);
					StartCoroutine(m_AdTimerRoutine);
				}
				else
				{
					m_ButtonLabel.text = StringManager.Instance.GetString("str_video");
				}
			}
		}
		else
		{
			m_ButtonLabel.text = StringManager.Instance.GetString("str_gogo");
		}
	}

	IEnumerator AdTimer(ObscuredInt idx)
	{
		ObscuredInt[] timers = new ObscuredInt[] {0,0};
		
		ObscuredFloat time = GetAdTime(idx);
		while (time > 0f)
		{
			timers = IdleGameManager.Instance.m_Timer.itemtimer(time);
			
			// itemtimer's two values are each zero-padded to two digits and joined with a colon.
			m_ButtonLabel.text = CSingleton<StringManager>.Instance.SetZero(timers[0], 2) + ":" + CSingleton<StringManager>.Instance.SetZero(timers[1], 2);
			yield return null;
			
			// Re-read every frame so the caption follows PlayerData. The loop ends as soon as the
			// value is zero or below.
			time = GetAdTime(idx);
		}

		m_ButtonLabel.text = StringManager.Instance.GetString("str_video");
		if (time <= 0f)
		{
			m_ButtonLabel.text = StringManager.Instance.GetString("str_video");
		}

		// AdsManager.Reset resets the list view and rechecks the ad button state.
		if (AdsManager.Instance != null && AdsManager.Instance.m_ActiveObj)
			AdsManager.Instance.Reset();

		IdleGameManager.Instance.CheckAdsBtnState();
	}

	private ObscuredFloat GetAdTime(ObscuredInt idx)
	{
		ObscuredFloat time = 0f;
		switch (idx)
		{
		// If the stored value has a fraction, the int cast drops it. Slot 3 always gets 0.
		case 0: time = (int)PlayerData.Instance.ShopRaward; break;
		case 1: time = (int)PlayerData.Instance.ShopRaward2; break;
		case 2: time = (int)PlayerData.Instance.ShopReward3; break;
		}
		return time;
	}

	#region OnClickEvent
	public void OnClickDetailObj()
	{
		if (m_Index > (ObscuredInt)1)
			return;

		// Passes slot 0 as 1 and slot 1 as 2.
		IdleGameManager.Instance.OnClickDetailAD((ObscuredInt)(m_Index+1));
	}

	public void OnClickPlayButton()
	{
		ObscuredBool isAnotherAdPlaying = false;
		if (m_Index == (ObscuredInt)0)
		{
			if (PlayerData.Instance.ShopRaward > 0)
			{
				isAnotherAdPlaying = true;
			}
		}
		else if (m_Index == (ObscuredInt)1)
		{
			if (PlayerData.Instance.ShopRaward2 > 0)
			{
				isAnotherAdPlaying = true;
			}
		}
		else if (m_Index == (ObscuredInt)2)
		{
			if (PlayerData.Instance.ShopReward3 > 0)
			{
				isAnotherAdPlaying = true;
			}
		}
        else if (m_Index == (ObscuredInt)3)
        {
			// Slot 3 has no cooldown and never uses the callback.
			IdleGameManager.Instance.OnClickTapjoyOfferwallBtn ();
            return;
        }

		if (m_Index < 3)
		{
			if (!isAnotherAdPlaying)
			{
				if (m_Callback != null)
				{
					// Cleared right after use so that a double tap does not request the ad twice.
					m_Callback((ObscuredInt)m_Index);
					m_Callback = null;
				}
			}
			else
			{
				CLogManager.Log (" Already ad showing ");
				return;
			}
		}
	}
	#endregion
}
