/*
 * Renders one row of the team tournament result list and forwards a click on its find button to a
 * handler. SetData reads the row's string dictionary and stores the team index for later clicks.
 * Ranks 1 to 3 appear as a medal sprite and higher ranks as a text label. The team name is built
 * from a localized continent name plus a grey-tagged team number, and the stage is formatted. The
 * background is tinted lighter for the player's own team. OnClickFindButton passes the stored team
 * index to the handler given to SetData.
 */
#define ENABLE_LOG

using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TournamentTeamResultCellManager : MonoBehaviour
{
    #region Serialize Objects
    // -------------------------------------------------
    // Serialize Objects
    // -------------------------------------------------
    [SerializeField] private GameObject m_RankLabelObj;
    [SerializeField] private UILabel m_RankLabel;

    [SerializeField] private GameObject m_RankSpriteObj;
    [SerializeField] private UISprite m_RankSprite;

    [SerializeField] private UILabel m_UserIdLabel;
    [SerializeField] private UILabel m_StageLabel;

    [SerializeField] private UISprite m_Background;
    // -------------------------------------------------
    #endregion

    #region Private Objects
    // -------------------------------------------------        
    // Private Objects
    // -------------------------------------------------        
    private Action<ObscuredInt/*team_idx*/> m_Action = null;
    /// <summary>
    /// Team index taken from the row's 'idx' entry, not the list position passed as idx; this is
    /// the value the click handler receives.
    /// </summary>
    private ObscuredInt m_Index = 0;

    // -------------------------------------------------         
    #endregion

    public void SetData(ObscuredInt idx, Dictionary<string, string> dict, Action<ObscuredInt> action = null)
    {
        m_Index = CSingleton<StringManager>.Instance.StringToInteger(dict["idx"]);

        // A null action keeps whatever handler an earlier SetData call stored, so a reused cell
        // keeps its previous callback.
        if (action != null)
        {
            m_Action = action;
        }

        ObscuredInt rank = CSingleton<StringManager>.Instance.StringToInteger(dict["rank"].ToString());

        // Only ranks above 3 get a text label, e.g. rank 4 shows '4'. Any value of 3 or less,
        // including 0, takes the medal sprite branch.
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

            m_RankSprite.spriteName = (string)TournamentManager.Instance.GetMedalPath(rank);
            m_RankSprite.MakePixelPerfect();
            m_RankSprite.transform.localScale = new Vector2(0.8f, 0.8f);
        }

        ObscuredString continent = string.Empty;

        // A team name not listed here leaves continent empty, so GetString below is asked for an
        // empty key.
        switch (dict["team_name"].ToString())
        {
            case "asia":
                continent = "str_option_language_asia";
                break;
            case "america":
                continent = "str_option_language_america";
                break;
            case "africa":
                continent = "str_option_language_africa";
                break;
            case "oceania":
                continent = "str_option_language_oceania";
                break;
            case "europe":
                continent = "str_option_language_europe";
                break;
        }

        ObscuredString teamNo = string.Format(CSingleton<StringManager>.Instance.GetString("str_tournament_team"), CSingleton<StringManager>.Instance.StringToInteger(dict["name_idx"]));
        // The [8C8C8CFF] ... [-] pair is NGUI colour markup that greys only the team number after
        // the continent name.
        ObscuredString userId = CSingleton<StringManager>.Instance.GetString(continent) + " " + "[8C8C8CFF]" + teamNo + "[-]";
        m_UserIdLabel.text = userId;

        m_StageLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_stage_label"),
            CSingleton<StringManager>.Instance.StringToInteger(dict["stage"]));

        ObscuredInt myTeam = CSingleton<StringManager>.Instance.StringToInteger(dict["my_team"]);

        // Any positive 'my_team' value (the list builder marks the player's team with 1) gets the
        // lighter brown background; zero or less gets the darker one.
        if (myTeam > 0)
        {
            m_Background.color = new Color(0.639215696f, 0.3019608f, 0.188235313f);
        }
        else
        {
            m_Background.color = new Color(0.294117659f, 0.15294118f, 0.10980392f);
        }
    }
    /// <summary>
    /// Does nothing until SetData has supplied a handler.
    /// </summary>
    public void OnClickFindButton()
    {
        if (m_Action != null)
        {
            m_Action(m_Index);
        }
    }
}
