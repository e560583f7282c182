using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StartExplore : GameTest
{
    readonly ITestOutputHelper o;
    public StartExplore(ITestOutputHelper o) { this.o = o; }
    int n;
    void Step(string what) { o.WriteLine(what + " exc+" + (Engine.ExceptionCount - n) + (Engine.ExceptionCount > n ? " " + Engine.LastException : "")); n = Engine.ExceptionCount; }
    static GameObject Field(object c, string name) => (GameObject)c.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(c);

    [Fact]
    public void Explore()
    {
        n = Engine.ExceptionCount;
        // A8
        Tap("AppState.GameExitCancle"); Step("cancel");
        o.WriteLine("exit " + Host.Show("AppState.EXIT"));
        // A6
        var lang = LanguageManager.Instance;
        o.WriteLine("lang " + (lang != null) + " active " + lang?.gameObject.activeSelf + " L " + Localization.language);
        Tap("LanguageManager.Show"); Step("show");
        lang.OnClickBtn(new GameObject(((int)SystemLanguage.Korean).ToString())); Engine.Frame(); Step("click");
        o.WriteLine("popup " + IdleGameManager.Instance.cpopup._isActive + " " + IdleGameManager.Instance.cpopup._msg.text);
        IdleGameManager.Instance.cpopup.OnClickYesBtn(); Step("yes");
        for (int i = 0; i < 600 && Application.loadedLevelName != "MainScene"; i++) Engine.Frame();
        o.WriteLine("scene " + Application.loadedLevelName + " L " + Localization.language + " idx " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("language_idx")); Engine.Run(1f); Step("reload");
        Input.PressKey(KeyCode.Escape); Engine.Frame(); Step("esc");
        o.WriteLine("exit " + Host.Show("AppState.EXIT"));
        Tap("AppState.GameExitCancle"); Step("cancel");
        o.WriteLine("exit " + Host.Show("AppState.EXIT"));
        Input.PressKey(KeyCode.Escape); Engine.Frame(); Step("esc");
        o.WriteLine("exit " + Host.Show("AppState.EXIT"));
    }
}
