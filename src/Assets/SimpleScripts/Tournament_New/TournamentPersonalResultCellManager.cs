/*
 * Fills one row of the personal tournament ranking from a string dictionary that
 * TournamentPersonalResultManager passes in for each visible list item. The top three ranks show a
 * medal sprite and lower ranks show a number label. The row whose user_id matches the local player
 * gets a different background colour from the others.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class TournamentPersonalResultCellManager : MonoBehaviour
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
	/// Reads the keys rank, alias, nation, stage and user_id, so a dictionary missing any of them
	/// throws.
	/// </summary>
	public void SetData (Dictionary<string, string> dict)
	{
		ObscuredInt obscuredInt = CSingleton<StringManager>.Instance.StringToInteger (dict ["rank"].ToString ());
		// Any rank of 3 or less takes the medal branch, including 0 or a negative value. Rank 4
		// takes this branch and shows the label "4".
		if (obscuredInt > 3) {
			this.m_RankLabelObj.SetActive (true);
			this.m_RankLabel.text = obscuredInt.ToString ();
			this.m_RankSpriteObj.SetActive (false);
		} else {
			this.m_RankLabelObj.SetActive (false);
			this.m_RankSpriteObj.SetActive (true);
			this.m_RankSprite.spriteName = TournamentManager.Instance.GetMedalPath (obscuredInt);
			this.m_RankSprite.MakePixelPerfect ();
			this.m_RankSprite.transform.localScale = new Vector2 (0.8f, 0.8f);
		}
		this.m_UserIdLabel.text = dict ["alias"].ToString ();
		TournamentManager.Instance.SetLabelForDot (this.m_UserIdLabel, dict ["alias"].ToString ());
		// The nation value is used directly as the sprite name, so it must name an existing
		// sprite.
		this.m_NationSprite.spriteName = dict ["nation"].ToString ();
		this.m_NationSprite.MakePixelPerfect ();
		this.m_NationSprite.transform.localScale = new Vector2 (0.45f, 0.45f);
		this.m_StageLabel.text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_stage_label"), dict ["stage"].ToString ());
		if (CSingleton<StringManager>.Instance.Compare ((string)CSingleton<PlayerData>.Instance.id, dict ["user_id"].ToString ())) {
			this.m_Background.color = new Color (0.6392157f, 0.3019608f, 0.1882353f);
		} else {
			this.m_Background.color = new Color (0.29411766f, 0.15294118f, 0.10980392f);
		}
	}
}
