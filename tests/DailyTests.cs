using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DailyExplore : GameTest
{
    readonly ITestOutputHelper o;
    public DailyExplore(ITestOutputHelper o) { this.o = o; }
    void L(string s) { o.WriteLine(s + " | ex " + Engine.ExceptionCount + " " + Engine.LastException); }
    [Fact]
    public void Explore()
    {
        var p = Player;
        L($"attendLV {(int)p.AttendLV} date {(int)p.AttendDate} bokgi {(int)p.BokgiCnt} saved '{p.SavedDate}' get {(int)p.Get} av {(int)p.AttendValue} sacc {(int)p.Saccrue} login {(bool)p.LoginFlag} newtuto {(int)p.NewTuto} tuto {(int)p.Tuto} stage {(int)p.Stage} sword {(int)TipGm.Instance.SwordCount()}");
        L("special active " + SpecialAttendManager.Instance?.gameObject.activeSelf + " mission " + ObscuredPrefs.GetString("MissionData"));
        L("weektime " + (int)p.WeekMissionTime + " now " + CSingleton<ServerSource>.Instance.GetCurrentTime() + " nextmon " + (int)CSingleton<DataManager>.Instance.m_NextMondayTime);
    }
}
