/*
 * Each test builds a save through Veteran, which writes PlayerData fields, saves PlayerPrefs and
 * reboots. It then steps game time with Engine.Run or RunUntil and taps UI targets named
 * "Object.Member". Assertions read Player fields, shown UI state and the Enemy singleton's knight.
 * Most tests end by checking that Engine.ExceptionCount has not moved since the count taken after
 * boot. Persistence is checked by saving PlayerPrefs and rebooting mid-test, then reading the
 * restored values.
 */
using System;
using UnityEngine;
using Xunit;

// Idle combat, hero level-ups, unlocks, skills, team skills, revive, rebirth.
public class CombatTests : GameTest
{
    /// <summary>
    /// Shorthand for the Enemy singleton; its knight field is the hero whose costs, health, skill
    /// bar and lock flag these tests inspect.
    /// </summary>
    static Enemy En => Enemy.Instance;

    // A player past the tutorial (its popups stop the game's time), with all five heroes when `all`.
    // Returns the engine's exception count after the boot.
    static int Veteran(int stage = 1, int kPower = 1, double gold = 0, int dia = 0, bool all = true)
    {
        // Fields set on p reach the new boot because PlayerPrefs.Save runs before Reboot below.
        PlayerData p = Player;
        p.NewTuto = 16;
        p.Stage = stage;
        // BestStage is kept equal to Stage, so the booted save never has a best stage below its
        // current one.
        p.BestStage = stage;
        p.KPower = kPower;
        // With all false, the other four levels stay as the save holds them; the unlock test
        // expects SPower to be 0 then.
        if (all) p.SPower = p.APower = p.WPower = p.DPower = 1;
        p.Gold = gold;
        // SetDia is given a change rather than a total, so passing the difference lands on exactly
        // dia. For example, 30 held and dia 5 gives SetDia(-25), leaving 5.
        p.SetDia(dia - p.Dia);
        PlayerPrefs.Save();
        Reboot();
        // Taken after the boot, so exceptions raised by the boot or earlier tests do not count
        // against the caller.
        return Engine.ExceptionCount;
    }

    // Steps game time until the condition holds (at most `seconds`).
    static bool RunUntil(Func<bool> done, float seconds)
    {
        // The condition is checked before each 1-second step, so at most `seconds` steps run, and
        // a condition already true runs none.
        for (float t = 0; t < seconds && !done(); t += 1f) Engine.Run(1f);
        // The loop can stop on the time limit with the condition unmet, so it is checked once
        // more; false lets the caller's Assert.True fail.
        return done();
    }

    [Fact]
    public void IdleCombatKillsMonstersDropsGoldAndAdvancesStages()
    {
        int errors = Veteran(all: false);
        // Read right after the boot, before any time is stepped.
        Assert.Equal("Stage 1", IdleGameManager.Instance.Label_Stage.text);
        Assert.True(RunUntil(() => Player.Stage >= 3, 120f));
        Assert.True(Player.Gold > 0);
        Assert.Equal(Engine.ExceptionCount, errors);
    }

    [Fact]
    public void BossStageGivesKeysAndPartyWipeResetsTheStage()
    {
        // A level-300 knight is expected to beat the stage-10 boss within the 120 s limit.
        Veteran(stage: 10, kPower: 300, all: false);
        // Keys are read before the fight, so the comparison sees only the boss reward.
        double keys = Player.Key;
        Assert.True(RunUntil(() => Player.Stage == 11, 120f));
        Assert.True(Player.Key > keys);
        Assert.Equal(1, (int)Player.KillBossMonster);

        Veteran(stage: 25, kPower: 1, all: false);   // a lone level-1 knight against stage 25
        // The first wait ends at the knight's death. The second needs both the drop to stage 21
        // and the knight alive again within 30 s.
        Assert.True(RunUntil(() => !En.knight.LiveFlag, 300f));
        Assert.True(RunUntil(() => Player.Stage == 21 && En.knight.LiveFlag, 30f));
    }

