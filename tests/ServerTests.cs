using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ServerTests : GameTest
{
    readonly ITestOutputHelper o;
    public ServerTests(ITestOutputHelper o) { this.o = o; }
    static DataManager Data => CSingleton<DataManager>.Instance;
    static CPopup Popup => IdleGameManager.Instance.cpopup;
    void E(string s, int errors) => o.WriteLine(s + " errors " + (Engine.ExceptionCount - errors) + " " + (Engine.ExceptionCount > errors ? Engine.LastException?.ToString() : ""));

    static void OpenDungeons(bool reopen = false)
    {
        var d = ((Menu)Host.Find("Menu")).Dungeon;
        if (reopen) d.SetActive(false);
        d.SetActive(true);
        Engine.Frame();
    }

    [Fact]
    public void Explore()
    {
        Player.NewTuto = 16; Player.Stage = 40; Player.BestStage = 40; Player.KPower = 50; Player.SPower = Player.APower = Player.WPower = Player.DPower = 50;
        PlayerPrefs.Save(); Reboot();
        int errors = Engine.ExceptionCount;
        OpenDungeons();
        Tap("DungeonCellManager#1.OnClickEnterButton");
        E($"id={Player.id} country={Host.Find("CountryManager").gameObject.activeSelf}", errors);
        OpenDungeons(true);
        Tap("DungeonCellManager#1.OnClickEnterButton");
        E($"id={Player.id} country={Host.Find("CountryManager").gameObject.activeSelf}", errors);
        Host.Toggle("CountryManager.OnClickCountry", "kr", true);
        Engine.Run(6f);
        E($"type={Data.m_TournamentType} playing={Data.m_PlayingTournament} remain={Data.m_RemainTournamentTime} join={Data.m_TournamentJoinDate} stage={Player.Stage} K={Player.KPower} rank={Host.Show("TournamentManager.m_TournamentRankLabel")} time={Host.Show("TournamentManager.m_TournamentRemainTime")}", errors);
        Engine.Run(30f);
        Tap("TournamentManager.OnClickRankButton"); Engine.Run(1f);
        E($"stage={Player.Stage} group={Host.Show("TournamentPersonalRankManager.m_GroupLabel")} timer={Host.Show("TournamentPersonalRankManager.m_TimerLabel")} rank={Host.Show("TournamentManager.m_TournamentRankLabel")}", errors);
        foreach (var c in Engine.AllComponents()) if (c is TournamentPersonalRankCellManager) o.WriteLine("cell " + c.gameObject.name);
        Tap("TournamentPersonalRankManager.OnClickRefreshBtn");
        Tap("TournamentPersonalRankManager.OnClickRewardBtn");
        E("reward list " + Host.Show("TournamentPersonalReawrdManager.m_TitleLabel"), errors);
        Tap("TournamentPersonalRankManager.OnClickExitBtn");
        o.WriteLine("popup " + Popup._msg.text);
        Popup.OnClickYesBtn(); Engine.Run(6f);
        E($"exit: playing={Data.m_PlayingTournament} exited={Data.m_ExitTournament} stage={Player.Stage} K={Player.KPower}", errors);
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        Server.SetTournamentSchedule(false, now - 3600, now);
        PlayerPrefs.Save(); Reboot();
        E($"reboot: type={Data.m_TournamentType} playing={Data.m_PlayingTournament} exited={Data.m_ExitTournament} remain={Data.m_RemainTournamentTime} ts={Time.timeScale}", errors);
        Engine.Run(3f);
        E($"result: {Host.Show("TournamentPersonalResultManager.m_GroupLabel")} {Host.Show("TournamentPersonalResultManager.m_UserIdLabel")} {Host.Show("TournamentPersonalResultManager.m_StageLabel")} dia {Host.Show("TournamentPersonalResultManager.m_RewardDiaCntLabel")} honor {Host.Show("TournamentPersonalResultManager.m_RewardHonorCntLabel")} ts={Time.timeScale}", errors);
        int dia = Player.Dia;
        Tap("TournamentPersonalResultManager.OnClickAcquireBtn"); Engine.Frame();
        E($"claim: dia {dia}->{Player.Dia} honor={Player.Honor} popup={Popup._msg.text}", errors);
        Popup.OnClickOkBtn(); Engine.Run(6f);
        E($"after: reward={Data.m_GetTournamentReward} remain={Data.m_RemainTournamentTime} playing={Data.m_PlayingTournament} ts={Time.timeScale} stage={Player.Stage}", errors);
        Tap("TournamentPersonalResultManager.OnClickAcquireBtn"); Engine.Frame();
        E($"claim2: dia {Player.Dia} popup={Popup._msg.text}", errors);
    }
}
