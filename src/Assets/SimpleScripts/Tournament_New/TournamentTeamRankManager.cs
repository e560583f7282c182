/*
 * Shows the team tournament ranking with a live countdown. On enable it hides the main panel,
 * posts to the team rank endpoint, and fills m_RankList and the parallel m_IndexList of team
 * indices. It then writes the player's own group label and only after that shows the panel,
 * restarts the timer and binds the list view. Picking a team from a row or a find button stores
 * its index in DataManager and opens the per-group view. When the countdown passes zero the
 * tournament is exited.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class TournamentTeamRankManager : MonoBehaviour
{
	[SerializeField]
	private UILabel m_GroupLabel;

	[SerializeField]
	private UILabel m_TimerLabel;

	[SerializeField]
	private CUIListView m_ListView;

	[SerializeField]
	private GameObject m_MainObj;

	[SerializeField]
	private GameObject m_ExitButton;

	[SerializeField]
	private UILabel m_TitleLabel;

	[SerializeField]
	private UILabel m_RewardLabel;

	private List<Dictionary<string, string>> m_RankList = new List<Dictionary<string, string>> ();

	/// <summary>
	/// Team idx values in the same order as m_RankList, so entry n-1 belongs to rank n.
	/// </summary>
	private List<ObscuredInt> m_IndexList = new List<ObscuredInt> ();

	/// <summary>
	/// Started in Awake so the countdown runs before data arrives. SetNetwork stops and restarts it
	/// after each load so that only one timer writes the label.
	/// </summary>
	private Coroutine m_StartGameTimeCoroutine;

	private void Awake ()
	{
		this.m_StartGameTimeCoroutine = base.StartCoroutine (this.GameTimer ());
	}

	private void OnEnable ()
	{
		this.m_TitleLabel.text = System.Text.RegularExpressions.Regex.Replace (CSingleton<StringManager>.Instance.GetString ("str_option_rank").ToString (), " ", string.Empty);
		ObscuredString obscuredString = CSingleton<StringManager>.Instance.GetString ("str_growup_reward");
		string[] array = obscuredString.ToString ().Split (new char[] {
			']'
		});
		// Keeps the text after the first ']' of the localized string, so the string must contain
		// one. "[A]B" gives "B", and "[A]B]C" also gives only "B".
		this.m_RewardLabel.text = array [1];
		this.m_MainObj.SetActive (false);
		this.m_ExitButton.SetActive ((!CSingleton<DataManager>.Instance.m_ExitTournament));
		this.SetNetwork ();
	}

	private void SetNetwork ()
	{
		this.GetRankData (delegate {
			this.m_MainObj.SetActive (true);
			if (m_StartGameTimeCoroutine != null) {
				StopCoroutine (m_StartGameTimeCoroutine);
				this.m_StartGameTimeCoroutine = base.StartCoroutine (this.GameTimer ());
			} else {
				this.m_StartGameTimeCoroutine = base.StartCoroutine (this.GameTimer ());
			}
			// Each row gets its index, its dictionary and a callback that opens the chosen team's
			// group view.
			System.Action<int, GameObject> action = delegate(int idx, GameObject obj) {
				TournamentTeamRankCellManager component = obj.GetComponent<TournamentTeamRankCellManager> ();
				component.SetData (idx, this.m_RankList [idx], delegate(ObscuredInt selected_team) {
					this.GetRankDataByGroup (selected_team);
				});
			};
			this.m_ListView.OnUpdateItem += action;
			this.m_ListView.OnGetItemCount += (() => this.m_RankList.Count);
			this.m_ListView.Init ();
		});
	}

	private void GetRankDataByGroup (ObscuredInt team_idx)
	{
		CSingleton<DataManager>.Instance.m_TeamTournamentTeamIdx = team_idx;
		IdleGameManager.Instance.ShowTournamenetTeamRankByGroup ();
	}

	private void GetRankData (System.Action callback = null)
	{
		if (this.m_RankList.Count > 0) {
			this.m_RankList.Clear ();
		}
		this.m_IndexList.Clear ();
		WWWForm wWWForm = new WWWForm ();
		wWWForm.AddField ("user_id", (string)CSingleton<PlayerData>.Instance.id);
		// Stage is sent only while a tournament is being played.
		if (CSingleton<DataManager>.Instance.m_PlayingTournament) {
			wWWForm.AddField ("stage", (int)CSingleton<PlayerData>.Instance.Stage);
		}
		wWWForm.AddField ("join_date", (string)CSingleton<DataManager>.Instance.m_TournamentJoinDate);
		CSingleton<CNetworkManager>.Instance.POST ("http://game-server.example/dungeon/team/rank/rank_tournament.php", wWWForm, delegate(WWW www) {
			if (www != null && www.error == null) {
				JSONNode jSONNode = JSON.Parse (www.text);
				ObscuredInt obscuredInt = jSONNode ["res"].AsInt;
				if (obscuredInt > 0) {
					for (int i = 0; i < jSONNode ["rank_list"].Count; i++) {
						JSONNode jSONNode2 = jSONNode ["rank_list"] [i];
						Dictionary<string, string> dictionary = new Dictionary<string, string> ();
						dictionary ["idx"] = jSONNode2 ["idx"].Value;
						// Rank is the 1-based position in rank_list, not a server field, so the
						// server's order sets the ranking.
						dictionary ["rank"] = (i + 1).ToString ();
						dictionary ["team_name"] = jSONNode2 ["team_name"].Value;
						dictionary ["name_idx"] = jSONNode2 ["name_idx"].Value;
						dictionary ["stage"] = jSONNode2 ["stage"].Value;
						dictionary ["my_team"] = jSONNode2 ["my_team"].Value;
						this.m_RankList.Add (dictionary);
						this.m_IndexList.Add (CSingleton<StringManager>.Instance.StringToInteger (jSONNode2 ["idx"].Value));
					}
					// SetMyData runs before the caller's callback, so the group label and the
					// TournamentManager rank are set by the time the panel appears.
					this.SetMyData (jSONNode, delegate {
						if (callback != null) {
							callback ();
						}
					});
				} else {
					CLogManager.Log (" Bug user ");
					IdleGameManager.Instance.ShowBlockPopup (false);
				}
			}
		}, IdleGameManager.Instance.cpopup, true, true);
	}

	private void SetMyData (JSONNode root, System.Action callback = null)
	{
		JSONNode jSONNode = root ["rank_me"];
		ObscuredString obscuredString = jSONNode ["team_continent"].Value;
		obscuredString = CSingleton<StringManager>.Instance.Concat (new string[] {
			"[",
			obscuredString,
			" ",
			CSingleton<StringManager>.Instance.GetString ("str_tournament_group"),
			"]"
		});
		// The team_name value goes through the continent mapping, and the label joins group,
		// continent text and the team number from name_idx.
		ObscuredString obscuredString2 = CSingleton<StringManager>.Instance.GetString (this.GetContinentName (jSONNode ["team_name"].Value));
		ObscuredString obscuredString3 = string.Format (CSingleton<StringManager>.Instance.GetString ("str_tournament_team"), CSingleton<StringManager>.Instance.StringToInteger (jSONNode ["name_idx"]));
		this.m_GroupLabel.text = CSingleton<StringManager>.Instance.Concat (new string[] {
			obscuredString,
			" ",
			obscuredString2,
			" ",
			obscuredString3
		});
		TournamentManager.Instance.SetTournamentRank (CSingleton<StringManager>.Instance.StringToInteger (jSONNode ["rank"].Value));
		if (callback != null) {
			callback ();
		}
	}

	/// <summary>
	/// Maps five lowercase continent names to string keys. Any other value, including one with
	/// different casing, yields string.Empty.
	/// </summary>
	private ObscuredString GetContinentName (ObscuredString continent)
	{
		ObscuredString result = string.Empty;
		switch (continent) {
		case "asia":
			result = "str_option_language_asia";
			break;
		case "america":
			result = "str_option_language_america";
			break;
		case "africa":
			result = "str_option_language_africa";
			break;
		case "oceania":
			result = "str_option_language_oceania";
			break;
		case "europe":
			result = "str_option_language_europe";
			break;
		}
		return result;
	}

	private void OnDisable ()
	{
		// Clearing both delegates lets the next OnEnable subscribe again without stacking handlers
		// from earlier openings.
		this.m_ListView.OnUpdateItem = null;
		this.m_ListView.OnGetItemCount = null;
	}

	private IEnumerator GameTimer ()
	{
		// Seconds left is the stored end time minus the current server time, e.g. an end of 10,000
		// and a now of 9,000 gives 1,000. The loop recomputes this every frame and calls Exeunt
		// once it drops below 0.
		ObscuredFloat dist = (ObscuredFloat)((ObscuredInt)CSingleton<DataManager>.Instance.m_RemainTournamentTime - (ObscuredInt)CSingleton<ServerSource>.Instance.GetCurrentTime ());
		while ((float)dist >= 0f) {
			ObscuredInt[] split = IdleGameManager.Instance.m_Timer.itemtimer ((ObscuredFloat)dist);
			// The label shows split[2], split[0] and split[1] in that order, each padded to two
			// digits, with colons between them.
			ObscuredString text = CSingleton<StringManager>.Instance.Concat (new string[] {
				CSingleton<StringManager>.Instance.SetZero (split [2], 2),
				":",
				CSingleton<StringManager>.Instance.SetZero (split [0], 2),
				":",
				CSingleton<StringManager>.Instance.SetZero (split [1], 2)
			});
			this.m_TimerLabel.text = text;
			yield return null;
			dist = (ObscuredFloat)((ObscuredInt)CSingleton<DataManager>.Instance.m_RemainTournamentTime - (ObscuredInt)CSingleton<ServerSource>.Instance.GetCurrentTime ());
		}
		dist = 0f;
		TournamentManager.Instance.Exeunt ();
		yield break;
	}

	public void OnClickFindBtn (GameObject obj)
	{
		// The button's GameObject name must be a 1-based rank, e.g. the name "3" reads
		// m_IndexList[2]. A number outside 1..count throws. Only a positive team idx opens the
		// group view.
		ObscuredInt obscuredInt = CSingleton<StringManager>.Instance.StringToInteger (obj.name);
		ObscuredInt obscuredInt2 = this.m_IndexList [obscuredInt - 1];
		if (obscuredInt2 > 0) {
			CSingleton<DataManager>.Instance.m_TeamTournamentTeamIdx = obscuredInt2;
			IdleGameManager.Instance.ShowTournamenetTeamRankByGroup ();
		}
	}

	public void OnClickExitBtn ()
	{
		ObscuredString obscuredString = CSingleton<StringManager>.Instance.GetString ("str_dungeon_bangchi_exit");
		// The message is the second line of the localized exit text, so that text must contain a
		// newline. Yes exits the tournament and closes this panel, while no and close only hide
		// the popup.
		string[] array = obscuredString.ToString ().Split (new char[] {
			'\n'
		});
		IdleGameManager.Instance.cpopup.SetBtnLabel (CSingleton<StringManager>.Instance.GetString ("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString ("popup_btn_no"), string.Empty);
		IdleGameManager.Instance.cpopup.Init (CPopup.TYPE.SELECT, CSingleton<StringManager>.Instance.GetString ("popup_title_alert"), array [1], delegate {
			IdleGameManager.Instance.cpopup.Hide ();
			TournamentManager.Instance.Exeunt ();
			base.gameObject.SetActive (false);
		}, delegate {
			IdleGameManager.Instance.cpopup.Hide ();
		}, null, delegate {
			IdleGameManager.Instance.cpopup.Hide ();
		});
	}

	public void OnClickIntroduceBtn ()
	{
		DungeonDetailManager.Instance.Init (DungeonDetailManager.DungeonType.TOURNAMENT_C);
	}

	public void OnClickRewardBtn ()
	{
		IdleGameManager.Instance.ShowTournamentTeamRewardList ();
	}

	public void OnClickRefreshBtn ()
	{
		// Reloads the data and only resets the list view. It skips the panel and timer steps of
		// SetNetwork, so no extra handlers are bound.
		GetRankData (delegate {
			if (m_ListView != null) {
				this.m_ListView.Reset ();
			}
		});
	}
}
