/*
 * Keeps a server clock: SetBase pins an epoch second to Time.realtimeSinceStartup, and
 * GetCurrentTime adds the real time elapsed since. GetTime fetches the base from the server; until
 * a base exists, the first GetCurrentTime call pins the device's UTC clock instead. Each SetBase
 * also refreshes the month, day and next-Monday values in DataManager.
 */
using System;
using UnityEngine;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;

// 서버 시간. 받아온 시각에 그 뒤 흐른 시간을 더해 답한다 (받기 전에는 기기 시계)
public class ServerSource : CSingleton<ServerSource>
{
    private bool m_HasBase = false;
    private int m_BaseTime = 0;         // epoch 초
    private float m_BaseRealtime = 0f;  // 그때의 Time.realtimeSinceStartup

    private void SetBase(int time)
    {
        m_BaseTime = time;
        m_BaseRealtime = Time.realtimeSinceStartup;
        m_HasBase = true;

        // 오늘 날짜와 다음 월요일 0시 (주간 미션 초기화). 1970-01-01 은 목요일
        DateTime date = new DateTime(1970, 1, 1).AddSeconds(time);
        CSingleton<DataManager>.Instance.m_ThisMonth = date.Month;
        CSingleton<DataManager>.Instance.m_ThisDay = date.Day;
        // Epoch day 0 was a Thursday, so (day + 3) % 7 is 0 on Mondays; from day 0 this gives 0 +
        // 7 - 3 = day 4, the first Monday, and a Monday gives the Monday a week later.
        CSingleton<DataManager>.Instance.m_NextMondayTime = (time / 86400 + 7 - (time / 86400 + 3) % 7) * 86400;
    }

    public void GetTime(Action onDone, CPopup popup)
    {
        CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/time/get_server_time.php", null, (WWW www) =>
        {
            if (www != null && www.error == null)
            {
                JSONNode res = JSON.Parse(www.text);
                // A missing or non-positive time keeps the current base.
                if (res["time"].AsInt > 0)
                {
                    SetBase(res["time"].AsInt);
                }

                // 다음 날 0시까지가 일일 타이머
                CSingleton<DataManager>.Instance.m_TournamentOpenTime = GetDateToInt() + 86400;
                CSingleton<DataManager>.Instance.m_DayOfWeek = (int)GetDateTime().DayOfWeek;

                // onDone runs only on a successful response; errors are left to the network alert.
                if (onDone != null)
                {
                    onDone();
                }
            }
        }, popup, false, true);
    }

    public int GetCurrentTime()
    {
        if (!m_HasBase)
        {
            SetBase((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        }
        // Example: base 1000 pinned at realtime 5.0, read at 8.7, gives 1003; the fraction is
        // truncated.
        return m_BaseTime + (int)(Time.realtimeSinceStartup - m_BaseRealtime);
    }

    public ObscuredInt GetIntTime()
    {
        return GetCurrentTime();
    }

    // 오늘 0시 (UTC) 의 epoch 초
    public int GetDateToInt()
    {
        int now = GetCurrentTime();
        return now - now % 86400;
    }

    public DateTime GetDateTime()
    {
        return new DateTime(1970, 1, 1).AddSeconds(GetCurrentTime());
    }
}