    [Fact]
    public void LevelUpEachHeroWithGold()
    {
        // 1e20 gold keeps every one of the 20 taps affordable.
        int errors = Veteran(gold: 1e20);
        Knight k = En.knight;
        // One hero's total for UP1, UP10, UP100 and UP1000 in turn. Each call starts one level
        // above the last total (1, then 2, 12 and 112), with the count as the third argument,
        // ending at level 1112.
        double cost = k.returnCost(1, "K") + k.returnCost(2, "K", 10) + k.returnCost(12, "K", 100) + k.returnCost(112, "K", 1000);
        foreach (string hero in new[] { "Knight", "Assassin", "Archer", "Wizard", "Doctor" })
            foreach (string up in new[] { "UP1", "UP10", "UP100", "UP1000" }) Tap(hero + "." + up);
        // Compared as a ratio to 9 decimal places, since at 1e20 doubles carry no exact gold
        // value. The five heroes are assumed to cost what the knight does.
        Assert.Equal(1, (1e20 - 5 * cost) / Player.Gold, 9);
        Assert.Equal(1112, (int)Player.KPower);
        Assert.Equal(1112, (int)Player.SPower);
        Assert.Equal(1112, (int)Player.APower);
        Assert.Equal(1112, (int)Player.WPower);
        Assert.Equal(1112, (int)Player.DPower);
        Assert.Equal(Engine.ExceptionCount, errors);
    }

    [Fact]
    public void GoldCostFormulaAndNotEnoughGold()
    {
        Veteran(gold: 5);
        Knight k = En.knight;
        // Level 1 gives 4.5 × 5 × 1.03 − 17 = 6.175, which rounds to 6, the cost the tap below is
        // refused at.
        Assert.Equal(Math.Round(4.5 * 5 * Math.Pow(1.03, 1) - 17), (double)k.returnCost(1, "K"));
        double ten = 0;
        for (int i = 0; i < 10; i++) ten += 4.5 * 5 * Math.Pow(1.03, 20 + i) - 17;
        // A count of 10 sums the unrounded terms for levels 20 to 29 and rounds once.
        Assert.Equal(Math.Round(ten), (double)k.returnCost(20, "K", 10));

        Tap("Knight.Btn_UpgradPower");   // costs 6, 5 held: nothing happens
        Assert.Equal(1, (int)Player.KPower);
        Assert.Equal(5, (double)Player.Gold);
        // Exactly the cost, so the level-up must leave 0 gold.
        Player.Gold = 6;
        Tap("Knight.Btn_UpgradPower");
        Assert.Equal(2, (int)Player.KPower);
        Assert.Equal(0, (double)Player.Gold);
        Assert.Equal("inactive", Host.Show("Knight.OBJ10"));   // x10 shown only when affordable
    }

    [Fact]
    public void AllHeroesAtOnceAndAutoLevelUp()
    {
        Veteran(gold: 1e9);
        Tap("UpgradeGM.Btn_AllLv10Up");
        // One second lets the tap apply; every hero goes from level 1 to 11.
        Engine.Run(1f);
        Assert.Equal(11, (int)Player.KPower);
        Assert.Equal(11, (int)Player.DPower);

        // One auto level-up item.
        Player.ItemCnt6 = 1;
        Player.KPower = 5;   // the lowest hero is levelled first
        Tap("Item.UseItem6");
        // After 1.5 s only the knight, at 5 the lowest, has gained a level.
        Engine.Run(1.5f);
        Assert.Equal(6, (int)Player.KPower);
        Assert.Equal(11, (int)Player.SPower);
        Tap("Knight.Btn_UpLock");   // locked out: the next lowest goes up instead
        Engine.Run(1f);
        Assert.Equal(6, (int)Player.KPower);
        Assert.Equal(12, (int)Player.SPower);
    }

    [Fact]
    public void UnlockHeroesAtStageTenAndLockOneOutOfLevelUps()
    {
        // Starts at stage 9 with only the knight; reaching stage 10 unlocks the others.
        Veteran(stage: 9, kPower: 300, all: false);
        Assert.Equal(0, (int)Player.SPower);
        Assert.True(RunUntil(() => Player.SPower > 0, 120f));
        // DPower is also 1 after the unlock.
        Assert.Equal(1, (int)Player.DPower);

        Player.Gold = 1e9;
        Tap("Knight.Btn_UpLock");
        // The lock is kept in ObscuredPrefs under KUpLock.
        Assert.Equal(1, ObscuredPrefs("KUpLock"));
        Tap("Knight.UP10");
        // UP10 on the locked knight leaves his level at 300 even with 1e9 gold.
        Assert.Equal(300, (int)Player.KPower);
        PlayerPrefs.Save();
        Reboot();
        // After the reboot the flag reads false; the next tap turns it on and stores 2 under
        // KUpLock.
        Assert.False((bool)En.knight.UpLockFlag);
        Tap("Knight.Btn_UpLock");
        Assert.True((bool)En.knight.UpLockFlag);
        Assert.Equal(2, ObscuredPrefs("KUpLock"));
    }

