/*
 * Runs a daily attendance reward panel on a repeating 20-day cycle, a separate five-step reward
 * track that is offered first, and a countdown to the tournament opening. Btn_Attend sends the
 * player to the five-step track while PlayerData.BokgiCnt is not -1, and to the 20-day panel
 * otherwise. Both claim paths stamp the same PlayerData.AttendDate, so once either track is
 * claimed, both panels draw as locked for that server day. A claim grants its reward, then OpenOK
 * shows the result popup and redraws the panel the claim came from. Panels are found by child
 * index: 0 is the attendance panel, 1 the result popup and 2 the five-step panel, so the hierarchy
 * order must stay fixed.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Attendance : MonoBehaviour
{
	[SerializeField]
	private GameObject[] BokgiYellow;

	[SerializeField]
	private GameObject[] BokgiRedV;

	[SerializeField]
	private GameObject Bokgi_Lock;

	[SerializeField]
	private UILabel Label_Title;

	[SerializeField]
	private UILabel m_Label_lv;

	[SerializeField]
	private GameObject[] Yellow;

	[SerializeField]
	private GameObject[] RedV;

	[SerializeField]
	private UILabel Label_day;

	[SerializeField]
	private GameObject[] IMGIndex;

	[SerializeField]
	private UILabel Label_Color;

	[SerializeField]
	private GameObject Btn_Lock;

	[SerializeField]
	private UILabel m_Hour1;

	[SerializeField]
	private UILabel m_Hour2;

	[SerializeField]
	private UILabel m_Minute1;

	[SerializeField]
	private UILabel m_Minute2;

	[SerializeField]
	private UILabel m_Second1;

	[SerializeField]
	private UILabel m_Second2;

	/// <summary>
	/// Timer reads minutes from index 0, seconds from index 1 and hours from index 2 of the
	/// itemtimer result.
	/// </summary>
	private ObscuredInt[] m_TimeSplit;

	public UILabel m_TopText;

	public UILabel[] m_DiaValue;

	public UILabel[] m_HonorValue;

	/// <summary>
	/// Diamond amounts for the four five-day tiers of the 20-day cycle. SetLabel fills them and
	/// GetItem pays them out.
	/// </summary>
	private ObscuredInt[] m_BasicDia = new ObscuredInt[4];

	/// <summary>
	/// Honor amounts for the same four tiers, paid on the even-numbered days of each tier.
	/// </summary>
	private ObscuredInt[] m_BasicHonor = new ObscuredInt[4];

	private Color Color_dia = new Color(0.2f, 0.9f, 0.5f);

	private Color Color_Powder = new Color(0.47f, 0.95f, 0.95f);

	private Color Color_honor = new Color(0.95f, 0.86f, 0.27f);

	/// <summary>
	/// Per-cycle bonus added to every tier. Start sets it once from AttendLV.
	/// </summary>
	private ObscuredInt m_PlusDia;

	private ObscuredInt m_PlusHonor;

	private void OnEnable()
	{
		StartCoroutine(Timer());
	}

	private void OnDisable()
	{
		StopCoroutine(Timer());
	}

	private IEnumerator Timer()
	{
		ObscuredFloat dt;
		// The countdown uses unscaled time, so it keeps running when Time.timeScale changes.
		for (dt = CSingleton<DataManager>.Instance.GetTournamentOpenTime(); (float)dt >= 0f; dt = dt - Time.unscaledDeltaTime)
		{
			m_TimeSplit = IdleGameManager.Instance.m_Timer.itemtimer(dt);
			// Each value is split into a tens digit and a ones digit for two labels, so 47 minutes
			// shows as "4" and "7".
			m_Hour1.text = (m_TimeSplit[2] / 10).ToString();
			m_Hour2.text = (m_TimeSplit[2] % 10).ToString();
			m_Minute1.text = (m_TimeSplit[0] / 10).ToString();
			m_Minute2.text = (m_TimeSplit[0] % 10).ToString();
			m_Second1.text = (m_TimeSplit[1] / 10).ToString();
			m_Second2.text = (m_TimeSplit[1] % 10).ToString();
			yield return null;
		}
		// Once the countdown falls below zero, the server time is requested again and the
		// countdown restarts from the callback.
		CSingleton<ServerSource>.Instance.GetTime(delegate
		{
			dt = CSingleton<DataManager>.Instance.GetTournamentOpenTime();
			StopCoroutine(Timer());
			StartCoroutine(Timer());
			}, IdleGameManager.Instance.cpopup);
	}

	private void Start()
	{
		SetTopText();
		// This counts completed 20-day cycles. AttendLV 45 gives 2 cycles, an honor bonus of 12, a
		// diamond bonus of 60 and the label "LV.3". The honor bonus is taken before the value is
		// multiplied by 30, so these steps must stay in this order.
		m_PlusDia = (ObscuredInt)((int)CSingleton<PlayerData>.Instance.AttendLV / 20);
		m_PlusHonor = (ObscuredInt)((int)m_PlusDia * 6);
		m_PlusDia = (ObscuredInt)((int)m_PlusDia * 30);
		ObscuredInt obscuredInt = CSingleton<PlayerData>.Instance.AttendLV / 20;
		obscuredInt = (ObscuredInt)((int)obscuredInt + 1);
		m_Label_lv.text = CSingleton<StringManager>.Instance.Concat(new string[] { "LV.", obscuredInt.ToString() });
		Label_Title.text = CSingleton<StringManager>.Instance.GetString("str_attendance_name");
		SetLabel();
	}

	private void SetTopText()
	{
		m_TopText.text = CSingleton<StringManager>.Instance.GetString("str_attendance");
	}

	private void SetLabel()
	{
		// The tier bases are 30, 60, 100 and 150 diamonds, and 6, 12, 20 and 30 honor, each plus
		// the cycle bonus.
		m_BasicDia[0] = (ObscuredInt)(30 + (int)m_PlusDia);
		m_BasicDia[1] = (ObscuredInt)(60 + (int)m_PlusDia);
		m_BasicDia[2] = (ObscuredInt)(100 + (int)m_PlusDia);
		m_BasicDia[3] = (ObscuredInt)(150 + (int)m_PlusDia);
		m_BasicHonor[0] = (ObscuredInt)(6 + (int)m_PlusHonor);
		m_BasicHonor[1] = (ObscuredInt)(12 + (int)m_PlusHonor);
		m_BasicHonor[2] = (ObscuredInt)(20 + (int)m_PlusHonor);
		m_BasicHonor[3] = (ObscuredInt)(30 + (int)m_PlusHonor);
		// There are twelve diamond labels, three per tier, and eight honor labels, two per tier.
		// This matches GetItem, which pays diamonds on the first, third and fifth day of each
		// five-day tier and honor on the second and fourth. The arrays need at least 12 and 8
		// entries.
		m_DiaValue[0].text = m_BasicDia[0].ToString();
		m_DiaValue[1].text = m_BasicDia[0].ToString();
		m_DiaValue[2].text = m_BasicDia[0].ToString();
		m_DiaValue[3].text = m_BasicDia[1].ToString();
		m_DiaValue[4].text = m_BasicDia[1].ToString();
		m_DiaValue[5].text = m_BasicDia[1].ToString();
		m_DiaValue[6].text = m_BasicDia[2].ToString();
		m_DiaValue[7].text = m_BasicDia[2].ToString();
		m_DiaValue[8].text = m_BasicDia[2].ToString();
		m_DiaValue[9].text = m_BasicDia[3].ToString();
		m_DiaValue[10].text = m_BasicDia[3].ToString();
		m_DiaValue[11].text = m_BasicDia[3].ToString();
		m_HonorValue[0].text = m_BasicHonor[0].ToString();
		m_HonorValue[1].text = m_BasicHonor[0].ToString();
		m_HonorValue[2].text = m_BasicHonor[1].ToString();
		m_HonorValue[3].text = m_BasicHonor[1].ToString();
		m_HonorValue[4].text = m_BasicHonor[2].ToString();
		m_HonorValue[5].text = m_BasicHonor[2].ToString();
		m_HonorValue[6].text = m_BasicHonor[3].ToString();
		m_HonorValue[7].text = m_BasicHonor[3].ToString();
	}

	public void OpenBokgi()
	{
		// A count of -1 marks a finished track. It is reset to 0 and stored back before the panel
		// is drawn.
		ObscuredInt bokgiCnt = CSingleton<PlayerData>.Instance.BokgiCnt;
		if ((int)bokgiCnt == -1)
		{
			CSingleton<PlayerData>.Instance.BokgiCnt = 0;
			bokgiCnt = 0;
		}
		base.gameObject.transform.GetChild(2).gameObject.SetActive(true);
		// If today's reward was already claimed, the panel is locked and only past steps are
		// marked.
		if ((int)CSingleton<PlayerData>.Instance.AttendDate == (int)CSingleton<ServerSource>.Instance.GetDateToInt())
		{
			Bokgi_Lock.SetActive(true);
			if ((int)bokgiCnt > 0)
			{
				bokgiCnt = (ObscuredInt)((int)bokgiCnt - 1);
				BokgiYellow[bokgiCnt].SetActive(false);
				BokgiRedV[bokgiCnt].SetActive(true);
				for (int i = 0; i < BokgiYellow.Length; i++)
				{
					BokgiRedV[i].SetActive(i < (int)bokgiCnt);
				}
			}
			return;
		}
		// When nothing has been claimed today, earlier steps get the red V and the current step is
		// highlighted yellow.
		Bokgi_Lock.SetActive(false);
		for (int j = 0; j < BokgiYellow.Length; j++)
		{
			if (j < (int)bokgiCnt)
			{
				BokgiRedV[j].SetActive(true);
				continue;
			}
			if (j == (int)bokgiCnt)
			{
				BokgiYellow[j].SetActive(true);
				continue;
			}
		}
	}

	public void GetBokgiItem()
	{
		// The count is read before BokgiAttendPlus increments it, so the reward follows the step
		// just claimed: 0 gives 1000 diamonds, 1 gives 5000 powder, 2 gives one catalyst, 3 gives
		// 200 honor and 4 runs Buff.
		ObscuredInt bokgiCnt = CSingleton<PlayerData>.Instance.BokgiCnt;
		// Today's date is stamped before the reward is granted, so the OpenBokgi redraw inside
		// OpenOK already shows the locked state.
		CSingleton<PlayerData>.Instance.AttendDate = CSingleton<ServerSource>.Instance.GetDateToInt();
		BokgiAttendPlus();
		if ((int)bokgiCnt == 0)
		{
			GetDia(bokgiCnt, 1000, true);
		}
		else if ((int)bokgiCnt == 1)
		{
			GetPowder(bokgiCnt, 5000, true);
		}
		else if ((int)bokgiCnt == 2)
		{
			CatalSuper(bokgiCnt, true);
		}
		else if ((int)bokgiCnt == 3)
		{
			GetHonor(bokgiCnt, 200, true);
		}
		else if ((int)bokgiCnt == 4)
		{
			// Buff runs before BokgiCnt becomes -1, so its redraw sees 5 instead of -1, which
			// OpenBokgi would reset to 0. After this step, Btn_Attend opens the 20-day panel.
			Buff(bokgiCnt);
			CSingleton<PlayerData>.Instance.BokgiCnt = -1;
		}
		for (int i = 0; i < BokgiYellow.Length; i++)
		{
			if (i <= (int)bokgiCnt)
			{
				BokgiRedV[i].SetActive(true);
			}
		}
		Bokgi_Lock.SetActive(true);
	}

	private void BokgiAttendPlus()
	{
		PlayerData instance = CSingleton<PlayerData>.Instance;
		instance.BokgiCnt = (ObscuredInt)((int)instance.BokgiCnt + 1);
	}

	public void Btn_Attend()
	{
		// When the player has no swords, an alert popup is shown and neither track opens.
		if ((int)TipGm.Instance.SwordCount() == 0)
		{
			IdleGameManager.Instance.cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
			IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_mission_lock"), null, null, delegate
			{
				IdleGameManager.Instance.cpopup.Hide();
			}, null);
		}
		else if ((int)CSingleton<PlayerData>.Instance.BokgiCnt == -1)
		{
			OpenAttendance();
		}
		else
		{
			OpenBokgi();
		}
	}

	public void FirstAppear()
	{
		// The attendance panel opens on its own for a player at stage 11 who has never claimed.
		if ((int)CSingleton<PlayerData>.Instance.Stage == 11 && (int)CSingleton<PlayerData>.Instance.AttendLV == 0)
		{
			OpenAttendance();
		}
	}

	public void OpenAttendance()
	{
		if ((int)TipGm.Instance.SwordCount() <= 0)
		{
			IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
			IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_mission_lock"), null, null, delegate
			{
				IdleGameManager.Instance.cpopup.Hide();
			}, delegate
			{
				IdleGameManager.Instance.cpopup.Hide();
			});
			return;
		}
		ObscuredInt attendLv = CSingleton<PlayerData>.Instance.AttendLV;
		GameObject gameObject = base.gameObject.transform.GetChild(0).gameObject;
		gameObject.SetActive(true);
		// When today is already claimed, the last claimed slot is (AttendLV - 1) % 20. For
		// example, AttendLV 21 gives slot 0.
		if ((int)CSingleton<PlayerData>.Instance.AttendDate == (int)CSingleton<ServerSource>.Instance.GetDateToInt())
		{
			Btn_Lock.SetActive(true);
			// A date that says claimed today together with a level below 1 does not fit.
			// ErrorLogic clears the date and calls back here, so the unclaimed branch draws the
			// panel.
			if ((int)attendLv < 1)
			{
				ErrorLogic();
				return;
			}
			attendLv = (ObscuredInt)((int)attendLv - 1);
			attendLv = (ObscuredInt)((int)attendLv % 20);
			Yellow[attendLv].SetActive(false);
			RedV[attendLv].SetActive(true);
			for (int i = 0; i < Yellow.Length; i++)
			{
				if (i < (int)attendLv)
				{
					RedV[i].SetActive(true);
				}
				Yellow[i].SetActive(false);
			}
			return;
		}
		// The slot to claim is AttendLV % 20, so AttendLV 20 starts the next cycle at slot 0.
		attendLv = (ObscuredInt)((int)attendLv % 20);
		Btn_Lock.SetActive(false);
		for (int j = 0; j < Yellow.Length; j++)
		{
			if (j < (int)attendLv)
			{
				RedV[j].SetActive(true);
				continue;
			}
			if (j == (int)attendLv)
			{
				Yellow[j].SetActive(true);
				continue;
			}
		}
	}

	public void GetItem()
	{
		ObscuredInt day = 0;
		// The day is taken before AttendLV is incremented, so it names the slot being claimed.
		day = CSingleton<PlayerData>.Instance.AttendLV;
		CSingleton<PlayerData>.Instance.AttendDate = CSingleton<ServerSource>.Instance.GetDateToInt();
		PlayerData instance = CSingleton<PlayerData>.Instance;
		instance.AttendLV = (ObscuredInt)((int)instance.AttendLV + 1);
		AttendPlus();
		// The tier is day / 5. Within a tier, positions 0, 2 and 4 pay diamonds and positions 1
		// and 3 pay honor. For example, day 7 is tier 1, position 2, so it pays m_BasicDia[1],
		// which is 60 plus the bonus.
		day = (ObscuredInt)((int)day % 20);
		if ((int)day == 0)
		{
			GetDia(day, m_BasicDia[0], false);
			return;
		}
		if ((int)day == 1)
		{
			GetHonor(day, m_BasicHonor[0], false);
			return;
		}
		if ((int)day == 2)
		{
			GetDia(day, m_BasicDia[0], false);
			return;
		}
		if ((int)day == 3)
		{
			GetHonor(day, m_BasicHonor[0], false);
			return;
		}
		if ((int)day == 4)
		{
			GetDia(day, m_BasicDia[0], false);
			return;
		}
		if ((int)day == 5)
		{
			GetDia(day, m_BasicDia[1], false);
			return;
		}
		if ((int)day == 6)
		{
			GetHonor(day, m_BasicHonor[1], false);
			return;
		}
		if ((int)day == 7)
		{
			GetDia(day, m_BasicDia[1], false);
			return;
		}
		if ((int)day == 8)
		{
			GetHonor(day, m_BasicHonor[1], false);
			return;
		}
		if ((int)day == 9)
		{
			GetDia(day, m_BasicDia[1], false);
			return;
		}
		if ((int)day == 10)
		{
			GetDia(day, m_BasicDia[2], false);
			return;
		}
		if ((int)day == 11)
		{
			GetHonor(day, m_BasicHonor[2], false);
			return;
		}
		if ((int)day == 12)
		{
			GetDia(day, m_BasicDia[2], false);
			return;
		}
		if ((int)day == 13)
		{
			GetHonor(day, m_BasicHonor[2], false);
			return;
		}
		if ((int)day == 14)
		{
			GetDia(day, m_BasicDia[2], false);
			return;
		}
		if ((int)day == 15)
		{
			GetDia(day, m_BasicDia[3], false);
			return;
		}
		if ((int)day == 16)
		{
			GetHonor(day, m_BasicHonor[3], false);
			return;
		}
		if ((int)day == 17)
		{
			GetDia(day, m_BasicDia[3], false);
			return;
		}
		if ((int)day == 18)
		{
			GetHonor(day, m_BasicHonor[3], false);
			return;
		}
		if ((int)day == 19)
		{
			GetDia(day, m_BasicDia[3], false);
		}
	}

	private void AttendPlus()
	{
		// SavedDate holds comma-separated fields, and the third field is the running count
		// Saccrue. "5,3" becomes "5,3,1" and "0,0,4" becomes "0,0,5". A third field that is
		// present must parse as an integer.
		if (CSingleton<PlayerData>.Instance.SavedDate == string.Empty)
		{
			CSingleton<PlayerData>.Instance.SavedDate = "0,0,0";
		}
		string[] array = CSingleton<PlayerData>.Instance.SavedDate.ToString().Split(',');
		if (array.Length == 2)
		{
			CSingleton<PlayerData>.Instance.Saccrue = 0;
		}
		else
		{
			CSingleton<PlayerData>.Instance.Saccrue = int.Parse(array[2]);
		}
		PlayerData instance = CSingleton<PlayerData>.Instance;
		instance.Saccrue = (ObscuredInt)((int)instance.Saccrue + 1);
		CSingleton<PlayerData>.Instance.SavedDate = array[0] + "," + array[1] + "," + CSingleton<PlayerData>.Instance.Saccrue;
	}

	private void ErrorLogic()
	{
		CSingleton<PlayerData>.Instance.AttendDate = 0;
		OpenAttendance();
	}

	private void OpenOK(ObscuredInt _day, ObscuredInt _img, ObscuredInt _cnt, Color _color, ObscuredBool _bokgi)
	{
		base.gameObject.transform.GetChild(1).gameObject.SetActive(true);
		// The day is shown 1-based within the cycle. For the five-step track, _day is the step 0
		// to 4, so it shows 1 to 5.
		_day = (ObscuredInt)((int)_day % 20);
		_day = (ObscuredInt)((int)_day + 1);
		Label_day.text = _day + CSingleton<StringManager>.Instance.GetString("str_attendance_day");
		Label_Color.text = _cnt.ToString();
		Label_Color.color = _color;
		// Only the icon at _img is shown. The Get methods pass 0 for diamonds, 1 for honor, 2 for
		// powder, 6 for the catalyst and 7 for the buff.
		for (int i = 0; i < IMGIndex.Length; i++)
		{
			if (i == (int)_img)
			{
				IMGIndex[i].SetActive(true);
			}
			else
			{
				IMGIndex[i].SetActive(false);
			}
		}
		// This redraws the panel that made the claim, which now shows as locked.
		if (!_bokgi)
		{
			OpenAttendance();
		}
		else
		{
			OpenBokgi();
		}
	}

	private void GetDia(ObscuredInt _day, ObscuredInt value, ObscuredBool flag)
	{
		// The popup amount is the same value that is passed to SetDia.
		CSingleton<PlayerData>.Instance.SetDia(value);
		OpenOK(_day, 0, value, Color_dia, flag);
	}

	private void GetPowder(ObscuredInt _day, ObscuredInt value, ObscuredBool flag)
	{
		PlayerData instance = CSingleton<PlayerData>.Instance;
		instance.MagicPowder = (ObscuredInt)((int)instance.MagicPowder + (int)value);
		OpenOK(_day, 2, value, Color_Powder, flag);
	}

	private void GetHonor(ObscuredInt _day, ObscuredInt value, ObscuredBool flag)
	{
		PlayerData instance = CSingleton<PlayerData>.Instance;
		instance.Honor = (ObscuredInt)((int)instance.Honor + (int)value);
		OpenOK(_day, 1, value, Color_honor, flag);
	}

	private void CatalSuper(ObscuredInt _day, ObscuredBool flag)
	{
		// The fourth catalyst count is incremented in place through the ref, then persisted under
		// "Catalyst_4".
		ref ObscuredInt reference = ref CSingleton<PlayerData>.Instance.m_Catal[3];
		reference = (ObscuredInt)((int)reference + 1);
		ObscuredString key = "Catalyst_4";
		ObscuredPrefs.SetInt(key, CSingleton<PlayerData>.Instance.m_Catal[3]);
		OpenOK(_day, 6, 1, Color.white, flag);
	}

	private void Buff(ObscuredInt _day)
	{
		Item.Instance.Pack2(10800f);
		// The popup shows an amount of 3 and always returns to the five-step panel.
		OpenOK(_day, 7, 3, Color.white, true);
	}

	public void Btn_X()
	{
		// This closes only the attendance panel. The result popup and the five-step panel are left
		// as they are.
		base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
	}
}
