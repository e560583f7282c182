using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 공격 속도 상태와 던전 / 대회 타이머
public class TimeManager : CSingleton<TimeManager>
{
    public int m_AttackSpeedUp = 1;                         // 1 기본, 2 게임 속도 2배 아이템 사용 중
    public ObscuredFloat m_AttackSpeedInterval = 0.5f;      // 2배속: 공격 간격 절반
    public ObscuredFloat m_AttackSpeedIntervalNormal = 0f;  // 기본 속도

    // 대회 회차: 하루 세 번 (서버 시각 12시, 18시, 21시) 한 시간씩 열림
    private static readonly int[] INNING_OPEN_HOUR = { 12, 18, 21 };
    private const int INNING_LENGTH = 3600;

    public int m_DungeonPersonalTournamentInning = 0;       // 지금 / 다음 회차 (0: 오늘 회차 끝)
    public int m_DungeonTeamTournamentInning = 0;
    public bool m_DungeonPersonalTournamentReady = false;   // true: 입장 불가 (회차 대기 또는 이번 회차 참가함)
    public bool m_DungeonTeamTournamentReady = false;
    public bool m_DungeonPersonalTournamentLastRoom = false; // 오늘 회차 모두 끝남
    public bool m_DungeonTeamTournamentLastRoom = false;
    public ObscuredString m_DungeonTournamentTeam = string.Empty;

    private int m_PersonalPlayed = 0;   // 참가한 회차 (그날 0시 + 회차)
    private int m_TeamPlayed = 0;
    private int m_Day = 0;

    public void ExecuteTimer()
    {
        StopAllCoroutines();
        StartCoroutine(C_Timer());
    }

    private IEnumerator C_Timer()
    {
        while (true)
        {
            UpdateState();
            yield return new WaitForSecondsRealtime(1f);
        }
    }

    private void UpdateState()
    {
        ServerSource server = CSingleton<ServerSource>.Instance;
        int day = server.GetDateToInt();
        int sec = server.GetCurrentTime() - day;

        // 날이 바뀌면 방치왕 던전 다시 열림
        if (m_Day != 0 && m_Day != day)
        {
            CSingleton<DataManager>.Instance.BangchiEnded = 0;
        }
        m_Day = day;
        CSingleton<DataManager>.Instance.m_DayOfWeek = (int)server.GetDateTime().DayOfWeek;
        CSingleton<DataManager>.Instance.m_TournamentOpenTime = day + 86400;

        bool open;
        int remain;
        m_DungeonPersonalTournamentInning = Inning(sec, out open, out remain);
        m_DungeonPersonalTournamentLastRoom = m_DungeonPersonalTournamentInning == 0;
        m_DungeonPersonalTournamentReady = !open || m_PersonalPlayed == day + m_DungeonPersonalTournamentInning;

        m_DungeonTeamTournamentInning = Inning(sec, out open, out remain);
        m_DungeonTeamTournamentLastRoom = m_DungeonTeamTournamentInning == 0;
        m_DungeonTeamTournamentReady = !open || m_TeamPlayed == day + m_DungeonTeamTournamentInning;
    }

    // 하루 중 sec 초에 열린 회차 또는 다음 회차, 바뀔 때까지 남은 초
    private int Inning(int sec, out bool open, out int remain)
    {
        for (int i = 0; i < INNING_OPEN_HOUR.Length; i++)
        {
            int start = INNING_OPEN_HOUR[i] * 3600;
            if (sec < start)
            {
                open = false;
                remain = start - sec;
                return i + 1;
            }
            if (sec < start + INNING_LENGTH)
            {
                open = true;
                remain = start + INNING_LENGTH - sec;
                return i + 1;
            }
        }
        open = false;
        remain = 86400 - sec + INNING_OPEN_HOUR[0] * 3600;
        return 0;
    }

    private float RemainTime()
    {
        ServerSource server = CSingleton<ServerSource>.Instance;
        bool open;
        int remain;
        Inning(server.GetCurrentTime() - server.GetDateToInt(), out open, out remain);
        return remain;
    }

    // 방치왕 던전: 다음 날 0시까지
    public float GetSoloDungeonTime()
    {
        ServerSource server = CSingleton<ServerSource>.Instance;
        return server.GetDateToInt() + 86400 - server.GetCurrentTime();
    }

    public float GetPersonalTournamentTime() { return RemainTime(); }
    public float GetTeamTournamentTime() { return RemainTime(); }

    // 이번 회차 참가 끝: 다음 회차까지 대기
    public void SetPersonalTournamentTime()
    {
        m_PersonalPlayed = m_Day + m_DungeonPersonalTournamentInning;
        m_DungeonPersonalTournamentReady = true;
    }

    public void SetTeamTournamentTime()
    {
        m_TeamPlayed = m_Day + m_DungeonTeamTournamentInning;
        m_DungeonTeamTournamentReady = true;
    }
}
