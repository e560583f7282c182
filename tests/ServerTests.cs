/*
 * Drives the running game against a local game server with taps and simulated time, and checks the
 * mailbox, the three dungeon doors, the personal and team tournaments and the store link. Shared
 * helpers set things up: Veteran writes a player past the tutorial and restarts, OpenDungeons
 * shows the tab, and Round sets a tournament window on the server. Each test reads
 * Engine.ExceptionCount first and ends with NoNewExceptions, so an exception thrown anywhere
 * during the test fails it. OtherPlayer posts form data straight to the server to act as a second
 * player. ServerOfflineTests starts without GAME_SERVER and checks the network-error popup, the
 * retry and the refused requests.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

// On the game server stand-in: mailbox, dungeons, personal and team tournaments, store link.
public class ServerTests : GameTest
{
    /// <summary>
    /// Expression-bodied, so every access asks the singleton again instead of holding an instance
    /// from before a Reboot.
    /// </summary>
    static DataManager Data => CSingleton<DataManager>.Instance;
    static CPopup Popup => IdleGameManager.Instance.cpopup;
    static string Text(string key) => CSingleton<StringManager>.Instance.GetString(key);
    /// <summary>
    /// Unix seconds in UTC; the tournament windows below are placed relative to this value.
    /// </summary>
    static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    // A player past the tutorial at stage 40 with level-50 heroes, signed in as `id` ("" = not yet).
    static void Veteran(string id)
    {
        // The tutorial step, both stage fields and all five power levels are set together, so the
        // dungeon tests can check that entering resets them and leaving puts back 40 and 50.
        Player.NewTuto = 16;
        Player.Stage = Player.BestStage = 40;
        Player.KPower = Player.SPower = Player.APower = Player.WPower = Player.DPower = 50;
        Player.id = id;
        // Saved before the reboot so the restarted game reads this player instead of the defaults
        // of a fresh start.
        PlayerPrefs.Save();
        Reboot();
    }

    // The dungeon tab (the menu's toggle shows its panel); `again` closes it first.
    static void OpenDungeons(bool again = false)
    {
        GameObject panel = ((Menu)Host.Find("Menu")).Dungeon;
        // Unity does nothing on SetActive(true) for an object that is already active, so turning
        // the panel off first makes a second visit enable it again.
        if (again) panel.SetActive(false);
        panel.SetActive(true);
        // One frame lets the activation take effect before a test reads or taps the cells.
        Engine.Frame();
    }

    // The operator's round of a tournament kind, open from a minute ago until `seconds` from now.
    static void Round(bool team, long seconds) => Server.SetTournamentSchedule(team, Now - 60, Now + seconds);

    // The round ends, then the app starts again.
    static void EndRoundAndRestart(bool team)
    {
        // A length of 0 makes the round end at Now, so after the restart the game finds it over
        // and shows the result window.
        Round(team, 0);
        PlayerPrefs.Save();
        Reboot();
        // Three seconds after the restart give the start-up server calls time to answer before a
        // test reads the result labels.
        Engine.Run(3f);
    }

    // Another player's app talking to the server.
    static string OtherPlayer(string path, params (string, string)[] form)
    {
        // The using statement disposes the client after this single call.
        using var http = new HttpClient();
        // ToDictionary throws on a repeated key, so each form field may appear only once. The two
        // .Result calls block until the reply body is read, so the server has already changed by
        // the time the caller continues.
        return http.PostAsync(Server.Url + "/" + path, new FormUrlEncodedContent(form.ToDictionary(f => f.Item1, f => f.Item2))).Result.Content.ReadAsStringAsync().Result;
    }

    // A tap that posts to the server, and its answer.
    static void Send(string target) { Tap(target); Engine.Run(0.5f); }
    /// <summary>
    /// OK and Yes each run one frame so the popup's button handler and what it starts are applied
    /// before the next assertion.
    /// </summary>
    static void Ok() { Popup.OnClickOkBtn(); Engine.Frame(); }
    static void Yes() { Popup.OnClickYesBtn(); Engine.Frame(); }

    /// <summary>
    /// Compares the count taken at the start of the test with the current count; on failure the
    /// message carries the text of the last exception.
    /// </summary>
    static void NoNewExceptions(int before) => Assert.True(before == Engine.ExceptionCount, Engine.LastException?.ToString());

    [Fact]
    public void MailboxListsTheServersMailAndGrantsEachOnce()
    {
        Player.id = "mail-1";
        // Post 1 holds 500 and post 2 holds 30; below, row 0 pays them as dia and row 1 as honor.
        Server.AddPost("mail-1", 1, 500);
        Server.AddPost("mail-1", 2, 30);
        int errors = Engine.ExceptionCount;
        Tap("IdleGameManager.OpenPost");
        Engine.Run(1f);
        Assert.Equal("Dia X 500", Host.Show("PostItemManager#0.m_TitleLabel"));
        Assert.EndsWith("[D - 30]", Host.Show("PostItemManager#0.m_GetTimeLabel"));
        // The lock object is hidden while the post can still be claimed.
        Assert.Equal("inactive", Host.Show("PostItemManager#0.m_ButtonLockObj"));

        Send("PostItemManager#0.OnClickReceiveBtn");
        Send("PostItemManager#0.OnClickReceiveBtn");          // a second tap before the list is redrawn
        // Two taps pay 500, not 1000, so the post is paid only once.
        Assert.Equal(500, (int)Player.Dia);
        Assert.Equal(Text("str_get_reward"), Popup._msg.text);
        Ok();
        // The lock now shows that row 0 has been claimed.
        Assert.Equal("active", Host.Show("PostItemManager#0.m_ButtonLockObj"));

        PlayerPrefs.Save();
        Reboot();                                            // the list comes from the server again
        Tap("IdleGameManager.OpenPost");
        Engine.Run(1f);
        // Row 0 is still locked after the restart, so the claimed state comes back in the server's
        // list and does not live only on screen.
        Assert.Equal("active", Host.Show("PostItemManager#0.m_ButtonLockObj"));
        Send("PostItemManager#1.OnClickReceiveBtn");
        Assert.Equal(30, (int)Player.Honor);
        // Dia is unchanged: the second post pays honor only.
        Assert.Equal(500, (int)Player.Dia);
        NoNewExceptions(errors);
    }

    [Fact]
    public void BangchiKingDungeonPaysMilestonesResumesAfterRestartAndPaysOnExit()
    {
        Veteran("dungeon-1");
        int errors = Engine.ExceptionCount;
        OpenDungeons();
        // Cell order on the tab: 0 is the king dungeon, 1 the personal tournament and 2 the team
        // tournament. The later tests tap the doors by these indexes.
        Assert.Equal(Text("str_dungeon_bangchiking"), Host.Show("DungeonCellManager#0.m_TitleLabel"));
        Assert.Equal(Text("str_dungeon_t_normal"), Host.Show("DungeonCellManager#1.m_TitleLabel"));
        Assert.Equal(Text("str_dungeon_t_team"), Host.Show("DungeonCellManager#2.m_TitleLabel"));

        Send("DungeonCellManager#0.OnClickEnterButton");
        Engine.Run(5f);
        // On entry the stage 40 is kept in BangchiStage and the level 50 in BKnight, and play goes
        // on with KPower at 1. The exit checks below expect both values back.
        Assert.True(Data.m_BangchiKingOpen);
        Assert.Equal(40, (int)Data.BangchiStage);
        Assert.Equal(50, (int)Data.BKnight);
        Assert.Equal(1, (int)Player.KPower);
        // The loop is capped at 300 simulated seconds, so a run that stalls fails on the next
        // assertion instead of looping forever.
        for (int t = 0; t < 300 && Player.Stage < 12; t++) Engine.Run(1f);   // ten stages cleared: 10 dia
        Assert.Equal(10, (int)Data.m_Local_Dia);
        Assert.Equal("10", Host.Show("BangchiGM.m_Dia"));
        int dia = Player.Dia;                                // kept until the exit

        PlayerPrefs.Save();
        Reboot();                                            // the dungeon goes on after a restart
        Assert.True(Data.m_BangchiKingOpen);
        // After the restart the dungeon is still open and its 10 unpaid dia are still shown.
        Assert.Equal(1, (int)Data.BangchiEnded);
        Assert.Equal("10", Host.Show("BangchiGM.m_Dia"));

        Host.Toggle("Menu.Tap_Upgrade", "BTN_UpgradeGroup", true);   // a menu tab in the dungeon asks to leave
        Assert.Equal(Text("str_dungeon_bangchi_exit"), Popup._msg.text);
        Yes();
        Engine.Run(5f);
        // The dia is paid only on exit: the balance read before the restart plus the 10 earned.
        Assert.Equal(dia + 10, (int)Player.Dia);
        Assert.Equal(40, (int)Player.Stage);
        Assert.Equal(50, (int)Player.KPower);
        Assert.Equal(Text("str_get_reward"), Popup._msg.text);
        Ok();
        Assert.False(Data.m_BangchiKingOpen);
        // The local counter goes back to 0, so a later entry starts counting from nothing.
        Assert.Equal(0, (int)Data.m_Local_Dia);
        NoNewExceptions(errors);
    }

    [Fact]
    public void PersonalTournamentJoinRankExitResultAndRewardOnce()
    {
        // With an empty id, the first tap on the tournament door has to sign in before anything
        // else.
        Veteran("");
        Round(false, 3600);
        int errors = Engine.ExceptionCount;
        OpenDungeons();
        Send("DungeonCellManager#1.OnClickEnterButton");     // signs in first
        Assert.NotEmpty((string)Player.id);                  // the signed-in player's id
        Send("DungeonCellManager#1.OnClickEnterButton");     // the same door then asks for the country
        Host.Toggle("CountryManager.OnClickCountry", "kr", true);
        // Choosing the country joins the round; 20 seconds cover the join request and the start of
        // play.
        Engine.Run(20f);
        Assert.True(Data.m_PlayingTournament);
        // The tournament plays with KPower at 1, as the dungeon does; the exit check below expects
        // 50 again.
        Assert.Equal(1, (int)Player.KPower);

        Tap("TournamentManager.OnClickRankButton");
        Engine.Run(1f);
        Assert.Equal("[A group]", Host.Show("TournamentPersonalRankManager.m_GroupLabel"));
        Assert.StartsWith("Ranking.", Host.Show("TournamentManager.m_TournamentRankLabel"));
        Send("TournamentPersonalRankManager.OnClickRefreshBtn");
        Tap("TournamentPersonalRankManager.OnClickExitBtn");
        // Yes confirms the prompt that the exit button opened.
        Yes();
        Engine.Run(5f);
        Assert.True(Data.m_ExitTournament);
        Assert.Equal(40, (int)Player.Stage);                 // the stats given when joining come back
        Assert.Equal(50, (int)Player.KPower);

        EndRoundAndRestart(false);                           // the result shows when the round is over
        // The time scale stays at 0 while the result window waits for a claim; the check after the
        // claim expects 1.
        Assert.Equal(0f, Time.timeScale);
        string group = Host.Show("TournamentPersonalResultManager.m_GroupLabel");
        Assert.StartsWith("[A" + Text("str_tournament_group") + "] Ranking.", group);
        // For example, a label ending in "Ranking.3" gives LastIndexOf('.') + 1 at the "3", so
        // rank is 3, and the reward table is looked up with that rank.
        int rank = int.Parse(group.Substring(group.LastIndexOf('.') + 1));
        var reward = GameDataManager.GetTournamentPersonalRewardByGroup(rank);
        // The label is formatted with "#,0", so a value of 1500 is compared as "1,500".
        Assert.Equal(reward["dia"].ToString("#,0"), Host.Show("TournamentPersonalResultManager.m_RewardDiaCntLabel"));

        Send("TournamentPersonalResultManager.OnClickAcquireBtn");
        // Veteran sets no dia or honor, so after one claim the balances equal the table's values
        // exactly.
        Assert.Equal(reward["dia"], (int)Player.Dia);
        Assert.Equal(reward["honor"], (int)Player.Honor);
        Ok();
        Engine.Run(5f);
        Assert.True(Data.m_GetTournamentReward);
        Assert.Equal(1f, Time.timeScale);

        Send("TournamentPersonalResultManager.OnClickAcquireBtn");   // claimed twice: the server refuses
        // The balance is unchanged, and the system-check popup shows the refusal.
        Assert.Equal(reward["dia"], (int)Player.Dia);
        Assert.Equal(Text("popup_msg_system_check"), Popup._msg.text);
        NoNewExceptions(errors);
    }

    [Fact]
    public void RankNeighboursShowTheRowsAboveAndDashesWhereNone()
    {
        Veteran("rank-1");
        // The country is set in advance, so this test has no country step to take after the enter
        // tap.
        Data.m_CountryCodePath = "de";
        Round(false, 3600);
        int errors = Engine.ExceptionCount;
        OpenDungeons();
        Send("DungeonCellManager#1.OnClickEnterButton");
        Engine.Run(5f);
        Player.Stage = 500;                                  // ahead of everyone: nobody above
        Tap("TournamentManager.OnClickRankButton");
        Engine.Run(1f);
        var rank = (TournamentPersonalRankManager)Host.Find("TournamentPersonalRankManager");
        Assert.Equal("Ranking.1", Host.Show("TournamentManager.m_TournamentRankLabel"));
        // Index 0 is the row above the player and index 1 is the player's own row. With nobody
        // above, row 0 shows "-" for both the id and the rank.
        Assert.Equal("-", Field<UILabel[]>(rank, "m_UserIdLabels")[0].text);
        Assert.Equal("-", Field<UILabel[]>(rank, "m_RankLabels")[0].text);
        Assert.Equal("rank-1", Field<UILabel[]>(rank, "m_UserIdLabels")[1].text);

        // The rival's join answers res 1, and the rival then reports stage 1000000, far above 500.
        // After the refresh the player drops to rank 2 and the rival fills row 0.
        Assert.Contains("\"res\":1", OtherPlayer("dungeon/personal_tournament/join_tournament.php", ("user_id", "rival"), ("nation", "jp")));
        OtherPlayer("dungeon/personal_tournament/rank/rank.php", ("user_id", "rival"), ("stage", "1000000"));
        Send("TournamentPersonalRankManager.OnClickRefreshBtn");
        Assert.Equal("Ranking.2", Host.Show("TournamentManager.m_TournamentRankLabel"));
        Assert.Equal("rival", Field<UILabel[]>(rank, "m_UserIdLabels")[0].text);
        Assert.Equal("Ranking_11_50", Field<UISprite[]>(rank, "m_RankSprite")[0].spriteName);
        Assert.Equal("Ranking_51_100", Field<UISprite[]>(rank, "m_RankSprite")[1].spriteName);
        NoNewExceptions(errors);
    }

    [Fact]
    public void JoinRefusedForABlockedUserOrOneAlreadyInARound()
    {
        Veteran("blocked-1");
        Data.m_CountryCodePath = "kr";
        // The block is set on the server before the tap, so the join request itself is refused.
        Server.BlockUser("blocked-1");
        OpenDungeons();
        Send("DungeonCellManager#1.OnClickEnterButton");
        Assert.False(Data.m_PlayingTournament);
        Assert.Equal(Text("popup_msg_system_check"), Popup._msg.text);
        // The error popup stops play with a time scale of 0.
        Assert.Equal(0f, Time.timeScale);

        Veteran("twice-1");                                  // already in today's team round (from another device)
        Data.m_CountryCodePath = "kr";
        Round(true, 3600);
        // The HTTP join for the same id happens first, so the game's own join through the door is
        // the second one in this round.
        Assert.Contains("\"res\":1", OtherPlayer("dungeon/team/join_tournament.php", ("user_id", "twice-1"), ("nation", "kr")));
        OpenDungeons();
        Send("DungeonCellManager#1.OnClickEnterButton");
        Engine.Run(5f);
        Assert.False(Data.m_PlayingTournament);
        // The stage is still 40, so the refused join never put in the tournament's starting
        // values.
        Assert.Equal(40, (int)Player.Stage);
    }

    [Fact]
    public void TeamTournamentRankGroupRankResultAndRewardOnce()
    {
        Veteran("team-1");
        Round(true, 3600);
        int errors = Engine.ExceptionCount;
        OpenDungeons();
        Send("DungeonCellManager#2.OnClickEnterButton");
        Assert.True(Host.Find("CountryManager").gameObject.activeSelf);   // the country comes first
        Host.Toggle("CountryManager.OnClickCountry", "us", true);
        Engine.Run(20f);
        Assert.Equal(2, (int)Data.m_TournamentType);
        Assert.True(Data.m_PlayingTournament);

        Tap("TournamentManager.OnClickRankButton");
        Engine.Run(1f);
        string team = Host.Show("TournamentTeamRankManager.m_GroupLabel");
        // Any team number is accepted after the country's team name. The label is kept in team for
        // the result check after the round ends.
        Assert.Matches(@"^\[A group\] America Team \d+$", team);
        Tap("TournamentTeamRankCellManager.OnClickFindButton");   // a team's members
        Engine.Run(1f);
        // The Find button opens a team's member list, with a group label and each member's stage.
        Assert.Matches(@"^\[A group\] \w+ Team \d+$", Host.Show("TournamentTeamRankByGroupManager.m_GroupLabel"));
        Assert.Matches(@"^Stage \d+$", Host.Show("TournamentTeamRankByGroupCellManager.m_StageLabel"));

        EndRoundAndRestart(true);
        // The result line repeats the label from the rank window, followed by the player's rank.
        Assert.StartsWith(team + " / Ranking.", Host.Show("TournamentTeamResultManager.m_GroupLabel"));
        Assert.StartsWith("team-1 / Ranking.", Host.Show("TournamentTeamResultManager.m_UserIdLabel"));
        string shown = Host.Show("TournamentTeamResultManager.m_RewardDiaCntLabel");
        Send("TournamentTeamResultManager.OnClickAcquireBtn");
        // Both sides use "#,0". The veteran starts with no dia, so the balance after one claim
        // must read exactly like the reward label.
        Assert.Equal(shown, ((int)Player.Dia).ToString("#,0"));
        Ok();
        Engine.Run(5f);
        // After OK the stage is back at 40 and the tournament flag is cleared.
        Assert.Equal(40, (int)Player.Stage);
        Assert.False(Data.m_PlayingTournament);
        Send("TournamentTeamResultManager.OnClickAcquireBtn");
        // A second claim leaves the balance as it was.
        Assert.Equal(shown, ((int)Player.Dia).ToString("#,0"));
        NoNewExceptions(errors);
    }

    [Fact]
    public void UpgradeButtonOpensTheStoreLinkFromTheServer()
    {
        int errors = Engine.ExceptionCount;
        Send("Notice.BtnTupgrade");
        Assert.NotNull(Application.LastOpenedUrl);           // the server's answer: offline nothing opens
        NoNewExceptions(errors);
    }

    /// <summary>
    /// Reads a non-public instance field by reflection. A wrong name makes GetField return null,
    /// and the GetValue call then throws.
    /// </summary>
    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
}

// Without GAME_SERVER the game's requests fail: the first start waits, later requests show the network error.
public class ServerOfflineTests : GameTest
{
    /// <summary>
    /// The base constructor's online flag is false, so the game starts with no server address set.
    /// </summary>
    public ServerOfflineTests() : base(online: false) { }

    [Fact]
    public void WithoutTheServerRequestsEndInTheNetworkErrorPopup()
    {
        Assert.Equal("TempScene", Application.loadedLevelName);   // a new user needs the server's time
        CPopup loading = (CPopup)Host.Find("CPopup");
        Assert.Equal(CSingleton<StringManager>.Instance.GetString("popup_msg_network_error"), loading._msg.text);
        // Setting GAME_SERVER before pressing OK lets the retry reach the server and finish
        // loading.
        Environment.SetEnvironmentVariable("GAME_SERVER", Server.Url);
        loading.OnClickOkBtn();                                      // OK tries again
        Host.UntilMainScene();
        Assert.Equal("MainScene", Application.loadedLevelName);

        // Passing null removes the variable, so later requests have no server to reach.
        Environment.SetEnvironmentVariable("GAME_SERVER", null);   // the server is unreachable
        int errors = Engine.ExceptionCount;
        // The last URL opened is remembered, so the test can show that the upgrade tap opens
        // nothing new.
        string opened = Application.LastOpenedUrl;
        Tap("Notice.BtnTupgrade");
        Engine.Run(0.5f);
        CPopup popup = IdleGameManager.Instance.cpopup;
        Assert.Equal(CSingleton<StringManager>.Instance.GetString("popup_msg_network_error"), popup._msg.text);
        Assert.Equal(opened, Application.LastOpenedUrl);
        popup.OnClickOkBtn();

        Host.Find("AdsManager").gameObject.SetActive(true);   // no version answer: no ad, no dia
        Tap("AdsCellManager#0.OnClickPlayButton");
        Engine.Run(1f);
        // The user is new and has no dia, so 0 means the ad paid nothing.
        Assert.Equal(0, (int)CSingleton<PlayerData>.Instance.Dia);
        Assert.True(popup._isActive);
        Assert.Equal(CSingleton<StringManager>.Instance.GetString("popup_msg_network_error"), popup._msg.text);
        Assert.True(errors == Engine.ExceptionCount, Engine.LastException?.ToString());
    }
}
