using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CombatTests : GameTest
{
    readonly ITestOutputHelper o;
    public CombatTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Probe()
    {
        Engine.Reset(); Engine.LoadFirstScene("TempScene");
        for (int i = 0; i < 700; i++) { Engine.Frame(); var k = Enemy.Instance?.knight; o.WriteLine($"{i} {Application.loadedLevelName} {k?.gameObject.activeSelf} {k?.name}"); if (i > 5 && k != null && !k.gameObject.activeSelf) break; }
        var p = Player;
        o.WriteLine($"ts={Time.timeScale} tuto={p.NewTuto} tuto0={p.Tuto} stage={p.Stage} gold={p.Gold} dia={p.Dia} exc={Engine.ExceptionCount}");
        for (Transform t = Enemy.Instance.knight.transform; t != null; t = t.parent) o.WriteLine($"{t.name} self={t.gameObject.activeSelf}");
        foreach (var k in UnityEngine.Object.FindObjectsOfType<Knight>()) o.WriteLine("knight " + k.name);
        p.NewTuto = 16; PlayerPrefs.Save(); Reboot(); p = Player;
        for (int i = 0; i < 12; i++) { Engine.Run(10f);
        o.WriteLine($"t={Time.time} ts={Time.timeScale} tuto={p.NewTuto} stage={p.Stage} gold={p.Gold} dia={p.Dia} hp={Host.Show("Enemy.EHealth")} e={Host.Show("Enemy.EnemyLive")} af={Host.Show("Enemy.EnemyAF")} mv={Host.Show("Enemy.m_MoveFlag")} kl={Host.Show("Knight.LiveFlag")} ka={Host.Show("Knight.Attackfalg")} kact={Enemy.Instance.knight.gameObject.activeInHierarchy} ap={Host.Show("Knight.AttackPower")} exc={Engine.ExceptionCount} {Engine.LastException?.Message}"); }
        o.WriteLine($"ts={Time.timeScale} tuto={p.NewTuto} stage={p.Stage} gold={p.Gold} dia={p.Dia} exc={Engine.ExceptionCount} {Engine.LastException}");
    }
}
