/*
 * Wraps the Google Play Games client for sign-in, achievements, leaderboards and score posting,
 * and sends player data to a web server as form posts. SetConfig is meant to run before the other
 * methods, since they all go through PlayGamesPlatform.Instance. The UI and score methods sign the
 * player in first when needed and act only if that succeeds. SaveToCloud and LoadFromServer share
 * one stored callback. Both go through SaveOrLoad, which starts a coroutine that waits for the
 * server's JSON reply and decides whether and how to call that callback.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using SimpleJSON;
using UnityEngine;

public class GPGSManager : CSingleton<GPGSManager>
{
    /// <summary>
    /// Single slot shared by save and load. A call with a null callback keeps whatever an earlier
    /// call stored, so a later reply may invoke an older caller's callback.
    /// </summary>
    private Action<ObscuredBool> m_Callback;

    public void SetConfig()
    {
        // The configuration is passed in before Activate so the instance is built with saved games
        // enabled.
        var config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// Reports true at once if already signed in. Otherwise it passes the authentication result
    /// through. A null action makes this a plain sign-in attempt.
    /// </summary>
    public void SignIn(Action<bool> action = null)
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (action != null)
                {
                    action(success);
                }
            });
        }
        else
        {
            if (action != null)
            {
                action(true);
            }
        }
    }

    public void ShowAchievementUI()
    {
        // If sign-in fails, nothing is shown and no error is surfaced.
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayGamesPlatform.Instance.ShowAchievementsUI();
                }
            });
        }
        else
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// Numbers 1 to 11 are reported at 100 percent, which unlocks them fully. Numbers 12 to 23 are
    /// incremental and gain one step per call, so calling with 12 three times adds three steps. Any
    /// other number does nothing. No completion callbacks are attached.
    /// </summary>
    public void UnlockAchievement(ObscuredInt no)
    {
        if (no == 1)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_01", 100.0, null);
        }
        else if (no == 2)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_02", 100.0, null);
        }
        else if (no == 3)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_03", 100.0, null);
        }
        else if (no == 4)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_04", 100.0, null);
        }
        else if (no == 5)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_05", 100.0, null);
        }
        else if (no == 6)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_06", 100.0, null);
        }
        else if (no == 7)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_07", 100.0, null);
        }
        else if (no == 8)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_08", 100.0, null);
        }
        else if (no == 9)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_09", 100.0, null);
        }
        else if (no == 10)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_10", 100.0, null);
        }
        else if (no == 11)
        {
            PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_11", 100.0, null);
        }
        else if (no == 12)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_12", 1, null);
        }
        else if (no == 13)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_13", 1, null);
        }
        else if (no == 14)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_14", 1, null);
        }
        else if (no == 15)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_15", 1, null);
        }
        else if (no == 16)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_16", 1, null);
        }
        else if (no == 17)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_17", 1, null);
        }
        else if (no == 18)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_18", 1, null);
        }
        else if (no == 19)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_19", 1, null);
        }
        else if (no == 20)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_20", 1, null);
        }
        else if (no == 21)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_21", 1, null);
        }
        else if (no == 22)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_22", 1, null);
        }
        else if (no == 23)
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_23", 1, null);
        }
    }

    public void ShowLeaderboardUI()
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI();
                }
            });
        }
        else
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
    }

    /// <summary>
    /// Maps leaderboard numbers 1 to 4 to their ids. Any other number leaves the name empty, and
    /// the score is still submitted under that empty name.
    /// </summary>
    public void ReportScore(ObscuredInt score, ObscuredInt leaderboard_id)
    {
        ObscuredString leaderboard_name = string.Empty;

        if (leaderboard_id == 1)
        {
            leaderboard_name = "YOUR_LEADERBOARD_ID_1";
        }
        else if (leaderboard_id == 2)
        {
            leaderboard_name = "YOUR_LEADERBOARD_ID_2";
        }
        else if (leaderboard_id == 3)
        {
            leaderboard_name = "YOUR_LEADERBOARD_ID_3";
        }
        else if (leaderboard_id == 4)
        {
            leaderboard_name = "YOUR_LEADERBOARD_ID_4";
        }

        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            // The score and the chosen name are captured by the lambda, so they are posted only
            // after a successful sign-in. After a failed sign-in nothing is posted.
            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayGamesPlatform.Instance.ReportScore(score, leaderboard_name, null);
                }
            });
        }
        else
        {
            PlayGamesPlatform.Instance.ReportScore(score, leaderboard_name, null);
        }
    }

    /// <summary>
    /// Only starts the upload. The result arrives later through SaveCallback.
    /// </summary>
    public void SaveToCloud(Action<ObscuredBool> callback = null)
    {
        if (callback != null)
        {
            m_Callback = callback;
        }

        SaveOrLoad(1);
    }

    private IEnumerator SaveCallback(WWW www)
    {
        // Suspends the coroutine until the request has finished, so the response text and error
        // fields are ready to read.
        yield return www;

        if (www != null && www.error == null)
        {
            JSONNode data = JSON.Parse(www.text);
            ObscuredInt result = data["result"].AsInt;

            // The callback is invoked only with true, and only when the reply's result is above
            // zero: a reply of result 1 calls it, a reply of 0 does not. A network error or a
            // non-positive result produces no call at all.
            if (result > 0 && m_Callback != null)
            {
                m_Callback(true);
            }
        }
    }

    /// <summary>
    /// The reply is handled in LoadCallback, which may hand the data to DBManager before the
    /// callback runs.
    /// </summary>
    public void LoadFromServer(Action<ObscuredBool> callback = null)
    {
        if (callback != null)
        {
            m_Callback = callback;
        }

        SaveOrLoad(2);
    }

    private IEnumerator LoadCallback(WWW www)
    {
        yield return www;

        if (www != null && www.error == null)
        {
            JSONNode data = JSON.Parse(www.text);
            ObscuredInt result = data["result"].AsInt;

            // A non-positive result or a network error ends the load without invoking the
            // callback.
            if (result > 0)
            {
                ObscuredString str = data["user_data"].Value;
                // An empty stored payload means there is nothing to restore, so the caller gets
                // false and DBManager is not touched.
                if (StringManager.Instance.Compare(str, string.Empty))
                {
                    if (m_Callback != null)
                    {
                        m_Callback(false);
                    }
                    yield break;
                }

                // Success is reported only from DBManager's completion action, after it has
                // processed the downloaded string.
                DBManager.Instance.GetCloudString(str, new Action(() =>
                {
                    if (m_Callback != null)
                    {
                        m_Callback(true);
                    }
                }));
            }
        }
    }

    /// <summary>
    /// An index of 1 saves. Any other value loads. The player id is sent either way, so the server
    /// can find the matching record.
    /// </summary>
    private void SaveOrLoad(ObscuredInt idx)
    {
        WWWForm info = new WWWForm();
        info.AddField("user_id", PlayerData.Instance.id);

        if (idx == 1)
        {
            // The current game state is serialized by DBManager and sent as the user_data field.
            ObscuredString data_str = DBManager.Instance.SetCloudString();
            info.AddField("user_data", data_str);

            string url = "https://idlegame.example/idle_data/save.php";

            WWW www = new WWW(url, info);
            // StartCoroutine runs the reply handler on this component, so the handler only makes
            // progress while this component is active.
            StartCoroutine(SaveCallback(www));
        }
        else
        {
            string url = "https://idlegame.example/idle_data/load.php";

            WWW www = new WWW(url, info);
            StartCoroutine(LoadCallback(www));
        }
    }
}
