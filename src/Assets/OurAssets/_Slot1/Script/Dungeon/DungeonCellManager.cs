/*
 * Drives one row of the dungeon list: index 0 is the solo dungeon, 1 the personal tournament, and
 * any higher index the team tournament. SetData stores the index and the detail callback, then
 * Init sets the icon, title, status text and door state from the day of week, tournament flags and
 * inning data held in DataManager and TimeManager. A Timer coroutine rewrites the countdown label
 * every frame. Tapping the door runs OnClickEnterButton, where a per-index flag blocks repeat taps
 * until a cancel, sign-in or failure clears it. Index 0 saves and changes state at once, while
 * tournament rows first need a player id and country code, then post a join request and enter the
 * tournament on success.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class DungeonCellManager : MonoBehaviour
{
	[SerializeField] private UISprite m_DungeonIcon;
	
	[SerializeField] private UILabel m_TitleLabel;
	[SerializeField] private UILabel m_CommentLabel;
	[SerializeField] private UILabel m_TimeLabel;

	[SerializeField] private UISprite m_DoorIcon;


	[SerializeField] private UIButton m_DoorButton;
	private BoxCollider m_BoxCollider;

	/// <summary>
	/// Stays -1 until SetData receives a non-negative index; the Detail and Enter handlers both use
	/// this stored value.
	/// </summary>
	private ObscuredInt m_Index = -1;
	private System.Action<ObscuredInt> m_DetailCallback = null;

	/// <summary>
	/// One re-entry flag per index 0..2. It is set when Enter is tapped and cleared only on cancel,
	/// sign-in or failure paths, so a successful entry leaves its row locked.
	/// </summary>
	private ObscuredBool[] m_BtnActives = { false,false,false };

	/// <summary>
	/// A null callback or a negative idx keeps the earlier stored values, yet Init and Timer still
	/// run with the idx passed in.
	/// </summary>
	public void SetData(ObscuredInt idx, System.Action<ObscuredInt> detail_callback = null)
	{
		if( detail_callback != null )
			m_DetailCallback = detail_callback;

		if( idx > -1 )
			m_Index = idx;

		// The door's collider is looked up once and cached, so Init can switch it together with
		// the button.
		if( m_BoxCollider == null )
			m_BoxCollider = m_DoorButton.GetComponent<BoxCollider>();

		Init (idx);

		// Unity cannot start a coroutine on an inactive object, so an inactive row gets its labels
		// but no countdown.
		if( gameObject.activeInHierarchy ) {
			StopCoroutine( Timer (idx) );
			StartCoroutine( Timer (idx) );
		}
	}

	void Init(ObscuredInt idx)
	{
		// The tests are idx < 1, idx < 2 and otherwise, so every index above 1 gets the team icon
		// and title.
		m_DungeonIcon.spriteName = idx < 1 ? "dungeon_M copy" : idx < 2 ? "single_tournament_icon" : "continent_tournament_icon";


		ObscuredString title = idx < 1 ? "str_dungeon_bangchiking" : idx < 2 ? "str_dungeon_t_normal" : "str_dungeon_t_team";
		m_TitleLabel.text = CSingleton<StringManager>.Instance.GetString (title);


		// For idx > 0 this ends up as finished text; for idx 0 it holds a string key that is
		// translated when the label is set.
		ObscuredString comment = string.Empty;
		if (idx > 0) 
		{
			if (idx == 1) {
				// Personal rows always show str_dungeon_t_time on day 5. Otherwise the order is:
				// last room, then inning > 0 (Ready gives str_dungeon_time_2, not Ready
				// str_dungeon_time_1), else str_dungeon_t_time. With inning 3 and not Ready, the
				// text is str_tournament_inning formatted with 3, a space, then the
				// str_dungeon_time_1 text.
				if (CSingleton<DataManager>.Instance.m_DayOfWeek == 5) {
					comment = CSingleton<StringManager>.Instance.GetString ("str_dungeon_t_time");
				} else {
					
					if (CSingleton<TimeManager>.Instance.m_DungeonPersonalTournamentLastRoom) {
						comment = CSingleton<StringManager>.Instance.GetString ("str_dungeon_t_time");
					} else if (CSingleton<TimeManager>.Instance.m_DungeonPersonalTournamentInning > 0) {
						if (CSingleton<TimeManager>.Instance.m_DungeonPersonalTournamentReady) {
							comment = CSingleton<StringManager>.Instance.Concat (new string[] { 
														string.Format (CSingleton<StringManager>.Instance.GetString ("str_tournament_inning"), CSingleton<TimeManager>.Instance.m_DungeonPersonalTournamentInning), 
														" ",
														CSingleton<StringManager>.Instance.GetString ("str_dungeon_time_2") });
						} else {
							comment = CSingleton<StringManager>.Instance.Concat (new string[] { 
														string.Format (CSingleton<StringManager>.Instance.GetString ("str_tournament_inning"), CSingleton<TimeManager>.Instance.m_DungeonPersonalTournamentInning), 
														" ",
														CSingleton<StringManager>.Instance.GetString ("str_dungeon_time_1") });
						}
					} else {
						comment = CSingleton<StringManager>.Instance.GetString ("str_dungeon_t_time");
					}
	
	
					// Any of the exit, playing or reward flags overrides whatever text was chosen
					// above.
					if (CSingleton<DataManager>.Instance.m_ExitTournament || CSingleton<DataManager>.Instance.m_PlayingTournament || CSingleton<DataManager>.Instance.m_GetTournamentReward) {
						comment = CSingleton<StringManager>.Instance.GetString ("str_dungeon_t_time");
					}
				}
			} else {
				// The team branch mirrors the personal one, but its fixed-text days are 1 and 3.
				if( CSingleton<DataManager>.Instance.m_DayOfWeek == 1 || CSingleton<DataManager>.Instance.m_DayOfWeek == 3) {
					comment = CSingleton<StringManager>.Instance.GetString ("str_dungeon_t_time");
				} else {
					
					
					if( CSingleton<TimeManager>.Instance.m_DungeonTeamTournamentLastRoom ) {
						comment = CSingleton<StringManager>.Instance.GetString ("str_dungeon_t_time");
					} else if( CSingleton<TimeManager>.Instance.m_DungeonTeamTournamentInning > 0 ) {
						if( CSingleton<TimeManager>.Instance.m_DungeonTeamTournamentReady ) {
							comment = CSingleton<StringManager>.Instance.Concat( new string[]{ 
														string.Format (CSingleton<StringManager>.Instance.GetString ("str_tournament_inning"),CSingleton<TimeManager>.Instance.m_DungeonTeamTournamentInning),  
														" ",
														CSingleton<StringManager>.Instance.GetString ("str_dungeon_time_2") } );
						} else {
							comment = CSingleton<StringManager>.Instance.Concat( new string[]{ 
														string.Format (CSingleton<StringManager>.Instance.GetString ("str_tournament_inning"),CSingleton<TimeManager>.Instance.m_DungeonTeamTournamentInning),  
														" ",
														CSingleton<StringManager>.Instance.GetString ("str_dungeon_time_1") } );
						}
					} else {
						comment = CSingleton<StringManager>.Instance.GetString ("str_dungeon_t_time");
					}
	
					if (CSingleton<DataManager>.Instance.m_ExitTournament || CSingleton<DataManager>.Instance.m_PlayingTournament || CSingleton<DataManager>.Instance.m_GetTournamentReward) {
						comment = CSingleton<StringManager>.Instance.GetString ("str_dungeon_t_time");
					}
				}
			}
		} else {
			// A value below 1 picks the str_dungeon_time_1 key, otherwise str_dungeon_time_2; the
			// same test opens the door below.
			comment = ServerBrigde.Instance.GetCurrentBangchiVar () < 1 ? "str_dungeon_time_1" : "str_dungeon_time_2"; 
		}
		m_CommentLabel.text = idx > 0 ? (string)comment : CSingleton<StringManager>.Instance.GetString (comment);

		// Door
		ObscuredBool hasEvent = false;

		// The door starts closed, and only the three branches below can open it and set hasEvent.
		m_DoorIcon.spriteName = "bottom_5_off ";
		if ( idx == 0 ) {
			if ( ServerBrigde.Instance.GetCurrentBangchiVar () < 1 ) {
				m_DoorIcon.spriteName = "bottom_5_open ";
				hasEvent = true;
			}
		} else if ( idx == 1 ) {
			// The personal door stays closed on day 5 or while any of the three flags is set.
			// Otherwise it opens only when inning > 0 and not Ready; unlike the comment text,
			// LastRoom is not checked here.
			if( CSingleton<DataManager>.Instance.m_DayOfWeek == 5 || CSingleton<DataManager>.Instance.m_PlayingTournament || CSingleton<DataManager>.Instance.m_ExitTournament || CSingleton<DataManager>.Instance.m_GetTournamentReward) {
				m_DoorIcon.spriteName = "bottom_5_off ";
			} else {
				if(CSingleton<TimeManager>.Instance.m_DungeonPersonalTournamentInning > 0 && !CSingleton<TimeManager>.Instance.m_DungeonPersonalTournamentReady ) {
					m_DoorIcon.spriteName = "bottom_5_open ";
					hasEvent = true;
				}

			}
		} else {
			if( CSingleton<DataManager>.Instance.m_DayOfWeek == 1 || CSingleton<DataManager>.Instance.m_DayOfWeek == 3 || CSingleton<DataManager>.Instance.m_PlayingTournament || CSingleton<DataManager>.Instance.m_ExitTournament || CSingleton<DataManager>.Instance.m_GetTournamentReward ) {
				m_DoorIcon.spriteName = "bottom_5_off ";
			} else {
				if( CSingleton<TimeManager>.Instance.m_DungeonTeamTournamentInning > 0 && !CSingleton<TimeManager>.Instance.m_DungeonTeamTournamentReady ) {
					m_DoorIcon.spriteName = "bottom_5_open ";
					hasEvent = true;
				}
			}
		}
		m_DoorIcon.MakePixelPerfect ();

		// Button and collider both follow hasEvent, so a closed door neither reacts nor catches
		// taps.
		m_DoorButton.enabled = hasEvent;
		if (m_BoxCollider != null) {
			m_BoxCollider.enabled = hasEvent;
		}
	}

	/// <summary>
	/// Reads this index's remaining time from TimeManager, converts it with itemtimer, and shows
	/// elements 2, 0 and 1, each padded to two digits, inside brackets. The loop ends once the time
	/// goes negative, and the label keeps its last text.
	/// </summary>
	IEnumerator Timer(ObscuredInt idx) {
		ObscuredInt[] timers = new ObscuredInt[] { 0, 0 };
		ObscuredFloat time = idx == 0 ? CSingleton<TimeManager>.Instance.GetSoloDungeonTime () : idx == 1 ? CSingleton<TimeManager>.Instance.GetPersonalTournamentTime () : CSingleton<TimeManager>.Instance.GetTeamTournamentTime (); 

		while( time >= 0f ) {
			timers = IdleGameManager.Instance.m_Timer.itemtimer( time );

			ObscuredString text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_dungeon_next_enter"), CSingleton<StringManager>.Instance.SetZero (timers [2], 2), CSingleton<StringManager>.Instance.SetZero (timers [0], 2), CSingleton<StringManager>.Instance.SetZero (timers [1], 2));
			m_TimeLabel.text = CSingleton<StringManager>.Instance.Concat (new string[] { "[", text, "]" });

			yield return null;

			time = idx == 0 ? CSingleton<TimeManager>.Instance.GetSoloDungeonTime () : idx == 1 ? CSingleton<TimeManager>.Instance.GetPersonalTournamentTime () : CSingleton<TimeManager>.Instance.GetTeamTournamentTime (); 

		}
	}
	
	/// <summary>
	/// Passes the stored index, so a row never given a non-negative index reports -1.
	/// </summary>
	public void OnClickDetailButton() {
		if (m_DetailCallback != null)
			m_DetailCallback (m_Index);
	}
	
	/// <summary>
	/// Any open popup is hidden first. The flag check then drops taps while this row's entry is
	/// still pending.
	/// </summary>
	public void OnClickEnterButton() {
		if( IdleGameManager.Instance.cpopup._isActive ) {
			IdleGameManager.Instance.cpopup.Hide();
		}

		if( m_BtnActives[m_Index] ) {
			return;
		}

		m_BtnActives[m_Index] = true;

		if( m_Index == 0 ) {
			// During a tournament a confirmation is shown using the second line of
			// str_dungeon_bangchi_exit. Yes calls Exeunt and hides this row; No or tapping outside
			// clears the flag.
			if( CSingleton<DataManager>.Instance.m_PlayingTournament ) {
				ObscuredString exit_noti = CSingleton<StringManager>.Instance.GetString( "str_dungeon_bangchi_exit" );
				string[] str = exit_noti.ToString().Split('\n');


				IdleGameManager.Instance.cpopup.SetBtnLabel( CSingleton<StringManager>.Instance.GetString("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString("popup_btn_no"), string.Empty );

				IdleGameManager.Instance.cpopup.Init (CPopup.TYPE.SELECT,CSingleton<StringManager>.Instance.GetString("popup_title_alert"), str[1], new System.Action (() => {
					IdleGameManager.Instance.cpopup.Hide ();

					TournamentManager.Instance.Exeunt();
					
					this.gameObject.SetActive( false );
				}), new System.Action (() => {
					IdleGameManager.Instance.cpopup.Hide ();
					m_BtnActives[m_Index] = false;
				}), null, new System.Action( () => {
					// outside 
					IdleGameManager.Instance.cpopup.Hide ();
					m_BtnActives[m_Index] = false;
				}));
			} else {
				// The counter is raised before saving. After the save completes, all buttons are
				// locked and mission 4 is updated, and only then does the state-change coroutine
				// start on this component.
				CSingleton<PlayerData>.Instance.TotalBangchi++;
				BangchiGM.Instance.Save_data( () => {
					IdleGameManager.Instance.AllBtnLock(true);
					GameDataManager.UpdateMission(4, "I", delegate{
						StartCoroutine( BangchiGM.Instance.ChangeState(1) );
					});
				} );
			}
		} else {
			// The tournament join is kept in a delegate so it can run at once or later, from the
			// country picker's callback.
			System.Action EventObj = () => {
				if (CSingleton<DataManager>.Instance.m_PlayingTournament) {
					ObscuredString exit_noti = CSingleton<StringManager>.Instance.GetString( "str_dungeon_bangchi_exit" );
					string[] str = exit_noti.ToString().Split('\n');

					
					IdleGameManager.Instance.cpopup.SetBtnLabel( CSingleton<StringManager>.Instance.GetString("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString("popup_btn_no"), string.Empty );
					
					IdleGameManager.Instance.cpopup.Init (CPopup.TYPE.SELECT,CSingleton<StringManager>.Instance.GetString("popup_title_alert"), str[1], new System.Action (() => {
						IdleGameManager.Instance.cpopup.Hide ();
						
						TournamentManager.Instance.Exeunt();
						
						this.gameObject.SetActive( false );
					}), new System.Action (() => {
						IdleGameManager.Instance.cpopup.Hide ();
						m_BtnActives[m_Index] = false;
					}), null, new System.Action( () => {
						// outside 
						IdleGameManager.Instance.cpopup.Hide ();
						m_BtnActives[m_Index] = false;
					}));


				} else {
					// The request carries user_id, nation and a user_data JSON with the stage,
					// five power levels and gold.
					WWWForm form = new WWWForm ();
					form.AddField ("user_id", CSingleton<PlayerData>.Instance.id);
					form.AddField ("nation", CSingleton<DataManager>.Instance.m_CountryCodePath);

					var data = "{}";
					SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse (data);
					node.Add ("stage", (int)CSingleton<PlayerData>.Instance.Stage);
					node.Add ("klv", (int)CSingleton<PlayerData>.Instance.KPower);
					node.Add ("slv", (int)CSingleton<PlayerData>.Instance.SPower);
					node.Add ("alv", (int)CSingleton<PlayerData>.Instance.APower);
					node.Add ("wlv", (int)CSingleton<PlayerData>.Instance.WPower);
					node.Add ("dlv", (int)CSingleton<PlayerData>.Instance.DPower);
					node.Add ("gold", (double)CSingleton<PlayerData>.Instance.Gold);
					form.AddField ("user_data", node.ToString ());

					ObscuredString path = "http://api.example/dungeon/personal_tournament/join_tournament.php";
					// Index 1 posts to the personal endpoint; any higher index posts to the team
					// endpoint.
					if (m_Index > 1) {
						path = "http://api.example/dungeon/team/join_tournament.php";
					}
					CSingleton<CNetworkManager>.Instance.POST (path, form, delegate (WWW www) {
						if (www != null && www.error == null) {
	
							SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse (www.text);
							// A res below -1 only logs, -1 shows the block popup and 0 logs
							// unavailable, and all three clear the flag. A positive res locks
							// every button and updates the mission, then sets TournamentType (2
							// team, 1 personal), the remaining time and the join date from the
							// reply before Entrance.
							ObscuredInt valid = N ["res"].AsInt;
							if (valid < 0) {
								m_BtnActives[m_Index] = false;
								if (valid < -1) {
									// prevent;
	
									CLogManager.Log (" Prevent dungeon ");
								} else {
									// bug
	
									CLogManager.Log (" Bug user ");

									IdleGameManager.Instance.ShowBlockPopup (false);
								}
							} else if (valid == 0) {
								CLogManager.Log (" unavailable dungeon ");
								m_BtnActives[m_Index] = false;
							} else {
								
								IdleGameManager.Instance.AllBtnLock (true);
			
								GameDataManager.UpdateMission (4, "I", delegate {
									if (m_Index > 1) {
										CSingleton<DataManager>.Instance.m_TournamentType = 2;
									} else {
										CSingleton<DataManager>.Instance.m_TournamentType = 1;
									}
									
									CSingleton<DataManager>.Instance.m_RemainTournamentTime = N ["remain_time"].AsInt;
									CSingleton<DataManager>.Instance.m_TournamentJoinDate = N ["join_date"].Value;
									TournamentManager.Instance.Entrance ();
									
								});
							}
						} else {
							// A null reply or a network error clears the flag so the player can
							// tap again.
							m_BtnActives[m_Index] = false;
						}
					}, IdleGameManager.Instance.cpopup, false, true);
				}
			};


			// Without a player id, sign-in fills the id and name and clears the flag without
			// joining, so the next tap carries on.
			if (CSingleton<StringManager>.Instance.Compare(CSingleton<PlayerData>.Instance.id, string.Empty)) {
				CSingleton<GPGSManager>.Instance.SignIn(delegate(bool args) {
					CSingleton<PlayerData>.Instance.id = UnityEngine.Social.localUser.id ;
					CSingleton<PlayerData>.Instance.GName = UnityEngine.Social.localUser.userName;
					m_BtnActives[m_Index] = false;
				});
			} else if( CSingleton<StringManager>.Instance.Compare( CSingleton<DataManager>.Instance.m_CountryCodePath, string.Empty ) ) {
				// The flag stays clear while the country picker is open; the picker callback sets
				// it again and runs the join.
				m_BtnActives[m_Index] = false;
				CountryManager.Instance.Show(() => {
					m_BtnActives[m_Index] = true;
					EventObj();
				});
			} else {
				EventObj();
			}
		}
	}
}
