/*
 * Switches the game in and out of a tournament and keeps its HUD in step with DataManager's
 * tournament fields. SetObjectState uses m_PlayingTournament, m_RemainTournamentTime and
 * m_ExitTournament to decide whether the stage base, rank box and countdown show, and requests the
 * player's rank when a type is set. Entrance resets the stats and Exeunt restores them from the
 * server's exit reply. Both then run ChangeState, which waits for a live enemy, rebuilds the team
 * and battle, and calls SetObjectState again. m_TournamentType 1 uses the personal endpoints and
 * results, and any higher value the team ones.
 */
#define ENABLE_LOG

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using SimpleJSON;

public class TournamentManager : MonoBehaviour
{
    public static TournamentManager Instance { get { return instance; } }
    [SerializeField] private GameObject m_TournamentStageBase;
    [SerializeField] private GameObject m_TournamentRankObj;
	[SerializeField] private UILabel m_TournamentRankLabel;
	[SerializeField] private UILabel m_TournamentRemainTime;
	[SerializeField] private UISprite m_TournamentObjSprite;

	private static TournamentManager instance = null;
	/// <summary>
	/// Holds the running countdown; SetObjectState stops it before starting another, so at most one
	/// Timer runs.
	/// </summary>
	private Coroutine m_TimerRoutine = null;
	void Awake()
    { 
        instance = this;
    }

    private void Start()
    {
        CheckPlay();
    }

    void CheckPlay()
    {
        SetObjectState();
    }

    void SetObjectState()
    {
        ObscuredBool activeObj = false;
        ObscuredBool remainTextObj = false;

        if (CSingleton<DataManager>.Instance.m_PlayingTournament)
        {
            activeObj = true;
            remainTextObj = true;
        }
        else
        {
            // m_RemainTournamentTime is treated as an end time on GetCurrentTime's clock, since
            // Timer subtracts the two. After leaving with time left, only the rank box and
            // countdown show.
            if (CSingleton<DataManager>.Instance.m_RemainTournamentTime > 0)
            {
                activeObj = false;
                if (CSingleton<DataManager>.Instance.m_ExitTournament)
                {
                    remainTextObj = true;
                }
                else
                {
                    remainTextObj = false;
                }
            }
            else
            {
                activeObj = false;
            }
        }
		if (activeObj)
		{
            SoundGM.Instance.CallBmgNormal();
            BGMove.Instance.BGChange();
        }
        if (m_TimerRoutine != null)
        {
            StopCoroutine(m_TimerRoutine);
            m_TimerRoutine = null;
        }
        if (activeObj)
        {
            m_TimerRoutine = StartCoroutine(Timer());
            SetTournamentRank(0);
        }
        else if (remainTextObj)
        {
            m_TimerRoutine = StartCoroutine(Timer());
            SetTournamentRank(0);
        }

        m_TournamentStageBase.SetActive(activeObj);
        // Playing shows base, rank and timer. Exited with time left shows rank and timer. Every
        // other case hides both and starts no timer.
        m_TournamentRankObj.SetActive(activeObj || remainTextObj);

		// Type 1 gets the single sprite and any higher type the continent one. A value of 0 or
		// below leaves the sprite unchanged and skips the rank request.
		if (CSingleton<DataManager>.Instance.m_TournamentType > 0)
		{
			if (CSingleton<DataManager>.Instance.m_TournamentType == 1)
			{
				m_TournamentObjSprite.spriteName = "single_tournament";
			}
			else
			{
				m_TournamentObjSprite.spriteName = "continent_tournament";
			}
			m_TournamentObjSprite.MakePixelPerfect();
		}

		SpecialAttendManager.Instance.SetBtnState();

		if (CSingleton<DataManager>.Instance.m_TournamentType > 0)
		{
			GetUserRank();
		}
	}

	
	 public void GetUserRank(Action callback = null)
    {
        if (CSingleton<DataManager>.Instance.m_TournamentType > 0)
        {
            WWWForm form = new WWWForm();
            form.AddField("user_id", CSingleton<PlayerData>.Instance.id);
            // The current stage is sent only while the tournament is being played.
            if(CSingleton<DataManager>.Instance.m_PlayingTournament)
            {
				form.AddField("stage", CSingleton<PlayerData>.Instance.Stage);
			}
            form.AddField("join_date", CSingleton<DataManager>.Instance.m_TournamentJoinDate);

            string url = "http://game-server.example/dungeon/personal_tournament/rank/rank.php";
			if (CSingleton<DataManager>.Instance.m_TournamentType > 1)
			{
				url = "http://game-server.example/dungeon/team/rank/rank_tournament.php";
			}
			
			// Nothing happens on a failed request, so the label keeps the "-" set by
			// SetObjectState and the callback never runs.
			CSingleton<CNetworkManager>.Instance.POST(url, form, (WWW www) =>
			{
				if (www != null && www.error == null)
				{
					JSONNode node = JSONNode.Parse(www.text);

					int userRank = CSingleton<StringManager>.Instance.StringToInteger(node["rank_me"]["rank"].Value);
					SetTournamentRank(userRank);

					if(callback != null)
					{
						callback();
					}
				}
			}, IdleGameManager.Instance.cpopup, false, true);
        }
    }

