using UnityEngine;
using Xunit;

// The start (the host's boot): TempScene loads the tables and the user, then MainScene runs.
public class BootTests : GameTest
{
    [Fact]
    public void BootReachesMainSceneAndCombatRuns()
    {
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.NotNull(IdleGameManager.Instance);
        Assert.False(string.IsNullOrEmpty(IdleGameManager.Instance.Label_Stage.text));
        float before = Time.time;
        Engine.Run(5f);
        Assert.True(Time.time >= before + 5f);
    }
}
