/*
 * Runs one member of the hero team: it attacks the shared enemy on a per-frame timer, charges a
 * gauge that casts a team-wide heal, takes incoming damage (some of it redirected), dies and
 * revives, runs a pet skill on a real-time cooldown, and handles gold-spending level upgrades.
 * C_loop starts C_Attack for each hit, and each hit feeds SkillGauge. A full gauge leads through
 * BTN_SkillAttack and C_skillBar_Drop to DoctorSkill, which calls Cure on the knight, assassin,
 * wizard and archer held by Enemy.Instance and on this hero; startC_loop and stopC_loop pause
 * attacking around every cast. Level, death flag, pet elapsed time, the auto-pet setting and Gold
 * are kept in the PlayerData singleton. InitPower and InitHealth rebuild stats from the level and
 * many bonus sources and are rerun after upgrades and relic changes.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;


/// <summary>
/// Most state read and written here (LiveFlag, AttackPower, Fhealth, Nhealth, SKillBar, Lock, cost1
/// and the UI labels) is inherited from HomeTeam; the job code "D" set in CustomStart is passed to
/// the shared managers to pick this hero's data and effects.
/// </summary>
public class Doctor : HomeTeam
{
    /// <summary>
    /// Fraction of maximum health used as the skill heal in InitSkill and shown as a percentage by
    /// SkillDmg; at 0.5 a hero with 1000 max health gets a first heal tick of 500 before bonuses.
    /// </summary>
    private ObscuredFloat SValue = 0.5f;

    /// <summary>
    /// Base seconds between normal attacks; DataSetting shortens it by the pet speed fraction, and
    /// C_loop shortens it further for triple attack, team skill and time buffs.
    /// </summary>
    private ObscuredFloat Speed = 3.55f;

    /// <summary>
    /// FIRSTPOWER and FIRSTHEALTH are level-1 values; InitPower and InitHealth replace them with a
    /// level formula that also gives 10 and 20 at level 1.
    /// </summary>
    private ObscuredDouble FIRSTPOWER = 10.0;

    private ObscuredDouble FIRSTHEALTH = 20.0;

    /// <summary>
    /// True while C_PetTimer is counting, so PetSkillStart does not start a second timer; cleared
    /// when the timer finishes or when Petdie stops it.
    /// </summary>
    private ObscuredBool m_PetFlag = false;

    /// <summary>
    /// Seconds elapsed on the pet cooldown, advanced in real time by C_PetTimer and copied to
    /// PlayerData.DPetSkillTime on death or save, so the countdown can resume from the same point.
    /// </summary>
    private ObscuredFloat Pst = 0f;

    /// <summary>
    /// Set when the pet skill came due while no enemy was alive; startC_loop fires it as soon as
    /// attacking resumes.
    /// </summary>
    private ObscuredBool DPetReady = false;

    /// <summary>
    /// Pet strength per pet level, indexed by PlayerData.DPet from 0 to 15; PetskillValue scales
    /// AttackPower by it, and ReturnDPetValue reports it as a whole percentage.
    /// </summary>
    private ObscuredFloat[] DPetValue = new ObscuredFloat[]
    {
        0f,
        0.1f,
        0.2f,
        0.3f,
        0.3f,
        0.4f,
        0.5f,
        0.5f,
        0.6f,
        0.7f,
        0.7f,
        0.8f,
        0.9f,
        0.9f,
        1f,
        1f
    };

    /// <summary>
    /// Attack visual switched on at the start of every C_Attack.
    /// </summary>
    [SerializeField]
    private GameObject OBJ_AttackD;

    /// <summary>
    /// Component caches filled in OnEnable from the inherited Pet and CC objects; CustomStart,
    /// DieChar, Revival and the skill routines use them for pet visibility, pet animation, the hit
    /// face and the skill icon.
    /// </summary>
    private Pet m_PetObj;

    private CharChange m_CharChangeObj;

    /// <summary>
    /// Must have run before CustomStart or any skill code touches m_PetObj or m_CharChangeObj; it
    /// also restores LiveFlag from the saved death flag.
    /// </summary>
    private void OnEnable()
    {
        this.m_PetObj = this.Pet.GetComponent<Pet>();
        this.m_CharChangeObj = this.CC.GetComponent<CharChange>();
        this.SetLiveFlag(CSingleton<PlayerData>.Instance.DDieflag);
    }

    /// <summary>
    /// Picks one of three start states from saved data. Level 0 means the hero is not yet bought,
    /// so only cost, purchase UI and level are shown and nothing starts. A saved death flag shows
    /// the dead state without starting attacks. Otherwise the attack loop and the pet cooldown
    /// start.
    /// </summary>
    public void CustomStart()
    {
        this.m_Job = "D";
        if (CSingleton<PlayerData>.Instance.DPower == 0L)
        {
            this.PrintCost(true);
            this.NopurChase();
            this.PrintLV();
            return;
        }
        // Dead: stats are still computed so the panel shows correct numbers, but C_loop and the
        // pet timer are not started; Revival starts them later.
        if (CSingleton<PlayerData>.Instance.DDieflag)
        {
            this.SetLiveFlag(CSingleton<PlayerData>.Instance.DDieflag);
            this.m_PetObj.DpetOnOff(false, false);
            this.StartDie();
            this.AttackPower = this.FIRSTPOWER;
            this.DataSetting();
            this.PrintLV();
            this.PrintCost(true);
        }
        else
        {
            this.LiveFlag = true;
            this.DieLockBtn(false);
            // firstAttack false makes C_loop begin with its timer at 0, so the first hit waits a
            // full attack interval.
            this.firstAttack = false;
            this.AttackPower = this.FIRSTPOWER;
            this.DataSetting();
            this.PrintLV();
            this.PrintCost(true);
            this.startC_loop();
            this.m_PetObj.DpetOnOff(true, false);
            this.PetSkillStart();
        }
        // UI setup shared by both unlocked states: upgrade cost, the saved upgrade lock and the
        // pet auto toggle.
        this.GoldCost();
        this.InitUpLock();
        this.SetPet();
        // With no pet, the pet toggle's parent object is hidden.
        if (CSingleton<PlayerData>.Instance.DPet == 0L)
        {
            this.Lock[0].transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lock[0] visible means the automatic pet skill is off, and Lock[1] visible means it is on;
    /// Btn_PetFlag and PetFlagOn keep the same pairing.
    /// </summary>
    public void SetPet()
    {
        if (CSingleton<PlayerData>.Instance.AutoFlagD)
        {
            this.Lock[0].SetActive(false);
            this.Lock[1].SetActive(true);
            return;
        }
        this.Lock[0].SetActive(true);
        this.Lock[1].SetActive(false);
    }

    /// <summary>
    /// Rebuilds power, health and attack interval from current data; a running heal started by Cure
    /// is stopped first and its handle cleared.
    /// </summary>
    public void DataSetting()
    {
        if (this.m_CureCorou != null)
        {
            base.StopCoroutine(this.m_CureCorou);
            this.m_CureCorou = null;
        }
        this.InitPower();
        this.InitHealth();
        this.AttackSpeed = this.Speed;
        // The interval shrinks by the pet's speed fraction: with PetSpeed returning 0.1, the 3.55
        // s base becomes 3.55 - 0.355 = 3.195 s.
        this.AttackSpeed = this.Speed - this.Speed * this.PetSpeed(CSingleton<PlayerData>.Instance.DPet);
        // The health bar and HP display are refreshed only while alive; PrintHealth runs either
        // way.
        if (!CSingleton<PlayerData>.Instance.DDieflag)
        {
            this.SetGauge();
            this.SetHP();
        }
        this.PrintHealth();
    }

    /// <summary>
    /// Attack timer that runs every frame until this hero dies or no enemy is alive. It is started
    /// only by name through startC_loop, so stopC_loop can stop it with StopCoroutine("C_loop"); in
    /// Unity, that call only stops coroutines started by string.
    /// </summary>
    private IEnumerator C_loop()
    {
        // Attackfalg marks the loop as running and makes startC_loop ignore repeated starts until
        // the loop ends or stopC_loop clears it.
        this.Attackfalg = true;
        ObscuredFloat time = 0f;
        // The first start after firstAttack is reset waits a full interval. Later restarts, such
        // as after a skill, begin at 2.22 s, so with a 3.55 s interval the next hit comes after
        // about 1.33 s.
        if (!this.firstAttack)
        {
            this.firstAttack = true;
        }
        else
        {
            time = 2.22f;
        }
        while (true)
        {
            time += Time.deltaTime;
            // The interval is recomputed every frame: 10% of AttackSpeed while triple attack
            // charges remain, 33% during team skill 3, otherwise unchanged. With 3.55 s, team
            // skill 3 gives about 1.17 s.
            if ((float)this.m_TripleAttack > 0f)
            {
                this.tempSpeed = this.AttackSpeed * 0.1f;
            }
            else if (CSingleton<PlayerData>.Instance.TeamSkill3Flag)
            {
                this.tempSpeed = this.AttackSpeed * 0.33f;
            }
            else
            {
                this.tempSpeed = this.AttackSpeed;
            }
            if (!this.LiveFlag || !Enemy.Instance.EnemyLive)
            {
                break;
            }
            ObscuredFloat speed = this.tempSpeed;
            // Time buffs shorten the interval by a fraction: m_AttackSpeedUp above 1 uses
            // m_AttackSpeedInterval, and above 0 uses m_AttackSpeedIntervalNormal.
            if ((float)CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 1f)
            {
                speed = speed - speed * CSingleton<TimeManager>.Instance.m_AttackSpeedInterval;
            }
            else if ((float)CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 0f)
            {
                speed = speed - speed * CSingleton<TimeManager>.Instance.m_AttackSpeedIntervalNormal;
            }
            else
            {
                speed = this.tempSpeed;
            }
            // An attack fires once elapsed time reaches the interval; the timer restarts at 0, so
            // any time beyond the interval is dropped.
            if (speed <= time)
            {
                time = 0f;
                if (Enemy.Instance.EnemyLive)
                {
                    Doctor doctor = this;
                    // Each hit uses up one triple attack charge; the faster interval applies only
                    // while the count stays above zero.
                    doctor.m_TripleAttack -= 1;
                    // Each hit runs as its own coroutine, so the 0.3 s wind-up in C_Attack does
                    // not stall this timer.
                    base.StartCoroutine(this.C_Attack());
                }
            }
            yield return null;
        }
        this.Attackfalg = false;
        yield break;
    }

    /// <summary>
    /// Called once per normal hit from C_Attack. While the skill is charged or casting, or the hero
    /// or enemy is dead, the gauge does not fill; a charged skill is cast here when auto skill or
    /// BangchiKing mode is on.
    /// </summary>
    public void SkillGauge()
    {
        if (this.SKillFlag || this.m_SkillIng || !this.LiveFlag || !Enemy.Instance.EnemyLive)
        {
            if (this.SKillFlag && (Item.Instance.m_AutoSkillFlag || CSingleton<DataManager>.Instance.m_BangchiKingOpen))
            {
                this.BTN_SkillAttack();
            }
            return;
        }
        // Each hit adds 0.13, so the gauge fills on the eighth hit: 7 × 0.13 = 0.91 and 8 × 0.13 =
        // 1.04, and an Image fillAmount is clamped to 1.
        ObscuredFloat obscuredFloat = 0.13f;
        this.SKillBar.fillAmount += obscuredFloat;
        if (this.SKillBar.fillAmount >= 1f)
        {
            // On full charge the skill flag, light and particle are set, and the skill fires at
            // once under auto skill or BangchiKing mode.
            this.SkillFullCharge2(true);
            this.SKillFlag = true;
            this.SkillLight.SetActive(true);
            MemoryPool.Instance.CallPaticle(this.m_Job);
            if (Item.Instance.m_AutoSkillFlag || CSingleton<DataManager>.Instance.m_BangchiKingOpen)
            {
                this.BTN_SkillAttack();
                return;
            }
        }
        else
        {
            this.SkillLight.SetActive(false);
        }
    }

    /// <summary>
    /// One normal hit: plays sound and animation, waits 0.3 s, rolls a critical, applies the
    /// multipliers and sends rounded damage to Enemy.Instance. The base value is read from
    /// AttackPower into tempPower before the wait.
    /// </summary>
    private IEnumerator C_Attack()
    {
        SoundGM.Instance.CallAttak_D();
        ObscuredDouble tempPower = this.AttackPower;
        ObscuredBool _fatal = false;
        this.ani.SetTrigger("attack1");
        this.OBJ_AttackD.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        MemoryPool.Instance.CallAttackD();
        // The critical rate is on a 0–999 scale: the sword's "cri" value times 10, plus CriPlus. A
        // "cri" of 5 with no other bonus gives 50, a 50/1000 = 5% chance; Random.Range with ints
        // excludes the upper bound.
        ObscuredFloat rate = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.ASwordLV, "cri") * 10f;
        rate += this.CriPlus();
        ObscuredInt ancientLv = CSingleton<DataManager>.Instance.m_AncientLvList[1];
        ObscuredFloat ancientValue = GameDataManager.GetAncientRelicByNo(2).INCREASE;
        // Ancient relic 2 raises the rate by level × INCREASE percent of itself: level 3 with
        // INCREASE 10 turns a rate of 50 into 50 + 50 × 0.3 = 65.
        ObscuredFloat multiple = ancientLv * ancientValue * 0.01f;
        if (CSingleton<DataManager>.Instance.m_AncientLvList[1] > 0)
        {
            rate += rate * multiple;
        }
        if (UnityEngine.Random.Range(0, 1000) < (float)rate)
        {
            tempPower *= this.FatalValue();
            _fatal = true;
        }
        // The SpetSkill multiplier applies to every hit while its flag is set, after any critical
        // multiplier.
        if (CSingleton<PlayerData>.Instance.SpetSkill)
        {
            tempPower *= this.SpetSkill();
        }
	    // The gauge is charged before damage is dealt, so an auto-cast skill can start from this
	    // same hit.
	    SkillGauge();
        // Damage varies by ±5% and is rounded to a whole number; 1000 becomes a value between 950
        // and 1050.
        tempPower *= UnityEngine.Random.Range(0.95f, 1.05f);
        tempPower = Math.Round(tempPower);
        Enemy.Instance.EnemyHit(tempPower, false, _fatal, false);
        this.AniSpeedOne();
        yield break;
    }

    /// <summary>
    /// Manual or automatic skill cast. It works only while an enemy is alive and the gauge is full;
    /// the attack loop stops here and is restarted by C_skillBar_Drop once the heal is done.
    /// </summary>
    public void BTN_SkillAttack()
    {
        if (!Enemy.Instance.EnemyLive)
        {
            return;
        }
        if (this.SKillFlag)
        {
            SoundGM.Instance.CallBtn_Skill();
            this.SkillFullCharge2(false);
            MemoryPool.Instance.CallPaticle2(this.m_Job);
            // Started by name so that StopC_skillBar_Drop can stop it.
            base.StartCoroutine("C_skillBar_Drop");
            this.stopC_loop();
            this.SkillLight.SetActive(false);
            MemoryPool.Instance.CallBlack();
            base.StartCoroutine(this.C_SpotLight());
        }
    }

    /// <summary>
    /// After 0.1 s this marks the skill as casting, clears SKillFlag, and plays the skill animation
    /// and pet skill. It then drains the gauge at 1 per second (about one second from full), and
    /// only after that applies the team heal and restarts attacks.
    /// </summary>
    private IEnumerator C_skillBar_Drop()
    {
        yield return new WaitForSeconds(0.1f);
        // When Acc19 holds, the knight also casts its auto skill.
        if (this.Acc19())
        {
            Enemy.Instance.knight.AutoSkill(true);
        }
        // m_SkillIng blocks SkillGauge from filling during the cast and enables the dodge check in
        // HitChar; SkillDropEnd clears it.
        this.m_SkillIng = true;
        this.SKillFlag = false;
        this.ani.SetTrigger("skill");
        this.m_PetObj.PetDSkill();
        MemoryPool.Instance.CallSKillDHeal();
        SoundGM.Instance.CallSkill_D();
        while (this.SKillBar.fillAmount > 0f)
        {
            this.SKillBar.fillAmount -= 1f * Time.deltaTime;
            yield return null;
        }
        this.SkillDropEnd();
        this.DoctorSkill();
        // Attacks resume here only if an enemy is alive at this point.
        if (Enemy.Instance.EnemyLive)
        {
            this.startC_loop();
        }
        yield break;
    }

    /// <summary>
    /// Ends the cast state and sets the gauge to exactly 0.
    /// </summary>
    private void SkillDropEnd()
    {
        this.m_SkillIng = false;
        this.SKillBar.fillAmount = 0f;
    }

    /// <summary>
    /// Handles incoming damage in this order: dodge while casting, Acc21 block, knight protection,
    /// team shield, then damage to Nhealth followed by death or a counter-attack check.
    /// </summary>
    public void HitChar(ObscuredDouble value)
    {
        // While casting, accessory ability 27 is a percent dodge chance: a value of 10 dodges when
        // Random.Range(0, 100) gives 0–9, so 10% of hits.
        if (this.m_SkillIng && (float)UnityEngine.Random.Range(0, 100) < (float)CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 27))
        {
            MemoryPool.Instance.CallCharMiss(base.transform);
            return;
        }
        if ((int)this.Acc21() == 1)
        {
            return;
        }
        // If the knight's PassiveK2 holds and the knight is alive, the knight takes half the
        // damage instead and this hero takes none.
        if (Enemy.Instance.knight.PassiveK2() && Enemy.Instance.knight.LiveFlag)
        {
            Enemy.Instance.knight.HitChar(value * 0.5);
            MemoryPool.Instance.CallLoyalty();
            this.m_CharChangeObj.P_Hitface(false);
            return;
        }
        // The team shield scales damage by ShieldValue once TeamShield is at least 1.
        if ((float)CSingleton<PlayerData>.Instance.TeamShield >= 1f)
        {
            value = value * this.ShieldValue();
        }
        this.ani.SetTrigger("hit");
        this.DemageFont.gameObject.SetActive(true);
        this.DemageFont.text = abcprint.Calcul(value);
        // Nhealth can go below zero here; the check below handles that case.
        this.Nhealth -= value;
        MemoryPool.Instance.EnemyFatal(base.transform);
        MemoryPool.Instance.CallCharHit(base.transform);
        this.OneKillCheck();
        if (this.Nhealth <= 0.0)
        {
            // Acc30 lets a lethal hit leave about 1.2 health instead of killing.
            if (this.Acc30(this.m_Job))
            {
                this.Nhealth = 1.2000000476837158;
            }
            else
            {
                this.DieChar();
                this.m_CharChangeObj.P_Hitface(true);
            }
        }
        else
        {
            this.m_CharChangeObj.P_Hitface(false);
            SoundGM.Instance.CallHitChar_D();
            // A counter-attack is considered only on hits the hero survives.
            this.CounterAttack();
        }
        // Bars and labels are refreshed after every hit that reaches this point, including the
        // killing one.
        this.SetGauge();
        this.SetHP();
        this.HealthPercent();
        this.PrintHealth();
        this.Acc24and26();
    }

    /// <summary>
    /// Needs CounterFlagD, pet level 15 (the last DPetValue index) and no skill in progress.
    /// Random.Range(0, 10) gives 0–9, so with ability 16 at 0 the threshold is 2 and two of ten
    /// values pass: a 20% chance to cast AutoSkill.
    /// </summary>
    public void CounterAttack()
    {
        if (!CSingleton<PlayerData>.Instance.CounterFlagD)
        {
            return;
        }
        if (CSingleton<PlayerData>.Instance.DPet == 15L && !this.m_SkillIng)
        {
            ObscuredInt a = UnityEngine.Random.Range(0, 10);
            if ((float)a < 2f + (float)CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 16) * 100f)
            {
                this.AutoSkill(true);
            }
        }
    }

    /// <summary>
    /// Death saves DDieflag in PlayerData and stops attacks, the gauge and the pet timer (Petdie
    /// saves its elapsed time). It then rebuilds the other heroes' power and all health;
    /// PassiveD2–D5 return 0 once LiveFlag is false, and PassiveD4 feeds InitHealth.
    /// </summary>
    public void DieChar()
    {
        MemoryPool.Instance.CallPetskillEF(this.m_Job, false);
        SoundGM.Instance.CallDie_D();
        CSingleton<PlayerData>.Instance.DDieflag = true;
        this.LiveFlag = false;
        Enemy.Instance.assassin.InitPower2();
        MemoryPool.Instance.CallTemaskill3(false);
        this.SKillFlag = false;
        this.m_PetObj.DpetOnOff(false, false);
        this.Petdie();
        this.SKillBar.fillAmount = 0f;
        this.DeathIcon.SetActive(true);
        this.AttackStop();
        this.SkillLight.SetActive(false);
        this.m_CharChangeObj.LockSkillimg();
        Enemy.Instance.assassin.InitPower2();
        Enemy.Instance.archer.InitPower2();
        Enemy.Instance.wizard.InitPower2();
        Enemy.Instance.AllInitHealth2();
        base.StartCoroutine(this.C_DieCharHome());
        GameDataManager.UpdateMission(8, "D", null);
    }

    /// <summary>
    /// Brings a dead hero back and does nothing while the hero is not bought (level 0). Health
    /// returns to full, the position is reset, and the attack loop and pet cooldown restart. The
    /// other heroes' power and all health are rebuilt now that LiveFlag is true again.
    /// </summary>
    public override void Revival(ObscuredBool flag)
    {
        if (CSingleton<PlayerData>.Instance.DPower == 0L)
        {
            return;
        }
        // firstAttack false makes the restarted C_loop wait a full interval before the first hit.
        this.firstAttack = false;
        SoundGM.Instance.CallEF8();
        this.SkillFullCharge2(false);
        CSingleton<PlayerData>.Instance.DDieflag = false;
        MemoryPool.Instance.CallReborn(this.m_Job);
        this.ani.SetTrigger("idle");
        this.m_CharChangeObj.UnlockSkillimg();
        this.DieLockBtn(false);
        // LiveFlag must be set before AttackStart and PetSkillStart, because both do nothing while
        // it is false.
        this.LiveFlag = true;
        Enemy.Instance.assassin.InitPower2();
        Enemy.Instance.archer.InitPower2();
        Enemy.Instance.wizard.InitPower2();
        this.AttackStart();
        this.DeathIcon.SetActive(false);
        this.Nhealth = this.Fhealth;
        this.SKillBar.fillAmount = 0f;
        this.SetGauge();
        this.SetHP();
        this.HealthPercent();
        base.gameObject.transform.position = IdleGameManager.Instance.DPosition.position;
        this.PrintHealth();
        this.m_PetObj.DpetOnOff(true, true);
        this.PetSkillStart();
        Enemy.Instance.AllInitHealth2();
        // flag selects the extra RevivalHome step.
        if (flag)
        {
            this.RevivalHome();
        }
    }

    /// <summary>
    /// Starts attacking only while alive; the walk animation is turned off either way.
    /// </summary>
    public void AttackStart()
    {
        if (this.LiveFlag)
        {
            this.startC_loop();
        }
        this.ani.SetBool("walk", false);
    }

    public void AttackStop()
    {
        this.stopC_loop();
    }

    /// <summary>
    /// Single-level upgrade from the button. It is blocked while the upgrade lock is on (UpLockFlag
    /// false), while Menu is busy, or when Gold is below cost1, the price that PrintCost computed
    /// for the current level.
    /// </summary>
    public override void UpgradPower(ObscuredBool all)
    {
        if (!this.UpLockFlag || Menu.Instance.ReturnDoing)
        {
            return;
        }
        if (CSingleton<PlayerData>.Instance.Gold < this.cost1)
        {
            return;
        }
        SoundGM.Instance.CallSound_3();
        // UpgradPowerAuto does not check Gold itself, so the check above must come first.
        this.UpgradPowerAuto();
        if (!all)
        {
            // A true all skips the batch-button refresh here.
            this.UP1000Check(CSingleton<PlayerData>.Instance.DPower, all);
        }
    }

    /// <summary>
    /// Spends cost1, raises DPower by one, and rebuilds stats and labels. PrintCost runs right
    /// after the level change, so cost1 then holds the next level's price.
    /// </summary>
    public void UpgradPowerAuto()
    {
        MemoryPool.Instance.CallUpgradeLight(this.LV_Power.gameObject, true);
        PlayerData instance = CSingleton<PlayerData>.Instance;
        instance.Gold -= this.cost1;
        PlayerData instance2 = CSingleton<PlayerData>.Instance;
        instance2.DPower += 1;
        FreeCheck.Instance.FreeSArmor();
        MemoryPool.Instance.CallUpgradeEffect(this.m_Job);
        this.PrintCost(true);
        this.InitPower();
        this.InitHealth();
        this.PrintHealth();
        this.BarReset();
        this.PrintLV();
    }

    /// <summary>
    /// Buys the hero. It acts only at level 0 and raises the level to 1 before CustomStart, so
    /// CustomStart takes the unlocked path and starts attacks and the pet timer; a true _flag skips
    /// the tip.
    /// </summary>
    public void UnLockChar(ObscuredBool _flag)
    {
        if (CSingleton<PlayerData>.Instance.DPower == 0L)
        {
            PlayerData instance = CSingleton<PlayerData>.Instance;
            instance.DPower += 1;
            base.gameObject.transform.position = IdleGameManager.Instance.DPosition.position;
            this.m_CharChangeObj.UnlockSkillimg();
            this.CustomStart();
            MemoryPool.Instance.CallWeaponEffect(this.m_Job);
            if (!_flag)
            {
                TipGm.Instance.CallTake5();
            }
            IdleGameManager.Instance.CallCharLock(this.m_Job);
            this.PrintCost(true);
            this.InitPower();
            this.InitHealth();
            this.PrintHealth();
            this.PrintLV();
            this.BarReset();
        }
    }

    /// <summary>
    /// cost1 is 40 for buying the hero at level 0; otherwise the knight's returnCost gives the
    /// price of one level from the current level. A false flag updates cost1 without touching the
    /// label.
    /// </summary>
    public void PrintCost(ObscuredBool flag)
    {
        ObscuredInt dpower = CSingleton<PlayerData>.Instance.DPower;
        if (dpower == 0L)
        {
            this.cost1 = 40.0;
        }
        else
        {
            this.cost1 = Enemy.Instance.knight.returnCost(dpower, this.m_Job, 1);
        }
        if (flag)
        {
            this.Label_Cost1.text = abcprint.Calcul(this.cost1);
        }
    }

    /// <summary>
    /// Also refreshes cost1 through PrintCost, so a caller that changes DPower and then calls
    /// PrintLV ends with a current price.
    /// </summary>
    public override void PrintLV()
    {
        this.LV_Power.text = CSingleton<StringManager>.Instance.Concat("LV.", CSingleton<PlayerData>.Instance.DPower.ToString());
        this.Value_Power.text = abcprint.Calcul(this.AttackPower);
        this.Value_Health.text = abcprint.Calcul(this.Fhealth);
        this.PrintCost(true);
    }

    public void RelicInit()
    {
        this.InitPower();
        this.InitHealth();
        this.PrintLV();
        this.PrintHealth();
        this.BarReset();
    }

    /// <summary>
    /// Rebuilds AttackPower in stages. The level base gets the sword set and legend 1 percentages
    /// (recorded as NormalAP). Then a summed bonus from relics, sword level, legend 1 again,
    /// assassin and archer passives and accessories is added. Last come accessory AP, legend 4,
    /// timed buffs and Acc28, recorded as TotalAP.
    /// </summary>
    public override void InitPower()
    {
        this.AttackPower = this.FIRSTPOWER;
        if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
        {
            this.AttackPower = 8.0 * Math.Pow(HomeTeam.PowValue, 0.0) / 0.20000004768371582 - 30.0;
        }
        else
        {
            // 8 × PowValue^(level − 1) / about 0.2 − 30 gives 40 − 30 = 10 at level 1, the
            // FIRSTPOWER value; BangchiKing mode uses exponent 0, so power stays at that level-1
            // base.
            this.AttackPower = 8.0 * Math.Pow(HomeTeam.PowValue, CSingleton<PlayerData>.Instance.DPower - 1L) / 0.20000004768371582 - 30.0;
        }
        this.AttackPower += this.AttackPower * CSingleton<SwordDataManager>.Instance.SwordIndex(IdleGameManager.Instance.SwordSetCheck(), "set") * 0.01f;
        if ((float)CSingleton<DataManager>.Instance.m_LegendLvList[1] > 0f)
        {
            this.AttackPower += this.AttackPower * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[1] * 0.01f);
        }
        this.infovalue.NormalAP = this.AttackPower;
        // The bonuses in a are each measured against the same power value and added together, so
        // two +50% bonuses give +100%, not +125%.
        ObscuredDouble a = this.AttackPower * this.RelicPower();
        a += this.AttackPower * this.SwordPower(CSingleton<PlayerData>.Instance.DSwordLV);
        if ((float)CSingleton<DataManager>.Instance.m_LegendLvList[1] > 0f)
        {
            // The legend 1 percentage also multiplies the summed bonus, so it counts twice: once
            // on the base above and once here.
            a += a * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[1] * 0.01f);
        }
        a += this.AttackPower * Enemy.Instance.assassin.PassiveS5();
        a += this.AttackPower * Enemy.Instance.archer.PassiveA3();
        a += this.AttackPower * this.AccPercentFloat();
        this.AttackPower += a;
        this.AttackPower += this.AttackPower * CSingleton<AccAbility>.Instance.Get_AccAP();
        if ((float)CSingleton<DataManager>.Instance.m_LegendLvList[4] > 0f)
        {
            this.AttackPower += this.AttackPower * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[4] * 0.01f);
        }
        ObscuredDouble obscuredDouble = 0.0;
        ObscuredDouble obscuredDouble2 = 0.0;
        ObscuredDouble obscuredDouble3 = 0.0;
        ObscuredDouble obscuredDouble4 = 0.0;
        // Buffs add multiples of the power at this point: Bufftime2 adds 2×, Bufftime3 4×,
        // Bufftime4 8× and the item PowerX2 2×. With all four active, power becomes 1 + 2 + 4 + 8
        // + 2 = 17 times its value; BangchiKing mode ignores them.
        if (CSingleton<PlayerData>.Instance.Bufftime2 != 0f)
        {
            obscuredDouble = this.AttackPower * 2.0;
        }
        if (CSingleton<PlayerData>.Instance.Bufftime3 != 0f)
        {
            obscuredDouble2 = this.AttackPower * 4.0;
        }
        if (CSingleton<PlayerData>.Instance.Bufftime4 != 0f)
        {
            obscuredDouble3 = this.AttackPower * 8.0;
        }
        if (Item.Instance.m_PowerX2Flag)
        {
            obscuredDouble4 = this.AttackPower * 2.0;
        }
        if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen)
        {
            this.AttackPower += obscuredDouble + obscuredDouble2 + obscuredDouble3 + obscuredDouble4;
        }
        // Acc28 is applied last, on top of the buffs.
        this.AttackPower += this.AttackPower * this.m_Acc28value;
        this.infovalue.TotalAP = this.AttackPower;
    }

    /// <summary>
    /// Rebuilds Fhealth in the same stages as InitPower (armor set, legend 0, relics, weapon level,
    /// PassiveD1 and PassiveD4, accessories, legend 4, buffs, Acc29) while keeping the health
    /// already lost. With 1000 max and 700 current, 300 is missing, so a new max of 1200 leaves
    /// 900.
    /// </summary>
    public override void InitHealth()
    {
        ObscuredDouble obscuredDouble = 0.0;
        // Missing health is taken before Fhealth is overwritten.
        obscuredDouble = this.Fhealth - this.Nhealth;
        this.Fhealth = this.FIRSTHEALTH;
        if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
        {
            this.Fhealth = 17.799999237060547 * Math.Pow(HomeTeam.PowValue, 0.0) / 0.20000004768371582 - 69.0;
        }
        else
        {
            // 17.8 × PowValue^(level − 1) / about 0.2 − 69 gives 89 − 69 = 20 at level 1, the
            // FIRSTHEALTH value.
            this.Fhealth = 17.799999237060547 * Math.Pow(HomeTeam.PowValue, CSingleton<PlayerData>.Instance.DPower - 1L) / 0.20000004768371582 - 69.0;
        }
        this.Fhealth += this.Fhealth * CSingleton<ArmorDataManager>.Instance.ArmorIndex(IdleGameManager.Instance.ArmorSetCheck(), "set") * 0.01f;
        if ((float)CSingleton<DataManager>.Instance.m_LegendLvList[0] > 0f)
        {
            this.Fhealth += this.Fhealth * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[0] * 0.01f);
        }
        this.infovalue.NormalHP = this.Fhealth;
        ObscuredDouble b = this.Fhealth * this.RelicPower();
        b += this.Fhealth * this.WeaponPowerValue(CSingleton<PlayerData>.Instance.DWeaponLV);
        if ((float)CSingleton<DataManager>.Instance.m_LegendLvList[0] > 0f)
        {
            b += b * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[0] * 0.01f);
        }
        b += this.Fhealth * this.PassiveD1();
        // PassiveD4 is read through Enemy.Instance.doctor, and PassiveD4 returns 0 while its
        // LiveFlag is false.
        b += this.Fhealth * Enemy.Instance.doctor.PassiveD4();
        b += this.Fhealth * this.AccPercentFloat();
        this.Fhealth += b;
        this.Fhealth += this.Fhealth * CSingleton<AccAbility>.Instance.Get_AccHP();
        if ((float)CSingleton<DataManager>.Instance.m_LegendLvList[4] > 0f)
        {
            this.Fhealth += this.Fhealth * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[4] * 0.01f);
        }
        ObscuredDouble obscuredDouble2 = 0.0;
        ObscuredDouble obscuredDouble3 = 0.0;
        ObscuredDouble obscuredDouble4 = 0.0;
        ObscuredDouble obscuredDouble5 = 0.0;
        if (CSingleton<PlayerData>.Instance.Bufftime2 != 0f)
        {
            obscuredDouble2 = this.Fhealth * 2.0;
        }
        if (CSingleton<PlayerData>.Instance.Bufftime3 != 0f)
        {
            obscuredDouble3 = this.Fhealth * 4.0;
        }
        if (CSingleton<PlayerData>.Instance.Bufftime4 != 0f)
        {
            obscuredDouble4 = this.Fhealth * 8.0;
        }
        // Unlike in InitPower, the item PowerX2 flag does not affect health; buffs are skipped in
        // BangchiKing mode.
        if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen)
        {
            this.Fhealth += obscuredDouble2 + obscuredDouble3 + obscuredDouble4;
        }
        // With Acc29 active, max health grows by that fraction. The first time (m_AccPowerUpFlag
        // false), the missing amount grows by the same fraction so the health ratio holds: 300
        // missing with 0.2 becomes 360.
        if ((float)this.m_Acc29value != 0f)
        {
            this.Fhealth += this.Fhealth * this.m_Acc29value;
            this.Nhealth = this.Fhealth;
            if (!this.m_AccPowerUpFlag)
            {
                this.m_AccPowerUpFlag = true;
                obscuredDouble += obscuredDouble * this.m_Acc29value;
            }
            this.Nhealth -= obscuredDouble;
        }
        else
        {
            this.Nhealth = this.Fhealth;
            // With Acc29 gone, the flag is cleared so the next nonzero value scales the missing
            // amount again.
            if (this.m_AccPowerUpFlag)
            {
                this.m_AccPowerUpFlag = false;
                obscuredDouble -= obscuredDouble * this.m_Acc29value;
            }
            this.Nhealth -= obscuredDouble;
        }
        this.infovalue.TotalHP = this.Fhealth;
    }

    /// <summary>
    /// Heal amount for DoctorSkill: SValue of max health plus relic main 7 and the knight, assassin
    /// and wizard passive fractions, each taken from the unbonused amount. 1000 max health with
    /// bonuses 0.1, 0, 0.2 and 0 gives 500 + 50 + 100 = 650, also stored in SkillPower.
    /// </summary>
    private ObscuredDouble InitSkill()
    {
        this.SkillPower = this.Fhealth * this.SValue;
        ObscuredDouble a = this.SkillPower * CSingleton<RelicAbility>.Instance.Get_Main(7);
        ObscuredDouble b = this.SkillPower * Enemy.Instance.knight.PassiveK4();
        ObscuredDouble b2 = this.SkillPower * Enemy.Instance.assassin.PassiveS3();
        ObscuredDouble b3 = this.SkillPower * Enemy.Instance.wizard.PassiveW2();
        this.SkillPower += a + b + b2 + b3;
        return this.SkillPower;
    }

    /// <summary>
    /// Starts one heal-over-time on each of the five heroes, including this one, with the same
    /// amount and a tick count from relic main 21, cast to int so fractions are dropped.
    /// </summary>
    public void DoctorSkill()
    {
        ObscuredInt cnt = (int)CSingleton<RelicAbility>.Instance.Get_Main(21);
        SoundGM.Instance.CallSkillHit_D();
        ObscuredDouble skillPower = this.InitSkill();
        Enemy.Instance.knight.Cure(skillPower, cnt);
        Enemy.Instance.assassin.Cure(skillPower, cnt);
        Enemy.Instance.wizard.Cure(skillPower, cnt);
        Enemy.Instance.archer.Cure(skillPower, cnt);
        this.Cure(skillPower, cnt);
    }

    /// <summary>
    /// A true flag stores current health; a false one clears the stored value to 0.
    /// </summary>
    public void HpDataSave(ObscuredBool flag)
    {
        if (flag)
        {
            CSingleton<PlayerData>.Instance.DHpStore = this.Nhealth;
            return;
        }
        CSingleton<PlayerData>.Instance.DHpStore = 0.0;
    }

    /// <summary>
    /// Does nothing while the loop already runs or the hero is dead; a pet skill that came due
    /// while no enemy was alive fires now.
    /// </summary>
    private void startC_loop()
    {
        if (!this.Attackfalg && this.LiveFlag)
        {
            base.StartCoroutine("C_loop");
            if (this.DPetReady)
            {
                this.Btn_PeTSkill();
            }
        }
    }

    /// <summary>
    /// Clears Attackfalg here, because a stopped coroutine never reaches its own reset at the end
    /// of C_loop.
    /// </summary>
    private void stopC_loop()
    {
        base.StopCoroutine("C_loop");
        this.Attackfalg = false;
    }

    private void StopC_skillBar_Drop()
    {
        base.StopCoroutine("C_skillBar_Drop");
    }

    /// <summary>
    /// Saves the pet elapsed time only when _flag is true.
    /// </summary>
    public void PetTimeSave(ObscuredBool _flag)
    {
        if (_flag)
        {
            CSingleton<PlayerData>.Instance.DPetSkillTime = this.Pst;
        }
    }

    /// <summary>
    /// Saves the elapsed time before stopping, so PetSkillStart can resume the cooldown from the
    /// same point after revival.
    /// </summary>
    public void Petdie()
    {
        CSingleton<PlayerData>.Instance.DPetSkillTime = this.Pst;
        base.StopCoroutine("C_PetTimer");
        this.m_PetFlag = false;
    }

    /// <summary>
    /// Computes the cooldown as the pet data value minus accessory ability 17 × 100 and starts
    /// C_PetTimer from the saved elapsed time. m_PetFlag blocks a second timer, and nothing starts
    /// while dead or without a pet.
    /// </summary>
    public void PetSkillStart()
    {
        if (this.m_PetFlag || !this.LiveFlag)
        {
            return;
        }
        this.PetCooltime = CSingleton<PlayerData>.Instance.DPetValue() - CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 17) * 100f;
        if (CSingleton<PlayerData>.Instance.DPetSkillTime < 0f)
        {
            CSingleton<PlayerData>.Instance.DPetSkillTime = 0f;
        }
        // With Skill3second, a cooldown that had already run out is set back to 3.5 s before its
        // end, so the skill fires 3.5 s after the timer starts; a 60 s cooldown resumes at 56.5.
        if (CSingleton<PlayerData>.Instance.DPetSkillTime >= this.PetCooltime && CSingleton<PlayerData>.Instance.Skill3second)
        {
            CSingleton<PlayerData>.Instance.DPetSkillTime = this.PetCooltime - 3.5f;
        }
        ObscuredFloat petCooltime = this.PetCooltime;
        if (CSingleton<PlayerData>.Instance.DPet > 0L)
        {
            this.m_PetFlag = true;
            // Started by name with one argument, so Petdie can stop it with
            // StopCoroutine("C_PetTimer").
            base.StartCoroutine("C_PetTimer", petCooltime);
        }
    }

    /// <summary>
    /// Counts Pst up from the saved time in unscaled time, so game speed does not change the
    /// cooldown, then marks the skill ready. In auto mode it fires 0.2 s later; that WaitForSeconds
    /// uses scaled time.
    /// </summary>
    private IEnumerator C_PetTimer(ObscuredFloat _timer)
    {
        this.Pst = CSingleton<PlayerData>.Instance.DPetSkillTime;
        // StartCoroutine runs this body up to the first yield at once, so the ready flag is
        // cleared before PetSkillStart returns.
        this.m_PetSkillFlag = false;
        while (_timer > this.Pst)
        {
            Doctor doctor = this;
            doctor.Pst += Time.unscaledDeltaTime;
            yield return null;
        }
        this.m_PetSkillFlag = true;
        this.m_PetFlag = false;
        if (CSingleton<PlayerData>.Instance.AutoFlagD)
        {
            yield return new WaitForSeconds(0.2f);
            this.Btn_PeTSkill();
        }
        yield break;
    }

    /// <summary>
    /// Fires the pet skill if it is ready; with no enemy alive it only sets DPetReady, so
    /// startC_loop fires it later. Firing resets the elapsed time, makes the four other heroes cast
    /// their auto skill, heals the team, and restarts the cooldown through PetSkillStart.
    /// </summary>
    public void Btn_PeTSkill()
    {
        if (!this.m_PetSkillFlag)
        {
            return;
        }
        if (!Enemy.Instance.EnemyLive)
        {
            this.DPetReady = true;
            return;
        }
        this.Pst = 0f;
        CSingleton<PlayerData>.Instance.DPetSkillTime = 0f;
        SoundGM.Instance.CallSound_1();
        SoundGM.Instance.CallPetskill();
        MemoryPool.Instance.CallPetskillEF(this.m_Job, true);
        MemoryPool.Instance.CallPetskill(this.m_Job);
        Enemy.Instance.knight.AutoSkill(true);
        Enemy.Instance.assassin.AutoSkill(true);
        Enemy.Instance.archer.AutoSkill(true);
        Enemy.Instance.wizard.AutoSkill(true);
        this.DoctorSkill();
        this.PetSkillStart();
        this.DPetReady = false;
    }

    /// <summary>
    /// Toggles the automatic pet skill, saved in PlayerData.AutoFlagD; switching it on fires a
    /// ready skill at once.
    /// </summary>
    public void Btn_PetFlag()
    {
        if (CSingleton<PlayerData>.Instance.AutoFlagD)
        {
            this.Lock[0].SetActive(true);
            this.Lock[1].SetActive(false);
            CSingleton<PlayerData>.Instance.AutoFlagD = false;
        }
        else
        {
            this.Lock[0].SetActive(false);
            this.Lock[1].SetActive(true);
            CSingleton<PlayerData>.Instance.AutoFlagD = true;
            this.Btn_PeTSkill();
        }
        PetTopTap.Instance.BtnPetSetting();
        SoundGM.Instance.CallSound_1();
    }

    /// <summary>
    /// Switches the auto pet skill on without firing it or playing a sound.
    /// </summary>
    public void PetFlagOn()
    {
        this.Lock[0].SetActive(false);
        this.Lock[1].SetActive(true);
        CSingleton<PlayerData>.Instance.AutoFlagD = true;
    }

    /// <summary>
    /// Pet strength as a whole percent: level 3 gives 0.3 × 100 = 30, and rounding removes float
    /// error such as 30.000001. _num must be 0–15, the table's index range.
    /// </summary>
    public ObscuredFloat ReturnDPetValue(ObscuredInt _num)
    {
        ObscuredFloat obscuredFloat = this.DPetValue[_num] * 100f;
        obscuredFloat = Mathf.Round(obscuredFloat);
        return obscuredFloat;
    }

    /// <summary>
    /// Pet-scaled attack value for the current pet level; level 4 gives 30% of AttackPower.
    /// </summary>
    private ObscuredDouble PetskillValue()
    {
        ObscuredDouble result = this.AttackPower * this.DPetValue[CSingleton<PlayerData>.Instance.DPet];
        return result;
    }

    /// <summary>
    /// Starts a heal-over-time only while alive. m_CureCorou keeps the newest handle, replacing any
    /// earlier one, so DataSetting stops only the latest heal.
    /// </summary>
    public override void Cure(ObscuredDouble value, ObscuredInt cnt)
    {
        if (this.LiveFlag)
        {
            this.m_CureCorou = base.StartCoroutine(C_Crue(value, cnt));
        }
    }

    /// <summary>
    /// Heals cnt + 1 times while alive, 0.2 s apart: the first tick heals the full value, each
    /// later tick 4% of it, and every fifth tick waits one extra second. cnt 3 with value 500 heals
    /// 500, 20, 20, 20, each capped at max health.
    /// </summary>
    private IEnumerator C_Crue(ObscuredDouble value, ObscuredInt _cnt)
    {
        ObscuredInt num = 0;
        while (_cnt >= 0)
        {
            if (num == 1)
            {
                value *= 0.03999999910593033;
            }
            // Ticks pause while no enemy is alive and resume when one appears.
            while (!Enemy.Instance.EnemyLive)
            {
                yield return null;
            }
            // A boss kill ends the heal: this yield waits one frame, then the check below sets
            // _cnt to -1 and leaves the loop.
            if (CSingleton<DataManager>.Instance.m_BossMonsterKillFlag)
            {
                yield return null;
            }
            ++num;
            // This while with break runs at most once and works as an if: ticks 5, 10 and 15 wait
            // one extra second.
            while (num % 5 == 0)
            {
                yield return new WaitForSeconds(1f);
                break;
            }
            if (CSingleton<DataManager>.Instance.m_BossMonsterKillFlag)
            {
                _cnt = -1;
                break;
            }
            // If the hero died, the handle in m_CureCorou is stopped and the loop ends with no
            // further heals.
            if (this.LiveFlag && !CSingleton<DataManager>.Instance.m_BossMonsterKillFlag)
            {
                this.PrintHealFont(value);
                this.Nhealth += value;
                if (this.Nhealth > this.Fhealth)
                {
                    this.Nhealth = this.Fhealth;
                }
                this.SetGauge();
                this.HealthPercent();
                this.PrintHealth();
                _cnt -= 1;
            }
            else
            {
                if (this.m_CureCorou != null)
                {
                    base.StopCoroutine(this.m_CureCorou);
                }
                break;
            }
            yield return new WaitForSeconds(0.2f);
        }
        // The HP display is refreshed once after the last tick.
        this.SetHP();
        yield break;
    }

    /// <summary>
    /// The skill heal as a whole percent of max health, built from the same factors as InitSkill;
    /// with no bonuses, 0.5 × 100 = 50.
    /// </summary>
    public ObscuredInt SkillDmg()
    {
        ObscuredFloat a = 0f;
        a = this.SValue;
        a += this.SValue * CSingleton<RelicAbility>.Instance.Get_Main(7);
        a += this.SValue * Enemy.Instance.knight.PassiveK4();
        a += this.SValue * Enemy.Instance.assassin.PassiveS3();
        a += this.SValue * Enemy.Instance.wizard.PassiveW2();
        a *= 100f;
        a = Mathf.Round(a);
        return (int)a;
    }

    /// <summary>
    /// Skill cast started by other code (pet skills, Acc19, counter-attack) without a charged
    /// gauge. It stops the attack loop, and flag decides whether C_Autoskill restarts it.
    /// </summary>
    public override void AutoSkill(ObscuredBool flag)
    {
        if (!Enemy.Instance.EnemyLive)
        {
            return;
        }
        base.StartCoroutine("C_Autoskill", flag);
        this.stopC_loop();
        MemoryPool.Instance.CallBlack();
        base.StartCoroutine(this.C_SpotLight());
    }

    /// <summary>
    /// Heals one second after the animation starts; if flag is false or no enemy is alive, attacks
    /// stay stopped.
    /// </summary>
    private IEnumerator C_Autoskill(ObscuredBool flag)
    {
        MemoryPool.Instance.CallSKillDHeal();
        this.ani.SetTrigger("skill");
        this.m_PetObj.PetDSkill();
        yield return new WaitForSeconds(1f);
        this.DoctorSkill();
        if (Enemy.Instance.EnemyLive && flag)
        {
            this.startC_loop();
        }
        yield break;
    }

    /// <summary>
    /// Toggles the upgrade lock and saves it under "DUpLock" as 1 (locked, UpLockFlag false) or 2
    /// (unlocked); which child is active decides the direction.
    /// </summary>
    public void Btn_UpLock()
    {
        SoundGM.Instance.CallSound_2();
        if (!this.UpLock.transform.GetChild(0).gameObject.activeSelf)
        {
            ObscuredPrefs.SetInt("DUpLock", 1);
            this.UpLock.transform.GetChild(0).gameObject.SetActive(true);
            this.UpLock.transform.GetChild(1).gameObject.SetActive(false);
            this.UpLockFlag = false;
        }
        else
        {
            ObscuredPrefs.SetInt("DUpLock", 2);
            this.UpLock.transform.GetChild(0).gameObject.SetActive(false);
            this.UpLock.transform.GetChild(1).gameObject.SetActive(true);
            this.UpLockFlag = true;
        }
        IdleGameManager.Instance.Label_Gold_Print();
    }

    /// <summary>
    /// Restores the saved lock. With no saved value, GetInt returns 0, neither branch runs, and
    /// UpLockFlag keeps its current value.
    /// </summary>
    private void InitUpLock()
    {
        if (ObscuredPrefs.GetInt("DUpLock") == 1)
        {
            this.UpLock.transform.GetChild(0).gameObject.SetActive(true);
            this.UpLock.transform.GetChild(1).gameObject.SetActive(false);
            this.UpLockFlag = false;
            return;
        }
        if (ObscuredPrefs.GetInt("DUpLock") == 2)
        {
            this.UpLock.transform.GetChild(0).gameObject.SetActive(false);
            this.UpLock.transform.GetChild(1).gameObject.SetActive(true);
            this.UpLockFlag = true;
        }
    }

    /// <summary>
    /// Button entry points for set batch sizes; each goes through UP10_100 with all false, so the
    /// batch buttons are refreshed afterwards.
    /// </summary>
    public void UP1()
    {
        this.UP10_100(1, false);
    }

    public void UP10()
    {
        this.UP10_100(10, false);
    }

    public void UP100()
    {
        this.UP10_100(100, false);
    }

    public void UP1000()
    {
        this.UP10_100(1000, false);
    }

    /// <summary>
    /// Batch upgrade for other callers, passing the all flag through.
    /// </summary>
    public void Upgrade(ObscuredInt term, ObscuredBool flag)
    {
        this.UP10_100(term, flag);
    }

    /// <summary>
    /// Raises DPower by value levels and spends the knight's returnCost for that batch from the
    /// current level. Only the lock and Menu state are checked here, not Gold; UP1000Check shows
    /// batch buttons only when Gold exceeds a batch cost.
    /// </summary>
    private void UP10_100(ObscuredInt value, ObscuredBool all)
    {
        if (!this.UpLockFlag || Menu.Instance.ReturnDoing)
        {
            return;
        }
        SoundGM.Instance.CallSound_3();
        ObscuredDouble a = Enemy.Instance.knight.returnCost(CSingleton<PlayerData>.Instance.DPower, this.m_Job, (int)value);
        PlayerData instance = CSingleton<PlayerData>.Instance;
        instance.Gold -= a;
        PlayerData instance2 = CSingleton<PlayerData>.Instance;
        instance2.DPower += value;
        MemoryPool.Instance.CallUpgradeLight(this.LV_Power.gameObject, true);
        FreeCheck.Instance.FreeSArmor();
        this.InitPower();
        this.InitHealth();
        this.PrintHealth();
        this.BarReset();
        // PrintLV calls PrintCost, so cost1 already holds the next single-level price when the
        // label is written below.
        this.PrintLV();
        MemoryPool.Instance.CallUpgradeEffect(this.m_Job);
        if (!all)
        {
            this.UP1000Check(CSingleton<PlayerData>.Instance.DPower, all);
        }
        this.Label_Cost1.text = abcprint.Calcul(this.cost1);
    }

    /// <summary>
    /// Passive tier for passive idx 0 to 4: 0 below level 100 × (idx + 1), then 1, rising by one
    /// every 500 levels once the level reaches 600 + 100 × idx. For idx 0, level 150 gives 1, level
    /// 600 gives 2 and level 1100 gives 3.
    /// </summary>
    public ObscuredInt DPassiveLV(ObscuredInt idx)
    {
        ObscuredInt result = 0;
        if (CSingleton<PlayerData>.Instance.DPower < 100 * (idx + 1))
        {
            return result;
        }
        if (CSingleton<PlayerData>.Instance.DPower >= 600 + idx * 100)
        {
            // The loop bound of level / 500 + 1 covers every step the level can reach; the last
            // num that passes sets the tier.
            for (ObscuredInt num = 0; num < CSingleton<PlayerData>.Instance.DPower / 500 + 1; num++)
            {
                if (CSingleton<PlayerData>.Instance.DPower >= 100 * (idx + 1) + 500 * num)
                {
                    result = num;
                }
            }
        }
        return result + 1;
    }

    /// <summary>
    /// Health passive: 0.2, plus 0.2 for each of knight, assassin, archer and wizard alive, raised
    /// by accessory ability 15 as a fraction, times tier 0. With two alive, no ability and tier 1,
    /// the result is 0.6; unlike PassiveD2–D5, it does not check this hero's own LiveFlag.
    /// </summary>
    public ObscuredFloat PassiveD1()
    {
        ObscuredFloat a = 0.2f;
        if (Enemy.Instance.knight.LiveFlag)
        {
            a += 0.2f;
        }
        if (Enemy.Instance.assassin.LiveFlag)
        {
            a += 0.2f;
        }
        if (Enemy.Instance.archer.LiveFlag)
        {
            a += 0.2f;
        }
        if (Enemy.Instance.wizard.LiveFlag)
        {
            a += 0.2f;
        }
        a += a * CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
        return a * this.DPassiveLV(0);
    }

    /// <summary>
    /// PassiveD2–D5 each return 0 while this hero is dead, and otherwise base × (1 + ability 15) ×
    /// the tier for their own index. With tier 1 and no ability, D2 gives 0.05, D3 and D5 give
    /// 0.15, and D4 gives 2.5.
    /// </summary>
    public ObscuredFloat PassiveD2()
    {
        if (!this.LiveFlag)
        {
            return 0f;
        }
        ObscuredFloat a = 0.05f;
        a += a * CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
        return a * this.DPassiveLV(1);
    }

    public ObscuredFloat PassiveD3()
    {
        if (!this.LiveFlag)
        {
            return 0f;
        }
        ObscuredFloat a = 0.15f;
        a += a * CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
        return a * this.DPassiveLV(2);
    }

    public ObscuredFloat PassiveD4()
    {
        if (!this.LiveFlag)
        {
            return 0f;
        }
        ObscuredFloat a = 2.5f;
        a += a * CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
        return a * this.DPassiveLV(3);
    }

    public ObscuredFloat PassiveD5()
    {
        if (!this.LiveFlag)
        {
            return 0f;
        }
        ObscuredFloat a = 0.15f;
        a += a * CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
        return a * this.DPassiveLV(4);
    }

    public void InitPower2()
    {
        this.InitPower();
        this.PrintLV();
    }

    /// <summary>
    /// Health rebuild with labels; the health bar is redrawn only while alive.
    /// </summary>
    public void InitHealth2()
    {
        this.InitHealth();
        this.PrintHealth();
        this.PrintLV();
        if (this.LiveFlag)
        {
            this.HBarSetting();
        }
    }

    /// <summary>
    /// UP1Check and UP10Check return the price of 1 and 10 levels from _lv; flag is not read.
    /// </summary>
    public ObscuredDouble UP1Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble obscuredDouble = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 1);
        return obscuredDouble;
    }

    public ObscuredDouble UP10Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble result = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 10);
        return result;
    }

    /// <summary>
    /// Shows both the 10 and 100 batch buttons when Gold exceeds the 100-level price and flag is
    /// false; both use that same price.
    /// </summary>
    public ObscuredDouble UP100Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble obscuredDouble = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 100);
        this.OBJ10.SetActive((CSingleton<PlayerData>.Instance.Gold > obscuredDouble && !flag) ? true : false);
        this.OBJ100.SetActive((CSingleton<PlayerData>.Instance.Gold > obscuredDouble && !flag) ? true : false);
        return obscuredDouble;
    }

    public ObscuredDouble Get1000Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble result = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 1000);
        return result;
    }

    /// <summary>
    /// Shows the largest batch Gold strictly exceeds and every smaller batch. More than the
    /// 1000-level price shows 1000, 100 and 10; otherwise the 100-level price decides 100 and 10,
    /// and then the 10-level price decides 10 alone. A true flag hides every batch button, and the
    /// price of the last tier checked is returned.
    /// </summary>
    public ObscuredDouble UP1000Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble obscuredDouble = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 1000);
        if (CSingleton<PlayerData>.Instance.Gold > obscuredDouble)
        {
            this.OBJ1000.SetActive(!flag);
            this.OBJ100.SetActive(!flag);
            this.OBJ10.SetActive(!flag);
        }
        else
        {
            this.OBJ1000.SetActive(false);
            obscuredDouble = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 100);
            if (CSingleton<PlayerData>.Instance.Gold > obscuredDouble)
            {
                this.OBJ100.SetActive(!flag);
                this.OBJ10.SetActive(!flag);
            }
            else
            {
                this.OBJ1000.SetActive(false);
                this.OBJ100.SetActive(false);
                obscuredDouble = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 10);
                if (CSingleton<PlayerData>.Instance.Gold > obscuredDouble)
                {
                    this.OBJ10.SetActive(!flag);
                }
                else
                {
                    this.OBJ1000.SetActive(false);
                    this.OBJ100.SetActive(false);
                    this.OBJ10.SetActive(false);
                }
            }
        }
        return obscuredDouble;
    }

    /// <summary>
    /// Same pet-skill firing as Btn_PeTSkill but without requiring the cooldown to be ready. With
    /// no enemy alive it sets DPetReady, which startC_loop later passes to Btn_PeTSkill and its
    /// ready check.
    /// </summary>
    protected override void Acc18()
    {
        if (!Enemy.Instance.EnemyLive)
        {
            this.DPetReady = true;
            return;
        }
        this.Pst = 0f;
        CSingleton<PlayerData>.Instance.DPetSkillTime = 0f;
        SoundGM.Instance.CallSound_1();
        SoundGM.Instance.CallPetskill();
        MemoryPool.Instance.CallPetskillEF(this.m_Job, true);
        MemoryPool.Instance.CallPetskill(this.m_Job);
        Enemy.Instance.knight.AutoSkill(true);
        Enemy.Instance.assassin.AutoSkill(true);
        Enemy.Instance.archer.AutoSkill(true);
        Enemy.Instance.wizard.AutoSkill(true);
        this.DoctorSkill();
        this.PetSkillStart();
        this.DPetReady = false;
    }
}
