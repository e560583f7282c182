/*
 * Runs a seven-day attendance reward: OnClickReceiveBtn pays the day's diamonds when
 * PlayerData.Get is 1, advances AttendValue and clears Get, and Refresh redraws the stamps and
 * lock from those values. IsFinished decides when the rewards stop, and SetBtnState and the
 * receive path hide the main-screen button.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 특별 출석 (7일) : 하루 한 번 (PlayerData.Get == 1) 다이아 보상, 받을 날 PlayerData.AttendValue (1부터, 7일 다 받으면 8).
/// </summary>
public class SpecialAttendManager : MonoBehaviour
{
    private static SpecialAttendManager m_Instance = null;
    public static SpecialAttendManager Instance
    {
        get { return m_Instance; }
    }

    [SerializeField] GameObject[] m_CheckObj;       // 받은 날 도장
    [SerializeField] GameObject m_ReceiveLock;      // 오늘 받을 보상 없음

    /// <summary>
    /// Indexed by AttendValue - 1: day 1 pays 100, day 5 pays 300, day 7 pays 500.
    /// </summary>
    ObscuredInt[] m_RewardDia = { 100, 100, 200, 200, 300, 300, 500 };
    Action m_OnClose;

    void Awake()
    {
        m_Instance = this;
        gameObject.SetActive(false);
    }

    public void Show(Action onClose)
    {
        m_OnClose = onClose;
        gameObject.SetActive(true);
        Refresh();
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        Action callback = m_OnClose;
        m_OnClose = null;
        if (callback != null)
            callback();
    }

    /// <summary>
    /// 메인 화면의 특별 출석 버튼 : 다 받았거나 토너먼트 중이면 숨김
    /// </summary>
    public void SetBtnState()
    {
        DataManager dm = CSingleton<DataManager>.Instance;
        // Shown only while rewards remain, no tournament is being played and no tournament time is
        // left.
        IdleGameManager.Instance.m_SpecialAttendBtn.SetActive(!IsFinished() && !dm.m_PlayingTournament && dm.m_RemainTournamentTime <= 0);
    }

    public void OnClickReceiveBtn()
    {
        PlayerData p = CSingleton<PlayerData>.Instance;
        if (p.Get != 1 || IsFinished())
            return;

        SoundGM.Instance.CallSound_1();
        // The amount is read before AttendValue is incremented, so day 3 pays m_RewardDia[2] =
        // 200.
        p.SetDia(m_RewardDia[p.AttendValue - 1]);
        p.AttendValue = p.AttendValue + 1;
        p.Get = 0;
        // Records the client month and day joined by "_", for example "3_9".
        CSingleton<DataManager>.Instance.m_SpecialRewardValue = CSingleton<StringManager>.Instance.Concat(CSingleton<DataManager>.Instance.m_ThisMonthClient.ToString(), "_", CSingleton<DataManager>.Instance.m_ThisDayClient.ToString());

        if (IsFinished())
            IdleGameManager.Instance.HideSpecialAttendBtn();
        Refresh();
    }

    ObscuredBool IsFinished()
    {
        // Finished once AttendValue reaches 8 or AcquireValue reaches 7.
        return CSingleton<PlayerData>.Instance.AttendValue > m_RewardDia.Length || CSingleton<PlayerData>.Instance.AcquireValue >= m_RewardDia.Length;
    }

    void Refresh()
    {
        for (int i = 0; i < m_CheckObj.Length; i++)
            m_CheckObj[i].SetActive(i < CSingleton<PlayerData>.Instance.AttendValue - 1);

        m_ReceiveLock.SetActive(CSingleton<PlayerData>.Instance.Get != 1 || IsFinished());
    }
}