	public void Entrance()
	{
		InitStat(() =>
        {
			StartCoroutine(ChangeState(1));
		});
		
	}

	public void Exeunt()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", CSingleton<PlayerData>.Instance.id);

        // Already exited: the server call is skipped, the reward flag is set and the stats are
        // left as they are.
        if(CSingleton<DataManager>.Instance.m_ExitTournament)
        {
			CSingleton<DataManager>.Instance.m_GetTournamentReward = true;
			StartCoroutine(ChangeState(2));
        }
        else
        {
			string url = "http://game-server.example/dungeon/personal_tournament/exit_tournament.php";
			if (CSingleton<DataManager>.Instance.m_TournamentType > 1)
			{
				url = "http://game-server.example/dungeon/team/exit_tournament.php";
			}

			CSingleton<CNetworkManager>.Instance.POST(url, form, (WWW www) =>
			{
				if (www != null && www.error == null)
				{
					JSONNode node = JSONNode.Parse(www.text);

					int result = node["res"].AsInt;
					// A negative res aborts the exit: the flag stays false and no state change
					// runs.
					if (result < 0)
					{
						CLogManager.Log(" Bug user ");
						return;
					}

					CSingleton<DataManager>.Instance.m_ExitTournament = true;
					LoadStat(node, () =>
					{
						StartCoroutine(ChangeState(2));
					});
				}
			}, IdleGameManager.Instance.cpopup, false, true);
		}
	}

	IEnumerator ChangeState(int idx)
    {   
		LoadingSpinManager.Instance.Show();

		// Holds the switch behind the spinner until an enemy is live. The flag is then forced
		// false so the battle stops before the scene is rebuilt.
		while (!Enemy.Instance.EnemyLive)
		{
			yield return null;
		}

		LoadingSpinManager.Instance.Hide();


		if (CSingleton<DataManager>.Instance.m_TournamentType > 1)
		{
			CSingleton<TimeManager>.Instance.SetTeamTournamentTime();
		}
		else
		{
			CSingleton<TimeManager>.Instance.SetPersonalTournamentTime();
		}

		if (DungeonManager.Instance != null && DungeonManager.Instance.m_ActiveObj)
        {
			DungeonManager.Instance.ResetListView();
        }

		// Set before SetObjectState runs below, which reads it to show or hide the tournament HUD
		// and restart the timer.
		CSingleton<DataManager>.Instance.m_PlayingTournament = (idx == 1) ? true : false;
		Enemy.Instance.EnemyLive = false;
		Enemy.Instance.AllAttackStop();
		Enemy.Instance.Stop_Coroutine();
		Enemy.Instance.TeamWalk(false);
		Menu.Instance.DataSave();

		BGMove.Instance.MoveStop();
		MemoryPool.Instance.WhiteOn();

		// Waits 2.5 s after starting the white effect before switching the UI and background.
		yield return new WaitForSeconds(2.5f);

		IdleGameManager.Instance.AllBtnLock(false);


		m_TournamentStageBase.SetActive((idx == 1) ? true : false);
		BGMove.Instance.BGChange();
		IdleGameManager.Instance.Label_StagePrint();

		SetObjectState();

		SoundGM.Instance.CallBmgNormal();

		// The team is revived, halted and re-initialised from the current PlayerData before
		// monsters are chosen.
		Enemy.Instance.EnemyDelete();
		Enemy.Instance.knight.Revival(false);
		Enemy.Instance.archer.Revival(false);
		Enemy.Instance.wizard.Revival(false);
		Enemy.Instance.assassin.Revival(false);
		Enemy.Instance.doctor.Revival(false);

		Enemy.Instance.TeamAttackStop();

		Enemy.Instance.knight.ALLOFF(0);
		Enemy.Instance.archer.ALLOFF(0);
		Enemy.Instance.wizard.ALLOFF(2);
		Enemy.Instance.assassin.ALLOFF(0);
		Enemy.Instance.doctor.ALLOFF(1);

		Enemy.Instance.EDataSetting();
		Enemy.Instance.knight.DataSetting();
		Enemy.Instance.assassin.DataSetting();
		Enemy.Instance.archer.DataSetting();
		Enemy.Instance.wizard.DataSetting();
		Enemy.Instance.doctor.DataSetting();
		Enemy.Instance.Monsterselect(1.7f);

		yield return new WaitForSeconds(1.5f);
		Enemy.Instance.AllAttackStart();
	}

	IEnumerator Timer()
    {
        // Recomputed every frame as end minus now; for example, end 1000 and now 940 gives 60. The
        // loop keeps ticking through 0 and stops only when the value turns negative.
        ObscuredFloat dist = (float)((int)CSingleton<DataManager>.Instance.m_RemainTournamentTime - (int)CSingleton<ServerSource>.Instance.GetCurrentTime());

        while (dist >= 0)
        {
			ObscuredInt[] split = IdleGameManager.Instance.m_Timer.itemtimer(dist);
			// itemtimer's third element goes first, then the first and second, each zero-padded to
			// two digits.
			ObscuredString text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.SetZero(split[2], 2), ":", CSingleton<StringManager>.Instance.SetZero(split[0], 2), ":", CSingleton<StringManager>.Instance.SetZero(split[1], 2));
			m_TournamentRemainTime.text = text;
			yield return null;
            dist = (float)((int)CSingleton<DataManager>.Instance.m_RemainTournamentTime - (int)CSingleton<ServerSource>.Instance.GetCurrentTime());
        }
        dist = 0;
        // Once the countdown passes zero, game time is frozen and the result screen for the
        // tournament type is shown.
        Time.timeScale = 0;

		if (CSingleton<DataManager>.Instance.m_TournamentType > 1)
        {
			IdleGameManager.Instance.ShowTournamentTeamResult();
		}
        else
        {
			IdleGameManager.Instance.ShowTournamentPersonalResult();
		}
    }

    public void SetTournamentRank(ObscuredInt rank)
    {
        ObscuredString str = "Ranking";
        m_TournamentRankLabel.text = CSingleton<StringManager>.Instance.Concat(str, ".", rank.ToString());
        // SetObjectState passes 0, so the label reads "-" until GetUserRank reports a positive
        // rank.
        if (rank <= 0)
        {
            m_TournamentRankLabel.text = "-";
        }
    }

    public void OnClickRankButton()
    {
        ObscuredFloat dist = (float)((int)CSingleton<DataManager>.Instance.m_RemainTournamentTime - (int)CSingleton<ServerSource>.Instance.GetCurrentTime());

        if (dist > 0)    // 시간이 남아있으면 
        {
			if (CSingleton<DataManager>.Instance.m_TournamentType > 1)
			{
				IdleGameManager.Instance.ShowTournamentTeamRankList();
			}
            else
            {
				IdleGameManager.Instance.ShowTournamentPersonalRankList();
			}
        }
        else   // 시간이 끝나있으면 
        {
			if (CSingleton<DataManager>.Instance.m_TournamentType > 1)
			{
				IdleGameManager.Instance.ShowTournamentTeamResult();
			}
            else
            {
				IdleGameManager.Instance.ShowTournamentPersonalResult();
			}
		}
    }

	// 내부 스탯 초기화
	public void InitStat(Action action = null)
	{
		// Entering resets stage, InitStage and all five power values to 1 and gold to 0, then runs
		// the callback synchronously.
		CSingleton<PlayerData>.Instance.Stage = 1;
		CSingleton<PlayerData>.Instance.InitStage = 1;

		CSingleton<PlayerData>.Instance.KPower = 1;
		CSingleton<PlayerData>.Instance.SPower = 1;
		CSingleton<PlayerData>.Instance.APower = 1;
		CSingleton<PlayerData>.Instance.WPower = 1;
		CSingleton<PlayerData>.Instance.DPower = 1;

		CSingleton<PlayerData>.Instance.Gold = 0;

		if(action != null)
		{
			action();
		}
	}

	public void LoadStat(JSONNode N, Action action = null)
	{
		// Restores stage, the five levels and gold from the exit reply; unlike InitStat, InitStage
		// is not touched here.
		CSingleton<PlayerData>.Instance.Stage = N["stage"].AsInt;

		CSingleton<PlayerData>.Instance.KPower = N["klv"].AsInt;
		CSingleton<PlayerData>.Instance.SPower = N["slv"].AsInt;
		CSingleton<PlayerData>.Instance.APower = N["alv"].AsInt;
		CSingleton<PlayerData>.Instance.WPower = N["wlv"].AsInt;
		CSingleton<PlayerData>.Instance.DPower = N["dlv"].AsInt;

		CSingleton<PlayerData>.Instance.Gold = N["gold"].AsDouble;

		
		if (action != null)
		{
			action();
		}
	}

	public ObscuredString GetMedalPath(ObscuredInt rank)
    {
		// Ranks 1 to 3 map to sprite names; any other rank returns an empty path.
		ObscuredString path = string.Empty;

		switch ((int)rank)
		{
			case 1:
				path = "Ranking_11_50";
				break;
			case 2:
				path = "Ranking_51_100";
				break;
			case 3:
				path = "Ranking_101_200";
				break;
			default:
				break;
		}

		return path;
	}

	public void SetLabelForDot(UILabel label, ObscuredString str)
    {
        ObscuredString _str = str;
        label.UpdateNGUIText();
        // UpdateNGUIText prepares NGUIText with this label's settings before measuring how many
        // characters overflow.
        int offset = NGUIText.CalculateOffsetToFit(_str);
        // When the text fits, the label is not written at all, so callers must set the text
        // themselves.
        if (offset > 0)
        {
            // Two extra characters are cut to make room for the dots. For example, length 20 with
            // offset 5 keeps 13 characters plus "...". The clamp keeps the cut within the string,
            // leaving only "..." when it would remove everything.
            label.text = CSingleton<StringManager>.Instance.Concat(_str.ToString().Substring(0, _str.ToString().Length - Mathf.Clamp(offset + 2, 0, _str.ToString().Length)), "...");
        }
    }
}
