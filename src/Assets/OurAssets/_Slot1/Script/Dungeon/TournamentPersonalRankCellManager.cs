/*
 * Fills one tournament ranking row from a string dictionary; a missing rank, alias, nation, stage
 * or user_id key throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public class TournamentPersonalRankCellManager : MonoBehaviour
{
	[SerializeField] private GameObject m_RankLabelObj;
	[SerializeField] private UILabel m_RankLabel;

	[SerializeField] private GameObject m_RankSpriteObj;
	[SerializeField] private UISprite m_RankSprite;

	[SerializeField] private UISprite m_NationSprite;
	[SerializeField] private UILabel m_UserIdLabel;
	[SerializeField] private UILabel m_StageLabel;

	[SerializeField] private UISprite m_Background;

	public void SetData(Dictionary<string, string> dict) {
		ObscuredInt rank = CSingleton<StringManager>.Instance.StringToInteger( dict["rank"].ToString() );
		// Ranks above 3 show a plain number. A rank of 3 or below, including 0 or negative values,
		// shows a medal sprite scaled to 0.8.
		if (rank > 3) {
			m_RankLabelObj.SetActive(true);
			m_RankLabel.text = rank.ToString();
	
			m_RankSpriteObj.SetActive(false);
		} else {
			m_RankLabelObj.SetActive(false);
			
			m_RankSpriteObj.SetActive(true);
			m_RankSprite.spriteName = TournamentManager.Instance.GetMedalPath( rank );
			m_RankSprite.MakePixelPerfect();
			m_RankSprite.transform.localScale = new Vector2(0.8f,0.8f);
		}

		m_UserIdLabel.text = dict ["alias"].ToString ();
		TournamentManager.Instance.SetLabelForDot(m_UserIdLabel, dict ["alias"].ToString () );
		// The nation value is used directly as the sprite name, and the flag is scaled to 0.45.
		m_NationSprite.spriteName = dict ["nation"].ToString ();
		m_NationSprite.MakePixelPerfect ();
		m_NationSprite.transform.localScale = new Vector2 (0.45f, 0.45f);
		m_StageLabel.text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_stage_label"), dict ["stage"].ToString ());

		// The player's own row gets the lighter (163, 77, 48)/255 background, and every other row
		// gets (75, 39, 28)/255.
		if (CSingleton<StringManager>.Instance.Compare (CSingleton<PlayerData>.Instance.id, dict ["user_id"].ToString ())) {
			m_Background.color = new Color (163.0f / 255.0f, 77.0f / 255.0f, 48.0f / 255.0f);
		} else {
			m_Background.color = new Color (75.0f / 255.0f, 39.0f / 255.0f, 28.0f / 255.0f);
		}
	}
}
