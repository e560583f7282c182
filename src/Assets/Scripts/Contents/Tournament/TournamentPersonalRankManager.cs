/*
 * Shows the player's personal tournament ranking screen. Each time it is enabled it hides the
 * panel and posts the player's id, the join date and, while a tournament is being played, the
 * current stage to the rank server. It then fills a scrolling list from the returned rank_list,
 * and three fixed slots from the rank_before, rank_me and rank_next entries. A per-frame coroutine
 * counts down the remaining tournament time and ends the tournament through TournamentManager when
 * it runs out. List-view delegates are attached after each successful load and detached in
 * OnDisable; Refresh reloads the data and resets the list without attaching them again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text.RegularExpressions;
using SimpleJSON;

public class TournamentPersonalRankManager : MonoBehaviour
{
    [SerializeField]
    private UILabel m_GroupLabel;
    [SerializeField]
    private UILabel m_TimerLabel;

    [SerializeField]
    private CUIListView m_ListView;

    /// <summary>
    /// The rank label, rank sprite, nation, user id and stage arrays are indexed by slot 0, 1 and
    /// 2, which SetThreeData fills from rank_before, rank_me and rank_next in that order, so each
    /// array needs at least three elements.
    /// </summary>
    [SerializeField]
    private GameObject[] m_RankLabelObjs;
    [SerializeField]
    private UILabel[] m_RankLabels;
    [SerializeField]
    private GameObject[] m_RankSpriteObj;
    [SerializeField]
    private UISprite[] m_RankSprite;

    [SerializeField]
    private UISprite[] m_NationSprites;
    [SerializeField]
    private UILabel[] m_UserIdLabels;
    [SerializeField]
    private UILabel[] m_StageLabels;

    /// <summary>
    /// Rows from the latest rank_list response, one dictionary per player with user_id, nation,
    /// rank, stage and alias; cleared at the start of every fetch and read by the list view's item
    /// callbacks.
    /// </summary>
    private List<Dictionary<string, string>> m_RankList = new List<Dictionary<string, string>>();
    [SerializeField]
    private GameObject m_BackDarkObj;
    [SerializeField]
    private GameObject m_MainObj;

    [SerializeField]
    private GameObject m_ExistButton;

    [SerializeField]
    private UILabel m_TitleLabel;

    [SerializeField]
    private UILabel m_RewardLabel;

    /// <summary>
    /// Handle to the running countdown, kept so SetNetwork can stop it before starting a fresh one
    /// and only one instance writes the timer label.
    /// </summary>
    private Coroutine m_StartGameTimeCoroutine = null;


    private void Awake()
    {
        // Starts the countdown as soon as the object is created, before any rank data has arrived.
        m_StartGameTimeCoroutine = StartCoroutine(GameTimer());
    }

    private void OnEnable()
    {
        m_TitleLabel.text = Regex.Replace(CSingleton<StringManager>.Instance.GetString("str_option_rank"), " ", "");

        ObscuredString tempReward = CSingleton<StringManager>.Instance.GetString("str_growup_reward");
        // Splits the reward string on ']' and shows the piece between the first and second ']', so
        // "a]b]c" becomes "b"; the string must contain at least one ']' or dots[1] throws.
        string[] dots = tempReward.ToString().Split(']');

        m_RewardLabel.text = dots[1];

        // Both panels stay hidden until a response arrives: the backdrop turns on when the request
        // succeeds, and the main panel once the list is ready.
        m_BackDarkObj.SetActive(false);
        m_MainObj.SetActive(false);

        // The exit button appears only while the player has not already left the tournament.
        m_ExistButton.SetActive(CSingleton<DataManager>.Instance.m_ExitTournament ? false : true);

        SetNetwork();
    }

    private void SetNetwork()
    {
        // This callback runs only after a successful response with res above 0 and after SetMyData
        // has filled the three slots; on a failed request the main panel stays hidden.
        GetRankData(() =>
        {
            m_MainObj.SetActive(true);

            // Restarts the countdown so it is recomputed from current DataManager values; stopping
            // it first keeps a single coroutine writing the label.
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
                TournamentPersonalRankCellManager item = obj.GetComponent<TournamentPersonalRankCellManager>();
                item.SetData(m_RankList[idx]);
            };
            // Handlers are added with += and OnDisable sets both to null, so each enable cycle
            // registers at most one of each.
            m_ListView.OnUpdateItem += OnUpdateItemAction;

            m_ListView.OnGetItemCount += () =>
            {
                return m_RankList.Count;
            };
            m_ListView.Init();
        });
    }

    private void GetRankData(System.Action callback = null)
    {
        // Clears old rows so a reload does not append to the previous results.
        if (m_RankList.Count > 0)
        {
            m_RankList.Clear();
        }

        WWWForm form = new WWWForm();
        form.AddField("user_id", CSingleton<PlayerData>.Instance.id);

        // The stage is sent only while a tournament is being played.
        if (CSingleton<DataManager>.Instance.m_PlayingTournament)
        {
            form.AddField("stage", CSingleton<PlayerData>.Instance.Stage);
        }

        form.AddField("join_date", CSingleton<DataManager>.Instance.m_TournamentJoinDate);

        CSingleton<CNetworkManager>.Instance.POST("http://rank-server.example/dungeon/personal_tournament/rank/rank.php", form, (www) =>
        {
            // A null response or a network error ends here: no rows are added and the callback is
            // not invoked.
            if (www != null && www.error == null)
            {
                m_BackDarkObj.SetActive(true);

                JSONNode node = JSON.Parse(www.text);
                ObscuredInt res = node["res"].AsInt;

                // A res of 0 or below is logged and the blocking popup is turned off instead of
                // loading data.
                if (res > 0)
                {
                    for (ObscuredInt i = 0; i < node["rank_list"].Count; ++i)
                    {
                        JSONNode temp = node["rank_list"][i];
                        Dictionary<string, string> rankData = new Dictionary<string, string>();

                        rankData["user_id"] = temp["user_id"].Value;
                        rankData["nation"] = temp["nation"].Value;
                        rankData["rank"] = temp["rank"].Value;
                        rankData["stage"] = temp["stage"].Value;
                        rankData["alias"] = temp["alias"].Value;
                        m_RankList.Add(rankData);
                    }

                    // The caller's callback runs only after the three personal slots, the group
                    // label and the stored tournament rank have been set.
                    SetMyData(node, ()=>
                    {
                        if(callback != null)
                    	{
                    		callback();
                    	}
                    });
                }
                else
                {
                    CLogManager.Log(" Bug user ");
                    IdleGameManager.Instance.ShowBlockPopup(false);
                }
            }
        }, IdleGameManager.Instance.cpopup, true, true);
    }

    private void SetMyData(JSONNode root, System.Action callback = null)
    {
        // Slot order matters: index 0 is rank_before, 1 is rank_me and 2 is rank_next, matching
        // the UI arrays, and index 1 is used again below for the player's own team and rank.
        List<JSONNode> rankList = new List<JSONNode>();

        rankList.Add(root["rank_before"]);
        rankList.Add(root["rank_me"]);
        rankList.Add(root["rank_next"]);

        for (ObscuredInt i = 0; i < rankList.Count; ++i)
        {
            SetThreeData(rankList[i], i);
        }

        m_GroupLabel.text = "[" + rankList[1]["team"].Value + " " + CSingleton<StringManager>.Instance.GetString("str_tournament_group") + "]";

        // Reports the player's own rank, parsed from rank_me, to TournamentManager.
        TournamentManager.Instance.SetTournamentRank(CSingleton<StringManager>.Instance.StringToInteger(rankList[1]["rank"].Value));

        if (callback != null)
        {
            callback();
        }
    }

    private void OnDisable()
    {
        // Clearing the delegates here pairs with the += in SetNetwork, so handlers do not pile up
        // across enable cycles.
        m_ListView.OnUpdateItem = null;
        m_ListView.OnGetItemCount = null;
    }

    /// <summary>
    /// Fills one of the three personal slots. A null node puts '-' in rank, user id and stage and
    /// uses '-' as the nation sprite name. Otherwise ranks 1 to 3 show a medal and any other value,
    /// including 0, shows as a number: rank "2" shows a medal, rank "15" shows the label "15".
    /// </summary>
    private void SetThreeData(JSONNode nodes, ObscuredInt idx)
    {
        if (nodes != null)
        {
            ObscuredInt rank = CSingleton<StringManager>.Instance.StringToInteger(nodes["rank"].Value);
            if (rank > 0 && rank < 4)
            {
                m_RankSpriteObj[idx].SetActive(true);
                m_RankSprite[idx].spriteName = TournamentManager.Instance.GetMedalPath(rank);
                m_RankSprite[idx].MakePixelPerfect();
                // The medal is first set to its native size and then scaled to 0.8, so it ends at
                // 80% of its pixel size.
                m_RankSprite[idx].transform.localScale = new Vector2(0.8f, 0.8f);

                m_RankLabelObjs[idx].SetActive(false);
            }
            else
            {
                m_RankSpriteObj[idx].SetActive(false);
                m_RankLabelObjs[idx].SetActive(true);
                m_RankLabels[idx].text = (nodes != null) ? rank.ToString() : "-";
            }
        }
        else
        {
            m_RankSpriteObj[idx].SetActive(false);
            m_RankLabelObjs[idx].SetActive(true);
            m_RankLabels[idx].text = "-";
        }

        m_NationSprites[idx].spriteName = (nodes != null) ? nodes["nation"].Value : "-";
        m_NationSprites[idx].MakePixelPerfect();
        m_NationSprites[idx].transform.localScale = new Vector2(0.45f, 0.45f);

        if (nodes != null)
        {
            m_UserIdLabels[idx].text = nodes["alias"].Value;
        }
        else
        {
            m_UserIdLabels[idx].text = "-";
        }

        // Runs after either the alias or '-' has been set, passing the label together with its
        // current text.
        TournamentManager.Instance.SetLabelForDot(m_UserIdLabels[idx], m_UserIdLabels[idx].text);

        m_StageLabels[idx].text = (nodes != null) ? string.Format(CSingleton<StringManager>.Instance.GetString("str_stage_label"), nodes["stage"].Value) : "-";
    }

    /// <summary>
    /// Counts down the stored remaining tournament time minus the server clock, recomputed every
    /// frame. Each frame it formats indices 2, 0 and 1 of itemtimer's result as two-digit fields
    /// joined by colons. Once the difference drops below zero, it calls TournamentManager.Exeunt.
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
        TournamentManager.Instance.Exeunt();
    }

    public void OnClickExitBtn()
    {
        ObscuredString yesNoMessage = CSingleton<StringManager>.Instance.GetString("str_dungeon_bangchi_exit");
        // The confirmation shows only the second line of this message, so the string must contain
        // a newline.
        string[] yesNoMessages = yesNoMessage.ToString().Split('\n');

        IdleGameManager.Instance.cpopup.SetBtnLabel(CSingleton<StringManager>.Instance.GetString("popup_btn_yes"),
                                                    CSingleton<StringManager>.Instance.GetString("popup_btn_no"),
                                                    string.Empty);

        // Yes hides the popup, ends the tournament and deactivates this screen, which also runs
        // OnDisable; No and the close action only hide the popup.
        IdleGameManager.Instance.cpopup.Init(
            CPopup.TYPE.SELECT,
            CSingleton<StringManager>.Instance.GetString("popup_title_alert"),
            yesNoMessages[1],
            () =>
            {
                IdleGameManager.Instance.cpopup.Hide();
                TournamentManager.Instance.Exeunt();
                gameObject.SetActive(false);
            },
            () =>
            {
                IdleGameManager.Instance.cpopup.Hide();
            },
            null,
            () =>
            {
                IdleGameManager.Instance.cpopup.Hide();
            }
        );
    }

    public void OnClickIntroduceBtn()
    {
        DungeonDetailManager.Instance.Init(DungeonDetailManager.DungeonType.TOURNAMENT_N);
    }

    public void OnClickRewardBtn()
    {
        IdleGameManager.Instance.ShowTournamentPersonalRewardList();
    }

    /// <summary>
    /// Reloads the rank data and then resets the list view. The item delegates from SetNetwork are
    /// still attached, so the list reads the new m_RankList.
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
