using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game as the host does, on a fresh save folder, with the game server stand-in on loopback.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// One server serves the whole test run; it starts when the type is first used.
    /// </summary>
    protected static readonly GameServerStandIn Server = GameServerStandIn.Start();
    /// <summary>
    /// Each test instance gets a new save folder, so no save leaks into another test.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "idle-prefs-" + Guid.NewGuid().ToString("N"));

    protected GameTest(bool online = true)
    {
        Directory.CreateDirectory(prefs);
        Engine.PrefsFolder = prefs;
        // Null removes the variable, so offline tests boot without a server.
        Environment.SetEnvironmentVariable("GAME_SERVER", online ? Server.Url : null);
        Host.Boot();
    }

    protected static PlayerData Player => CSingleton<PlayerData>.Instance;

    // A new boot on the same save, as the next start of the app.
    protected static void Reboot() => Host.Boot();

    protected static void Tap(string target, string button = null) => Host.Tap(target, button);

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        try { Directory.Delete(prefs, true); } catch (IOException) { }
    }
}
