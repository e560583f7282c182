/*
 * Shows the ranking inside the player's team-tournament group. Each time it is enabled it hides
 * the main panel and posts the player's id, the join date, the selected team and, while a
 * tournament is being played, the current stage. It turns the returned rank_list into string
 * dictionaries that TournamentTeamRankByGroupCellManager rows display. The header is built from
 * the first row's continent and team fields, and a per-frame coroutine shows the remaining
 * tournament time. List-view delegates are attached after each successful load and cleared in
 * OnDisable; Refresh reloads the data and resets the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text.RegularExpressions;

public class TournamentTeamRankByGroupManager : MonoBehaviour
{
    [SerializeField]
    private UILabel m_GroupLabel;
    [SerializeField]
    private UILabel m_TimerLabel;

    [SerializeField]
    private CUIListView m_ListView;

    /// <summary>
    /// Rows of the current group in server order, with rank set to each row's position in rank_list
    /// rather than read from the response.
    /// </summary>
    private List<Dictionary<string, string>> m_RankList = new List<Dictionary<string, string>>();

    [SerializeField]
    private GameObject m_MainObj;

    [SerializeField]
    private UILabel m_TitleLabel;

    private Coroutine m_StartGameTimeCoroutine = null;

    private void Awake()
    {
        m_StartGameTimeCoroutine = StartCoroutine(GameTimer());
    }

    private void OnEnable()
    {
        m_TitleLabel.text = Regex.Replace(CSingleton<StringManager>.Instance.GetString("str_option_rank"), " ", "");

        m_MainObj.SetActive(false);

        SetNetwork();
    }

    private void SetNetwork()
    {
        GetRankData(() =>
        {
            m_MainObj.SetActive(true);

            // The header is read from the first row, so rank_list needs at least one entry or
            // m_RankList[0] throws.
            ObscuredString team_continent = m_RankList[0]["team_continent"];

            team_continent = "[" + team_continent + " " + CSingleton<StringManager>.Instance.GetString("str_tournament_group") + "]";

            ObscuredString team_id = string.Format(CSingleton<StringManager>.Instance.GetString("str_tournament_team"), CSingleton<StringManager>.Instance.StringToInteger(m_RankList[0]["name_idx"]));

            // The header reads "[continent group] continent-name team", where the continent name
            // comes from mapping team_name through GetContinentName and the team part is the
            // formatted name_idx.
            m_GroupLabel.text = team_continent +  " " + CSingleton<StringManager>.Instance.GetString(GetContinentName(m_RankList[0]["team_name"].ToString())) + " " + team_id;

            // Stopping the earlier countdown before starting a new one keeps a single coroutine
            // updating the label.
            if (m_StartGameTimeCoroutine != null)
            {
                StopCoroutine(m_StartGameTimeCoroutine);
                m_StartGameTimeCoroutine = StartCoroutine(GameTimer());
            }
            else
            {
                m_StartGameTimeCoroutine = StartCoroutine(GameTimer());
            }

            System.Action<int, GameObject> OnUpdateItemAction = (int idx, GameObject obj) =>
            {
                TournamentTeamRankByGroupCellManager item = obj.GetComponent<TournamentTeamRankByGroupCellManager>();
                item.SetData(m_RankList[idx]);
            };
            m_ListView.OnUpdateItem += OnUpdateItemAction;

            m_ListView.OnGetItemCount += () =>
            {
                return m_RankList.Count;
            };
            m_ListView.Init();
        });
    }

    /// <summary>
    /// Maps the five continent keys to string-table keys; any other value returns an empty string,
    /// which is then passed to GetString.
    /// </summary>
    private ObscuredString GetContinentName(ObscuredString continent)
    {
        ObscuredString temp = string.Empty;

        switch(continent.ToString())
        {
            case "asia":
            temp = "str_option_language_asia";
            break;

            case "america":
            temp = "str_option_language_america";
            break;

            case "africa":
            temp = "str_option_language_africa";
            break;

            case "oceania":
            temp = "str_option_language_oceania";
            break;

            case "europe":
            temp = "str_option_language_europe";
            break;
        }

        return temp;
    }

    private void GetRankData(System.Action callback = null)
    {
        if (m_RankList.Count > 0)
        {
            m_RankList.Clear();
        }

        WWWForm form = new WWWForm();
        form.AddField("user_id", CSingleton<PlayerData>.Instance.id);

        if (CSingleton<DataManager>.Instance.m_PlayingTournament)
        {
            form.AddField("stage", CSingleton<PlayerData>.Instance.Stage);
        }

        form.AddField("join_date", CSingleton<DataManager>.Instance.m_TournamentJoinDate);

        // Unlike the personal ranking request, this one also sends the selected team index.
        form.AddField("selected_team", CSingleton<DataManager>.Instance.m_TeamTournamentTeamIdx);

        CSingleton<CNetworkManager>.Instance.POST("http://rank-server.example/dungeon/team/rank/rank_tournament_group.php", form, (www) =>
        {
            if (www != null && www.error == null)
            {
                SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(www.text);
                ObscuredInt res = node["res"].AsInt;

                if (res > 0)
                {
                    // rank is i + 1, so the first entry becomes rank 1, and the fourth becomes
                    // rank 4 and shows as a number instead of a medal.
                    for (ObscuredInt i = 0; i < node["rank_list"].Count; ++i)
                    {
                        SimpleJSON.JSONNode temp = node["rank_list"][i];
                        Dictionary<string, string> rankData = new Dictionary<string, string>();

                        rankData["mine"] = temp["mine"].Value;
                        rankData["team_continent"] = temp["team_continent"].Value;
                        rankData["team_name"] = temp["team_name"].Value;
                        rankData["name_idx"] = temp["name_idx"].Value;
                        rankData["user_id"] = temp["user_id"].Value;
                        rankData["nation"] = temp["nation"].Value;
                        rankData["stage"] = temp["stage"].Value;
                        rankData["rank"] = (i + 1).ToString();

                        m_RankList.Add(rankData);
                    }
                    // The callback, and with it the header and list setup, runs only when res is
                    // above 0.
                    if (callback != null)
                    {
                        callback();
                    }
                }
                else
                {
                    // A res of 0 or below is logged and the blocking popup is turned off; the main
                    // panel stays hidden.
                    CLogManager.Log(" Bug user ");
                    IdleGameManager.Instance.ShowBlockPopup(false);
                }
            }
        }, IdleGameManager.Instance.cpopup, true, true);
    }

    private void OnDisable()
    {
        // Pairs with the += in SetNetwork, so delegates don't accumulate over repeated enables.
        m_ListView.OnUpdateItem = null;
        m_ListView.OnGetItemCount = null;
    }

    /// <summary>
    /// Counts down the remaining tournament time against the server clock every frame, formatting
    /// itemtimer indices 2, 0 and 1 as two-digit fields. Unlike the personal ranking screen, it
    /// simply stops once the time goes below zero.
    /// </summary>
    private IEnumerator GameTimer()
    {
        ObscuredFloat dist = (float)((int)CSingleton<DataManager>.Instance.m_RemainTournamentTime - (int)CSingleton<ServerSource>.Instance.GetCurrentTime());

        while (dist >= 0)
        {
            ObscuredInt[] split = IdleGameManager.Instance.m_Timer.itemtimer(dist);
            ObscuredString text = CSingleton<StringManager>.Instance.SetZero((int)split[2], 2)
                            + ":" + CSingleton<StringManager>.Instance.SetZero((int)split[0], 2)
                            + ":" + CSingleton<StringManager>.Instance.SetZero((int)split[1], 2);

            m_TimerLabel.text = text;

            yield return null;

            dist = (float)((int)CSingleton<DataManager>.Instance.m_RemainTournamentTime - (int)CSingleton<ServerSource>.Instance.GetCurrentTime());
        }
        dist = 0;
    }

    /// <summary>
    /// Refetches the data and resets the list; the header and timer are not rebuilt here.
    /// </summary>
    public void OnClickRefreshBtn()
    {
        GetRankData(()=>
        {
            if (m_ListView != null)
            {
                m_ListView.Reset();
            }
        });
    }
}
