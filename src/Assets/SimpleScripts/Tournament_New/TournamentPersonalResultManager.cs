/*
 * Shows the player's personal tournament result and pays out its reward. On enable it posts to the
 * result endpoint and stores each ranked entry in m_RankList for the list view. It then fills the
 * group, rank, stage and projected reward labels from the response. The player's rank and stage
 * are kept in m_MyRank and m_Stage, which the acquire button sends and reuses, so that button
 * depends on the result request having finished. Two seconds after the result appears, game time
 * is paused, and claiming the reward restores it and exits the tournament.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class TournamentPersonalResultManager : MonoBehaviour
{
	[SerializeField]
	private UILabel m_GroupLabel;

	[SerializeField]
	private UILabel m_UserIdLabel;

	[SerializeField]
	private UILabel m_StageLabel;

	[SerializeField]
	private UILabel m_RewardDiaCntLabel;

	[SerializeField]
	private UILabel m_RewardHonorCntLabel;

	[SerializeField]
	private UILabel m_RewardKeyCntLabel;

	[SerializeField]
	private CUIListView m_ListView;

	/// <summary>
	/// Rows for the list view, one dictionary per rank_list entry.
	/// </summary>
	private List<Dictionary<string, string>> m_RankList = new List<Dictionary<string, string>> ();

	/// <summary>
	/// Both this and m_Stage stay 0 until the result response sets them. OnClickAcquireBtn sends
	/// m_MyRank and recomputes the key reward from m_Stage.
	/// </summary>
	private ObscuredInt m_MyRank = 0;

	private ObscuredInt m_Stage = 0;

	private void OnEnable ()
	{
		this.SetNetwork ();
	}

	private void SetNetwork ()
	{
		this.GetRank (delegate(JSONNode root) {
			m_GroupLabel.text = CSingleton<StringManager>.Instance.Concat (new string[] {
				"[",
				root ["my_team"].Value,
				CSingleton<StringManager>.Instance.GetString ("str_tournament_group"),
				"] ",
				"Ranking.",
				root ["my_rank"].Value
			});
			m_MyRank = CSingleton<StringManager>.Instance.StringToInteger (root ["my_rank"]);
			m_UserIdLabel.text = root ["my_id"].Value;
			m_StageLabel.text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_stage_label"), root ["my_stage"].Value);
			// Dia and honor come from a table keyed by rank. Both are doubled when event 3 is
			// active or the server's multiple exceeds 1, e.g. 50 dia with multiple 2 shows 100.
			Dictionary<string, int> personalRewardDic = GameDataManager.GetTournamentPersonalRewardByGroup (m_MyRank);
			ObscuredInt multiple = root ["multiple"].AsInt;
			ObscuredInt num4 = personalRewardDic ["dia"];
			ObscuredInt num5 = personalRewardDic ["honor"];
			if (CSingleton<DataManager>.Instance.GetCurrentEvent (3) || multiple > 1) {
				num4 = num4 * 2;
				num5 = num5 * 2;
			}
			m_RewardDiaCntLabel.text = CSingleton<StringManager>.Instance.AddComma (num4);
			m_RewardHonorCntLabel.text = CSingleton<StringManager>.Instance.AddComma (num5);
			ObscuredInt obscuredInt2 = CSingleton<StringManager>.Instance.StringToInteger (root ["my_stage"].Value);
			m_Stage = obscuredInt2;
			RelicKeyCalculate relicKeyCalculate = new RelicKeyCalculate();
			ObscuredFloat num7 = CSingleton<CharInfo>.Instance.KeyPlus();
			// The key reward is the stage's base amount plus KeyPlus percent of it. A base of 200
			// with KeyPlus 15 gives 200 + 30 = 230, or 460 under the same doubling rule.
			ObscuredDouble num8 = relicKeyCalculate.RelicCaculate(obscuredInt2) * ((float)num7 / 100f);
			ObscuredDouble num = relicKeyCalculate.RelicCaculate(obscuredInt2) + num8;
			if (CSingleton<DataManager>.Instance.GetCurrentEvent(3) || multiple > 1) {
				num *= 2;
			}
			m_RewardKeyCntLabel.text = (string)IdleGameManager.Instance.abcprint.Calcul (num);
			System.Action<int, GameObject> action = delegate(int idx, GameObject obj) {
				TournamentPersonalResultCellManager component = obj.GetComponent<TournamentPersonalResultCellManager> ();
				component.SetData (m_RankList [idx]);
			};
			// The list view asks for the row count and fills each item by index from m_RankList,
			// which GetRank has already filled before this callback runs.
			m_ListView.OnUpdateItem += action;
			m_ListView.OnGetItemCount += (() => {
				return m_RankList.Count;
			});
			m_ListView.Init ();
			StartCoroutine (SetTimeScale ());
		});
	}

	private IEnumerator SetTimeScale ()
	{
		// Waits two seconds of scaled time before freezing the game. Time.timeScale is only set to
		// 0 when it is still above 0.
		yield return new WaitForSeconds (2f);
		if (Time.timeScale > 0f) {
			Time.timeScale = 0f;
		}
		yield break;
	}

	private void GetRank (System.Action<JSONNode> callback = null)
	{
		// Clearing first keeps a second enable from appending rows after the earlier ones.
		if (this.m_RankList.Count > 0) {
			this.m_RankList.Clear ();
		}
		WWWForm wWWForm = new WWWForm ();
		wWWForm.AddField ("user_id", (string)CSingleton<PlayerData>.Instance.id);
		wWWForm.AddField ("stage", (int)CSingleton<PlayerData>.Instance.Stage);
		wWWForm.AddField ("join_date", (string)CSingleton<DataManager>.Instance.m_TournamentJoinDate);
		// The callback runs only when the request succeeds and res is above 0. For res of 0 or
		// less, the code logs and shows the block popup. On a network error nothing is done.
		CSingleton<CNetworkManager>.Instance.POST ("http://game-server.example/dungeon/personal_tournament/result/result_tournament.php", wWWForm, delegate(WWW www) {
			if (www != null && www.error == null) {
				JSONNode jSONNode = JSON.Parse (www.text);
				ObscuredInt obscuredInt = jSONNode ["res"].AsInt;
				if (obscuredInt > 0) {
					for (int i = 0; i < jSONNode ["rank_list"].Count; i++) {
						JSONNode jSONNode2 = jSONNode ["rank_list"] [i];
						Dictionary<string, string> dictionary = new Dictionary<string, string> ();
						dictionary ["user_id"] = jSONNode2 ["user_id"].Value;
						dictionary ["nation"] = jSONNode2 ["nation"].Value;
						dictionary ["rank"] = jSONNode2 ["rank"].Value;
						dictionary ["stage"] = jSONNode2 ["stage"].Value;
						dictionary ["alias"] = jSONNode2 ["alias"].Value;
						this.m_RankList.Add (dictionary);
					}
					if (callback != null) {
						callback (jSONNode);
					}
				} else {
					CLogManager.Log (" Bug user ");
					IdleGameManager.Instance.ShowBlockPopup (false);
				}
			}
		}, IdleGameManager.Instance.cpopup, true, true);
	}

	public void OnClickRewardBtn ()
	{
		IdleGameManager.Instance.ShowTournamentPersonalRewardList ();
	}

	public void OnClickAcquireBtn ()
	{
		// Runs after the reward popup closes. It restores Time.timeScale to the enemy run scale,
		// or to 1 when that is 0 or less, marks the reward as received, zeroes the remaining
		// tournament time and leaves the tournament.
		System.Action callback = delegate {
			Time.timeScale = (Enemy.Instance.RunTimeScale > 0f) ? ((float)Enemy.Instance.RunTimeScale) : 1f;
			CSingleton<DataManager>.Instance.m_GetTournamentReward = true;
			CSingleton<DataManager>.Instance.m_RemainTournamentTime = 0;
			TournamentManager.Instance.Exeunt ();
		};
		WWWForm wWWForm = new WWWForm ();
		wWWForm.AddField ("user_id", (string)CSingleton<PlayerData>.Instance.id);
		wWWForm.AddField ("rank", (int)this.m_MyRank);
		wWWForm.AddField ("join_date", (string)CSingleton<DataManager>.Instance.m_TournamentJoinDate);
		CSingleton<CNetworkManager>.Instance.POST ("http://game-server.example/dungeon/personal_tournament/result/receive_reward.php", wWWForm, delegate(WWW www) {
			if (www != null && www.error == null) {
				JSONNode jSONNode = JSON.Parse (www.text);
				ObscuredInt obscuredInt = jSONNode ["res"].AsInt;
				if (obscuredInt > 0) {
					ObscuredInt obscuredInt2 = jSONNode ["multiple"].AsInt;
					ObscuredInt obscuredInt3 = jSONNode ["cnt_dia"].AsInt;
					ObscuredInt obscuredInt4 = jSONNode ["cnt_honor"].AsInt;
					// The server's dia and honor counts are doubled locally only when its multiple
					// is under 2 and event 3 is active. Keys use the looser rule of event or
					// multiple above 1, as in SetNetwork.
					if (obscuredInt2 < 2 && CSingleton<DataManager>.Instance.GetCurrentEvent (3)) {
						obscuredInt3 = obscuredInt3 * 2;
						obscuredInt4 = obscuredInt4 * 2;
					}
					CSingleton<PlayerData>.Instance.SetDia (obscuredInt3);
					PlayerData playerData = CSingleton<PlayerData>.Instance;
					// Honor is added onto the current value here, while dia and keys go through
					// SetDia and SetKey.
					playerData.Honor = (playerData.Honor + obscuredInt4);
					RelicKeyCalculate relicKeyCalculate = new RelicKeyCalculate ();
					ObscuredFloat obscuredFloat = CSingleton<CharInfo>.Instance.KeyPlus ();
					ObscuredDouble obscuredDouble = relicKeyCalculate.RelicCaculate (this.m_Stage) * ((float)obscuredFloat / 100f);
					ObscuredDouble obscuredDouble2 = relicKeyCalculate.RelicCaculate (this.m_Stage) + obscuredDouble;
					if (CSingleton<DataManager>.Instance.GetCurrentEvent (3) || obscuredInt2 > 1) {
						obscuredDouble2 *= 2.0;
					}
					CSingleton<PlayerData>.Instance.SetKey (obscuredDouble2);
					IdleGameManager.Instance.Label_Dia_Print ();
					IdleGameManager.Instance.Print_Honor ();
					IdleGameManager.Instance.Label_Key_Print ();
					IdleGameManager.Instance.cpopup.SetBtnLabel (string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString ("Popup_CONFIRM"));
					// Both the confirm and the close handler hide the popup, deactivate this panel
					// and run the callback.
					IdleGameManager.Instance.cpopup.Init (CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString ("popup_title_alert"), CSingleton<StringManager>.Instance.GetString ("str_get_reward"), null, null, delegate {
						IdleGameManager.Instance.cpopup.Hide ();
						gameObject.SetActive (false);
						callback ();
					}, delegate {
						IdleGameManager.Instance.cpopup.Hide ();
						gameObject.SetActive (false);
						callback ();
					});
				} else {
					CLogManager.Log (" Bug user ");
					IdleGameManager.Instance.ShowBlockPopup (false);
				}
			}
		}, IdleGameManager.Instance.cpopup, false, true);
	}
}
