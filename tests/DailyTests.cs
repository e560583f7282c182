/*
 * These tests check day-based features by restarting the app on the same save. Restart saves
 * PlayerPrefs and reboots; NextDay first moves the game's saved dates one day back against the
 * server clock, so the next boot sees a new day. Mission state is read both through
 * GameDataManager and as the raw "MissionData" string in ObscuredPrefs, and UI state through
 * Host.Show. Most tests record Engine.ExceptionCount at the start and fail at the end, showing the
 * last exception, if the count grew.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// Attendance, daily reset and month packs, daily/weekly missions, tutorial.
public class DailyTests : GameTest
{
    /// <summary>
    /// Day boundaries here come from this server time source, not the local clock.
    /// </summary>
    static ServerSource Clock => CSingleton<ServerSource>.Instance;
    static DataManager Data => CSingleton<DataManager>.Instance;
    /// <summary>
    /// The raw saved mission list. An entry starts with type, number and count; for example
    /// "W_2_4_" is weekly mission 2 at count 4.
    /// </summary>
    static string Missions => ObscuredPrefs.GetString("MissionData");
    /// <summary>
    /// True only when the shown state is "active".
    /// </summary>
    static bool Active(string target) => Host.Show(target) == "active";
    /// <summary>
    /// The user's quest by type letter, such as "D", "W", "S" or "I", and its number.
    /// </summary>
    static Quest Mission(string type, int no) => GameDataManager.GetUserQuestByNo(type, no);

    // The app's next start on the same save.
    static void Restart() { PlayerPrefs.Save(); Reboot(); }

    // The next day's start: the dates the game saved moved one day back.
    static void NextDay()
    {
        // Yesterday by the server's date.
        DateTime yesterday = Clock.GetDateTime().AddDays(-1);
        // SavedDate is comma-separated text. The month and day are replaced with yesterday's, and
        // only the last comma field is kept after them.
        Player.SavedDate = yesterday.Month + "," + yesterday.Day + "," + Player.SavedDate.ToString().Split(',').Last();
        // AttendDate is in seconds, so 86400 moves it back a day; an unset 0 is left alone.
        if (Player.AttendDate > 0) Player.AttendDate = Player.AttendDate - 86400;
        // The special reward date uses "month_day" and is moved only when one is set.
        if (Data.m_SpecialRewardValue != "") Data.m_SpecialRewardValue = yesterday.Month + "_" + yesterday.Day;
        Restart();
    }

    // A player who has a sword (attendance and the daily reset wait for the first one); today's reset done.
    static void HasSword()
    {
        Player.KSwordLV = 1;
        // The restart lets a boot with a sword run today's reset.
        Restart();
    }

    [Fact]
    public void AttendanceGivesTheDaysRewardOnceADay()
    {
        HasSword();
        int errors = Engine.ExceptionCount;
        Tap("Attendance.OpenAttendance");
        Assert.False(Active("Attendance.Btn_Lock"));
        // Seconds to the end of the day: the day's start plus 86400, minus now.
        int left = Clock.GetDateToInt() + 86400 - Clock.GetCurrentTime();  // the timer counts to midnight
        // Hours are shown as two digit labels; for example, 37000 s left gives 10 hours, shown as
        // "10".
        Assert.Equal((left / 3600).ToString("00"), Host.Show("Attendance.m_Hour1") + Host.Show("Attendance.m_Hour2"));

        Tap("Attendance.GetItem");
        // The first day's reward is 30 dia.
        Assert.Equal(30, (int)Player.Dia);
        Assert.Equal(1, ObscuredPrefs.GetInt("m_AttendLV"));
        // Records the start of today, which later boots compare against.
        Assert.Equal(Clock.GetDateToInt(), (int)Player.AttendDate);
        Assert.Equal("1 Day", Host.Show("Attendance.Label_day"));
        Assert.Equal("30", Host.Show("Attendance.Label_Color"));
        Assert.True(Active("Attendance.Btn_Lock"));

        Restart();                                   // same day: the window opens locked
        Tap("Attendance.OpenAttendance");
        Assert.True(Active("Attendance.Btn_Lock"));

        NextDay();                                   // the start of the next day opens it with day 2 to take
        Assert.False(Active("Attendance.Btn_Lock"));
        Tap("Attendance.GetItem");
        // Day 2's reward is 6 honor.
        Assert.Equal(6, (int)Player.Honor);
        Assert.Equal(2, (int)Player.AttendLV);
        Assert.Equal("2 Day", Host.Show("Attendance.Label_day"));
        // On failure the message carries the last exception.
        Assert.True(errors == Engine.ExceptionCount, Engine.LastException?.ToString());
    }

    [Fact]
    public void SpecialAndReturningUserAttendance()
    {
        int errors = Engine.ExceptionCount;
        // The special attendance window is up right after boot.
        Assert.True(Host.Find("SpecialAttendManager").gameObject.activeSelf);   // shown at the start
        Tap("SpecialAttendManager.OnClickReceiveBtn");
        // The claim gives 100 dia and moves AttendValue to 2.
        Assert.Equal(100, (int)Player.Dia);
        Assert.Equal(2, (int)Player.AttendValue);
        Assert.True(Active("SpecialAttendManager.m_ReceiveLock"));
        Tap("SpecialAttendManager.OnClickReceiveBtn");                        // a second claim the same day
        Assert.Equal(100, (int)Player.Dia);
        Restart();
        // Get reads 0 after the restart.
        Assert.Equal(0, (int)Player.Get);

        // Away for a week: the returning-user attendance instead of the normal one.
        Player.KSwordLV = 1;
        // Attendance last taken a week ago; NextDay moves it one more day back.
        Player.AttendDate = Clock.GetDateToInt() - 7 * 86400;
        NextDay();
        // The returning-user flag is set, and its claim count starts at 0.
        Assert.Equal(1, (int)Player.Get);
        Assert.Equal(0, (int)Player.BokgiCnt);
        Assert.False(Active("Attendance.Bokgi_Lock"));
        Tap("Attendance.GetBokgiItem");
        // The 100 dia from before plus 1000 from the returning-user reward.
        Assert.Equal(1100, (int)Player.Dia);
        Assert.Equal(1, ObscuredPrefs.GetInt("BokgiCnt"));
        Assert.True(Active("Attendance.Bokgi_Lock"));
        Tap("Attendance.Btn_Attend");                                         // same day: still locked
        Assert.True(Active("Attendance.Bokgi_Lock"));

        Player.AttendValue = 7;                                               // the 7th day: the last reward, then no more
        Player.Get = 1;
        Tap("SpecialAttendManager.OnClickReceiveBtn");
        // The last reward adds 500 dia, AttendValue moves past 7 and the special attendance button
        // is hidden.
        Assert.Equal(1600, (int)Player.Dia);
        Assert.Equal(8, (int)Player.AttendValue);
        Assert.False(IdleGameManager.Instance.m_SpecialAttendBtn.activeSelf);
        Assert.True(errors == Engine.ExceptionCount, Engine.LastException?.ToString());
    }

    [Fact]
    public void DailyResetOnTheNextDayOnly()
    {
        HasSword();
        DateTime today = Clock.GetDateTime();
        // The boot has written today's month and day at the head of SavedDate.
        Assert.StartsWith(today.Month + "," + today.Day + ",", Player.SavedDate.ToString());
        // The login-days mission count before any reset.
        int loginDays = Mission("I", 6).CNT;
        // Values the daily reset clears, set so the reset shows.
        Player.RouletteFree = 1;
        Player.JackpotMon = 3;
        Data.BangchiEnded = 1;
        Restart();                                   // same day: nothing reset
        Assert.Equal(1, (int)Player.RouletteFree);
        Assert.Equal(loginDays, (int)Mission("I", 6).CNT);

        int errors = Engine.ExceptionCount;
        NextDay();
        Assert.Equal(0, (int)Player.RouletteFree);
        Assert.Equal(0, (int)Player.JackpotMon);
        Assert.Equal(0, (int)Data.BangchiEnded);
        // The ad rebirth allowance is refilled to 5.
        Assert.Equal(5, (int)Data.RemainADRebirth);
        Assert.Equal(loginDays + 1, (int)Mission("I", 6).CNT);              // "log in on n days"
        // After the reset the boot writes today back into SavedDate.
        Assert.StartsWith(today.Month + "," + today.Day + ",", Player.SavedDate.ToString());
        Assert.True(errors == Engine.ExceptionCount, Engine.LastException?.ToString());
    }

    [Fact]
    public void MonthPacksGiveTheirDailyRewardOnceADay()
    {
        // A new id, so that no packs stored on the server under another id are read.
        Player.id = "month-" + Guid.NewGuid().ToString("N");
        Server.AddMonthlyPack(Player.id, dia: true);                    // bought today
        Server.AddMonthlyPack(Player.id, dia: false, daysAgo: 3);
        Restart();
        int errors = Engine.ExceptionCount;
        // The honor pack's daily reward is given at boot, and its popup comes first.
        Assert.Equal(120, (int)Player.Honor);
        Assert.Equal("Daily Honor", Host.Show("Notice.m_RewardAcquireTitleLabel"));
        // Bought 3 days before the dia pack, it shows 26 days left against the dia pack's 29.
        Assert.Equal("26 days left", Host.Show("Notice.m_RewardAcquireMsgLabel"));
        Assert.Equal("26 days left", Host.Show("ServerBrigde.Label_Month1"));
        Assert.True(Active("ServerBrigde.BtnLock1"));

        Tap("Notice.OnClickRewardPopupOkBtn");                           // then the dia pack's
        Assert.Equal(2600, (int)Player.Dia);
        // The count is shown with a thousands separator.
        Assert.Equal("2,600", Host.Show("Notice.m_RewardAcquireCntLabel"));
        Assert.Equal("29 days left", Host.Show("ServerBrigde.Label_Month2"));

        Restart();                                   // same day: the labels, no reward
        Assert.Equal(120, (int)Player.Honor);
        Assert.Equal(2600, (int)Player.Dia);
        // The remaining days are still shown on a same-day restart.
        Assert.Equal("29 days left", Host.Show("ServerBrigde.Label_Month2"));
        Assert.True(errors == Engine.ExceptionCount, Engine.LastException?.ToString());
    }

    [Fact]
    public void MissionCountsCompletesAndIsClaimedOnlyWhenComplete()
    {
        int errors = Engine.ExceptionCount;
        Tap("SpecialAttendManager.OnClickReceiveBtn");                        // 100 dia collected
        Assert.Equal(100, (int)Mission("D", 5).CNT);                          // "collect 100 dia"
        Assert.Equal(1, (int)Mission("D", 5).READY);
        Assert.True(IdleGameManager.Instance.m_MissionNew.activeSelf);
        // Saved as type D, number 5, count 100.
        Assert.Contains("D_5_100_1_0_1", Missions);

        Tap("IdleGameManager.OpenMission");                                   // the daily tab: D1..D6
        Assert.True(Active("MissionItem#3.m_Lock"));                          // "spend 300 dia": not complete, locked
        Assert.False(Active("MissionItem#4.m_Lock"));
        // The step label shows the count against the goal.
        Assert.Equal("100 / 100", Host.Show("MissionItem#4.m_StepLabel"));

        // Claims the complete mission; its popup must be closed before the reward is checked.
        Tap("MissionItem#4.OnClickBtn");
        Assert.Equal("Dia Collector: mission complete!", IdleGameManager.Instance.cpopup._msg.text);
        IdleGameManager.Instance.cpopup.OnClickOkBtn();
        Engine.Frame();                                                       // the tap's frame: the list redrawn
        Assert.Equal(200, (int)Player.MagicPowder);                          // its reward
        Assert.Equal(1, (int)Mission("D", 1).CNT);                           // "complete 5 daily missions"
        // The first daily item, "complete 5 daily missions", now shows one of five.
        Assert.Equal("1 / 5", Host.Show("MissionItem#0.m_StepLabel"));
        Assert.True(Active("MissionItem#4.m_Complete"));

        Restart();
        Tap("IdleGameManager.OpenMission");
        Assert.True(Active("MissionItem#4.m_Complete"));
        Assert.Equal(200, (int)Player.MagicPowder);

        Player.BestStage = 11;                                                // stage 10 cleared: "First Steps" (S)
        Restart();
        Tap("IdleGameManager.OpenMission");
        // Switches the mission window to the "S" tab.
        Host.Toggle("MissionManager.OnClickTab", "S", true);
        // Dia before the claim, so only the reward is measured.
        int dia = Player.Dia;
        Tap("MissionItem#0.OnClickBtn");
        IdleGameManager.Instance.cpopup.OnClickOkBtn();
        Assert.Equal(dia + 100, (int)Player.Dia);
        Restart();                                                            // the claim is kept: nothing to claim again
        Tap("IdleGameManager.OpenMission");
        Host.Toggle("MissionManager.OnClickTab", "S", true);
        Assert.True(Active("MissionItem#0.m_Complete"));
        // The claim is recorded as OPEN 1 on the quest itself.
        Assert.Equal(1, (int)Mission("S", 1).OPEN);
        Assert.True(errors == Engine.ExceptionCount, Engine.LastException?.ToString());
    }

    [Fact]
    public void WeeklyMissionsResetWhenTheWeekEnds()
    {
        HasSword();
        int now = Clock.GetCurrentTime();
        // The weekly deadline must fall within the next 7 days.
        Assert.InRange((int)Player.WeekMissionTime, now + 1, now + 7 * 86400);
        // Read as Unix seconds, the deadline falls on a Monday.
        Assert.Equal(DayOfWeek.Monday, new DateTime(1970, 1, 1).AddSeconds(Player.WeekMissionTime).DayOfWeek);

        // Edits the raw string so weekly mission 2 counts 4 and daily mission 2 counts 2 before
        // the restart loads them.
        ObscuredPrefs.SetString("MissionData", Missions.Replace("W_2_0_", "W_2_4_").Replace("D_2_0_", "D_2_2_"));
        Restart();
        Assert.Equal(4, (int)Mission("W", 2).CNT);
        NextDay();                                   // a new day in the same week: daily missions only
        // The daily reset clears D2 while W2 keeps its 4.
        Assert.Equal(0, (int)Mission("D", 2).CNT);
        Assert.Equal(4, (int)Mission("W", 2).CNT);

        Player.WeekMissionTime = now - 1;           // the week is over
        NextDay();
        Assert.Equal(0, (int)Mission("W", 2).CNT);
        // A new deadline after the old now is set.
        Assert.True(Player.WeekMissionTime > now);
    }

    [Fact]
    public void TutorialTipsAsTheStagesUnlock()
    {
        int errors = Engine.ExceptionCount;
        // The shop, relic and dungeon lock overlays are shown at the start.
        Assert.True(Active("Tutorial._Shop10Lock"));
        Assert.True(Active("Tutorial._Relic50Lock"));
        Assert.True(Active("Tutorial._Dunjeon80Lock"));

        Assert.False(Active("TipGm.Take1_1"));
        Tap("SpecialAttendManager.Hide");                                     // closing it starts the first tip
        // The step gives the first tip time to appear.
        Engine.Run(1.5f);
        Assert.True(Active("TipGm.Take1_1"));
        // The shown tip stops game time.
        Assert.Equal(0f, Time.timeScale);
        Tap("TipGm.EndTuto");                                                 // its close hides it and time runs
        Assert.False(Active("TipGm.Take1_1"));
        float time = Time.time;
        Engine.Run(1f);
        // Time.time advances once the tip is closed.
        Assert.True(Time.time > time);

        // Reaching stage 2 makes the check record tip 1 and show Take1_5, stopping time again.
        Player.Stage = 2;
        Tap("Tutorial.TutoCheck");
        Assert.Equal(1, (int)Player.NewTuto);
        Assert.True(Active("TipGm.Take1_5"));
        Assert.Equal(0f, Time.timeScale);

        // Stage 11 moves NewTuto to 7 and removes the shop lock.
        Player.Stage = Player.BestStage = 11;
        Tap("Tutorial.TutoCheck");
        Assert.Equal(7, (int)Player.NewTuto);
        Assert.False(Active("Tutorial._Shop10Lock"));
        Assert.False(Active("TipGm.Take12"));                                 // waits for the tip before it
        Tap("TipGm.EndTuto");
        Assert.False(Active("TipGm.Take1_5"));
        // Closing the earlier tip shows the queued one.
        Assert.True(Active("TipGm.Take12"));

        // Stage 201 moves NewTuto to 14, removes the dungeon lock and counts the dungeon mission.
        Player.Stage = Player.BestStage = 201;
        Tap("Tutorial.TutoCheck");
        Assert.Equal(14, (int)Player.NewTuto);
        Assert.False(Active("Tutorial._Dunjeon80Lock"));
        Assert.Equal(1, (int)Mission("S", 11).CNT);                          // "open the dungeon"
        Tap("TipGm.EndTuto");
        // Take81 follows once the tip shown before it is closed.
        Assert.True(Active("TipGm.Take81"));

        Tap("Tutorial.TutoCheck");                                            // a stage's tip comes once
        Assert.Equal(14, (int)Player.NewTuto);
        Tap("TipGm.EndTuto");
        Assert.True(Time.timeScale > 0);                                      // no tip left: time runs again
        Assert.True(errors == Engine.ExceptionCount, Engine.LastException?.ToString());
    }
}
