/*
 * Fills one row of the team-tournament group ranking from a string dictionary built by
 * TournamentTeamRankByGroupManager, which must contain rank, user_id, nation, stage and mine keys.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TournamentTeamRankByGroupCellManager : MonoBehaviour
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
    private UISprite m_NationSprite;
    [SerializeField]
    private UILabel m_UserIdLabel;
    [SerializeField]
    private UILabel m_StageLabel;

    [SerializeField]
    private UISprite m_Background;


    /// <summary>
    /// Ranks above 3 show as a number, and any other value shows a medal from GetMedalPath: "12"
    /// shows the label "12", while "2" shows a medal.
    /// </summary>
    public void SetData(Dictionary<string, string> dict)
    {
        ObscuredInt rank = CSingleton<StringManager>.Instance.StringToInteger(dict["rank"].ToString());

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

        // The row shows the raw user_id rather than an alias, and passes the same text to
        // SetLabelForDot.
        m_UserIdLabel.text = dict["user_id"].ToString();

        TournamentManager.Instance.SetLabelForDot(m_UserIdLabel, dict["user_id"].ToString());

        m_NationSprite.spriteName = dict["nation"].ToString();
        m_NationSprite.MakePixelPerfect();
        m_NationSprite.transform.localScale = new Vector2(0.45f, 0.45f);

        m_StageLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_stage_label"), dict["stage"].ToString());

        ObscuredInt isMy = CSingleton<StringManager>.Instance.StringToInteger(dict["mine"]);

        // A mine value above 0 marks the player's own row with the lighter of the two fixed
        // background colors.
        if (isMy > 0)
        {
            m_Background.color = new Color(163 / 255f, 77 / 255f, 48 / 255f);
        }
        else
        {
            m_Background.color = new Color(75 / 255f, 39 / 255f, 28 / 255f);
        }
    }

}
