/*
 * Checks what a first start and later starts keep: the save file, the start-up server calls, cloud
 * save and load, the offline reward, the language and sound options and the back key.
 * PauseAndRestart pauses the engine and reboots, so values set before it must come back after it.
 * NewId gives a test its own user id, so the posts, packs, blocks and cloud slots set on the
 * server stay within that test. ReturnAfterAnHour moves the offline time back 3600 seconds before
 * a restart to bring up the login reward window, and Shown reads that window's labels as numbers.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// Boot, saving, cloud save, offline reward, language, exit (the terms: nothing in this version opens them).
public class StartTests : GameTest
{
    static IdleGameManager Game => IdleGameManager.Instance;
    static CPopup Popup => IdleGameManager.Instance.cpopup;
    /// <summary>
    /// Unix seconds cast to int, for comparison with SavedTime and for writing to OffLineTime.
    /// </summary>
    static int Now => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    // The app goes to the background (saving), then starts again.
    static void PauseAndRestart() { Engine.Pause(true); Reboot(); }

    // A user id of this test's own, so the server's state for it is not shared with other tests.
    static string NewId() { Player.id = "start-" + Guid.NewGuid().ToString("N"); return Player.id; }

    // The option window's cloud load: its popup says the text of `key`, then OK.
    static void CloudLoad(string key)
    {
        // CloudLoad opens the option window and taps load. The half second lets the server's
        // answer arrive before the popup text is compared with the string for key.
        Tap("IdleGameManager.OpenOption");
        Tap("OptionManager.OnClickLoadBtn");
        Engine.Run(0.5f);
        Assert.Equal(StringManager.Instance.GetString(key), Popup._msg.text);
        Popup.OnClickOkBtn();
        Engine.Frame();
    }

    [Fact]
    public void FirstStartCreatesTheUserAndALaterStartRestoresIt()
    {
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Equal(1, (int)Player.SYSTEM_FLAG);
        Assert.Equal(1, (int)Player.KPower);
        Assert.Equal(0d, (double)Player.Gold);
        Assert.Equal(1, (int)Player.Stage);
        // The save is prefs.json in the engine's prefs folder; the test later deletes it to force
        // a new user.
        Assert.True(File.Exists(Path.Combine(Engine.PrefsFolder, "prefs.json")));

        Player.Gold = 777;
        PauseAndRestart();
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Equal(777d, (double)Player.Gold);

        // No save at all: a new user again.
        File.Delete(Path.Combine(Engine.PrefsFolder, "prefs.json"));
        // With prefs.json deleted, the reboot must start a new user: the flag is 1 again and gold
        // is 0.
        Reboot();
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Equal(1, (int)Player.SYSTEM_FLAG);
        Assert.Equal(0d, (double)Player.Gold);
    }

    [Fact]
    public void MainSessionStartSetsUpTheScreenAndRunsTheServerChain()
    {
        // Compared with 0, not with a saved count, so the start itself must throw nothing.
        Assert.Equal(0, Engine.ExceptionCount);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("inactive", Host.Show("IdleGameManager.m_PostNewIcon"));   // no unread post
        Assert.False(string.IsNullOrEmpty(Game.Label_Stage.text));

        // An unread post and a dia month pack bought today: the NEW icon and the pack's first-day 2600 dia.
        string id = NewId();
        Server.AddPost(id, 1, 100);
        Server.AddMonthlyPack(id, true);
        PauseAndRestart();
        Assert.Equal("active", Host.Show("IdleGameManager.m_PostNewIcon"));
        // The dia is 0 before the restart, so the 2600 comes from the first day of the month pack.
        Assert.Equal(2600, (int)Player.Dia);
        Assert.Contains("29", Host.Show("ServerBrigde.Label_Month2"));

        // The same day again: the pack is not paid twice.
        PauseAndRestart();
        // A second restart on the same day still shows 2600.
        Assert.Equal(2600, (int)Player.Dia);
        Assert.Equal(0, Engine.ExceptionCount);

        // A user the server flags: the game stops at the block popup.
        Server.BlockUser(NewId());
        // Play stops with a time scale of 0, and the block popup shows.
        PauseAndRestart();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("active", Host.Show("IdleGameManager.m_BlockPopup"));
    }

    [Fact]
    public void GoldStageAndLevelsAreKeptOverPauseAndANewBoot()
    {
        Player.Gold = 1000000;
        Tap("Knight.UP10");
        Player.Stage = 25;
        // UP10 raises the knight from level 1 to 11 and pays for it out of the million gold.
        Assert.Equal(11, (int)Player.KPower);
        double gold = Player.Gold;
        Assert.True(gold < 1000000);

        PauseAndRestart();
        Assert.Equal(gold, (double)Player.Gold);
        Assert.Equal(11, (int)Player.KPower);
        Assert.Equal(25, (int)Player.Stage);
        // SavedTime must be within 60 seconds of now.
        Assert.True(Math.Abs(Player.SavedTime - Now) < 60);   // the pause stamped the save time
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void OptionWindowSavesToTheCloudAndAnotherDeviceLoadsIt()
    {
        Player.Gold = 4242; Player.Stage = 33; Player.KPower = 9;
        Tap("IdleGameManager.OpenOption");
        Tap("OptionManager.OnClickSaveBtn");
        Engine.Run(0.5f);
        Assert.Equal("local_player", (string)Player.id);   // signed in first: not the shared "" slot
        Assert.Equal(StringManager.Instance.GetString("str_option_cloud_save"), Popup._msg.text);
        Popup.OnClickOkBtn();

        // A new save folder, the same player: the load restarts the game with the saved values.
        File.Delete(Path.Combine(Engine.PrefsFolder, "prefs.json"));
        Reboot();
        Assert.Equal(0d, (double)Player.Gold);
        CloudLoad("str_option_cloud_load");
        // The load moves to TempScene; UntilMainScene runs until the main scene is back with the
        // loaded values.
        Assert.Equal("TempScene", Application.loadedLevelName);
        Host.UntilMainScene();
        Assert.Equal(4242d, (double)Player.Gold);
        Assert.Equal(33, (int)Player.Stage);
        Assert.Equal(9, (int)Player.KPower);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void CloudLoadWithNothingSavedSaysSoAndChangesNothing()
    {
        NewId();
        Player.Gold = 55;
        // A new id has an empty cloud slot, so the gold of 55 and the scene stay as they were.
        CloudLoad("str_option_cloud_empty");
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Equal(55d, (double)Player.Gold);
    }

    // An hour away with the best stage at 100 and the current one at 1.
    static LoginManager ReturnAfterAnHour(bool autoAdvance)
    {
        Player.BestStage = 100; Player.Stage = 1; Player.LoginAutoActive = autoAdvance;
        // One hour before now, so the restart finds an absence of 3600 seconds.
        DataManager.Instance.OffLineTime = Now - 3600;
        PauseAndRestart();
        return (LoginManager)Host.Find("LoginManager");
    }

    /// <summary>
    /// Commas are removed before parsing, so "12,345" is read as 12345.
    /// </summary>
    static double Shown(string label) => double.Parse(Host.Show("LoginManager." + label).Replace(",", ""));

    [Fact]
    public void OfflineRewardIsShownAndOkGrantsIt()
    {
        LoginManager login = ReturnAfterAnHour(true);
        Assert.True(login.gameObject.activeSelf);
        // Auto-advance moves the stage from 1 to 74; the label shows the gain, 74 - 1 = 73.
        Assert.Equal(74, (int)Player.Stage);   // auto-advance moved the stage on
        Assert.Contains("+ (73)", Host.Show("LoginManager.m_StageLabel"));
        double gold = Shown("m_GoldLabel"), key = Shown("m_KeyLabel"), dia = Shown("m_DiaLabel");
        Assert.True(gold > 0 && key > 0 && dia > 0);

        Tap("LoginManager.OnClickOkButton");
        // The second OK closes the popup that follows the grant.
        Popup.OnClickOkBtn();
        Assert.False(login.gameObject.activeSelf);
        Assert.Equal(gold, (double)Player.Gold);
        Assert.Equal(key, (double)Player.Key);
        Assert.Equal(dia, (int)Player.Dia);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheAdDoublesTheOfflineReward()
    {
        ReturnAfterAnHour(true);
        double gold = Shown("m_GoldLabel"), key = Shown("m_KeyLabel"), dia = Shown("m_DiaLabel");
        Tap("LoginManager.OnClickShowAdButton");
        Popup.OnClickOkBtn();
        // The ad pays twice each shown amount.
        Assert.Equal(2 * gold, (double)Player.Gold);
        Assert.Equal(2 * key, (double)Player.Key);
        Assert.Equal(2 * dia, (int)Player.Dia);
    }

    [Fact]
    public void WithoutAutoAdvanceOnlyGoldIsEarnedAndTheToggleIsSaved()
    {
        ReturnAfterAnHour(false);
        Assert.Equal(1, (int)Player.Stage);
        // Without auto-advance the key and dia labels read "0", and only gold is earned.
        Assert.Equal("0", Host.Show("LoginManager.m_KeyLabel"));
        Assert.Equal("0", Host.Show("LoginManager.m_DiaLabel"));
        Assert.Equal("inactive", Host.Show("LoginManager.m_ActiveOnObj"));
        double gold = Shown("m_GoldLabel");
        Assert.True(gold > 0);
        Tap("LoginManager.OnClickOkButton");
        Popup.OnClickOkBtn();
        Assert.Equal(gold, (double)Player.Gold);

        Tap("LoginManager.OnClickActiveButton");
        Assert.Equal("active", Host.Show("LoginManager.m_ActiveOnObj"));
        Assert.Equal("inactive", Host.Show("LoginManager.m_ActiveOffObj"));
        PauseAndRestart();
        // The toggle turned on before the restart is read back as true.
        Assert.True(Player.LoginAutoActive);
    }

    [Fact]
    public void AShortAbsenceGivesNoReward()
    {
        Player.BestStage = 100; Player.Stage = 1;
        DataManager.Instance.OffLineTime = Now - 200;   // under the 5 minutes
        PauseAndRestart();
        // At 200 seconds away, under 300, the login window is never marked active and nothing is
        // paid.
        Assert.False(DataManager.Instance.m_LoginManagerActive);
        Assert.False(((LoginManager)Host.Find("LoginManager")).gameObject.activeSelf);
        Assert.Equal(1, (int)Player.Stage);
        Assert.Equal(0d, (double)Player.Gold);
    }

    [Fact]
    public void OptionWindowLanguageChangeAndSoundOffAreKept()
    {
        int english = (int)SystemLanguage.English, korean = (int)SystemLanguage.Korean;   // marks 2 and 10 of the window
        Tap("IdleGameManager.OpenOption");
        Tap("OptionManager.OnClickLanguageBtn");
        GameObject[] marks = LanguageManager.Instance.m_BackImgs;
        Assert.True(LanguageManager.Instance.gameObject.activeSelf);
        Assert.True(marks[2].activeSelf);
        Assert.False(marks[10].activeSelf);

        // The language already chosen: nothing asked. Another one, refused: nothing changes.
        Tap("LanguageManager.OnClickBtn", english.ToString());
        // Picking the language already in use opens no popup.
        Assert.False(Popup._isActive);
        Tap("LanguageManager.OnClickBtn", korean.ToString());
        Assert.True(Popup._isActive);
        Popup.OnClickNoBtn();
        Assert.Equal("English", Localization.language);
        // After No, both the localization and the language_idx preference keep English.
        Assert.Equal(english, (int)ObscuredPrefs.GetInt("language_idx"));

        Tap("LanguageManager.OnClickBtn", korean.ToString());
        Popup.OnClickYesBtn();
        // Yes switches the marks and stores Korean's index.
        Assert.True(marks[10].activeSelf);
        Assert.False(marks[2].activeSelf);
        Assert.Equal("Korean", Localization.language);
        Assert.Equal(korean, (int)ObscuredPrefs.GetInt("language_idx"));
        // One frame later the game restarts into TempScene.
        Engine.Frame();
        Assert.Equal("TempScene", Application.loadedLevelName);
        Host.UntilMainScene();
        Assert.Equal("MainScene", Application.loadedLevelName);

        Tap("IdleGameManager.OpenOption");
        Tap("OptionManager.OnClickSoundBtn");
        // The sound button turns mute on; the check after the restart expects it still on.
        Assert.True(SoundGM.Instance.m_Mute);
        PauseAndRestart();
        Assert.Equal("Korean", Localization.language);
        Assert.True(SoundGM.Instance.m_Mute);
        Tap("IdleGameManager.OpenOption");
        Tap("OptionManager.OnClickLanguageBtn");
        Tap("LanguageManager.OnClickBtn", english.ToString());
        // After the restart the prompt text comes from the Korean table.
        Assert.Equal("언어를 변경하시겠습니까? 게임을 다시 시작합니다.", Popup._msg.text);   // the Korean table's text
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void BackButtonOpensTheExitPopupAndCancelClosesIt()
    {
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("active", Host.Show("AppState.EXIT"));
        Tap("AppState.GameExitCancle");
        Assert.Equal("inactive", Host.Show("AppState.EXIT"));
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("active", Host.Show("AppState.EXIT"));
        // A second Escape while the exit popup is open closes it as Cancel does.
        Input.PressKey(KeyCode.Escape);   // back again: as cancel
        Engine.Frame();
        Assert.Equal("inactive", Host.Show("AppState.EXIT"));
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