    [Fact]
    public void HeroSkillManualAndAutoAndPetSkill()
    {
        int errors = Veteran(all: false);
        // Reads the shown SKillFlag as text, where "True" means the gauge is full.
        Func<bool> charged = () => Host.Show("Knight.SKillFlag") == "True";
        Assert.True(RunUntil(charged, 120f));
        Tap("Knight.BTN_SkillAttack");
        Assert.False(charged());
        // Three seconds after the cast, the bar must be drained to 0.
        Engine.Run(3f);
        Assert.Equal(0f, En.knight.SKillBar.fillAmount);

        Player.ItemCnt2 = 1;
        Tap("Item.UseItem2");   // auto skill: a full gauge casts at once
        Assert.True((bool)Item.Instance.m_AutoSkillFlag);
        // With auto skill on, a full gauge is cast at once, so the shown flag never stays "True"
        // through 60 s.
        Assert.False(RunUntil(charged, 60f));

        Assert.Equal(Engine.ExceptionCount, errors);

        Player.KPet = 1;
        Player.AutoFlagK = false;
        Player.KPetSkillTime = 170f;   // the saved pet cooldown: 10 s of 180 left
        PlayerPrefs.Save();
        Reboot();
        // The count is taken again after this reboot.
        errors = Engine.ExceptionCount;
        Tap("Knight.Btn_PeTSkill");   // still cooling down
        // TeamShield stays 0 after the refused tap and becomes 1 when the pet skill is cast.
        Assert.Equal(0, (int)Player.TeamShield);
        // Eleven seconds cover the 10 s of cooldown left.
        Engine.Run(11f);
        Tap("Knight.Btn_PeTSkill");
        Assert.Equal(1, (int)Player.TeamShield);
        Engine.Run(10f);                  // a restart during the 40 s skill resumes what is left of it
        PlayerPrefs.Save();
        Reboot();
        Engine.Run(5f);
        // 40 s less 10 s before and 5 s after the reboot leaves about 25; the range allows for
        // time lost around the reboot.
        Assert.InRange((float)Player.KSkillTimer, 20f, 26f);
        Tap("Knight.Btn_PetFlag");
        // The pet auto flag, cleared before the first reboot, is turned on by the tap.
        Assert.True((bool)Player.AutoFlagK);
        Assert.Equal(Engine.ExceptionCount, errors);
    }

    [Fact]
    public void TeamSkillsAndTheirSavedCooldowns()
    {
        int errors = Veteran(all: false);
        Tap("TeamSkillGM.TeamSkill_1");
        Engine.Run(100f);
        float left = Player.TStime1;
        // 100 s after the cast, the cooldown must read between 700 and 850.
        Assert.InRange(left, 700f, 850f);
        Tap("TeamSkillGM.TeamSkill_1");   // cooldown not over: it goes on, not back to 900
        // The repeat tap must not raise the timer above the value just read.
        Assert.InRange((float)Player.TStime1, 600f, left);

        Tap("TeamSkillGM.TeamSkill_2");
        Tap("TeamSkillGM.TeamSkill_3");
        Assert.True((bool)Player.TeamSkill2Flag);
        Assert.True((bool)Player.TeamSkill3Flag);
        // After 35 s the skill 2 flag is off, while both cooldowns keep counting down within their
        // ranges.
        Engine.Run(35f);
        Assert.False((bool)Player.TeamSkill2Flag);
        Assert.InRange((float)Player.TStime2, 1700f, 1800f);
        Assert.InRange((float)Player.TStime3, 3500f, 3600f);
        Assert.Equal(Engine.ExceptionCount, errors);

        PlayerPrefs.Save();
        Reboot();   // the saved cooldowns go on counting
        // The lower bounds allow for time passing across the reboot.
        Assert.InRange((float)Player.TStime2, 1600f, 1800f);
        Assert.InRange((float)Player.TStime3, 3400f, 3600f);
    }

