/*
 * Shows the player's team tournament result and lets them collect the reward. On enable it posts
 * the player's id, stage and join date to the result endpoint. On success, GetRank turns rank_list
 * into row dictionaries. The callback then fills the group, user and stage labels, computes the
 * dia, honor and relic-key rewards for the team rank, and wires the list view to the rows. Two
 * seconds later it pauses the game by setting Time.timeScale to 0. A row's find button stores that
 * team's index and opens the per-group ranking. The acquire button posts the rank, credits the
 * rewards, and after the confirm popup restores the time scale and leaves the tournament.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;

public class TournamentTeamResultManager : MonoBehaviour
{
    #region Serialize Objects
    // -------------------------------------------------
    // Serialize Objects
    // -------------------------------------------------
    [SerializeField] private UILabel m_GroupLabel;
    [SerializeField] private UILabel m_UserIdLabel;
    [SerializeField] private UILabel m_StageLabel;
    [SerializeField] private UILabel m_RewardDiaCntLabel;
    [SerializeField] private UILabel m_RewardHonorCntLabel;
    [SerializeField] private UILabel m_RewardKeyCntLabel;

    [SerializeField] private CUIListView m_ListView;
    // -------------------------------------------------
    #endregion

    #region Private Objects
    // -------------------------------------------------        
    // Private Objects
    // -------------------------------------------------                
    private List<Dictionary<string, string>> m_RankList = new List<Dictionary<string, string>>();
    /// <summary>
    /// Team rank from rank_me, set in the GetRank callback. OnClickAcquireBtn sends it, so it is
    /// still 0 if the button is pressed before a successful result arrives.
    /// </summary>
    private ObscuredInt m_MyRank = 0;
    /// <summary>
    /// User stage from the result response. The acquire handler recomputes the key reward from it,
    /// so the shown and credited key counts use the same stage.
    /// </summary>
    private ObscuredInt m_Stage = 0;
    // -------------------------------------------------         
    #endregion


    #region Initialize
    // -------------------------------------------------        
    // Initialize
    // -------------------------------------------------        
    private void OnEnable()
    {
        SetNetwork();
    }
    private void SetNetwork()
    {
        GetRank((root) =>
        {
            // The continent text is used exactly as sent and wrapped in brackets with the group
            // word. team_name, by contrast, goes through GetContinentName to get a localized name.
            ObscuredString con = root["rank_me"]["team_continent"].Value;
            con = "[" + con + " " + CSingleton<StringManager>.Instance.GetString("str_tournament_group") + "]";
            ObscuredString idxStr = string.Format(CSingleton<StringManager>.Instance.GetString("str_tournament_team"),
                                            CSingleton<StringManager>.Instance.StringToInteger(root["rank_me"]["name_idx"].Value));

            ObscuredString groupStr = con + " " + CSingleton<StringManager>.Instance.GetString(GetContinentName(root["rank_me"]["team_name"].Value)) + " " + idxStr;
            // The label reads as the bracketed continent group, the localized continent, the team
            // number, then ' / Ranking.' and the team rank, e.g. ending in ' / Ranking.3'.
            m_GroupLabel.text = groupStr + " / Ranking." + root["rank_me"]["rank"].Value;
            m_MyRank = CSingleton<StringManager>.Instance.StringToInteger(root["rank_me"]["rank"].Value);
            m_UserIdLabel.text = root["user_idx"].Value + " / Ranking." + root["user_rank"].Value;
            m_StageLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_stage_label"),
                 CSingleton<StringManager>.Instance.StringToInteger(root["user_stage"].Value));

            // Reward row for the team rank; it must contain 'dia' and 'honor' keys.
            Dictionary<string, int> rewardData = GameDataManager.GetTournamentTeamRewardByGroup(m_MyRank);

            ObscuredInt multiple = root["multiple"].AsInt;
            ObscuredInt diaCnt = rewardData["dia"];
            ObscuredInt hornorCnt = rewardData["honor"];
            // Doubling applies if event 3 is current or the server multiple exceeds 1. Both
            // together still only double once, e.g. 100 dia shows as 200.
            if (CSingleton<DataManager>.Instance.GetCurrentEvent(3) || multiple > 1)
            {
                diaCnt *= 2;
                hornorCnt *= 2;
            }

            m_RewardDiaCntLabel.text = CSingleton<StringManager>.Instance.AddComma(diaCnt);
            m_RewardHonorCntLabel.text = CSingleton<StringManager>.Instance.AddComma(hornorCnt);

            ObscuredInt stage = CSingleton<StringManager>.Instance.StringToInteger(root["user_stage"].Value);
            m_Stage = stage;

            RelicKeyCalculate rkc = new RelicKeyCalculate();

            ObscuredFloat PlusKey = CSingleton<CharInfo>.Instance.KeyPlus();

            // The key reward is the base relic count plus KeyPlus percent of it. For example, base
            // 1000 with KeyPlus 25 gives 1000 + 250 = 1250, which becomes 2500 under the same
            // doubling condition as dia.
            ObscuredDouble factor = (rkc.RelicCaculate(stage)) * (PlusKey / 100f);

            ObscuredDouble keyCnt = (rkc.RelicCaculate(stage) + factor);

            if (CSingleton<DataManager>.Instance.GetCurrentEvent(3) || multiple > 1)
            {
                keyCnt *= 2;
            }
            
            // The double key count is formatted for display by abcprint.Calcul rather than
            // AddComma.
            m_RewardKeyCntLabel.text = IdleGameManager.Instance.abcprint.Calcul(keyCnt);

            Action<int, GameObject> onUpdateItem = delegate (int idx, GameObject obj)
            {
                TournamentTeamResultCellManager result = obj.GetComponent<TournamentTeamResultCellManager>();
                // Every row's find button opens the per-group ranking for that row's team index.
                result.SetData(idx, m_RankList[idx], delegate (ObscuredInt selected_team)
                {
                    GetRankDataByGroup(selected_team);
                });
            };

            m_ListView.OnUpdateItem += onUpdateItem;
            m_ListView.OnGetItemCount += delegate () { return m_RankList.Count; };
            m_ListView.Init();

            // The pause is scheduled only after the list is set up; resultAction in
            // OnClickAcquireBtn is what restores the time scale.
            StartCoroutine(SetTimeScale());
        });
    }

    /// <summary>
    /// Maps a raw team name to its localization key; any unlisted name returns an empty string.
    /// </summary>
    private ObscuredString GetContinentName(ObscuredString continent)
    {
        ObscuredString continentKey = string.Empty;

        switch (continent)
        {
            case "asia": continentKey = "str_option_language_asia"; break;
            case "america": continentKey = "str_option_language_america"; break;
            case "africa": continentKey = "str_option_language_africa"; break;
            case "oceania": continentKey = "str_option_language_oceania"; break;
            case "europe": continentKey = "str_option_language_europe"; break;
        }

        return continentKey;
    }

    // -------------------------------------------------         
    #endregion

    // 대륙별 순위로 이동
    private void GetRankDataByGroup(ObscuredInt team_idx)
    {
        // The chosen team index is kept on DataManager for the per-group ranking screen opened
        // next.
        CSingleton<DataManager>.Instance.m_TeamTournamentTeamIdx = team_idx;
        IdleGameManager.Instance.ShowTournamenetTeamRankByGroup();
    }

    private IEnumerator SetTimeScale()
    {
        // WaitForSeconds uses scaled time, so this is two seconds of game time at the current time
        // scale.
        yield return new WaitForSeconds(2.0f);
        if (Time.timeScale > 0)
        {
            Time.timeScale = 0;
        }
    }

    private void GetRank(Action<JSONNode> callback = null)
    {
        // Clears rows from an earlier enable so a repeated request does not append duplicates.
        if (m_RankList.Count > 0)
        {
            m_RankList.Clear();
        }

        WWWForm wwwform = new WWWForm();
        wwwform.AddField("user_id", CSingleton<PlayerData>.Instance.id);
        wwwform.AddField("stage", CSingleton<PlayerData>.Instance.Stage);
        wwwform.AddField("join_date", CSingleton<DataManager>.Instance.m_TournamentJoinDate);

        CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/dungeon/team/result/result_tournament.php", wwwform,
        (www) =>
        {
            // A failed request leaves m_RankList empty and skips the callback, so no labels or
            // list are set.
            if (www != null && www.error == null)
            {
                JSONNode root = JSON.Parse(www.text);

                ObscuredInt res = root["res"].AsInt;

                if (res > 0)
                {
                    for (ObscuredInt i = 0; i < root["rank_list"].Count; i++)
                    {
                        JSONNode rank = root["rank_list"][i];
                        Dictionary<string, string> temp = new Dictionary<string, string>();
                        temp["idx"] = rank["idx"].Value;
                        // Rank comes from position in rank_list, so server order decides it: the
                        // first entry is rank 1, the second rank 2.
                        temp["rank"] = ((int)i + 1).ToString();
                        temp["team_name"] = rank["team_name"].Value;
                        temp["name_idx"] = rank["name_idx"].Value;
                        temp["stage"] = rank["stage"].Value;
                        temp["my_team"] = rank["my_team"].Value; // 1이면 내 팀
                        m_RankList.Add(temp);
                    }

                    if (callback != null)
                    {
                        callback(root);
                    }
                }
                else
                {
                    // A non-positive res logs and shows the block popup instead of the result, and
                    // the callback is not called.
                    CLogManager.Log(" Bug user ");
                    IdleGameManager.Instance.ShowBlockPopup(false);
                }
            }
        }, IdleGameManager.Instance.cpopup, true, true);
    }

    public void OnClickRewardBtn()
    {
        IdleGameManager.Instance.ShowTournamentTeamRewardList();
    }

    public void OnClickAcquireBtn()
    {
        Action resultAction = delegate ()
        {
            // Restores Enemy's run time scale, or 1 when that is 0 or less, undoing the pause set
            // by SetTimeScale.
            Time.timeScale = Enemy.Instance.RunTimeScale > 0 ? Enemy.Instance.RunTimeScale : 1;

            // Marks the reward as taken and zeroes the remaining tournament time before Exeunt.
            CSingleton<DataManager>.Instance.m_GetTournamentReward = true;
            CSingleton<DataManager>.Instance.m_RemainTournamentTime = 0;

            TournamentManager.Instance.Exeunt();
        };


        WWWForm wwwform = new WWWForm();
        wwwform.AddField("user_id", CSingleton<PlayerData>.Instance.id);
        // m_MyRank comes from the last successful result response.
        wwwform.AddField("rank", m_MyRank);
        wwwform.AddField("join_date", CSingleton<DataManager>.Instance.m_TournamentJoinDate);

        CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/dungeon/team/result/receive_reward.php", wwwform,
        (www) =>
        {
            if (www != null && www.error == null)
            {
                JSONNode root = JSON.Parse(www.text);

                ObscuredInt res = root["res"].AsInt;

                if (res > 0)
                {
                    ObscuredInt multiple = root["multiple"].AsInt;
                    ObscuredInt diaCnt = root["cnt_dia"].AsInt;
                    ObscuredInt honorCnt = root["cnt_honor"].AsInt;
                    // Dia and honor are doubled here only when event 3 is current and the server
                    // multiple is below 2; e.g. multiple 2 keeps the server amounts. The key count
                    // below doubles on either condition.
                    if (multiple < 2 && CSingleton<DataManager>.Instance.GetCurrentEvent(3))
                    {
                        diaCnt *= 2;
                        honorCnt *= 2;
                    }

                    CSingleton<PlayerData>.Instance.SetDia(diaCnt);
                    CSingleton<PlayerData>.Instance.Honor += honorCnt;

                    RelicKeyCalculate rkc = new RelicKeyCalculate();

                    ObscuredFloat PlusKey = CSingleton<CharInfo>.Instance.KeyPlus();

                    // Same key formula as the displayed reward, using m_Stage stored from the
                    // result response.
                    ObscuredDouble factor = (rkc.RelicCaculate(m_Stage)) * (PlusKey / 100f);

                    ObscuredDouble keyCnt = (rkc.RelicCaculate(m_Stage) + factor);

                    if (CSingleton<DataManager>.Instance.GetCurrentEvent(3) || multiple > 1)
                    {
                        keyCnt *= 2;
                    }
                    CSingleton<PlayerData>.Instance.SetKey(keyCnt);

                    // Refreshes the main screen's dia, honor and key labels after crediting.
                    IdleGameManager.Instance.Label_Dia_Print();
                    IdleGameManager.Instance.Print_Honor();
                    IdleGameManager.Instance.Label_Key_Print();

                    IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
                    // Both delegates passed here do the same thing: hide the popup, disable this
                    // panel, then run resultAction.
                    IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM,
                        CSingleton<StringManager>.Instance.GetString("popup_title_alert"),
                        CSingleton<StringManager>.Instance.GetString("str_get_reward"),
                        null, null,
                        delegate ()
                        {
                            IdleGameManager.Instance.cpopup.Hide();
                            gameObject.SetActive(false);
                            resultAction();
                        }
                        , delegate ()
                        {
                            IdleGameManager.Instance.cpopup.Hide();
                            gameObject.SetActive(false);
                            resultAction();
                        });
                }
                else
                {
                    CLogManager.Log(" Bug user ");
                    IdleGameManager.Instance.ShowBlockPopup(false);
                }
            }
        }, IdleGameManager.Instance.cpopup, false, true);
    }
}
