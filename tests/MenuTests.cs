using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static void T(string t) { int e = Engine.ExceptionCount; try { Tap(t); } catch (Exception x) { Console.WriteLine("PROBE " + t + " threw " + (x.InnerException ?? x)); } Console.WriteLine("PROBE " + t + " exc+" + (Engine.ExceptionCount - e)); }
    [Fact]
    public void Probe()
    {
        Console.WriteLine("PROBE boot exceptions " + Engine.ExceptionCount);
        T("Menu.CharInfoOpen");
        Console.WriteLine("PROBE armor0 " + CharacterInfoManager.Instance.m_ArmorList[0].spriteName + " sword0 " + CharacterInfoManager.Instance.m_SwordList[0].spriteName);
        Console.WriteLine("PROBE career " + Host.Show("CharacterCareerManager.m_BestStageLabel") + " / " + Host.Show("CharacterCareerManager.m_TotalWorkLabel")+ " / " + Host.Show("CharacterCareerManager.m_IncreaseGold"));
        Host.Toggle("CharacterCareerManager.OnChangeValue", "1", true);
        Console.WriteLine("PROBE careerinfo " + Host.Show("CharacterCareerManager.m_TotalAttack") + " / " + Host.Show("CharacterCareerManager.m_CriRate"));
        foreach (var t in "Detail.Kdetail_1 DetailPet.KDetailPet IdleGameManager.OnClickAccDetail IdleGameManager.OnClickAncientDetail IdleGameManager.OnClickLegendDetail IdleGameManager.OpenBook IdleGameManager.OpenOption IdleGameManager.OpenMission IdleGameManager.OpenRoulette IdleGameManager.OpenStoryBook IdleGameManager.OpenRebirth IdleGameManager.OpenAccessory IdleGameManager.OpenMaterial IdleGameManager.OpenPetShop IdleGameManager.OnClickAncientRelic IdleGameManager.OnClickLegendRelic IdleGameManager.OpenCloset IdleGameManager.OpenPost IdleGameManager.ShowTournamentPersonalRewardList IdleGameManager.ShowTournamentTeamRewardList IdleGameManager.ShowTournamentPersonalRankList IdleGameManager.ShowTournamentTeamRankList IdleGameManager.ShowTournamentPersonalResult IdleGameManager.ShowTournamentTeamResult IdleGameManager.ShowTournamenetTeamRankByGroup Menu.Btn_Nodia_On Menu.Btn_Nodia_GoShop".Split(' '))
            T(t);
        Player.BestStage = 2500; Player.Stage = 2500; Player.SpecialState = 0x10; Player.KPet = Player.SPet = Player.APet = Player.WPet = Player.DPet = 1;
        foreach (var t in "IdleGameManager.OpenRoulette IdleGameManager.OpenRebirth IdleGameManager.OpenAccessory IdleGameManager.OpenPetShop IdleGameManager.OnClickAncientRelic IdleGameManager.OnClickLegendRelic".Split(' '))
            T(t);
        Engine.Run(3f);
        Console.WriteLine("PROBE end exceptions " + Engine.ExceptionCount);
    }
}
