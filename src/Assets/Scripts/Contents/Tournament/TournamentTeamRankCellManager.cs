/*
 * Fills one row of the team ranking list and forwards taps on its find button to a caller-supplied
 * action, passing the row's team index. SetData must run before OnClickFindButton, which does
 * nothing until an action has been stored.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TournamentTeamRankCellManager : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RankLabelObj;
    [SerializeField]
    private UILabel m_RankLabel;
    [SerializeField]
    private GameObject m_RankSpriteObj;
    [SerializeField]
    private UISprite m_RankSprite;
    [SerializeField]
    private UILabel m_TeamIdLabel;
    [SerializeField]
    private UILabel m_StageLabel;
    [SerializeField]
    private UISprite m_Background;

    private System.Action<ObscuredInt> m_Action;

    private ObscuredInt m_Index = 0;


    /// <summary>
    /// m_Index comes from the row's idx field, not the idx parameter. The action is replaced only
    /// when a non-null one is passed, so a later call without one keeps the earlier handler.
    /// </summary>
    public void SetData(ObscuredInt idx, Dictionary<string, string> dict, System.Action<ObscuredInt> action = null)
    {
        m_Index = CSingleton<StringManager>.Instance.StringToInteger(dict["idx"]);

        if (action != null)
        {
            m_Action = action;
        }

        ObscuredInt rank = CSingleton<StringManager>.Instance.StringToInteger(dict["rank"]);

        // Ranks above 3 show as a number, and lower values show the medal from GetMedalPath.
        if (rank > 3)
        {
            m_RankLabelObj.SetActive(true);
            m_RankLabel.text = rank.ToString();
            m_RankSpriteObj.SetActive(false);
        }
        else
        {
            m_RankLabelObj.SetActive(false);
            m_RankSpriteObj.SetActive(true);
            m_RankSprite.spriteName = TournamentManager.Instance.GetMedalPath(rank);
            m_RankSprite.MakePixelPerfect();
            m_RankSprite.transform.localScale = new Vector2(0.8f, 0.8f);
        }

        // Continent keys other than the five listed leave teamName empty before it is passed to
        // GetString.
        ObscuredString teamName = string.Empty;
        switch (dict["team_name"].ToString())
        {
            case "asia":
            teamName = "str_option_language_asia";
            break;

            case "america":
            teamName = "str_option_language_america";
            break;

            case "africa":
            teamName = "str_option_language_africa";
            break;

            case "oceania":
            teamName = "str_option_language_oceania";
            break;

            case "europe":
            teamName = "str_option_language_europe";
            break;
        }

        ObscuredString teamId = string.Format(CSingleton<StringManager>.Instance.GetString("str_tournament_team"), CSingleton<StringManager>.Instance.StringToInteger(dict["name_idx"]));
        // The team number is wrapped in NGUI color markup, so it is drawn in a different color
        // from the continent name.
        ObscuredString remodeTeamName = CSingleton<StringManager>.Instance.GetString(teamName) + " " + "[8C8C8CFF]" + teamId + "[-]";

        m_TeamIdLabel.text = remodeTeamName;

        m_StageLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_stage_label"), dict["stage"].ToString());

        ObscuredInt isMy = CSingleton<StringManager>.Instance.StringToInteger(dict["my_team"]);

        // A my_team value above 0 gives the player's own team the lighter of the two backgrounds.
        if (isMy > 0)
        {
            m_Background.color = new Color(163/255f, 77/255f, 48/255f);
        }
        else
        {
            m_Background.color = new Color(75/255f, 39/255f, 28/255f);
        }
    }

    public void OnClickFindButton()
    {
        if (m_Action != null)
        {
            m_Action(m_Index);
        }
    }
}