    [Fact]
    public void ReviveForTenDiaAndGoBackToTheFirstStage()
    {
        int errors = Veteran(stage: 25, kPower: 200, dia: 5);
        // Damage of 1e30 kills the knight at once.
        En.knight.HitChar(1e30);
        Assert.False((bool)En.knight.LiveFlag);
        Tap("Menu.KRebrithWindow_ON");
        Assert.Equal("active", Host.Show("Menu.RebrithWindow"));
        Tap("Menu.Revival");   // 5 dia: not enough, nothing spent
        Assert.Equal("active", Host.Show("Menu.NoDia"));
        Assert.Equal(5, (int)Player.Dia);
        Assert.False((bool)En.knight.LiveFlag);

        // Adds 10 to the 5 held; the revive spends 10, leaving 5.
        Player.SetDia(10);
        Tap("Menu.KRebrithWindow_ON");
        Tap("Menu.Revival");
        Assert.Equal(5, (int)Player.Dia);
        Assert.True((bool)En.knight.LiveFlag);
        Assert.Equal("inactive", Host.Show("Menu.RebrithWindow"));

        Tap("Menu.BackBtnWindow_On");
        // Confirms the back-to-start popup directly; after 3 s the party must be at stage 21.
        IdleGameManager.Instance.cpopup.OnClickYesBtn();
        Engine.Run(3f);
        Assert.Equal(21, (int)Player.Stage);
        Assert.Equal(Engine.ExceptionCount, errors);
    }

    // Opens the rebirth window at stage 150, taps `button` and OK; returns the keys earned.
    static double RebirthBy(string button, int dia = 0)
    {
        // Each call reboots from the same stage-150 save, so keys earned through different buttons
        // compare as multiples of one free rebirth.
        int errors = Veteran(stage: 150, kPower: 50, gold: 1000, dia: dia);
        double keys = Player.Key;
        Tap("IdleGameManager.OpenRebirth");
        Tap("Rebirth." + button);
        // Confirms the popup the button opens; the 4 s step lets the rebirth finish.
        IdleGameManager.Instance.cpopup.OnClickYesBtn();
        Engine.Run(4f);
        Assert.Equal(Engine.ExceptionCount, errors);
        // Only the keys earned in this call.
        return Player.Key - keys;
    }

    [Fact]
    public void RebirthFreeByAdForDiaAndByPackage()
    {
        double one = RebirthBy("OnClickRebirthBtn");
        Assert.True(one > 0);
        Assert.Equal(1, (int)Player.Stage);
        Assert.Equal(1, (int)Player.KPower);
        // Gold, stage and level all return to their starting values.
        Assert.Equal(0, (double)Player.Gold);
        Assert.Equal(2, (int)Player.Rebirth);   // a new player's count is 1
        Assert.Equal("2", Host.Show("IdleGameManager.Label_Rebirth"));

        // Five ad rebirths left for the day.
        CSingleton<DataManager>.Instance.RemainADRebirth = 5;
        Assert.Equal(2 * one, RebirthBy("OnClickDoubleBtn"), 6);
        // The ad rebirth uses one of them.
        Assert.Equal(4, (int)CSingleton<DataManager>.Instance.RemainADRebirth);

        Assert.Equal(0, RebirthBy("OnClickTripleBtn", dia: 499));   // not enough dia: no rebirth, nothing spent
        Assert.Equal(150, (int)Player.Stage);
        Assert.Equal(499, (int)Player.Dia);
        // 600 dia buys the triple for 500, leaving 100.
        Assert.Equal(3 * one, RebirthBy("OnClickTripleBtn", dia: 600), 6);
        Assert.Equal(100, (int)Player.Dia);

        // One package rebirth, used up by the next call.
        CSingleton<DataManager>.Instance.m_PackageRebirthCtn = 1;
        // The package gives six times the free rebirth's keys.
        Assert.Equal(6 * one, RebirthBy("OnClickQuadBtn"), 6);
        Assert.Equal(0, (int)CSingleton<DataManager>.Instance.m_PackageRebirthCtn);
    }

    [Fact]
    public void RebirthIsClosedBelowStage101()
    {
        // At stage 100 the popup shows its message, rebirth stays inactive and the stage is
        // unchanged.
        Veteran(stage: 100);
        Tap("IdleGameManager.OpenRebirth");
        Assert.Equal("Rebirth opens at stage 100.", IdleGameManager.Instance.cpopup._msg.text);
        Assert.False((bool)CSingleton<DataManager>.Instance.m_RebirthActive);
        Assert.Equal(100, (int)Player.Stage);
    }

    /// <summary>
    /// KUpLock is read from the anti-cheat ObscuredPrefs store rather than plain PlayerPrefs.
    /// </summary>
    static int ObscuredPrefs(string key) => CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(key);
}
