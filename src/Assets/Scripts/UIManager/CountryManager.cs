using System;
using UnityEngine;

/// <summary>
/// 국가 선택 팝업 (팀 토너먼트 참가 전) : 국가 버튼(토글) 이름이 국가 코드 (kr, us ...), DataManager.m_CountryCodePath 에 저장.
/// </summary>
public class CountryManager : MonoBehaviour
{
    private static CountryManager m_Instance = null;
    public static CountryManager Instance
    {
        get { return m_Instance; }
    }

    Action m_OnDone;

    void Awake()
    {
        m_Instance = this;
        gameObject.SetActive(false);
    }

    public void Show(Action onDone)
    {
        m_OnDone = onDone;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        m_OnDone = null;
        gameObject.SetActive(false);
    }

    public void OnClickCountry()
    {
        if (UIToggle.current == null || !UIToggle.current.value)
            return;

        SoundGM.Instance.CallSound_1();
        CSingleton<DataManager>.Instance.m_CountryCodePath = UIToggle.current.name;

        Action callback = m_OnDone;
        Hide();
        if (callback != null)
            callback();
    }
}
