/*
 * Runs each POST as a coroutine on this singleton: spinner around the wait, then logging and an
 * optional alert on error, then the callback.
 */
using System;
using System.Collections;
using UnityEngine;

// 게임 서버 통신 (POST). 응답은 callback(www) 로, 오류면 popup 으로 알린다
public class CNetworkManager : CSingleton<CNetworkManager>
{
    // showLoading: 받는 동안 로딩 스핀, showError: 오류 팝업을 띄움
    public void POST(string url, WWWForm form, Action<WWW> callback, CPopup popup, bool showLoading, bool showError)
    {
        StartCoroutine(C_Post(url, form, callback, popup, showLoading, showError));
    }

    private IEnumerator C_Post(string url, WWWForm form, Action<WWW> callback, CPopup popup, bool showLoading, bool showError)
    {
        if (showLoading && LoadingSpinManager.Instance != null)
        {
            LoadingSpinManager.Instance.Show();
        }

        // A null form becomes an empty one so the request is still sent as a POST.
        WWW www = new WWW(url, form != null ? form : new WWWForm());
        yield return www;

        if (showLoading && LoadingSpinManager.Instance != null)
        {
            LoadingSpinManager.Instance.Hide();
        }

        if (www.error != null)
        {
            CLogManager.Log(url + " : " + www.error);
            // The alert needs both showError and a popup; OK and close both just hide it.
            if (showError && popup != null)
            {
                popup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
                popup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"),
                    CSingleton<StringManager>.Instance.GetString("popup_msg_network_error"), null, null, popup.Hide, popup.Hide);
            }
        }

        if (callback != null)
        {
            callback(www);
        }
    }
}
