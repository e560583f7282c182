/*
 * Runs the once-per-login daily check and manages the countdown labels for the monthly and daily
 * packs. Start reads one server DateTime into m_DateTime and, after a mission update, calls
 * RewardMethod. RewardMethod compares that date with PlayerData.SavedDate ("month,day,accrue")
 * and, on a changed day, chains mission updates, GetTodayReward and the day reset through nested
 * callbacks. TimeRemain[0] is shared by the stage-60 timer and ReBuy2, and TimeRemain[1] by the
 * stage-200 timer and ReBuy1; the two Evnet…Over methods hide a label and clear both of its
 * sources together.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServerBrigde : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so it stays null until an instance has awoken, and if several instances exist
    /// the last one to wake wins.
    /// </summary>
    static ServerBrigde instance = null;
    public static ServerBrigde Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    [SerializeField] UILabel Label_Month1;
    [SerializeField] UILabel Label_Month2;
    [SerializeField] public GameObject BtnLock1;
    [SerializeField] public GameObject BtnLock2;

    [SerializeField] UILabel[] TimeRemain;

    /// <summary>
    /// The three-day base that Rebuy1Check and Rebuy2Check subtract the elapsed calendar day from.
    /// </summary>
    ObscuredInt day3 = 3;
    /// <summary>
    /// Elapsed-seconds limit for the rebuy window; an elapsed value above 172800 ends the window
    /// through Evnet…Over.
    /// </summary>
    ObscuredInt day3Toint = 172800;

    /// <summary>
    /// Read once in Start and reused for the reward date check and for the ReBuy timestamps, so it
    /// does not advance while the object lives.
    /// </summary>
    System.DateTime m_DateTime = new System.DateTime();

    void Start()
    {
        // Must be set before the callback below runs, because RewardMethod and MonthPack1/2 read
        // m_DateTime.
        m_DateTime = CSingleton<ServerSource>.Instance.GetDateTime();

        GameDataManager.UpdateMission(13, "D", delegate
        {
                // Runs first, so the login and day-change work happens before the pack labels are
                // set up.
                RewardMethod();

            if (CSingleton<PlayerData>.Instance.GetStage60 != 0)
            {
                TimeRemain[0].gameObject.SetActive(true);
                StartCoroutine(C_60Timer());
            }

            if (CSingleton<PlayerData>.Instance.GetStage200 != 0)
            {
                TimeRemain[1].gameObject.SetActive(true);
                StartCoroutine(C_200Timer());
            }

            // ReBuy1 shares TimeRemain[1] with the stage-200 pack, so either one keeps that label
            // visible.
            if (CSingleton<PlayerData>.Instance.ReBuy1 != 0)
            {
                TimeRemain[1].gameObject.SetActive(true);
                Rebuy1Check();
            }

            if (CSingleton<PlayerData>.Instance.ReBuy2 != 0)
            {
                TimeRemain[0].gameObject.SetActive(true);
                Rebuy2Check();
            }

            // Hides a label only when neither of its two sources is active, so a label shown by
            // one branch above is not hidden by the other being zero.
            if (CSingleton<PlayerData>.Instance.GetStage60 == 0 && CSingleton<PlayerData>.Instance.ReBuy2 == 0)
            {
                TimeRemain[0].gameObject.SetActive(false);
            }

            if (CSingleton<PlayerData>.Instance.GetStage200 == 0 && CSingleton<PlayerData>.Instance.ReBuy1 == 0)
            {
                TimeRemain[1].gameObject.SetActive(false);
            }
        });
    }

        
    void RewardMethod()
    {
        ObscuredInt currentMonth = m_DateTime.Month;
        ObscuredInt currentDay = m_DateTime.Day;
        CSingleton<DataManager>.Instance.m_ThisMonthClient = currentMonth;
        CSingleton<DataManager>.Instance.m_ThisDayClient = currentDay;

        // A first run has no saved date, so "0,0,0" makes the split below yield three parseable
        // parts.
        if (CSingleton<PlayerData>.Instance.SavedDate == string.Empty)
        {
            CSingleton<PlayerData>.Instance.SavedDate = "0,0,0";
        }
        string[] arrSavedData = CSingleton<PlayerData>.Instance.SavedDate.ToString().Split(',');
        // Index 1 is read before the length check, so SavedDate needs at least two comma-separated
        // parts at this point.
        ObscuredInt savedMonth = int.Parse(arrSavedData[0]);
        ObscuredInt savedDay = int.Parse(arrSavedData[1]);

        // A two-part date ("month,day") has no accrue value, so Saccrue starts from 0; otherwise
        // the third part restores it.
        if (arrSavedData.Length == 2)
        {
            CSingleton<PlayerData>.Instance.Saccrue = 0;
        }
        else
        {
            CSingleton<PlayerData>.Instance.Saccrue = int.Parse(arrSavedData[2]);
        }

        //접속시에만 출첵
        if (CSingleton<PlayerData>.Instance.LoginFlag)
        {
            // Cleared at once, so the attendance logic below runs only once per login, even if
            // RewardMethod is called again.
            CSingleton<PlayerData>.Instance.LoginFlag = false;

            IdleGameManager.Instance.LoginRewardCheck();

            //월드보스 출첵보상
            ObscuredString str = CSingleton<DataManager>.Instance.m_SpecialRewardValue;
            // An empty special-reward value sets Get to 1, the same as a reward dated on a
            // different day.
            if (CSingleton<StringManager>.Instance.Compare(str, string.Empty))
            {//m_SpecialRewardValue 값 비어있는 경우
                CSingleton<PlayerData>.Instance.Get = 1;
            }
            else
            {
                //"날짜_보상" 결과 분할
                string[] specialReward = str.ToString().Split('_');
                // Only the first two '_' parts are read, as month and day, and compared with
                // today's date.
                ObscuredInt rewardMonth = CSingleton<StringManager>.Instance.StringToInteger(specialReward[0]);
                ObscuredInt rewardDay = CSingleton<StringManager>.Instance.StringToInteger(specialReward[1]);

                if (currentMonth == rewardMonth && currentDay == rewardDay) //현재날짜랑 보상날짜가 같으면
                {
                    CSingleton<PlayerData>.Instance.Get = 0;
                }
                else //현재날짜가 보상날짜와 다르면
                {
                    CSingleton<PlayerData>.Instance.Get = 1;
                }
            }

            //기존 일일패키지 출첵 보상
            ObscuredBool diff = false;

            // Either the day or the month changing counts as a new day. Example: saved 3,15 and
            // current 4,15 have equal days, so the month branch sets diff.
            if (currentDay != savedDay)
            {
                CLogManager.Log("ServerBridge 다음날");
                diff = true;
            }
            else if(currentMonth != savedMonth)
            {
                CLogManager.Log("ServerBridge 같은날인데 다음달");
                diff = true;
            }

            if (diff)
            {
                // The two mission updates, the attendance reward and the reset run in this nested
                // order, each in the previous one's callback. If GetTodayReward returns early,
                // none of the reset below runs.
                GameDataManager.UpdateMission(11, "W", delegate
                {
                    GameDataManager.UpdateMission(6, "I", delegate
                    {
                        GetTodayReward(currentMonth, currentDay, delegate
                        {
                            // Daily missions are recreated first; weekly ones are recreated only
                            // once the server time has reached WeekMissionTime.
                            GameDataManager.CreateMission("D");
#region Day_Reset
                            CSingleton<PlayerData>.Instance.JackpotMon = 0;


                            CSingleton<DataManager>.Instance.BangchiEnded = 0;

                            CSingleton<PlayerData>.Instance.RouletteFree = 0;

                            if(CSingleton<ServerSource>.Instance.GetCurrentTime() >= CSingleton<PlayerData>.Instance.WeekMissionTime)
                                GameDataManager.CreateMission("W");

                            // Reads DataManager.m_ThisDay, a separate field from m_ThisDayClient
                            // set above. On day 1 the once-per-month package flags are zeroed and
                            // stored under 1-based keys, e.g. index 0 becomes "package4_1".
                            if (CSingleton<DataManager>.Instance.m_ThisDay == 1)
                            {
                                for (int i = 0; i < CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag.Count; i++)
                                {
                                    CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag[i] = 0;
                                    ObscuredString resetkey = string.Concat("package4_", (i + 1).ToString());
                                    ObscuredPrefs.SetInt(resetkey, CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag[i]);
                                }

                                for (int i = 0; i < CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3.Count; i++)
                                {
                                    CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3[i] = 0;
                                    ObscuredString resetkey = string.Concat("package2_", (i + 1).ToString());
                                    ObscuredPrefs.SetInt(resetkey, CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3[i]);

                                }
                            }

#endregion
                            // Resets the remaining ad-rebirth count to 5 as the final step of the
                            // new-day reset.
                            CSingleton<DataManager>.Instance.RemainADRebirth = 5;
                        });
                    });
                });
            }
        }

        // The monster group and health bar are hidden while the special attendance popup shows.
        // The popup callback turns the health bar back on but leaves m_MonsterParent inactive.
        Enemy.Instance.HealthBarOn(false);
        Enemy.Instance.m_MonsterParent.SetActive(false);
        SpecialAttendManager.Instance.Show(delegate
        {
            Enemy.Instance.HealthBarOn(true);

            // The first-appearance tip starts only when both tutorial values are 0.
            if (CSingleton<PlayerData>.Instance.NewTuto == 0 && CSingleton<PlayerData>.Instance.Tuto == 0)
            {
                StartCoroutine(TipGm.Instance.C_firstAppear());
            }
        });

        // Attendance past 7, acquisitions of 7 or more, or an active or pending tournament close
        // the popup right after opening it and hide its button.
        if (CSingleton<PlayerData>.Instance.AttendValue > 7 || CSingleton<PlayerData>.Instance.AcquireValue >= 7 || CSingleton<DataManager>.Instance.m_PlayingTournament || CSingleton<DataManager>.Instance.m_RemainTournamentTime > 0)
        {
            Enemy.Instance.HealthBarOn(true);
            IdleGameManager.Instance.HideSpecialAttendBtn();
            SpecialAttendManager.Instance.Hide();
        }
    }
    
    public ObscuredInt GetCurrentBangchiVar()
    {
        return CSingleton<DataManager>.Instance.BangchiEnded;
    }

    /// <summary>
    /// _a and _b are the current month and day, written back into SavedDate together with the
    /// possibly reduced Saccrue.
    /// </summary>
    void GetTodayReward(ObscuredInt _a, ObscuredInt _b, System.Action callback = null)
    {
        // With no swords it returns before SavedDate is written and before the callback, so the
        // new-day reset in RewardMethod is skipped and the day stays unsaved.
        if (TipGm.Instance.SwordCount() == 0)
            return;

        ObscuredInt getCnt = CSingleton<ServerSource>.Instance.GetDateToInt() - CSingleton<PlayerData>.Instance.AttendDate;
        // An AttendDate of 0 forces getCnt to 0, so a player with no recorded attendance never
        // takes the first branch.
        if (CSingleton<PlayerData>.Instance.AttendDate == 0)
            getCnt = 0;

        // Past this gap BokgiCnt is reset and Saccrue is rounded down to a multiple of 20, e.g. 47
        // becomes 40, before the return-attendance window opens.
        if (getCnt >= 518400)
        {
            CSingleton<PlayerData>.Instance.BokgiCnt = 0;
            CSingleton<PlayerData>.Instance.Saccrue = (CSingleton<PlayerData>.Instance.Saccrue / 20) * 20;
            IdleGameManager.Instance.OpenReturnAttend();
        }
        else if (CSingleton<PlayerData>.Instance.BokgiCnt == -1)
        {
            IdleGameManager.Instance.OpenNormalAttend();
        }
        else
        {
            IdleGameManager.Instance.OpenReturnAttend();
        }

        CSingleton<PlayerData>.Instance.SavedDate = _a.ToString() + "," + _b.ToString() + "," + CSingleton<PlayerData>.Instance.Saccrue.ToString();

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Shows the days-left text and the lock for pack 1 only when it is purchased and remain_day is
    /// 0 or more; otherwise it clears the text and hides the lock.
    /// </summary>
    public void Thirtiethday1(ObscuredInt purchased, ObscuredInt remain_day)
    {
        if (purchased < 1 || remain_day <= -1)
        {
            Label_Month1.text = string.Empty;
            BtnLock1.SetActive(false);
            return;
        }

        Label_Month1.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_day_left"), remain_day);
        BtnLock1.SetActive(true);
    }

    public void Thirtiethday2(ObscuredInt purchased, ObscuredInt remain_day)
    {
        if (purchased < 1 || remain_day <= -1)
        {
            Label_Month2.text = string.Empty;
            BtnLock2.SetActive(false);
            return;
        }

        Label_Month2.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_day_left"), remain_day);
        BtnLock2.SetActive(true);
    }

    /// <summary>
    /// Refreshes the label first. If not purchased, it only runs the callback. If purchased but
    /// expired, it opens the rebuy notice and stamps ReBuy1 without calling the callback. Otherwise
    /// it grants the daily reward and passes the callback to the popup.
    /// </summary>
    public void MonthPack1(ObscuredInt purchased, ObscuredInt remain_day, System.Action callback = null)
    {
        Thirtiethday1(purchased, remain_day);

        ObscuredInt cost = 120;

        if (purchased < 1)
        {
            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            if(remain_day < 0)
            {
                Notice2.Instance.Window_2_Open();

                // SH_GetTime gives seconds since 1970-01-01 for the login date; Rebuy1Check later
                // measures elapsed time from this value.
                CSingleton<PlayerData>.Instance.ReBuy1 = SH_GetTime(m_DateTime);
            }
            else
            {
                //한달패키지
                ObscuredString dateString = CSingleton<StringManager>.Instance.GetString("str_day_left") as string;
                // The days-left string may contain line breaks, which are turned into spaces for
                // the single-line popup text.
                dateString = dateString.ToString().Replace("\n"," ");

                // A remain_day of 29 marks the purchase day, so the grant is 520 instead of the
                // daily 120.
                if (remain_day == 29) //살 때 받음
                {
                    cost = 520;
                }

                IdleGameManager.Instance.SendPost_Month_Honor(cost);
                Notice.Instance.OpenRewardAcquirePopup(CSingleton<StringManager>.Instance.GetString("str_daily_honor"), string.Format(dateString, remain_day), "H", cost, callback);
            }
        }
    }

    /// <summary>
    /// Same flow as MonthPack1 for pack 2: the costs are 600 daily and 2600 on the purchase day,
    /// and it uses ReBuy2, Window_1 and the "D" reward type.
    /// </summary>
    public void MonthPack2(ObscuredInt purchased, ObscuredInt remain_day, System.Action callback = null)
    {
        Thirtiethday2(purchased, remain_day);

        ObscuredInt cost = 600;
        
        if (purchased < 1)
        {
            if(callback != null)
            {
                callback();
            }
        }
        else
        {
            if(remain_day < 0)
            {
                Notice2.Instance.Window_1_Open();
                CSingleton<PlayerData>.Instance.ReBuy2 = SH_GetTime(m_DateTime);
            }
            else
            {
                //한달패키지
                ObscuredString dateString = CSingleton<StringManager>.Instance.GetString("str_day_left") as string;
                dateString = dateString.ToString().Replace("\n", " ");

                if (remain_day == 29) //살 때 받음
                {
                    cost = 2600;
                }

                IdleGameManager.Instance.SendPost_Month_Dia(cost);
                Notice.Instance.OpenRewardAcquirePopup(CSingleton<StringManager>.Instance.GetString("str_daily_dia"), string.Format(dateString, remain_day), "D", cost, callback);
            }
        }
    }

    public void GetStage60_DailyPack()
    {
        // Stores an absolute deadline, GetIntTime plus 86400, that C_60Timer counts down to. It
        // keeps working after a restart because Start resumes the timer when GetStage60 is
        // non-zero.
        CSingleton<PlayerData>.Instance.GetStage60 = CSingleton<ServerSource>.Instance.GetIntTime() + 86400;
        TimeRemain[0].gameObject.SetActive(true);
        StartCoroutine(C_60Timer());
    }

    public void GetStage200_DailyPack()
    {
        CSingleton<PlayerData>.Instance.GetStage200 = CSingleton<ServerSource>.Instance.GetIntTime() + 86400;
        TimeRemain[1].gameObject.SetActive(true);
        StartCoroutine(C_200Timer());
    }

    IEnumerator C_60Timer()
    {
        ObscuredInt temp = 0;
        ObscuredInt[] value = { 0, 0 };

        while (true)
        {
            // Remaining time is recomputed from the server clock each tick rather than
            // decremented, so skipped frames or pauses don't drift the countdown.
            temp = CSingleton<PlayerData>.Instance.GetStage60 - CSingleton<ServerSource>.Instance.GetIntTime();

            if (temp <= 0)
            {
                // The stage-60 timer ends through EvnetMonthPack2Over, which also clears ReBuy2
                // because both use TimeRemain[0].
                EvnetMonthPack2Over();
                break;
            }

            value = IdleGameManager.Instance.m_Timer.itemtimer((float)(int)temp);
            // The label shows the localized text and then (value[2]:value[0]:value[1]) in
            // two-digit fields, wrapped in NGUI colour markup that [-] closes.
            TimeRemain[0].text = CSingleton<StringManager>.Instance.Concat(new string[] { CSingleton<StringManager>.Instance.GetString("str_daily_dia_add"), "[FF3200FF](", value[2].ToString("00"), ":", value[0].ToString("00"), ":", value[1].ToString("00"), ")[-]"} );
            yield return new WaitForSeconds(1.0f);
        }
    }

    IEnumerator C_200Timer()
    {
        ObscuredInt temp = 0;
        ObscuredInt[] value = { 0, 0 };

        while (true)
        {
            temp = CSingleton<PlayerData>.Instance.GetStage200 - CSingleton<ServerSource>.Instance.GetIntTime();

            if (temp <= 0)
            {
                // The stage-200 timer ends through EvnetMonthPack1Over, which clears both sources
                // of TimeRemain[1].
                EvnetMonthPack1Over();
                break;
            }

            value = IdleGameManager.Instance.m_Timer.itemtimer((float)(int)temp);
            TimeRemain[1].text = CSingleton<StringManager>.Instance.Concat(new string[] { CSingleton<StringManager>.Instance.GetString("str_daily_honor_add"), "[FF3200FF](", value[2].ToString("00"), ":", value[0].ToString("00"), ":", value[1].ToString("00"), ")[-]" });
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Clears GetStage200 and ReBuy1 together, so Start finds neither set on the next launch and
    /// keeps TimeRemain[1] hidden.
    /// </summary>
    public void EvnetMonthPack1Over()
    {
        TimeRemain[1].gameObject.SetActive(false);
        CSingleton<PlayerData>.Instance.GetStage200 = 0;
        CSingleton<PlayerData>.Instance.ReBuy1 = 0;
    }

    public void EvnetMonthPack2Over()
    {
        TimeRemain[0].gameObject.SetActive(false);
        CSingleton<PlayerData>.Instance.GetStage60 = 0;
        CSingleton<PlayerData>.Instance.ReBuy2 = 0;
    }

    void Rebuy1Check()
    {
        System.DateTime dateTime = new System.DateTime(1970, 1, 1);
        ObscuredInt curTime = CSingleton<ServerSource>.Instance.GetIntTime();
        ObscuredInt savedDate = CSingleton<PlayerData>.Instance.ReBuy1;

        ObscuredInt dateF = curTime - savedDate;

        // Adding the elapsed seconds to 1970-01-01 turns them into a calendar day. Example: dateF
        // = 90000 lands on the 2nd, so dayCheck = 3 - 2 = 1; dateF = 3600 stays on the 1st and
        // gives 2.
        dateTime = dateTime.AddSeconds(dateF);

        if (dateF > day3Toint)
        {
            EvnetMonthPack1Over();
        }
        else
        {
            ObscuredInt dayCheck = day3 - dateTime.Day;
            // Only sets the text once at Start; unlike the stage timers, no coroutine updates it.
            TimeRemain[1].text = dayCheck.ToString() + "일 남음";
        }
    }

    /// <summary>
    /// Mirror of Rebuy1Check for ReBuy2, writing to TimeRemain[0] and expiring through
    /// EvnetMonthPack2Over.
    /// </summary>
    void Rebuy2Check()
    {
        System.DateTime dateTime = new System.DateTime(1970, 1, 1);
        ObscuredInt curTime = CSingleton<ServerSource>.Instance.GetIntTime();
        ObscuredInt savedDate = CSingleton<PlayerData>.Instance.ReBuy2;

        ObscuredInt dateF = curTime - savedDate;

        dateTime = dateTime.AddSeconds(dateF);

        if (dateF > day3Toint)
        {
            EvnetMonthPack2Over();
        }
        else
        {
            ObscuredInt dayCheck = day3 - dateTime.Day;
            TimeRemain[0].text = dayCheck.ToString() + "일 남음";
        }
    }


    public ObscuredInt SH_GetTime(System.DateTime time)
    {
        System.DateTime dateTime = new System.DateTime(1970, 1, 1);

        // Convert.ToInt32 rounds the fractional seconds to the nearest integer rather than
        // truncating them, so the result is whole seconds since 1970-01-01.
        ObscuredInt unixTime = System.Convert.ToInt32((time - dateTime).TotalMilliseconds / 1000);

        return unixTime;
    }

}
