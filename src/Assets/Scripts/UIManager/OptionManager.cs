/*
 * Option window buttons: cloud save and load go through SignIn first, then GPGSManager, and report
 * back through the shared IdleGameManager popup; the sound button flips the stored SoundFlag and
 * passes it to SoundGM.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 옵션 창 (IdleGameManager.OpenOption) : 클라우드 저장 / 불러오기, 언어, 사운드 on/off, 닫기.
/// </summary>
public class OptionManager : MonoBehaviour
{
    // 아이디가 없으면 로그인 먼저 (DungeonCellManager 처럼)
    private void SignIn(Action callback)
    {
        // An empty id means not signed in; after sign-in the id is taken from the local user and
        // callback runs whatever result sign-in reported.
        if (CSingleton<StringManager>.Instance.Compare(CSingleton<PlayerData>.Instance.id, string.Empty))
        {
            CSingleton<GPGSManager>.Instance.SignIn(delegate (bool args)
            {
                CSingleton<PlayerData>.Instance.id = UnityEngine.Social.localUser.id;
                callback();
            });
        }
        else
        {
            callback();
        }
    }

    private void ShowPopup(string key, Action callback)
    {
        IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
        // The same close action is wired to both OK and the close button, so either one runs
        // callback.
        Action close = () => { IdleGameManager.Instance.cpopup.Hide(); if (callback != null) callback(); };
        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString(key), null, null, close, close);
    }

    #region Button Event
    public void OnClickSaveBtn()
    {
        SoundGM.Instance.CallSound_1();
        SignIn(() =>
        {
            CSingleton<GPGSManager>.Instance.SaveToCloud((rs) =>
            {
                // The save result is ignored; the saved message appears either way.
                ShowPopup("str_option_cloud_save", null);
            });
        });
    }

    // 불러온 값으로 다시 시작 (언어 변경처럼 TempScene 부터)
    public void OnClickLoadBtn()
    {
        SoundGM.Instance.CallSound_1();
        SignIn(() =>
        {
            CSingleton<GPGSManager>.Instance.LoadFromServer((rs) =>
            {
                if (rs)
                {
                    // The scene reloads only after the player dismisses the popup.
                    ShowPopup("str_option_cloud_load", () => { SceneManager.LoadScene("TempScene"); });
                }
                else
                {
                    ShowPopup("str_option_cloud_empty", null);
                }
            });
        });
    }

    public void OnClickLanguageBtn()
    {
        SoundGM.Instance.CallSound_1();
        LanguageManager.Instance.Show();
    }

    public void OnClickSoundBtn()
    {
        // Flips the stored flag, false to true and true to false, and that new value is what Mute
        // receives.
        bool mute = !ObscuredPrefs.GetBool("SoundFlag");
        ObscuredPrefs.SetBool("SoundFlag", mute);
        SoundGM.Instance.Mute(mute);
        SoundGM.Instance.CallSound_1();
    }

    public void OnClickCloseBtn()
    {
        SoundGM.Instance.CallSound_1();
        gameObject.SetActive(false);
    }
    #endregion
}
