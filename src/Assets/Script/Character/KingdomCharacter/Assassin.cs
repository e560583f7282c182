/*
 * Runs one playable hero in an idle battle against Enemy.Instance. Its attack power and health
 * come from the level saved in PlayerData (SPower) and a stack of relic, legend, sword, armor,
 * buff and passive bonuses. CustomStart restores saved state: locked when SPower is 0, dead when
 * SDieflag is set, otherwise fighting. While alive, the C_loop coroutine fires C_Attack on a
 * timer, and each hit fills the skill gauge for a three-second burst of damage ticks that may
 * chain. Taking damage, death, revival, healing, the pet cooldown and skill cycle, and gold-paid
 * level upgrades all change the shared PlayerData fields and then rerun InitPower/InitHealth to
 * refresh the stats.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// m_Job is set to "S" in CustomStart and is the key passed to every shared lookup (costs, effects,
/// ability tables), so it must be set before any of those calls run.
/// </summary>
public class Assassin : HomeTeam
{
    /// <summary>
    /// Turned on at the start of each skill burst; its AssSkill component (cached in OnEnable) is
    /// told to End or EndNow when a burst finishes or restarts.
    /// </summary>
    [SerializeField]
    private GameObject Shadow;
    [SerializeField]
    private GameObject OBJ_AttackS;
    /// <summary>
    /// Filled in CustomStart, not OnEnable; C_Attack calls _StartEffect on it, so CustomStart has
    /// to run before the attack loop starts.
    /// </summary>
    private AttackS attackS;
    /// <summary>
    /// Multiplier from AttackPower to the base of each skill tick in InitSkill; SkillDmg also shows
    /// it as a percentage (5 becomes 500).
    /// </summary>
    private ObscuredFloat SValue = 5f;
    /// <summary>
    /// Base seconds between normal attacks, before DataSetting takes off the pet reduction.
    /// </summary>
    private ObscuredFloat Speed = 2.47f;
    private ObscuredDouble FIRSTPOWER = 12.0;
    private ObscuredDouble FIRSTHEALTH = 28.0;
    /// <summary>
    /// Counts how many more times a finished skill may repeat itself in SkillDropEnd; it goes back
    /// to 2 whenever a chain ends.
    /// </summary>
    private ObscuredInt DoubleSkillFlag = 2;
    /// <summary>
    /// True while C_Autoskill runs, so AutoSkill cannot start a second overlapping burst.
    /// </summary>
    private ObscuredBool AutoSkillFlag = false;
    /// <summary>
    /// True while the C_PetTimer cooldown is counting, so PetSkillStart does not start a second
    /// timer.
    /// </summary>
    private ObscuredBool m_PetFlag = false;
    /// <summary>
    /// Seconds of pet cooldown elapsed so far; it is copied into PlayerData.SPetSkillTime so the
    /// progress survives death or saving.
    /// </summary>
    private ObscuredFloat Pst = 0f;
    private Pet m_PetObj;
    private CharChange m_CharChangeObj;
    private AssSkill m_AssSkillObj;
    /// <summary>
    /// Caches the sibling components before CustomStart runs and sets the live state from the saved
    /// death flag.
    /// </summary>
    private void OnEnable()
    {
        m_PetObj = Pet.GetComponent<Pet>();
        m_CharChangeObj = CC.GetComponent<CharChange>();
        m_AssSkillObj = Shadow.GetComponent<AssSkill>();
        SetLiveFlag(CSingleton<PlayerData>.Instance.SDieflag);
    }
    /// <summary>
    /// Chooses one of three setups from the saved PlayerData, then refreshes the cost, the upgrade
    /// lock and the pet auto button for every case.
    /// </summary>
    public void CustomStart()
    {
        m_Job = "S";
        attackS = OBJ_AttackS.GetComponent<AttackS>();
        // SPower 0 means the hero has not been bought yet: only the unlock cost and level labels
        // are shown, and no attack or pet logic starts.
        if (CSingleton<PlayerData>.Instance.SPower == 0)
        {
            PrintCost(true);
            NopurChase();
            PrintLV();
        }
        else if (CSingleton<PlayerData>.Instance.SDieflag)
        {
            // A hero who was saved as dead gets its stats recomputed but no attack loop; the pet
            // is switched off and the death presentation is replayed.
            SetLiveFlag(CSingleton<PlayerData>.Instance.SDieflag);
            m_PetObj.SpetOnOff(false, false);
            StartDie();
            AttackPower = FIRSTPOWER;
            DataSetting();
            PrintLV();
            PrintCost(true);
        }
        else
        {
            LiveFlag = true;
            DieLockBtn(false);
            // With firstAttack false, the first C_loop run starts its timer at 0, so the first hit
            // waits for a full attack interval.
            firstAttack = false;
            AttackPower = FIRSTPOWER;
            DataSetting();
            PrintLV();
            PrintCost(true);
            startC_loop();
            m_PetObj.SpetOnOff(true, false);
            // A positive SSkillTimer is the time left on a pet skill that was running when the
            // game was saved, so the skill resumes for only that remainder; otherwise the pet
            // cooldown starts.
            if (CSingleton<PlayerData>.Instance.SSkillTimer > 0)
            {
                StartCoroutine(C_Petskill(CSingleton<PlayerData>.Instance.SSkillTimer));
            }
            else
            {
                Time_duration = 30f;
                PetSkillStart();
            }
        }
        GoldCost();
        InitUpLock();
        SetPet();
        // Without a pet (SPet 0), the parent of the auto-pet toggle is hidden.
        if (CSingleton<PlayerData>.Instance.SPet == 0)
        {
            Lock[0].transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows Lock[1] when automatic pet skill (AutoFlagS) is on and Lock[0] when it is off.
    /// </summary>
    public void SetPet()
    {
        if (CSingleton<PlayerData>.Instance.AutoFlagS)
        {
            Lock[0].SetActive(false);
            Lock[1].SetActive(true);
        }
        else
        {
            Lock[0].SetActive(true);
            Lock[1].SetActive(false);
        }
    }
    /// <summary>
    /// Stops any healing coroutine still running, because InitHealth resets Nhealth. It then
    /// recomputes the stats and shortens the attack interval by the pet's share. For example, if
    /// PetSpeed returned 0.1, AttackSpeed would be 2.47 - 0.247 = 2.223 seconds.
    /// </summary>
    public void DataSetting()
    {
        if (m_CureCorou != null)
        {
            StopCoroutine(m_CureCorou);
            m_CureCorou = null;
        }
        InitPower();
        InitHealth();
        AttackSpeed = Speed;
        AttackSpeed -= Speed * PetSpeed(CSingleton<PlayerData>.Instance.SPet);
        // A dead hero keeps its empty bars; only the health text is refreshed.
        if (!CSingleton<PlayerData>.Instance.SDieflag)
        {
            SetGauge();
            SetHP();
        }
        PrintHealth();
    }
    /// <summary>
    /// Adds frame time each frame and starts a C_Attack whenever the time reaches the current
    /// interval. Attackfalg marks the loop as running so startC_loop will not start a second copy.
    /// </summary>
    IEnumerator C_loop()
    {
        Attackfalg = true;
        ObscuredFloat time = 0f;
        if (!firstAttack)
        {
            firstAttack = true;
        }
        else
        {
            // When the loop restarts after a skill or revival, the timer begins at 2.22 s, so the
            // next hit comes almost at once. With the base interval of 2.47, only about 0.25 s is
            // left.
            time = 2.22f;
        }
        while (true)
        {
            time += Time.deltaTime;
            // The interval is checked again every frame: while triple-attack charges remain it is
            // 10% of normal, and while team skill 3 is active it is 33%.
            if (m_TripleAttack > 0)
            {
                tempSpeed = AttackSpeed * 0.1f;
            }
            else if (CSingleton<PlayerData>.Instance.TeamSkill3Flag)
            {
                tempSpeed = AttackSpeed * 0.33f;
            }
            else
            {
                tempSpeed = AttackSpeed;
            }
            if (LiveFlag && Enemy.Instance.EnemyLive)
            {
                ObscuredFloat speed = tempSpeed;
                // TimeManager speed-ups cut the interval by a fraction. For example, a 2.47 s
                // interval with a fraction of 0.5 becomes 1.235 s.
                if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 1)
                {
                    speed -= speed * CSingleton<TimeManager>.Instance.m_AttackSpeedInterval;
                }
                else if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 0)
                {
                    speed -= speed * CSingleton<TimeManager>.Instance.m_AttackSpeedIntervalNormal;
                }
                else
                {
                    speed = tempSpeed;
                }
                if (speed <= time)
                {
                    time = 0f;
                    if (Enemy.Instance.EnemyLive)
                    {
                        // One triple-attack charge is used per hit; the count can go below zero,
                        // and any value of 0 or less simply means the normal interval.
                        m_TripleAttack--;
                        StartCoroutine(C_Attack());
                    }
                }
                yield return null;
                continue;
            }
            // The loop ends when the hero dies or the enemy is no longer alive. Clearing
            // Attackfalg afterwards lets AttackStart/startC_loop start it again.
            break;
        }
        Attackfalg = false;
    }
    /// <summary>
    /// Called once per normal hit. While a skill is ready or running, or combat is inactive, it
    /// adds nothing; otherwise it adds 0.101, so 10 hits fill the bar (1.01).
    /// </summary>
    public void SkillGauge()
    {
        if (SKillFlag || m_SkillIng || !LiveFlag || !Enemy.Instance.EnemyLive)
        {
            // A gauge that is already full is spent right away when the item auto-skill mode or
            // m_BangchiKingOpen is on.
            if (SKillFlag && (Item.Instance.m_AutoSkillFlag || CSingleton<DataManager>.Instance.m_BangchiKingOpen))
            {
                BTN_SkillAttack();
            }
            return;
        }
        ObscuredFloat a = 0.101f;
        SKillBar.fillAmount += a;
        if (SKillBar.fillAmount >= 1f)
        {
            SkillFullCharge(true);
            SKillFlag = true;
            SkillLight.SetActive(true);
            MemoryPool.Instance.CallPaticle(m_Job);
            if (Item.Instance.m_AutoSkillFlag || CSingleton<DataManager>.Instance.m_BangchiKingOpen)
            {
                BTN_SkillAttack();
            }
        }
        else
        {
            SkillLight.SetActive(false);
        }
    }
    /// <summary>
    /// Picks one of two attack animations, waits 0.3 s so the damage lines up with it, then rolls a
    /// critical hit, applies the pet-skill multiplier, feeds the gauge and hits the enemy.
    /// </summary>
    IEnumerator C_Attack()
    {
        SoundGM.Instance.CallAttak_S();
        ObscuredDouble tempPower = AttackPower;
        ObscuredBool _fatal = false;
        int ranran = UnityEngine.Random.Range(0, 2);
        if (ranran == 0)
        {
            ani.SetTrigger("attack1");
        }
        else
        {
            ani.SetTrigger("attack2");
        }
        yield return new WaitForSeconds(0.3f);
        // The crit chance is out of 1000. For example, SwordIndex "cri" of 2 gives 20, plus a
        // CriPlus of 5 gives 25. An ancient level of 3 with INCREASE 10 gives a multiple of 0.3,
        // so the rate becomes 32.5, a 3.25% chance.
        ObscuredFloat rate = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.SSwordLV, "cri") * 10f;
        rate += (int)CriPlus();
        ObscuredInt ancientLv = CSingleton<DataManager>.Instance.m_AncientLvList[1];
        ObscuredFloat ancientValue = GameDataManager.GetAncientRelicByNo(2).INCREASE;
        ObscuredFloat multiple = ancientLv * ancientValue * 0.01f;
        if (CSingleton<DataManager>.Instance.m_AncientLvList[1] > 0)
        {
            rate += rate * multiple;
        }
        if (UnityEngine.Random.Range(0, 1000) < rate)
        {
            tempPower *= FatalValue();
            _fatal = true;
        }
        if (CSingleton<PlayerData>.Instance.SpetSkill)
        {
            tempPower *= SpetSkill();
        }
        attackS._StartEffect();
        SkillGauge();
        // Damage varies by ±5% and is rounded to a whole number before EnemyHit.
        tempPower *= UnityEngine.Random.Range(0.95f, 1.05f);
        tempPower = Math.Round(tempPower);
        Enemy.Instance.EnemyHit(tempPower, false, _fatal, false);
        AniSpeedOne();
    }
    /// <summary>
    /// Spends a full gauge. It stops the normal loop for the burst and starts C_skillBar_Drop by
    /// name, so it can be stopped through StopC_skillBar_Drop.
    /// </summary>
    public void BTN_SkillAttack()
    {
        if (!Enemy.Instance.EnemyLive)
        {
            return;
        }
        if (SKillFlag)
        {
            SoundGM.Instance.CallBtn_Skill();
            SkillFullCharge(false);
            MemoryPool.Instance.CallPaticle2(m_Job);
            StartCoroutine("C_skillBar_Drop");
            stopC_loop();
            SkillLight.SetActive(false);
            MemoryPool.Instance.CallBlack();
            StartCoroutine(C_SpotLight());
        }
    }
    /// <summary>
    /// The skill burst lasts three seconds. Every time 0.1 s has built up, it deals 3.3% of a
    /// freshly rolled InitSkill value. That is at most about 30 ticks, close to one full InitSkill
    /// in total, with each tick rolling its own crit.
    /// </summary>
    IEnumerator C_skillBar_Drop()
    {
        yield return new WaitForSeconds(0.1f);
        // If Acc19 returns true, the archer also fires its AutoSkill at the start of this burst.
        if (Acc19())
        {
            Enemy.Instance.archer.AutoSkill(true);
        }
        m_SkillIng = true;
        SKillFlag = false;
        // A shadow still active from an earlier burst is reset with EndNow before it is reused.
        if (!Shadow.activeSelf)
        {
            Shadow.SetActive(true);
        }
        else
        {
            m_AssSkillObj.EndNow();
            Shadow.SetActive(true);
        }
        ani.SetTrigger("skill");
        m_PetObj.PetSSkill();
        MemoryPool.Instance.CallSkillSCharge();
        ObscuredFloat temp = 0f;
        ObscuredFloat time = 3f;
        SoundGM.Instance.CallSkill_S();
        SoundGM.Instance.CallSkillHit_S(true);
        while (time > 0f)
        {
            // If the hero or the enemy dies, SkillEnd runs instead and the normal attack loop is
            // not restarted.
            if (!Enemy.Instance.EnemyLive || !LiveFlag)
            {
                SkillEnd();
                yield break;
            }
            time -= Time.deltaTime;
            temp += Time.deltaTime;
            if (temp >= 0.1f)
            {
                ObscuredDouble num = InitSkill();
                temp = 0f;
                Enemy.Instance.EnemyHit(num * 0.032999999821186066, false, false, true);
                MemoryPool.Instance.CallCoinEffect(m_Job);
                MemoryPool.Instance.CallSkillSHit();
            }
            // The gauge drains from 1 to 0 over the three seconds.
            SKillBar.fillAmount = time / 3;
            yield return null;
        }
        // Normal attacks resume before SkillDropEnd, which may start another burst on top of the
        // running loop.
        startC_loop();
        SkillDropEnd();
    }
    /// <summary>
    /// Cleanup for an interrupted burst: it resets the chain counter so the next burst may chain
    /// twice again.
    /// </summary>
    private void SkillEnd()
    {
        m_SkillIng = false;
        SKillBar.fillAmount = 0f;
        if (Shadow.activeSelf)
        {
            m_AssSkillObj.End();
        }
        DoubleSkillFlag = 2;
        m_SkillIng = false;
    }
    /// <summary>
    /// After a full burst, it rolls 0..99 against SkillAB2 to repeat the skill at once. For
    /// example, a relic value of 0.05 gives 15%. DoubleSkillFlag allows at most two repeats in a
    /// row before it resets to 2.
    /// </summary>
    private void SkillDropEnd()
    {
        m_SkillIng = false;
        SKillBar.fillAmount = 0f;
        if (Shadow.activeSelf)
        {
            m_AssSkillObj.End();
        }
        int num = UnityEngine.Random.Range(0, 100);
        int num2 = SkillAB2();
        if (num < num2 && DoubleSkillFlag > 0)
        {
            MemoryPool.Instance.CallPaticle2(m_Job);
            SKillBar.fillAmount = 1f;
            StartCoroutine("C_skillBar_Drop");
            MemoryPool.Instance.CallBlack();
            StartCoroutine(C_SpotLight());
            DoubleSkillFlag--;
        }
        else
        {
            DoubleSkillFlag = 2;
        }
        m_SkillIng = false;
    }
    /// <summary>
    /// Fires a gauge-free skill burst; callers include CounterAttack and other heroes. A flag of
    /// true makes C_Autoskill restart the normal loop when it ends.
    /// </summary>
    public override void AutoSkill(ObscuredBool flag = default(ObscuredBool))
    {
        if (!Enemy.Instance.EnemyLive || AutoSkillFlag)
        {
            return;
        }
        if (!LiveFlag)
        {
            return;
        }
        StartCoroutine(C_Autoskill(flag));
        MemoryPool.Instance.CallBlack();
        StartCoroutine(C_SpotLight());
    }
    /// <summary>
    /// Works like C_skillBar_Drop but leaves the gauge, m_SkillIng and the chain counter alone, and
    /// stops early only when the enemy dies, not when this hero dies.
    /// </summary>
    IEnumerator C_Autoskill(ObscuredBool flag = default(ObscuredBool))
    {
        AutoSkillFlag = true;
        ani.SetTrigger("skill");
        m_PetObj.PetSSkill();
        MemoryPool.Instance.CallSkillSCharge();
        if (!Shadow.activeSelf)
        {
            Shadow.SetActive(true);
        }
        else
        {
            m_AssSkillObj.EndNow();
            Shadow.SetActive(true);
        }
        ObscuredFloat temp = 0f;
        ObscuredFloat time = 3f;
        while (time > 0f)
        {
            if (!Enemy.Instance.EnemyLive)
            {
                break;
            }
            time -= Time.deltaTime;
            temp += Time.deltaTime;
            if (temp >= 0.1f)
            {
                ObscuredDouble num = InitSkill();
                temp = 0f;
                Enemy.Instance.EnemyHit(num * 0.032999999821186066, false, false, true);
                MemoryPool.Instance.CallCoinEffect(m_Job);
                MemoryPool.Instance.CallSkillSHit();
            }
            yield return null;
        }
        AutoSkillFlag = false;
        if (Shadow.activeSelf)
        {
            m_AssSkillObj.End();
        }
        // startC_loop does nothing while the loop is already running, so restarting here cannot
        // create a duplicate loop.
        if (flag)
        {
            startC_loop();
        }
    }
    /// <summary>
    /// Handles incoming damage in order: a dodge chance during the skill, an Acc21 early exit, the
    /// knight taking the hit, shield reduction, then the loss of health, death or counterattack.
    /// </summary>
    public void HitChar(ObscuredDouble value)
    {
        if (m_SkillIng)
        {
            int num = UnityEngine.Random.Range(0, 100);
            // Get_Ability index 27 is treated as a dodge percentage against a roll of 0..99.
            if (num < CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 27))
            {
                MemoryPool.Instance.CallCharMiss(base.transform);
                return;
            }
        }
        if (Acc21() == 1)
        {
            return;
        }
        // When the knight's PassiveK2 applies and the knight is alive, the knight takes half of
        // the damage and this hero takes none.
        if (Enemy.Instance.knight.PassiveK2() && Enemy.Instance.knight.LiveFlag)
        {
            Enemy.Instance.knight.HitChar(value * 0.5);
            MemoryPool.Instance.CallLoyalty();
            m_CharChangeObj.P_Hitface(false);
            return;
        }
        if (CSingleton<PlayerData>.Instance.TeamShield > 0)
        {
            value *= ShieldValue();
        }
        ani.SetTrigger("hit");
        DemageFont.gameObject.SetActive(true);
        DemageFont.text = abcprint.Calcul(value);
        Nhealth -= value;
        MemoryPool.Instance.EnemyFatal(base.transform);
        MemoryPool.Instance.CallCharHit(base.transform);
        OneKillCheck();
        // When Acc30 succeeds, a lethal hit leaves the hero at 1.2 health instead of killing it.
        if ((double)Nhealth <= 0.0)
        {
            if (Acc30(m_Job))
            {
                Nhealth = 1.2000000476837158;
            }
            else
            {
                DieChar();
                m_CharChangeObj.P_Hitface(true);
            }
        }
        else
        {
            m_CharChangeObj.P_Hitface(false);
            SoundGM.Instance.CallHitChar_S();
            // Only a hero that survives the hit may counterattack.
            CounterAttack();
        }
        SetGauge();
        SetHP();
        HealthPercent();
        PrintHealth();
        Acc24and26();
    }
    /// <summary>
    /// Needs CounterFlagS, pet 15 and no skill currently running. It rolls 0..9 against 2 +
    /// ability×100, so the base chance is 20%; with an ability of 0.01, rolls below 3 succeed, a
    /// 30% chance.
    /// </summary>
    public void CounterAttack()
    {
        if (!CSingleton<PlayerData>.Instance.CounterFlagS)
        {
            return;
        }
        if (CSingleton<PlayerData>.Instance.SPet == 15 && !m_SkillIng && !AutoSkillFlag)
        {
            int num = UnityEngine.Random.Range(0, 10);
            if (num < 2f + CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 16) * 100f)
            {
                AutoSkill(true);
            }
        }
    }
    /// <summary>
    /// Marks the hero dead in PlayerData, stops the pet, the gauge and the attacks, and then has
    /// the other heroes recompute their power and health, since several passives depend on who is
    /// alive.
    /// </summary>
    public void DieChar()
    {
        MemoryPool.Instance.CallPetskillEF(m_Job, false);
        SoundGM.Instance.CallDie_S();
        CSingleton<PlayerData>.Instance.SDieflag = true;
        LiveFlag = false;
        MemoryPool.Instance.CallTemaskill3(false);
        SKillFlag = false;
        m_PetObj.SpetOnOff(false, false);
        Petdie();
        SKillBar.fillAmount = 0f;
        DeathIcon.SetActive(true);
        AttackStop();
        SkillLight.SetActive(false);
        m_CharChangeObj.LockSkillimg();
        Enemy.Instance.knight.InitHealth2();
        Enemy.Instance.AllInitPower2();
        Enemy.Instance.knight.InitHealth2();
        Enemy.Instance.doctor.InitHealth2();
        StartCoroutine(C_DieCharHome());
        GameDataManager.UpdateMission(8, "D");
    }
    /// <summary>
    /// A locked hero (SPower 0) cannot revive. Otherwise it comes back at full health at the spawn
    /// position, restarts the attacks and the pet cooldown, and refreshes the other heroes' stats.
    /// </summary>
    public override void Revival(ObscuredBool flag = default(ObscuredBool))
    {
        if (CSingleton<PlayerData>.Instance.SPower == 0)
        {
            return;
        }
        firstAttack = false;
        SoundGM.Instance.CallEF8();
        SkillFullCharge(false);
        CSingleton<PlayerData>.Instance.SDieflag = false;
        MemoryPool.Instance.CallReborn(m_Job);
        ani.SetTrigger("idle");
        m_CharChangeObj.UnlockSkillimg();
        DieLockBtn(false);
        LiveFlag = true;
        Enemy.Instance.AllInitPower2();
        AttackStart();
        DeathIcon.SetActive(false);
        Nhealth = Fhealth;
        SetGauge();
        SetHP();
        HealthPercent();
        base.gameObject.transform.position = IdleGameManager.Instance.SPosition.position;
        PrintHealth();
        m_PetObj.SpetOnOff(true, true);
        PetSkillStart();
        Enemy.Instance.knight.InitHealth2();
        Enemy.Instance.doctor.InitHealth2();
        if (flag)
        {
            RevivalHome();
        }
    }
    /// <summary>
    /// The walk animation is cleared even for a dead hero; only the attack loop depends on
    /// LiveFlag.
    /// </summary>
    public void AttackStart()
    {
        if (LiveFlag)
        {
            startC_loop();
        }
        ani.SetBool("walk", false);
    }
    public void AttackStop()
    {
        stopC_loop();
    }
    /// <summary>
    /// A single-level purchase. It is blocked when the upgrade lock is off, a menu return is
    /// running, or Gold is below cost1, which PrintCost set for the next level.
    /// </summary>
    public override void UpgradPower(ObscuredBool all = default(ObscuredBool))
    {
        if (!UpLockFlag || Menu.Instance.ReturnDoing)
        {
            return;
        }
        if (CSingleton<PlayerData>.Instance.Gold < cost1)
        {
            return;
        }
        SoundGM.Instance.CallSound_3();
        UpgradPowerAuto();
        if (!all)
        {
            UP1000Check(CSingleton<PlayerData>.Instance.SPower, all);
        }
    }
    /// <summary>
    /// Takes one level's cost (cost1) without checking Gold itself, so callers must check first. It
    /// then raises SPower by one and recomputes the stats and labels.
    /// </summary>
    public void UpgradPowerAuto()
    {
        MemoryPool.Instance.CallUpgradeLight(LV_Power.gameObject, true);
        PlayerData instance = CSingleton<PlayerData>.Instance;
        instance.Gold -= cost1;
        PlayerData instance2 = CSingleton<PlayerData>.Instance;
        ++instance2.SPower;
        FreeCheck.Instance.FreeSArmor();
        MemoryPool.Instance.CallUpgradeEffect(m_Job);
        PrintCost(true);
        InitPower();
        InitHealth();
        PrintHealth();
        BarReset();
        PrintLV();
    }
    /// <summary>
    /// Works only while locked. SPower becomes 1 before CustomStart runs, so CustomStart takes the
    /// alive branch and starts fighting.
    /// </summary>
    public void UnLockChar(ObscuredBool _flag = default(ObscuredBool))
    {
        if (CSingleton<PlayerData>.Instance.SPower == 0)
        {
            PlayerData instance = CSingleton<PlayerData>.Instance;
            ++instance.SPower;
            base.gameObject.transform.position = IdleGameManager.Instance.SPosition.position;
            m_CharChangeObj.UnlockSkillimg();
            CustomStart();
            MemoryPool.Instance.CallWeaponEffect(m_Job);
            if (!_flag)
            {
                TipGm.Instance.CallTake2();
            }
            IdleGameManager.Instance.CallCharLock(m_Job);
            PrintCost(true);
            InitPower();
            InitHealth();
            PrintHealth();
            PrintLV();
            BarReset();
        }
    }
    /// <summary>
    /// cost1 is 5 for the unlock purchase; from level 1 on, the knight's shared cost function gives
    /// the price of one level.
    /// </summary>
    public void PrintCost(ObscuredBool flag = default(ObscuredBool))
    {
        ObscuredInt sPower = CSingleton<PlayerData>.Instance.SPower;
        if (sPower == 0)
        {
            cost1 = 5.0;
        }
        else
        {
            cost1 = Enemy.Instance.knight.returnCost(sPower, m_Job, 1);
        }
        if (flag)
        {
            Label_Cost1.text = abcprint.Calcul(cost1);
        }
    }
    public override void PrintLV()
    {
        LV_Power.text = CSingleton<StringManager>.Instance.Concat(new[]
        {
            "LV.",
            CSingleton<PlayerData>.Instance.SPower.ToString()
        });
        Value_Power.text = abcprint.Calcul(AttackPower);
        Value_Health.text = abcprint.Calcul(Fhealth);
        PrintCost(true);
    }
    public void RelicInit()
    {
        InitPower();
        InitHealth();
        PrintLV();
        PrintHealth();
        BarReset();
    }
    /// <summary>
    /// The base power is 6.02 × PowValue^(SPower-1) / 0.2 - 18. At level 1 that is 30.1 - 18 =
    /// 12.1, close to FIRSTPOWER. m_BangchiKingOpen pins the exponent at 0, so the level-1 base is
    /// always used there.
    /// </summary>
    public override void InitPower()
    {
        AttackPower = FIRSTPOWER;
        if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
        {
            AttackPower = (6.019999980926514 * Math.Pow((float)HomeTeam.PowValue, 0.0) / 0.20000004768371582 - 18.0);
        }
        else
        {
            AttackPower = (6.019999980926514 * Math.Pow((float)HomeTeam.PowValue, (CSingleton<PlayerData>.Instance.SPower - 1)) / 0.20000004768371582 - 18.0);
        }
        // The sword-set and legend percentages compound onto the level base. The value reached at
        // this point is saved as NormalAP.
        AttackPower += AttackPower * (float)CSingleton<SwordDataManager>.Instance.SwordIndex(IdleGameManager.Instance.SwordSetCheck(), "set") * 0.01f;
        if (CSingleton<DataManager>.Instance.m_LegendLvList[1] > 0)
        {
            AttackPower += AttackPower * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[1] * 0.01f);
        }
        infovalue.NormalAP = AttackPower;
        // The relic, sword, passive and Acc bonuses are all fractions of the same pre-bonus power
        // and are added together, so they do not compound with each other.
        ObscuredDouble num = AttackPower * RelicPower();
        num += AttackPower * (float)SwordPower(CSingleton<PlayerData>.Instance.SSwordLV);
        if (CSingleton<DataManager>.Instance.m_LegendLvList[1] > 0)
        {
            num += num * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[1] * 0.01f);
        }
        num += AttackPower * PassiveS5();
        num += AttackPower * Enemy.Instance.archer.PassiveA3();
        num += AttackPower * PassiveS1();
        num += AttackPower * AccPercentFloat();
        AttackPower += num;
        AttackPower += AttackPower * CSingleton<AccAbility>.Instance.Get_AccAP();
        if (CSingleton<DataManager>.Instance.m_LegendLvList[4] > 0)
        {
            AttackPower += AttackPower * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[4] * 0.01f);
        }
        // Each active buff timer adds a fixed multiple of the current power: for example,
        // Bufftime2 plus Bufftime3 gives 1 + 2 + 4 = 7×. No buff applies under m_BangchiKingOpen.
        ObscuredDouble num2 = 0.0;
        ObscuredDouble num3 = 0.0;
        ObscuredDouble num4 = 0.0;
        ObscuredDouble num5 = 0.0;
        if (CSingleton<PlayerData>.Instance.Bufftime2 != 0f)
        {
            num2 = AttackPower * 2.0;
        }
        if (CSingleton<PlayerData>.Instance.Bufftime3 != 0f)
        {
            num3 = AttackPower * 4.0;
        }
        if (CSingleton<PlayerData>.Instance.Bufftime4 != 0f)
        {
            num4 = AttackPower * 8.0;
        }
        if (Item.Instance.m_PowerX2Flag)
        {
            num5 = AttackPower * 2.0;
        }
        if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen)
        {
            AttackPower += (num2 + num3 + num4 + num5);
        }
        // m_Acc28value applies last, to the total after buffs, and the result is saved as TotalAP.
        AttackPower += AttackPower * m_Acc28value;
        infovalue.TotalAP = AttackPower;
    }
    /// <summary>
    /// Rebuilds maximum health with the same layering as InitPower. The base is 20.4 ×
    /// PowValue^(SPower-1) / 0.2 - 74, which is 102 - 74 = 28 at level 1. Missing health is kept,
    /// not the current value: with old health 100/60, a new maximum of 150 gives 110.
    /// </summary>
    public override void InitHealth()
    {
        ObscuredDouble num = 0.0;
        num = (Fhealth - Nhealth);
        Fhealth = FIRSTHEALTH;
        if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
        {
            Fhealth = (20.399999618530273 * Math.Pow((float)HomeTeam.PowValue, 0.0) / 0.20000004768371582 - 74.0);
        }
        else
        {
            Fhealth = (20.399999618530273 * Math.Pow((float)HomeTeam.PowValue, (CSingleton<PlayerData>.Instance.SPower - 1)) / 0.20000004768371582 - 74.0);
        }
        Fhealth += Fhealth * (float)CSingleton<ArmorDataManager>.Instance.ArmorIndex(IdleGameManager.Instance.ArmorSetCheck(), "set") * 0.01f;
        if (CSingleton<DataManager>.Instance.m_LegendLvList[0] > 0)
        {
            Fhealth += Fhealth * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[0] * 0.01f);
        }
        infovalue.NormalHP = Fhealth;
        ObscuredDouble num2 = Fhealth * RelicPower();
        num2 += Fhealth * WeaponPowerValue(CSingleton<PlayerData>.Instance.SWeaponLV);
        if (CSingleton<DataManager>.Instance.m_LegendLvList[0] > 0)
        {
            num2 += num2 * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[0] * 0.01f);
        }
        num2 += Fhealth * Enemy.Instance.doctor.PassiveD4();
        num2 += Fhealth * AccPercentFloat();
        Fhealth += num2;
        Fhealth += Fhealth * CSingleton<AccAbility>.Instance.Get_AccHP();
        if (CSingleton<DataManager>.Instance.m_LegendLvList[4] > 0)
        {
            Fhealth += Fhealth * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[4] * 0.01f);
        }
        ObscuredDouble num3 = 0.0;
        ObscuredDouble num4 = 0.0;
        ObscuredDouble num5 = 0.0;
        ObscuredDouble num6 = 0.0;
        if (CSingleton<PlayerData>.Instance.Bufftime2 != 0f)
        {
            num3 = Fhealth * 2.0;
        }
        if (CSingleton<PlayerData>.Instance.Bufftime3 != 0f)
        {
            num4 = Fhealth * 4.0;
        }
        if (CSingleton<PlayerData>.Instance.Bufftime4 != 0f)
        {
            num5 = Fhealth * 8.0;
        }
        if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen)
        {
            Fhealth += (num3 + num4 + num5);
        }
        // The first recompute after m_Acc29value turns on also scales the missing health by (1 +
        // m_Acc29value). In the else branch m_Acc29value is 0, so the subtraction changes nothing
        // and only the flag is cleared.
        if (m_Acc29value != 0f)
        {
            Fhealth += Fhealth * m_Acc29value;
            Nhealth = Fhealth;
            if (!m_AccPowerUpFlag)
            {
                m_AccPowerUpFlag = true;
                num += num * m_Acc29value;
            }
            Nhealth -= num;
        }
        else
        {
            Nhealth = Fhealth;
            if (m_AccPowerUpFlag)
            {
                m_AccPowerUpFlag = false;
                num -= num * m_Acc29value;
            }
            Nhealth -= num;
        }
        infovalue.TotalHP = Fhealth;
    }
    /// <summary>
    /// Works out one skill tick's base: AttackPower × SValue, plus relic, knight, own and wizard
    /// bonuses and the pet skill. It uses the same crit roll as C_Attack and plays the crit effect
    /// when the roll succeeds.
    /// </summary>
    private ObscuredDouble InitSkill()
    {
        SkillPower = AttackPower * SValue;
        ObscuredDouble num = SkillPower * CSingleton<RelicAbility>.Instance.Get_Main(7);
        ObscuredDouble num2 = SkillPower * Enemy.Instance.knight.PassiveK4();
        ObscuredDouble num3 = SkillPower * PassiveS3();
        ObscuredDouble num4 = SkillPower * Enemy.Instance.wizard.PassiveW2();
        ObscuredDouble num5 = 0.0;
        if (CSingleton<PlayerData>.Instance.SpetSkill)
        {
            num5 = SkillPower * (SpetSkill() - 1f);
        }
        SkillPower += num + num2 + num3 + num4 + num5;
        float num6 = 0f;
        num6 += CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.SSwordLV, "cri") * 10f;
        num6 += (int)CriPlus();
        if (CSingleton<DataManager>.Instance.m_AncientLvList[1] > 0)
        {
            num6 += num6 * (int)CSingleton<DataManager>.Instance.m_AncientLvList[1] * (float)GameDataManager.GetAncientRelicByNo(2).INCREASE * 0.01f;
        }
        if (UnityEngine.Random.Range(0, 1000) < num6)
        {
            SkillPower *= FatalValue();
            MemoryPool.Instance.CallFatal();
        }
        return SkillPower;
    }
    /// <summary>
    /// Saves current health for later restoration, or stores 0 when the flag is false.
    /// </summary>
    public void HpDataSave(ObscuredBool flag)
    {
        if (flag)
        {
            CSingleton<PlayerData>.Instance.SHpStore = Nhealth;
        }
        else
        {
            CSingleton<PlayerData>.Instance.SHpStore = 0.0;
        }
    }
    /// <summary>
    /// Starts the loop by name so stopC_loop can stop it by name; the Attackfalg check prevents
    /// duplicate loops.
    /// </summary>
    private void startC_loop()
    {
        if (!Attackfalg && LiveFlag)
        {
            StartCoroutine("C_loop");
        }
    }
    /// <summary>
    /// Clears Attackfalg by hand because stopping the coroutine skips the reset at the end of
    /// C_loop.
    /// </summary>
    private void stopC_loop()
    {
        StopCoroutine("C_loop");
        Attackfalg = false;
    }
    private void StopC_skillBar_Drop()
    {
        StopCoroutine("C_skillBar_Drop");
    }
    public void PetTimeSave(ObscuredBool _flag)
    {
        if (_flag)
        {
            CSingleton<PlayerData>.Instance.SPetSkillTime = Pst;
        }
    }
    /// <summary>
    /// Saves the cooldown progress, stops both the cooldown and the active pet skill, and ends the
    /// pet skill bonus.
    /// </summary>
    public void Petdie()
    {
        CSingleton<PlayerData>.Instance.SPetSkillTime = Pst;
        StopCoroutine("C_PetTimer");
        StopCoroutine("C_Petskill");
        CSingleton<PlayerData>.Instance.SpetSkill = false;
        m_PetFlag = false;
    }
    /// <summary>
    /// Starts the 240 s pet cooldown from the saved progress, clamped at 0. When the saved progress
    /// has already passed the cooldown and Skill3second is set, it is moved to 3.5 s before the
    /// end. Nothing starts without a pet.
    /// </summary>
    public void PetSkillStart()
    {
        if (m_PetFlag || !LiveFlag)
        {
            return;
        }
        PetCooltime = 240f;
        if (CSingleton<PlayerData>.Instance.SPetSkillTime < 0f)
        {
            CSingleton<PlayerData>.Instance.SPetSkillTime = 0f;
        }
        if (CSingleton<PlayerData>.Instance.SPetSkillTime >= (float)PetCooltime && CSingleton<PlayerData>.Instance.Skill3second)
        {
            CSingleton<PlayerData>.Instance.SPetSkillTime = (float)PetCooltime - 3.5f;
        }
        ObscuredFloat obj = PetCooltime;
        if (CSingleton<PlayerData>.Instance.SPet > 0)
        {
            m_PetFlag = true;
            StartCoroutine("C_PetTimer", obj);
        }
    }
    /// <summary>
    /// Counts with unscaled time, so time-scale changes do not slow the cooldown. When it finishes,
    /// the skill becomes ready and fires automatically if AutoFlagS is on.
    /// </summary>
    IEnumerator C_PetTimer(ObscuredFloat _timer)
    {
        Pst = CSingleton<PlayerData>.Instance.SPetSkillTime;
        m_PetSkillFlag = false;
        while (_timer > Pst)
        {
            Pst += Time.unscaledDeltaTime;
            yield return null;
        }
        m_PetSkillFlag = true;
        m_PetFlag = false;
        Time_duration = 30f;
        if (CSingleton<PlayerData>.Instance.AutoFlagS && !m_PetskillPlaying)
        {
            StartCoroutine("C_Petskill", Time_duration);
        }
    }
    /// <summary>
    /// Manual trigger; it works only after C_PetTimer has marked the skill ready.
    /// </summary>
    public void Btn_PeTSkill()
    {
        if (!m_PetSkillFlag)
        {
            return;
        }
        Time_duration = 30f;
        if (!m_PetskillPlaying)
        {
            StartCoroutine("C_Petskill", Time_duration);
        }
    }
    /// <summary>
    /// Flips automatic pet skill and its lock icons. Turning it on also tries to fire a ready skill
    /// at once.
    /// </summary>
    public void Btn_PetFlag()
    {
        if (CSingleton<PlayerData>.Instance.AutoFlagS)
        {
            Lock[0].SetActive(true);
            Lock[1].SetActive(false);
            CSingleton<PlayerData>.Instance.AutoFlagS = false;
        }
        else
        {
            Lock[0].SetActive(false);
            Lock[1].SetActive(true);
            CSingleton<PlayerData>.Instance.AutoFlagS = true;
            Btn_PeTSkill();
        }
        PetTopTap.Instance.BtnPetSetting();
        SoundGM.Instance.CallSound_1();
    }
    /// <summary>
    /// Turns the auto mode on without firing the skill or playing sound.
    /// </summary>
    public void PetFlagOn()
    {
        Lock[0].SetActive(false);
        Lock[1].SetActive(true);
        CSingleton<PlayerData>.Instance.AutoFlagS = true;
    }
    /// <summary>
    /// The active pet skill phase lasts _timer seconds of unscaled time. Each frame it writes the
    /// remaining time to SSkillTimer so CustomStart can resume it, ends early when m_Init is set,
    /// and then restarts the cooldown.
    /// </summary>
    IEnumerator C_Petskill(ObscuredFloat _timer)
    {
        m_PetSkillFlag = false;
        Pst = 0f;
        CSingleton<PlayerData>.Instance.SPetSkillTime = 0f;
        MemoryPool.Instance.CallAssPetPaticle(true);
        MemoryPool.Instance.CallPetskill(m_Job);
        MemoryPool.Instance.CallAssPetSkill(true);
        SoundGM.Instance.CallPetskill();
        CSingleton<PlayerData>.Instance.SpetSkill = true;
        MemoryPool.Instance.CallPetskillEF(m_Job, true);
        ObscuredFloat time = 0f;
        while (_timer > time && !CSingleton<PlayerData>.Instance.m_Init)
        {
            time += Time.unscaledDeltaTime;
            CSingleton<PlayerData>.Instance.SSkillTimer = _timer - time;
            yield return null;
        }
        CSingleton<PlayerData>.Instance.SpetSkill = false;
        PetSkillStart();
    }
    /// <summary>
    /// Only a living hero can be healed. The coroutine handle is kept so DataSetting can stop it.
    /// </summary>
    public override void Cure(ObscuredDouble value, ObscuredInt cnt)
    {
        if (LiveFlag)
        {
            MemoryPool.Instance.CallHealEffectS();
            m_CureCorou = StartCoroutine(C_Crue(value, cnt));
        }
    }
    /// <summary>
    /// Heals _cnt + 1 times: the first heal gives the full value and every later one 4% of it.
    /// Ticks come 0.2 s apart, every fifth tick waits an extra second, ticks pause while no enemy
    /// is alive, and a boss kill ends the healing.
    /// </summary>
    IEnumerator C_Crue(ObscuredDouble value, ObscuredInt _cnt)
    {
        ObscuredInt num = 0;
        while (_cnt >= 0)
        {
            if (num == 1)
            {
                value *= 0.03999999910593033;
            }
            while (!Enemy.Instance.EnemyLive)
            {
                yield return null;
            }
            if (CSingleton<DataManager>.Instance.m_BossMonsterKillFlag)
            {
                yield return null;
            }
            num += 1;
            int num2 = num % 5;
            if (num2 == 0)
            {
                yield return new WaitForSeconds(1f);
            }
            if (CSingleton<DataManager>.Instance.m_BossMonsterKillFlag)
            {
                _cnt = -1;
                break;
            }
            if (LiveFlag && !CSingleton<DataManager>.Instance.m_BossMonsterKillFlag)
            {
                PrintHealFont(value);
                Nhealth += value;
                if ((double)Nhealth > (double)Fhealth)
                {
                    Nhealth = Fhealth;
                }
                SetGauge();
                HealthPercent();
                PrintHealth();
                _cnt--;
                yield return new WaitForSeconds(0.2f);
                continue;
            }
            if (m_CureCorou != null)
            {
                StopCoroutine(m_CureCorou);
            }
            break;
        }
        // The HP bar is redrawn once after the healing ends, for both the normal and the
        // early-exit paths.
        SetHP();
    }
    /// <summary>
    /// The chance, in percent, to chain a skill: 10 plus relic value 18 × 100.
    /// </summary>
    public ObscuredInt SkillAB2()
    {
        ObscuredInt num = 10 + (int)(CSingleton<RelicAbility>.Instance.Get_Main(18) * 100f);
        return num;
    }
    /// <summary>
    /// Reports the skill multiplier as a rounded percentage for display. With no bonuses, 5 becomes
    /// 500. PassiveS3 is read through Enemy.Instance.assassin.
    /// </summary>
    public ObscuredInt SkillDmg()
    {
        ObscuredFloat num = 0f;
        num = SValue;
        num += SValue * CSingleton<RelicAbility>.Instance.Get_Main(7);
        num += SValue * Enemy.Instance.knight.PassiveK4();
        num += SValue * Enemy.Instance.assassin.PassiveS3();
        num += SValue * Enemy.Instance.wizard.PassiveW2();
        num *= 100f;
        num = Mathf.Round(num);
        return (ObscuredInt)(int)num;
    }
    /// <summary>
    /// Toggles upgrading and saves it as "SUpLock": 1 means locked (child 0 shown, UpLockFlag
    /// false) and 2 means unlocked.
    /// </summary>
    public void Btn_UpLock()
    {
        SoundGM.Instance.CallSound_2();
        if (!UpLock.transform.GetChild(0).gameObject.activeSelf)
        {
            ObscuredPrefs.SetInt("SUpLock", 1);
            UpLock.transform.GetChild(0).gameObject.SetActive(true);
            UpLock.transform.GetChild(1).gameObject.SetActive(false);
            UpLockFlag = false;
        }
        else
        {
            ObscuredPrefs.SetInt("SUpLock", 2);
            UpLock.transform.GetChild(0).gameObject.SetActive(false);
            UpLock.transform.GetChild(1).gameObject.SetActive(true);
            UpLockFlag = true;
        }
        IdleGameManager.Instance.Label_Gold_Print();
    }
    /// <summary>
    /// Any other saved value, such as a key that was never written, leaves UpLockFlag and the icons
    /// unchanged.
    /// </summary>
    private void InitUpLock()
    {
        if (ObscuredPrefs.GetInt("SUpLock") == 1)
        {
            UpLock.transform.GetChild(0).gameObject.SetActive(true);
            UpLock.transform.GetChild(1).gameObject.SetActive(false);
            UpLockFlag = false;
        }
        else if (ObscuredPrefs.GetInt("SUpLock") == 2)
        {
            UpLock.transform.GetChild(0).gameObject.SetActive(false);
            UpLock.transform.GetChild(1).gameObject.SetActive(true);
            UpLockFlag = true;
        }
    }
    public void UP1()
    {
        UP10_100(1);
    }
    public void UP10()
    {
        UP10_100(10);
    }
    public void UP100()
    {
        UP10_100(100);
    }
    public void UP1000()
    {
        UP10_100(1000);
    }
    public void Upgrade(ObscuredInt term, ObscuredBool flag = default(ObscuredBool))
    {
        UP10_100(term, flag);
    }
    /// <summary>
    /// Buys value levels at once at the knight's bulk price; Gold is not checked here, so callers
    /// must check it. PrintLV recomputes cost1 through PrintCost before the final label update.
    /// </summary>
    private void UP10_100(ObscuredInt value, ObscuredBool all = default(ObscuredBool))
    {
        if (!UpLockFlag || Menu.Instance.ReturnDoing)
        {
            return;
        }
        SoundGM.Instance.CallSound_3();
        ObscuredDouble num = Enemy.Instance.knight.returnCost(CSingleton<PlayerData>.Instance.SPower, m_Job, value);
        PlayerData instance = CSingleton<PlayerData>.Instance;
        instance.Gold -= num;
        PlayerData instance2 = CSingleton<PlayerData>.Instance;
        instance2.SPower += value;
        MemoryPool.Instance.CallUpgradeLight(LV_Power.gameObject, true);
        FreeCheck.Instance.FreeSArmor();
        InitPower();
        InitHealth();
        PrintHealth();
        BarReset();
        PrintLV();
        MemoryPool.Instance.CallUpgradeEffect(m_Job);
        if (!all)
        {
            UP1000Check(CSingleton<PlayerData>.Instance.SPower, all);
        }
        Label_Cost1.text = abcprint.Calcul(cost1);
    }
    /// <summary>
    /// Passive idx unlocks at level 100 × (idx + 1) and gains one more level every 500 levels after
    /// that. For idx 0: level 99 gives 0, level 100 gives 1, level 600 gives 2, level 1100 gives 3.
    /// </summary>
    public ObscuredInt SPassiveLV(ObscuredInt idx)
    {
        ObscuredInt num = 0;
        if (CSingleton<PlayerData>.Instance.SPower < 100 * (idx + 1))
        {
            return num;
        }
        if (CSingleton<PlayerData>.Instance.SPower >= 600 + idx * 100)
        {
            for (ObscuredInt num2 = 0; num2 < CSingleton<PlayerData>.Instance.SPower / 500 + 1; num2++)
            {
                if (CSingleton<PlayerData>.Instance.SPower >= 100 * (idx + 1) + 500 * num2)
                {
                    num = num2;
                }
            }
        }
        return num + 1;
    }
    /// <summary>
    /// Starts at 0.2 and adds 0.2 for each living ally among the knight, archer, wizard and doctor,
    /// so it reaches 1.0 when all are alive. Ability 15 then scales it, and the passive level
    /// multiplies it.
    /// </summary>
    public ObscuredFloat PassiveS1()
    {
        ObscuredFloat num = 0.2f;
        if (Enemy.Instance.knight.LiveFlag)
        {
            num += 0.2f;
        }
        if (Enemy.Instance.archer.LiveFlag)
        {
            num += 0.2f;
        }
        if (Enemy.Instance.wizard.LiveFlag)
        {
            num += 0.2f;
        }
        if (Enemy.Instance.doctor.LiveFlag)
        {
            num += 0.2f;
        }
        num += num * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);
        return num * SPassiveLV(0);
    }
    /// <summary>
    /// Like the other PassiveS methods below, it returns 0 while this hero is dead, so allies lose
    /// the bonus when they recompute.
    /// </summary>
    public ObscuredFloat PassiveS2()
    {
        if (!LiveFlag)
        {
            return 0f;
        }
        ObscuredFloat num = 0.1f;
        num += num * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);
        return num * SPassiveLV(1);
    }
    public ObscuredFloat PassiveS3()
    {
        if (!LiveFlag)
        {
            return 0f;
        }
        ObscuredFloat num = 0.06f;
        num += num * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);
        return num * SPassiveLV(2);
    }
    public ObscuredFloat PassiveS4()
    {
        if (!LiveFlag)
        {
            return 0f;
        }
        ObscuredFloat num = 0.12f;
        num += num * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);
        return num * SPassiveLV(3);
    }
    public ObscuredFloat PassiveS5()
    {
        if (!LiveFlag)
        {
            return 0f;
        }
        ObscuredFloat num = 2f;
        num += num * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);
        return num * SPassiveLV(4);
    }
    public void InitPower2()
    {
        InitPower();
        PrintLV();
    }
    /// <summary>
    /// The health bar layout is refreshed only for a living hero.
    /// </summary>
    public void InitHealth2()
    {
        InitHealth();
        PrintHealth();
        PrintLV();
        if (LiveFlag)
        {
            HBarSetting();
        }
    }
    public ObscuredDouble UP1Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble num = Enemy.Instance.knight.returnCost(_lv, m_Job, 1);
        return num;
    }
    public ObscuredDouble UP10Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble num = Enemy.Instance.knight.returnCost(_lv, m_Job, 10);
        return num;
    }
    /// <summary>
    /// The 10- and 100-level buttons show only when Gold is strictly greater than the 100-level
    /// cost and flag is false.
    /// </summary>
    public ObscuredDouble UP100Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble num = Enemy.Instance.knight.returnCost(_lv, m_Job, 100);
        OBJ10.SetActive((double)CSingleton<PlayerData>.Instance.Gold > num && !flag);
        OBJ100.SetActive((double)CSingleton<PlayerData>.Instance.Gold > num && !flag);
        return num;
    }
    public ObscuredDouble Get1000Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble num = Enemy.Instance.knight.returnCost(_lv, m_Job, 1000);
        return num;
    }
    /// <summary>
    /// Shows the largest bulk tier Gold can pay for, together with every smaller tier, and returns
    /// the cost of the last tier checked. For example, Gold between the 100- and 1000-level costs
    /// hides the 1000 button, shows 100 and 10, and returns the 100-level cost.
    /// </summary>
    public ObscuredDouble UP1000Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble num = Enemy.Instance.knight.returnCost(_lv, m_Job, 1000);
        if ((double)CSingleton<PlayerData>.Instance.Gold > num)
        {
            OBJ1000.SetActive(!flag);
            OBJ100.SetActive(!flag);
            OBJ10.SetActive(!flag);
        }
        else
        {
            OBJ1000.SetActive(false);
            num = Enemy.Instance.knight.returnCost(_lv, m_Job, 100);
            if ((double)CSingleton<PlayerData>.Instance.Gold > num)
            {
                OBJ100.SetActive(!flag);
                OBJ10.SetActive(!flag);
            }
            else
            {
                OBJ1000.SetActive(false);
                OBJ100.SetActive(false);
                num = Enemy.Instance.knight.returnCost(_lv, m_Job, 10);
                if ((double)CSingleton<PlayerData>.Instance.Gold > num)
                {
                    OBJ10.SetActive(!flag);
                }
                else
                {
                    OBJ1000.SetActive(false);
                    OBJ100.SetActive(false);
                    OBJ10.SetActive(false);
                }
            }
        }
        return num;
    }
    /// <summary>
    /// Starts the active pet skill at once, without waiting for the cooldown, unless it is already
    /// playing.
    /// </summary>
    protected override void Acc18()
    {
        Time_duration = 30f;
        if (!m_PetskillPlaying)
        {
            StartCoroutine("C_Petskill", Time_duration);
        }
    }
}
