/*
 * While enabled, this panel runs a per-frame loop that adds unscaled time to
 * PlayerData.BangChiTime2, shows it as three two-digit fields, and on every 10-second step adds to
 * save counters and rolls the DataManager minute, hour and day counters. Other code calls the Plus
 * methods to add to the PlayerData totals and refresh their labels. Btn_x zeroes those totals and
 * hides the panel, and OnDisable then stops the loop.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class BangChi : MonoBehaviour {

	[SerializeField]
	private UILabel Label_time;

	[SerializeField]
	private UILabel Label_KillCnt;

	[SerializeField]
	private UILabel Label_GetGold;

	[SerializeField]
	private UILabel Label_Dia;

	[SerializeField]
	private UILabel Label_Key;


	private ItemTimer m_Timer = new ItemTimer();
	private ObscuredInt[] m_TimeSplit;

	private ObscuredFloat m_TempTime = 0.0f;

	private ABCPrint abcprint;

	private Vector3 m_Vec3_pos = new Vector3(0.0f, -3000.0f, 0.0f);

	void Awake(){
		abcprint = new ABCPrint ();
	}

	void OnEnable()
	{
		CSingleton<PlayerData>.Instance.BangChiState = true;
		// Adding zero refreshes the kill, gem and key labels from the stored totals without
		// changing them; gold is shown directly instead.
		PlusKillCnt ((ObscuredInt)0);
		Label_GetGold.text = abcprint.Calcul (CSingleton<PlayerData>.Instance.BangChiGold);
		PlusDia ((ObscuredInt)0);
		PlusKey ((ObscuredDouble)0);


		// Started by name so that the string-based StopCoroutine in OnDisable can stop it.
		StartCoroutine ("C_loop");
	}

	void OnDisable()
	{
		StopCoroutine ("C_loop");
	}


	private IEnumerator C_loop()
	{
		// Counts 10-second steps; six of them (60) make one minute for the DataManager counters.
		ObscuredInt temp_second = 0;

		while (true) {

			CSingleton<PlayerData>.Instance.BangChiTime2 += Time.unscaledDeltaTime;
			m_TimeSplit = m_Timer.itemtimer ((float)CSingleton<PlayerData>.Instance.BangChiTime2);
			// The format prints element 2 first, then elements 0 and 1.
			Label_time.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", m_TimeSplit[2], m_TimeSplit[0], m_TimeSplit[1]);

			// A field, so a partial 10-second count survives a disable and re-enable; it is reset
			// only when it reaches 10.
			m_TempTime += Time.unscaledDeltaTime;

			if (m_TempTime >= 10.0f) {

				m_TempTime = 0.0f;
				CSingleton<PlayerData>.Instance.BTsave += 10.0f;

				CSingleton<PlayerData>.Instance.TotalWaitTime += 10.0f;

				Label_time.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", m_TimeSplit[2], m_TimeSplit[0], m_TimeSplit[1]);

				temp_second += 10;
				if( temp_second >= 60 )
				{
					temp_second = 0;

					CSingleton<DataManager>.Instance.m_NeglectTimeMinute++;

					if( CSingleton<DataManager>.Instance.m_NeglectTimeMinute >= 60 )
					{
						CSingleton<DataManager> .Instance.m_NeglectTimeMinute = 0;
						CSingleton<DataManager> .Instance.m_NeglectTimeHour++;

						if( CSingleton<DataManager>.Instance.m_NeglectTimeHour >= 24 )
						{
							
							CSingleton<DataManager> .Instance.m_NeglectTimeHour = 0;
							CSingleton<DataManager> .Instance.m_NeglectTimeDay++;
						}
					}
				}
			}

			// Once BTsave reaches 1800, this runs every frame. The callback zeroes BTsave only at
			// 3600, after reporting mission 9.
			if (CSingleton<PlayerData>.Instance.BTsave >= 30.0f * 60.0f)
			{
				GameDataManager.UpdateMission(7, "D", ()=>{
				if (CSingleton<PlayerData>.Instance.BTsave >= 60.0f*60.0f)
				{
					CSingleton<PlayerData>.Instance.BTsave = 0;
					GameDataManager.UpdateMission (9, "W", null);
				}
				});
			}

			// Sets local y to 155 on every frame, replacing the -3000 given at construction.
			m_Vec3_pos.y = 155.0f;
			this.gameObject.transform.localPosition = m_Vec3_pos;
			yield return null;
		}
	}

	public void PlusKillCnt(ObscuredInt _value)
	{
		// While the panel is inactive, the call is ignored and the stored total is not changed
		// either.
		if (gameObject.activeSelf) {
			CSingleton<PlayerData>.Instance.BangChiKillCnt += _value;

			// A total of zero is shown as "0" in the localized text; any other total goes through
			// AddComma.
			if (CSingleton<PlayerData>.Instance.BangChiKillCnt == 0)
			{
				Label_KillCnt.text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_bangchi_monster"), "0");
			}
			else
			{
				Label_KillCnt.text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_bangchi_monster"), CSingleton<StringManager>.Instance.AddComma(CSingleton<PlayerData>.Instance.BangChiKillCnt));
			}
		}
	}

	public void PlusGold(ObscuredDouble _gold)
	{
		if (gameObject.activeSelf) {
			CSingleton<PlayerData>.Instance.BangChiGold += _gold;

			Label_GetGold.text = abcprint.Calcul(CSingleton<PlayerData>.Instance.BangChiGold);
		}
	}

	public void PlusDia(ObscuredInt _value)
	{
		if (gameObject.activeSelf) {
			CSingleton<PlayerData>.Instance.BangChiDia += _value;

			if( CSingleton<PlayerData>.Instance.BangChiDia == 0)
			{
				Label_Dia.text =  "0";
			}
			else
			{
				Label_Dia.text = CSingleton<StringManager>.Instance.AddComma(CSingleton<PlayerData>.Instance.BangChiDia);
			}
		}
	}


	public void PlusKey(ObscuredDouble _value)
	{
		if (gameObject.activeSelf) {
			CSingleton<PlayerData>.Instance.BangChiKey += _value;

			Label_Key.text = abcprint.Calcul(CSingleton<PlayerData>.Instance.BangChiKey);
		}
	}


	public void Btn_x()
	{
		// Also clears BangChiTime and BangChiHonor, which this panel does not otherwise touch.
		CSingleton<PlayerData>.Instance.BangChiTime = 0.0f;
		CSingleton<PlayerData>.Instance.BangChiTime2 = 0.0f;
		CSingleton<PlayerData>.Instance.BangChiKillCnt = 0;
		CSingleton<PlayerData>.Instance.BangChiGold = 0.0;
		CSingleton<PlayerData>.Instance.BangChiDia = 0;
		CSingleton<PlayerData>.Instance.BangChiHonor = 0;
		CSingleton<PlayerData>.Instance.BangChiKey = 0;
		CSingleton<PlayerData>.Instance.BangChiState = false;

		// Deactivating fires OnDisable, which stops C_loop.
		this.gameObject.SetActive (false);
	}
}
