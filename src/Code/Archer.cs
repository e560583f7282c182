/*
 * Drives one party member, job code "A", that fights the shared `Enemy.Instance` target.
 * `CustomStart` restores the member from `PlayerData`: locked, dead or alive. While alive,
 * `C_loop` fires `C_Attack` every frame the attack interval is reached, and each hit fills the
 * skill bar. A full bar leads to the charged skill through `BTN_SkillAttack`/`C_skillBar_Drop`, or
 * `AutoSkill`/`C_Autoskill` without the bar. `HitChar` applies incoming damage and ends in
 * `DieChar` when health runs out, and `Revival` restores the member. `InitPower` and `InitHealth`
 * rebuild the stats from the level curve plus stacked bonuses, and the upgrade methods spend Gold
 * before calling them. A pet cooldown (`C_PetTimer`) and a pet skill duration (`C_Petskill`) keep
 * their progress in `PlayerData` so both can resume.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Archer : HomeTeam
{ 	
	/// <summary>
	/// Arrow pool for the attack visual. `C_Attack` activates the first inactive arrow each time;
	/// if every arrow is still active, none is shown but the damage is still dealt.
	/// </summary>
	[SerializeField]
	GameObject[] Arrow;
	
	/// <summary>
	/// Cached by `OnEnable` from the `Pet` and `CC` objects, so `CustomStart`, `HitChar` and the
	/// skill code can use them without further lookups.
	/// </summary>
	Pet m_PetObj;
	CharChange m_CharChangeObj;


    /// <summary>
    /// Skill multiplier. `InitSkill` multiplies `AttackPower` by it, and `SkillDmg` reports it as a
    /// percent: 8 with no bonuses shows as 800.
    /// </summary>
    ObscuredFloat SValue = 8f;
	/// <summary>
	/// Base attack interval in seconds. `DataSetting` derives `AttackSpeed` from it, and `C_loop`
	/// seeds its timer with it on restarts.
	/// </summary>
	ObscuredFloat Speed = 2.22f;

	ObscuredDouble FIRSTPOWER = 14;
    ObscuredDouble FIRSTHEALTH = 26;
    /// <summary>
    /// True while a `C_PetTimer` cooldown is running; `PetSkillStart` returns early while it is
    /// set, so a second cooldown timer is never started on top.
    /// </summary>
    ObscuredBool m_PetFlag = false;
    /// <summary>
    /// Seconds of pet cooldown counted so far. `PetTimeSave` and `Petdie` copy it into
    /// `APetSkillTime` so the cooldown can resume from there.
    /// </summary>
    ObscuredFloat Pst = 0;
    /// <summary>
    /// Result of the stun roll made by `ASkillStun` on each skill use; other code reads it through
    /// `StunFlag()`.
    /// </summary>
    ObscuredBool _StunFlag = false;
    /// <summary>
    /// Runs before `CustomStart` needs `m_PetObj` and `m_CharChangeObj`, and applies the saved
    /// death state so `LiveFlag` matches `ADieflag`.
    /// </summary>
    void OnEnable()
	{
        m_PetObj = Pet.GetComponent<Pet>();
        m_CharChangeObj = CC.GetComponent<CharChange>();
        SetLiveFlag(PlayerData.Instance.ADieflag);
    }

	public void CustomStart()
	{
		m_Job = "A";

		// `APower` of 0 means the member is still locked, so only the unlock cost and level are
		// shown; `UnLockChar` raises it to 1 and calls this method again.
		if (PlayerData.Instance.APower == 0)
		{
			PrintCost(true);
			NopurChase();
			PrintLV();
		}
        else if (PlayerData.Instance.ADieflag)
        {
            SetLiveFlag(PlayerData.Instance.ADieflag);
            m_PetObj.ApetOnOff(false,false);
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
            // With `firstAttack` false, `C_loop` starts its timer at 0, so the first shot waits a
            // full attack interval.
            firstAttack = false;
            AttackPower = FIRSTPOWER;
			DataSetting();
			PrintLV();
			PrintCost(true);
            startC_loop();
            m_PetObj.ApetOnOff(true,false);
            // `ASkillTimer` holds the remaining pet skill duration, written every frame by
            // `C_Petskill`; a positive value resumes that skill for just the time left instead of
            // starting the cooldown.
            if (PlayerData.Instance.ASkillTimer > 0)
            {
                StartCoroutine(C_Petskill(PlayerData.Instance.ASkillTimer));
            }
            else
            {
                Time_duration = 60f;
                PetSkillStart();
            }                
        }
		GoldCost();
        InitUpLock();
        SetPet();

        // Without a pet, the parent object of the auto toggle (`Lock[0]` and `Lock[1]`) is hidden.
        if (PlayerData.Instance.APet == 0)
        {
            Lock[0].transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// `Lock[0]` shows auto-pet off and `Lock[1]` shows it on; exactly one is active, matching
    /// `AutoFlagA`, and `Btn_PetFlag` and `PetFlagOn` keep the same pairing.
    /// </summary>
    public void SetPet()
    {
        if (PlayerData.Instance.AutoFlagA)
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
	public void DataSetting()
	{
        // Stops a running heal over time from `Cure` before `InitHealth` recomputes `Fhealth` and
        // `Nhealth`, so old heal ticks do not keep adding to the new values.
        if(m_CureCorou != null)
        {
            StopCoroutine(m_CureCorou);
            m_CureCorou = null;
        }      
		InitPower();
		InitHealth();
		AttackSpeed = Speed;
		// The pet shortens the interval by a fraction of `Speed`: with `PetSpeed` 0.1 the interval
		// is 2.22 - 0.222 = 1.998 seconds.
		AttackSpeed = Speed - (Speed * PetSpeed(PlayerData.Instance.APet));
        // The gauge and HP bar are only refreshed for a living member; a dead one keeps its death
        // display.
        if (!PlayerData.Instance.ADieflag)
        {
            SetGauge();
            SetHP();
        }
        PrintHealth();
    }

    ObscuredFloat tempSpeed;
	/// <summary>
	/// Runs every frame, adding frame time to a timer and comparing it with the current interval.
	/// The interval is chosen in this order: triple attack first, then team skill 3, then the
	/// normal interval, and after that the global speed-up is applied. It exits when this member or
	/// the enemy dies, and the final line clears `Attackfalg` so `startC_loop` can start it again.
	/// </summary>
	IEnumerator C_loop()
	{
        Attackfalg = true;
        ObscuredFloat time = 0f;
        // After the first run, `time` starts at `Speed`, so when the effective interval is not
        // above `Speed` the first attack fires on the first frame of a restart.
        if (!firstAttack)
        {
            firstAttack = true;            
        }
        else
        {
            time = Speed;
        }
        while (true)
        {
            time += Time.deltaTime;

			// Example with an interval of 1.998: an active triple attack gives 0.1998 seconds, and
			// team skill 3 gives about 0.659 seconds.
			if (m_TripleAttack > 0)
            {
                tempSpeed = AttackSpeed * 0.1f;
            }
            else if(PlayerData.Instance.TeamSkill3Flag)
            {
                tempSpeed = AttackSpeed * 0.33f;
            }
            else
            {
                tempSpeed = AttackSpeed;
            }

            if (!LiveFlag || !Enemy.Instance.EnemyLive)
            {
                break;
            }

            ObscuredFloat _speed = tempSpeed;
            // An `m_AttackSpeedUp` value above 1 uses the stronger reduction and exactly 1 uses
            // the normal one. A reduction of 0.5 halves the interval, so 1.998 becomes 0.999.
            if(TimeManager.Instance.m_AttackSpeedUp > 1)
            {
                _speed = _speed - (_speed * TimeManager.Instance.m_AttackSpeedInterval);
            }
            else if (TimeManager.Instance.m_AttackSpeedUp > 0)
            {
                _speed = _speed - (_speed * TimeManager.Instance.m_AttackSpeedIntervalNormal);
            }
            else
            {
                _speed = tempSpeed;
            }

            if (_speed <= time)
			{
				// The timer is reset to 0 rather than reduced by the interval, so any overshoot
				// within the frame is dropped.
				time = 0;
				if (Enemy.Instance.EnemyLive)
				{					
					// Each shot uses up one triple-attack charge; only a positive count shortens
					// the interval above.
					m_TripleAttack--;
                    StartCoroutine(C_Attack());
				}
			}
            yield return null;
        }
        Attackfalg = false;
    }
	/// <summary>
	/// Called once per normal hit from `C_Attack`. Each hit adds 0.075, so 14 hits fill the bar (13
	/// give 0.975). While the bar is already full, a hit only retries the auto skill. Hits during a
	/// skill, after death or after the enemy's death do not charge the bar.
	/// </summary>
	public void SkillGauge()
	{
        if (SKillFlag || m_SkillIng || !LiveFlag || !Enemy.Instance.EnemyLive)
        {
            if (SKillFlag)
            {
                // The auto skill item or `m_BangchiKingOpen` fires the skill as soon as it is
                // ready, without a button press.
                if(Item.Instance.m_AutoSkillFlag || DataManager.Instance.m_BangchiKingOpen)
                {                
                    BTN_SkillAttack();
                }
            }
            return;
        }

		ObscuredFloat Revaule = 0.075f;
		SKillBar.fillAmount += Revaule;

		if (SKillBar.fillAmount >= 1)
		{
			SkillFullCharge(true);
			SKillFlag = true;            
            SkillLight.SetActive(true);
            MemoryPool.Instance.CallPaticle(m_Job);
            if (Item.Instance.m_AutoSkillFlag || DataManager.Instance.m_BangchiKingOpen)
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
	/// Plays the attack animation, shows an arrow after 0.3 seconds, then after 0.4 more seconds
	/// works out the damage and sends it to the enemy. The damage comes from a crit roll, the pet
	/// skill multiplier and a ±5% spread, rounded to a whole number.
	/// </summary>
	IEnumerator C_Attack()
	{
		
		
        SoundGM.Instance.CallAttak_A();
        // Taken before the two waits, so a stat change during the 0.7-second animation does not
        // affect this shot.
        ObscuredDouble tempPower = AttackPower;
       
		ObscuredBool _fatal = false;
		ani.SetTrigger("attack1");
		yield return new WaitForSeconds(0.3f);

		for (ObscuredInt i = 0; i < Arrow.Length; i++)
		{
			if (!Arrow[i].activeSelf)
			{
				Arrow[i].SetActive(true);
				break;
			}
		}
        yield return new WaitForSeconds(0.4f);
        // Crit chance in tenths of a percent, compared with `Random.Range(0, 1000)`: a sword cri
        // value of 5 gives 50, which is a 5% chance.
        ObscuredFloat rate = SwordDataManager.Instance.SwordIndex(PlayerData.Instance.ASwordLV, "cri") * 10f;
		rate += (int)CriPlus();

        ObscuredInt ancientLv = DataManager.Instance.m_AncientLvList[1];
        ObscuredFloat ancientValue = GameDataManager.GetAncientRelicByNo(2).INCREASE;
        // The ancient relic scales the crit chance by its own size. Level 3 with INCREASE 10 gives
        // 0.3, so a rate of 50 becomes 65.
        ObscuredFloat multiple = ancientLv * ancientValue * 0.01f;
        if (DataManager.Instance.m_AncientLvList[1] > 0)
        {
            rate += rate * multiple;
        }

        if (UnityEngine.Random.Range(0, 1000) < rate)
		{
			tempPower *= FatalValue();
			_fatal = true;
		}
		if (PlayerData.Instance.SpetSkill)
		{
			tempPower *= SpetSkill();
		}        
		SkillGauge();
		// The ±5% spread is applied after the crit and pet multipliers; rounding then drops
		// fractions, so 1234.6 hits for 1235.
		tempPower *= UnityEngine.Random.Range(0.95f, 1.05f);
		tempPower = Math.Round(tempPower);
		Enemy.Instance.EnemyHit(tempPower,false, _fatal,false);
		
		AniSpeedOne();	
	}
	/// <summary>
	/// Acts only when the bar is full and the enemy is alive. The drain coroutine is started by
	/// name so `StopC_skillBar_Drop` can stop it. The normal attack loop is stopped here and
	/// restarted by the drain coroutine once the skill fires.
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
            ASkillStun();
        }
    }
   
    /// <summary>
    /// Returns the value last stored by `InitSkill` without recomputing it.
    /// </summary>
    public ObscuredDouble ArcherSkillpower()
    {
        return SkillPower;
    }
    /// <summary>
    /// After 0.1 seconds, optionally triggers the wizard's auto skill, then drains the bar at 0.7
    /// per second, so a full bar takes about 1.43 seconds. If the enemy dies during the drain, the
    /// skill ends without firing and without restarting attacks.
    /// </summary>
    IEnumerator C_skillBar_Drop()
	{
        yield return new WaitForSeconds(0.1f);
        if (Acc19())
        {
               Enemy.Instance.wizard.AutoSkill(true);
        }

        // `m_SkillIng` stays true for the whole drain, which blocks `SkillGauge` and enables the
        // dodge chance in `HitChar`.
        m_SkillIng = true;
        SKillFlag = false;
        ani.SetTrigger("skill");
        m_PetObj.PetASkill();
        MemoryPool.Instance.CallSkillACharge();
        

        while (SKillBar.fillAmount > 0)
		{
			if (!Enemy.Instance.EnemyLive)
			{

                SkillDropEnd();
                yield break;
			}

			SKillBar.fillAmount -= 0.7f * Time.deltaTime;
			yield return null;
		}      

        if (Enemy.Instance.EnemyLive)
        {
            SoundGM.Instance.CallSkill_A();
            MemoryPool.Instance.CallSkillArrow();
            // Resets `firstAttack` so the restarted loop waits a full interval before the next
            // normal shot.
            firstAttack = false;
            startC_loop();
        }
        SkillDropEnd();
    }
    /// <summary>
    /// Shared exit for both outcomes of the drain: clears the casting state and empties the bar.
    /// </summary>
    void SkillDropEnd() {
        m_SkillIng = false;
        SKillBar.fillAmount = 0;
    }
	/// <summary>
	/// Incoming damage is handled in this order, and each step can end it. First a dodge chance
	/// while casting, then a full block from `Acc21`, then redirection to the knight. After that,
	/// the team shield reduces the damage, health is reduced, and death or survival is resolved
	/// before the bars and labels are refreshed.
	/// </summary>
	public void HitChar(ObscuredDouble value)
	{
        if (m_SkillIng)
        {
            int ran = UnityEngine.Random.Range(0, 100);
            // The ability value is compared with 0–99, so it is a percent: a value of 30 dodges
            // 30% of hits taken while casting.
            if (ran < CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 27))
            {
                MemoryPool.Instance.CallCharMiss(this.transform);
                return;
            }
        }
        if (Acc21() == 1)
        {
            return;
        }
        // While the knight's passive is active and the knight is alive, the knight takes half the
        // damage and this member takes none.
        if (Enemy.Instance.knight.PassiveK2() && Enemy.Instance.knight.LiveFlag)
        {
            Enemy.Instance.knight.HitChar(value * 0.5);
            MemoryPool.Instance.CallLoyalty();

            m_CharChangeObj.P_Hitface(false);

            return;
        }

        if (PlayerData.Instance.TeamShield > 0)
        {
            value = value * ShieldValue();
        }

        ani.SetTrigger("hit");
        DemageFont.gameObject.SetActive(true);
		DemageFont.text = abcprint.Calcul(value);
		Nhealth = Nhealth - value;

		MemoryPool.Instance.EnemyFatal(this.transform);
		MemoryPool.Instance.CallCharHit(this.transform);
        OneKillCheck();
        if (Nhealth <= 0)
		{
            if(Acc30(m_Job))
            {
                // `Acc30` prevents the death and leaves the member at 1.2 health.
                Nhealth = 1.2f;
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
            SoundGM.Instance.CallHitChar_A();
            CounterAttack();
        }
        SetGauge();
        SetHP();
        HealthPercent();
        PrintHealth();
		Acc24and26();
    }
    /// <summary>
    /// 펫의 카운터스킬 구현
    /// </summary>
    public void CounterAttack()
    {
        // Works only with pet 15 and not while casting. The roll is 0–9 against 2 plus ability 16
        // times 100, so the base chance is 20%; an ability value of 0.01 raises the threshold to
        // 3, which is 30%.
        if (!PlayerData.Instance.CounterFlagA)
            return;

        if (PlayerData.Instance.APet == 15 && !m_SkillIng)
        {
            ObscuredInt Ran = UnityEngine.Random.Range(0, 10);
            if (Ran < 2f + (CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 16) * 100))
            {
                AutoSkill(true);
            }
        }
    }
	/// <summary>
	/// Saves the death in `ADieflag`, stops the pet, the skill bar and the attack loop, then has
	/// the other members recompute their stats. `LiveFlag` is cleared first, so any recompute that
	/// reads it, such as `PassiveA2` to `A5` here returning 0, sees this member as dead.
	/// </summary>
	public void DieChar()
	{
        MemoryPool.Instance.CallPetskillEF(m_Job,false);
        SoundGM.Instance.CallDie_A();
        PlayerData.Instance.ADieflag = true;
		LiveFlag = false;
		
		Enemy.Instance.assassin.InitPower2();
        MemoryPool.Instance.CallTemaskill3(false);
        SKillFlag = false;
        m_PetObj.ApetOnOff(false,false);
        Petdie();
        SKillBar.fillAmount = 0;
		DeathIcon.SetActive(true);
        AttackStop();
        SkillLight.SetActive(false);
        m_CharChangeObj.LockSkillimg();
        Enemy.Instance.knight.InitHealth2();        
        Enemy.Instance.doctor.InitHealth2();
        Enemy.Instance.AllInitPower2();

        StartCoroutine(C_DieCharHome());
        GameDataManager.UpdateMission(8, "D");
    }
    public override void Revival(ObscuredBool flag)
	{
        // A locked member cannot be revived.
        if(PlayerData.Instance.APower == 0)
        {
            return;
        }
        firstAttack = false;
        SoundGM.Instance.CallEF8();        
        SkillFullCharge(false);
		PlayerData.Instance.ADieflag = false;
		MemoryPool.Instance.CallReborn(m_Job);
        
        ani.SetTrigger("idle");
        m_CharChangeObj.UnlockSkillimg();
        DieLockBtn(false);
        // `LiveFlag` must be set before `AttackStart`, which only starts the loop for a living
        // member, and before the others recompute their stats.
        LiveFlag = true;
		Enemy.Instance.AllInitPower2();
		AttackStart();
		DeathIcon.SetActive(false);
		// Revival always restores full health rather than the health held at death.
		Nhealth = Fhealth;
        SKillBar.fillAmount = 0;
        SetGauge();
        SetHP();
        HealthPercent();
        this.gameObject.transform.position = IdleGameManager.Instance.APosition.position;
        PrintHealth();
        m_PetObj.ApetOnOff(true,true);
        PetSkillStart();
        Enemy.Instance.knight.InitHealth2();        
        Enemy.Instance.doctor.InitHealth2();

        if (flag)
        {
            RevivalHome();
        }
    }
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
	/// Single-level upgrade: needs the upgrade toggle on, no return in progress, and Gold of at
	/// least `cost1`, the price last set by `PrintCost`.
	/// </summary>
	public override void UpgradPower(ObscuredBool all)
	{
        if (!UpLockFlag || Menu.Instance.ReturnDoing)
            return;

        if (PlayerData.Instance.Gold < cost1)
        {
            return;
        }
        SoundGM.Instance.CallSound_3();
        UpgradPowerAuto();
        if (!all)
        {
            UP1000Check(PlayerData.Instance.APower, all);
        }
    }
    /// <summary>
    /// Performs no lock or Gold check itself, so callers must do them. After raising the level it
    /// recomputes stats and refreshes every label.
    /// </summary>
    public void UpgradPowerAuto()
    {        
        MemoryPool.Instance.CallUpgradeLight(LV_Power.gameObject, true);
        PlayerData.Instance.Gold -= cost1;
        PlayerData.Instance.APower += 1;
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
    /// Only acts on a locked member. Setting `APower` to 1 before `CustomStart` makes that call
    /// take a non-locked path. A false `_flag` also shows the unlock tip.
    /// </summary>
    public void UnLockChar(ObscuredBool _flag)
	{
		if (PlayerData.Instance.APower == 0)
		{
			PlayerData.Instance.APower += 1;
            this.gameObject.transform.position = IdleGameManager.Instance.APosition.position;
			m_CharChangeObj.UnlockSkillimg();
			CustomStart();
			MemoryPool.Instance.CallWeaponEffect(m_Job);

            if (!_flag)
            {
                TipGm.Instance.CallTake3();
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
	public void PrintCost(ObscuredBool flag)
	{
		// Level 0 has a fixed unlock price of 10; otherwise the one-level price comes from the
		// knight's cost table for this job. A false `flag` sets `cost1` without touching the
		// label.
		ObscuredInt _lv = PlayerData.Instance.APower;
		if (_lv == 0)
		{
			cost1 = 10; 
		}
		else
		{
			cost1 =  Enemy.Instance.knight.returnCost(_lv, m_Job, 1);
		}
        if (flag)
		    Label_Cost1.text = abcprint.Calcul(cost1);
	}
    public override void PrintLV()
	{
		LV_Power.text = "LV." + PlayerData.Instance.APower.ToString();
        Value_Power.text = abcprint.Calcul(AttackPower);
        
        Value_Health.text = abcprint.Calcul(Fhealth);

        PrintCost(true);
    }
	/// <summary>
	/// 유물레벨에 따른 스탯 
	/// </summary>
	public void RelicInit()
	{
		InitPower();
		InitHealth();
		PrintLV();
        PrintHealth();
        BarReset();
    }
	//메인 무기, 방어구, 펫, 특수무기
	//초기파워 [  14  ]  (초당 2.22)
	public override void InitPower()
	{
		AttackPower = FIRSTPOWER;       
        
        //빵치지 이벤트
        if (DataManager.Instance.m_BangchiKingOpen)
        {
            // With exponent 0 the curve gives 5.65 / 0.20000004768371582 - 14, about 14.25, the
            // same as level 1 of the normal curve.
            AttackPower = 5.65f * Math.Pow(PowValue, 0) / 0.20000004768371582 - 14;
        }
        else
        {
            AttackPower = 5.65f * Math.Pow(PowValue, PlayerData.Instance.APower - 1) / 0.20000004768371582 - 14;
        }
        //기본 공식 
        AttackPower = AttackPower + (AttackPower * (SwordDataManager.Instance.SwordIndex(IdleGameManager.Instance.SwordSetCheck(), "set") * 0.01f));
        
        //전설장비 효과 (♣ )
        if (DataManager.Instance.m_LegendLvList[1] > 0)
        {
            AttackPower = AttackPower + AttackPower * ((DataManager.Instance.m_LegendAbilityList[1] * 0.01f));
        }
        infovalue.NormalAP = AttackPower;


		//유물 메인 (♠ )   << 
		ObscuredDouble MainValue = 0f;
		MainValue = AttackPower * RelicPower();
		
        //무기 장착 (힘 증가)
		MainValue += AttackPower * SwordPower(PlayerData.Instance.ASwordLV);

        if (DataManager.Instance.m_LegendLvList[1] > 0)
        {
            // Legendary item 1 is applied to the base above and again to the bonus sum here, so it
            // raises both parts.
            MainValue = MainValue + MainValue *  ((DataManager.Instance.m_LegendAbilityList[1] * 0.01f));            
        }
        //서브 (크리확률)
        MainValue += AttackPower * Enemy.Instance.assassin.PassiveS5();
        MainValue += AttackPower * PassiveA1();
		//업적 (힘증가)
        MainValue += AttackPower * PassiveA3();
        MainValue += AttackPower * AccPercentFloat();
        AttackPower += MainValue;
        AttackPower = AttackPower + AttackPower * CSingleton<AccAbility>.Instance.Get_AccAP();

        if (DataManager.Instance.m_LegendLvList[4] > 0)
        {
            AttackPower = AttackPower + AttackPower * ((DataManager.Instance.m_LegendAbilityList[4] * 0.01f));
        }

        //다이아 시세공격력 증가 버프
        ObscuredDouble DiaMinute2 = 0f;
        ObscuredDouble DiaMinute3 = 0f;
        ObscuredDouble DiaMinute4 = 0f;

        ObscuredDouble DiaMinuteEvent = 0f;
        // Each active buff adds a multiple of the same power, so the buffs add up rather than
        // multiply: `Bufftime2` alone gives 3 times the power, and all three buffs plus the event
        // give 1 + 2 + 4 + 8 + 2 = 17 times.
        if (PlayerData.Instance.Bufftime2 != 0)
        {
            DiaMinute2 = AttackPower * 2;
        }
        if(PlayerData.Instance.Bufftime3 != 0)
        {
            DiaMinute3 = AttackPower * 4;
        }
        if(PlayerData.Instance.Bufftime4 != 0)
        {
            DiaMinute4 = AttackPower * 8;
        }
        if (Item.Instance.m_PowerX2Flag)
        {
            DiaMinuteEvent = AttackPower * 2;
        }
        //갑질 공격력 증가 버프
        if (!DataManager.Instance.m_BangchiKingOpen)
        {
            AttackPower += (DiaMinute2 + DiaMinute3 + DiaMinute4 + DiaMinuteEvent);
        }        
        AttackPower = AttackPower + AttackPower * m_Acc28value;      
        
        infovalue.TotalAP = AttackPower;
    }
    //체력 [   26   ]  (초당 2.22)  
    public override void InitHealth()
	{
		ObscuredDouble HpStore = 0f;
		HpStore = Fhealth - Nhealth;
		Fhealth = FIRSTHEALTH;

        //Bangchi
        if (DataManager.Instance.m_BangchiKingOpen)
        {
            // With exponent 0 the curve gives 19.2 / 0.20000004768371582 - 70, about 26, matching
            // `FIRSTHEALTH`.
            Fhealth = 19.2f * Math.Pow(PowValue, 0) / 0.20000004768371582 - 70;
        }
        else
        {
            Fhealth = 19.2f * Math.Pow(PowValue, PlayerData.Instance.APower - 1) / 0.20000004768371582 - 70;
        }

        Fhealth = Fhealth + Fhealth * (CSingleton<ArmorDataManager>.Instance.ArmorIndex(IdleGameManager.Instance.ArmorSetCheck(), "set") * 0.01f);

        //전설장비 체력증가 
        if (DataManager.Instance.m_LegendLvList[0] > 0)
        {
            Fhealth = Fhealth + Fhealth *  ((DataManager.Instance.m_LegendAbilityList[0] * 0.01f));
        }
        infovalue.NormalHP = Fhealth;


		//유물 메인 << ♠ 
		ObscuredDouble MainValue = 0f;
        
		MainValue = Fhealth * RelicPower();
		MainValue += Fhealth * WeaponPowerValue(PlayerData.Instance.AWeaponLV);
        if (DataManager.Instance.m_LegendLvList[0] > 0)
        {
            MainValue = MainValue + MainValue * ((DataManager.Instance.m_LegendAbilityList[0] * 0.01f));
        }        
        MainValue += Fhealth * Enemy.Instance.doctor.PassiveD4();
        MainValue += Fhealth * AccPercentFloat();
        
        Fhealth += MainValue;
        Fhealth = Fhealth + Fhealth * CSingleton<AccAbility>.Instance.Get_AccHP();

        if (DataManager.Instance.m_LegendLvList[4] > 0)
        {
            Fhealth = Fhealth + Fhealth * ((DataManager.Instance.m_LegendAbilityList[4] * 0.01f));
        }

        //다이아 시세공격력 증가 버프
        ObscuredDouble DiaMinute2 = 0f;
        ObscuredDouble DiaMinute3 = 0f;
        ObscuredDouble DiaMinute4 = 0f;

        if (PlayerData.Instance.Bufftime2 != 0)
        {
            DiaMinute2 = Fhealth * 2;
        }
        if (PlayerData.Instance.Bufftime3 != 0)
        {
            DiaMinute3 = Fhealth * 4;
        }
        if (PlayerData.Instance.Bufftime4 != 0)
        {
            DiaMinute4 = Fhealth * 8;
        }        
        //갑질 공격력 증가 버프
        if (!DataManager.Instance.m_BangchiKingOpen)
        {
            Fhealth += (DiaMinute2 + DiaMinute3 + DiaMinute4 );
        }      
        

        //결혼반지 1체력 증가
        if (m_Acc29value != 0)
        {
            Fhealth = Fhealth + Fhealth * m_Acc29value;
            Nhealth = Fhealth;
            // The first recompute with the ring active scales the missing health by the same
            // factor as the maximum, so the health fraction stays the same; `m_AccPowerUpFlag`
            // makes sure this scaling happens only once.
            if (!m_AccPowerUpFlag)
            {
                m_AccPowerUpFlag = true;
                HpStore += HpStore * m_Acc29value;
            }
            Nhealth -= HpStore;
        }
        else
        {
            Nhealth = Fhealth;
            if (m_AccPowerUpFlag)
            {
                m_AccPowerUpFlag = false;
                HpStore -= HpStore * m_Acc29value;
            }
            Nhealth -= HpStore;
        }

        infovalue.TotalHP = Fhealth;

    }
    /// <summary>
    /// Skill damage is `AttackPower` times `SValue`, plus additive fractions from relic 7, three
    /// other members' passives and the pet. The crit roll here has no ancient relic bonus. The
    /// result is stored in `SkillPower` and also returned. Example: power 100 gives 800, and relic
    /// 0.5 adds 400.
    /// </summary>
    public ObscuredDouble InitSkill()
    {
		SkillPower = AttackPower * SValue;
        //유물  ♠
        ObscuredDouble yumul = 0;
        ObscuredDouble knightmain = 0;
        ObscuredDouble assassinmain = 0;
        ObscuredDouble wizardmain = 0;
        ObscuredDouble pet = 0;

        yumul = SkillPower * CSingleton<RelicAbility>.Instance.Get_Main(7);
        knightmain = SkillPower * Enemy.Instance.knight.PassiveK4();
        assassinmain = SkillPower * Enemy.Instance.assassin.PassiveS3();
        wizardmain = SkillPower * Enemy.Instance.wizard.PassiveW2();
        if (PlayerData.Instance.SpetSkill)
        {
            // `SpetSkill` is a multiplier, so subtracting 1 turns it into an added fraction: 1.5
            // adds 0.5 times the base.
            pet = SkillPower * (SpetSkill() - 1);
        }

        SkillPower = SkillPower + yumul + knightmain + assassinmain + wizardmain + pet;
		int randomint = UnityEngine.Random.Range(0, 1000);

        //치명타 장비 (크리확률 증가)
        ObscuredFloat RandomCheck = 0f;
        RandomCheck += SwordDataManager.Instance.SwordIndex(PlayerData.Instance.ASwordLV, "cri") * 10;
        //아벨 유물
        RandomCheck += (int)CriPlus();

        if (randomint < RandomCheck)
		{
			SkillPower = SkillPower * FatalValue();
            MemoryPool.Instance.CallFatal();
        }
        
        return SkillPower;
    }
	
	/// <summary>
	/// With a false flag, the saved health is cleared to 0 instead of storing current health.
	/// </summary>
	public void HpDataSave(ObscuredBool flag)
	{
		if (flag)
		{
			PlayerData.Instance.AHpStore = Nhealth;
		}
		else
		{
			PlayerData.Instance.AHpStore = 0;
		}
		

	}
	/// <summary>
	/// `Attackfalg` prevents a second loop, and a dead member never starts one. Starting by name
	/// lets `stopC_loop` stop it by name.
	/// </summary>
	void startC_loop()
	{
		if (!Attackfalg)
		{
			if (LiveFlag)
			{
				StartCoroutine("C_loop");
			}

		}
	}
	void stopC_loop()
	{
		StopCoroutine("C_loop");
		// A stopped coroutine never reaches its own final line, so the flag is cleared here.
		Attackfalg = false;
	}
	void StopC_skillBar_Drop()
	{
		StopCoroutine("C_skillBar_Drop");
	}
    public void PetTimeSave(ObscuredBool _flag)
    {
        if (_flag)
        {
            PlayerData.Instance.APetSkillTime = Pst;
        }
    }
    /// <summary>
    /// Keeps the cooldown progress so it can resume after revival, and stops the pet coroutines
    /// that were started by name.
    /// </summary>
    public void Petdie()
    {
        PlayerData.Instance.APetSkillTime = Pst;
        StopCoroutine("C_PetTimer");
        StopCoroutine("C_Petskill");
        PlayerData.Instance.ApetSkill = false;
        m_PetFlag = false;
    }
    /// <summary>
    /// Sets the cooldown to 300 seconds and clamps negative saved progress to 0. If saved progress
    /// already meets the cooldown and `Skill3second` is set, it rewinds to 3.5 seconds before the
    /// end. The timer starts only when a pet is owned.
    /// </summary>
    public void PetSkillStart()
    {
        if (m_PetFlag)
            return;

        if (!LiveFlag)
            return;

        PetCooltime = 300f;//아벨 고유 스킬 쿨타임

        if (PlayerData.Instance.APetSkillTime < 0f)
        {
            PlayerData.Instance.APetSkillTime = 0f;
        }
        if (PlayerData.Instance.APetSkillTime >= PetCooltime )
        {
            if (PlayerData.Instance.Skill3second)
            { //3초단축 체크
                PlayerData.Instance.APetSkillTime = PetCooltime - 3.5f;
            }
        }

        ObscuredFloat _timer = PetCooltime;
        if (PlayerData.Instance.APet > 0)
		{
            m_PetFlag = true;
            
            StartCoroutine("C_PetTimer", _timer);
		}
    }
    /// <summary>
    /// Counts `Pst` up from the saved progress to the cooldown using unscaled time, so time-scale
    /// changes do not slow it; saved progress of 120 leaves 180 seconds. It then marks the pet
    /// skill ready and starts it automatically when auto mode is on and no skill is playing.
    /// </summary>
    IEnumerator C_PetTimer(ObscuredFloat _timer)
    {
        Pst = PlayerData.Instance.APetSkillTime;

        m_PetSkillFlag = false;

        while (_timer > Pst)
        {
            Pst += Time.unscaledDeltaTime;
            yield return null;
        }
        m_PetSkillFlag = true;
        m_PetFlag = false;
        Time_duration = 60f;

        if (PlayerData.Instance.AutoFlagA && !m_PetskillPlaying)
        {            
            StartCoroutine("C_Petskill", Time_duration);
        }
    }
    /// <summary>
    /// Manual trigger; does nothing until `C_PetTimer` has marked the skill ready.
    /// </summary>
    public void Btn_PeTSkill()
    {
        if (!m_PetSkillFlag)
            return;

        Time_duration = 60f;
        if (!m_PetskillPlaying)
        {
            StartCoroutine("C_Petskill", Time_duration);
        }
    }
    /// <summary>
    /// Turning auto mode on also tries to start the pet skill at once, in case the cooldown has
    /// already finished.
    /// </summary>
    public void Btn_PetFlag()
    {
        if (PlayerData.Instance.AutoFlagA)
        {
            Lock[0].SetActive(true);
            Lock[1].SetActive(false);
            PlayerData.Instance.AutoFlagA = false;
        }
        else
        {
            Lock[0].SetActive(false);
            Lock[1].SetActive(true);
            PlayerData.Instance.AutoFlagA = true;
            Btn_PeTSkill();

        }
        PetTopTap.Instance.BtnPetSetting();
        SoundGM.Instance.CallSound_1();
    }
    public void PetFlagOn()
    {
        Lock[0].SetActive(false);
        Lock[1].SetActive(true);
        PlayerData.Instance.AutoFlagA = true;
    }
    /// <summary>
    /// Resets the cooldown progress, plays the effects, then counts `_timer` seconds of unscaled
    /// time, writing the remaining time into `ASkillTimer` every frame so `CustomStart` can resume
    /// it. It stops early when `m_Init` becomes true, and in every case it ends by starting a new
    /// cooldown.
    /// </summary>
    IEnumerator C_Petskill(ObscuredFloat _timer)//펫 스킬 지속시간  _timer =  펫(5분) - 저장한 시간 
    {
        m_PetSkillFlag = false;
        Pst = 0;
        PlayerData.Instance.APetSkillTime = 0;
        //펫별 스킬 이펙트 추가
        MemoryPool.Instance.CallPetskill(m_Job);
        SoundGM.Instance.CallPetskill();
        PlayerData.Instance.ApetSkill = true;
        ObscuredFloat time = 0f;

        MemoryPool.Instance.CallPetskillEF(m_Job,true);
        ObscuredInt[] timeArry = { 0, 0 };
        while (_timer > time && PlayerData.Instance.m_Init == false)
        {
            time += Time.unscaledDeltaTime;

            PlayerData.Instance.ASkillTimer = _timer - time;
            yield return null;
        }
        PlayerData.Instance.ApetSkill = false;
        PetSkillStart();
    }
    /// <summary>
    /// Only a living member is healed; the handle is kept so `DataSetting` and `C_Crue` can stop
    /// the heal.
    /// </summary>
    public override void Cure(ObscuredDouble value, ObscuredInt cnt)
    {
        if (LiveFlag)
        {
            MemoryPool.Instance.CallHealEffectA();
            m_CureCorou = StartCoroutine(C_Crue(value, cnt));
        }
    }
    /// <summary>
    /// Runs `_cnt + 1` ticks, 0.2 seconds apart, with an extra second on every fifth tick. The
    /// first tick heals the full value and later ticks heal 4% of it: value 100 with `_cnt` 2 heals
    /// 100, 4, 4. It waits while the enemy is dead, and ends when a boss kill is flagged or the
    /// member dies.
    /// </summary>
    IEnumerator C_Crue(ObscuredDouble value, ObscuredInt _cnt)
    {
        ObscuredInt num = 0;

        while (_cnt >= 0)
        {
            if(num == 1)
            {
                value = value * 0.04f;
            }
            while (!Enemy.Instance.EnemyLive)
            {
                yield return null;
            }
            if (DataManager.Instance.m_BossMonsterKillFlag)
            {
                yield return null;
            }
            num++;

            if (num % 5 == 0)
            {
                yield return new WaitForSeconds(1);
            }
            if (DataManager.Instance.m_BossMonsterKillFlag)
            {
                _cnt = -1;
                break;
            }
            if (LiveFlag && !DataManager.Instance.m_BossMonsterKillFlag)
            {
                PrintHealFont(value);
                Nhealth += value;
                // Healing never raises health above the current maximum.
                if (Nhealth > Fhealth)
                {
                    Nhealth = Fhealth;
                }
                SetGauge();
                HealthPercent();
                PrintHealth();
                _cnt--;
            }
            else
            {                
                if(m_CureCorou != null)
                StopCoroutine(m_CureCorou);
                break;
            }
            yield return new WaitForSeconds(0.2f);
        }
        SetHP();
    }
    /// <summary>
    /// Rolled each time a skill is used, by both the button path and the auto path.
    /// </summary>
    void ASkillStun()
    {
        ObscuredInt randomchange = 0;
        randomchange = UnityEngine.Random.Range(0, 100);
        if (randomchange < StunRate())
        {
            _StunFlag = true;
        }
        else
        {
            _StunFlag = false;
        }
    }
    /// <summary>
    /// Base 25% plus relic 19 as a percent, truncated: a relic value of 0.1 gives 35.
    /// </summary>
    public ObscuredInt StunRate()
    {//스턴 발동확률 기본25%+유물(스턴)
        ObscuredInt Rate = 25;
        //유물추가치 
        Rate += (int)(CSingleton<RelicAbility>.Instance.Get_Main(19) * 100);
        return Rate;
    }
    public ObscuredBool StunFlag()
    {
        return _StunFlag;
    }
    /// <summary>
    /// Skill damage as a whole percent for display, without pet or crit: 8 with bonuses totalling
    /// 0.5 gives 1200.
    /// </summary>
    public ObscuredInt SkillDmg()
    {
       ObscuredFloat RetunValue = 0;
        RetunValue = SValue;
        RetunValue += SValue * CSingleton<RelicAbility>.Instance.Get_Main(7);
        RetunValue += SValue * Enemy.Instance.knight.PassiveK4();
        RetunValue += SValue * Enemy.Instance.assassin.PassiveS3();
        RetunValue += SValue * Enemy.Instance.wizard.PassiveW2();
        RetunValue *= 100;
        RetunValue = Mathf.Round(RetunValue);

        return (int)RetunValue;
    }

    /// <summary>
    /// Like `BTN_SkillAttack`, but it needs no charged bar and leaves the bar alone;
    /// `CounterAttack` and `Acc18`-style triggers reach it. `flag` decides whether normal attacks
    /// restart afterwards.
    /// </summary>
    public override void AutoSkill(ObscuredBool flag)
    {
        if (!Enemy.Instance.EnemyLive)
        {
            return;
        }
        if (!LiveFlag)
        {
            return;
        }
        StartCoroutine("C_Autoskill", flag);

        stopC_loop();
        MemoryPool.Instance.CallBlack();
        StartCoroutine(C_SpotLight());
        ASkillStun();
    }
    /// <summary>
    /// The charge is one unit drained at 0.7 per second, about 1.43 seconds. If the enemy dies
    /// first, it exits without firing or restarting the loop.
    /// </summary>
    IEnumerator C_Autoskill(ObscuredBool flag)
    {
        ani.SetTrigger("skill");
        m_PetObj.PetASkill();
        MemoryPool.Instance.CallSkillACharge();

        ObscuredFloat time = 1f;

        while (time > 0f)
        {
            if (!Enemy.Instance.EnemyLive)
            {
                yield break;
            }

            time -= 0.7f * Time.deltaTime;
            yield return null;
        }
        if (Enemy.Instance.EnemyLive)
        {
            MemoryPool.Instance.CallSkillArrow();
            firstAttack = false;
            // A false flag leaves the attack loop stopped after the skill.
            if (flag)
            {
                startC_loop();
            }
        }
    }

    public void Btn_UpLock()
    {
        SoundGM.Instance.CallSound_2();

        // Child 0 active means unchecked, which blocks upgrades. The choice is saved as 1
        // (blocked) or 2 (allowed) under "AUpLock".
        if (!UpLock.transform.GetChild(0).gameObject.activeSelf)
        {
            ObscuredPrefs.SetInt("AUpLock", 1);

            UpLock.transform.GetChild(0).gameObject.SetActive(true);//Unchecked
            UpLock.transform.GetChild(1).gameObject.SetActive(false);//Checked
            UpLockFlag = false;
        }
        else
        {
            ObscuredPrefs.SetInt("AUpLock", 2);

            UpLock.transform.GetChild(0).gameObject.SetActive(false);//Unchecked
            UpLock.transform.GetChild(1).gameObject.SetActive(true);//Checked
            UpLockFlag = true;
        }
        IdleGameManager.Instance.Label_Gold_Print();
    }
    void InitUpLock()
    {
        // Any stored value other than 1 or 2 leaves the toggle display and `UpLockFlag` as they
        // were.
        if(ObscuredPrefs.GetInt("AUpLock") == 1)
        {
            UpLock.transform.GetChild(0).gameObject.SetActive(true);//Unchecked
            UpLock.transform.GetChild(1).gameObject.SetActive(false);//Checked
            UpLockFlag = false;
        }
        else if (ObscuredPrefs.GetInt("AUpLock") == 2)
        {
            UpLock.transform.GetChild(0).gameObject.SetActive(false);//Unchecked
            UpLock.transform.GetChild(1).gameObject.SetActive(true);//Checked
            UpLockFlag = true;
        }
    }

	public void UP1()
	{
		UP10_100(1, false);
	}
	public void UP10()
	{
		UP10_100(10, false);
	}
	public void UP100()
	{
		UP10_100(100, false);
	}
	public void UP1000()
	{
		UP10_100(1000, false);
	}
	public void Upgrade(ObscuredInt term, ObscuredBool flag)
	{
		UP10_100(term, flag);
	}
	/// <summary>
	/// Subtracts the price of `value` levels, taken from the current level. Gold is not compared
	/// here; the 10, 100 and 1000 buttons are shown by `UP1000Check` only when Gold exceeds the
	/// price.
	/// </summary>
	void UP10_100(ObscuredInt value, ObscuredBool all)
	{
        if (!UpLockFlag || Menu.Instance.ReturnDoing)
            return;

        SoundGM.Instance.CallSound_3();

		ObscuredDouble price = Enemy.Instance.knight.returnCost(PlayerData.Instance.APower, m_Job, value);
		PlayerData.Instance.Gold -= price;
		PlayerData.Instance.APower += value;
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
            UP1000Check(PlayerData.Instance.APower, all);
        }

        // Shows `cost1` as last set by `PrintCost` inside `PrintLV`, which is the price of the
        // next single level.
        Label_Cost1.text = abcprint.Calcul(cost1);
    }
	/// <summary>
	/// Gives 0 below level 100 × (idx + 1), and 1 from there until 600 + idx × 100, after which
	/// each further 500 levels adds one. For idx 0: level 99 gives 0, 100–599 give 1, 600 gives 2
	/// and 1100 gives 3.
	/// </summary>
	public ObscuredInt APassiveLV(ObscuredInt idx)
	{
        ObscuredInt REtuen = 0;

        if (PlayerData.Instance.APower < 100 * (idx + 1) )//100당 1단계
        {
            return REtuen;
        }

        if (PlayerData.Instance.APower >= 600 + (idx * 100))//500당 1단계
        {
	        // The loop keeps the largest `i` whose threshold 100 × (idx + 1) + 500 × i is reached.
	        for (int i = 0; i < (PlayerData.Instance.APower / 500) + 1; i++)//50~1000까지의 최대 카운터값 
	        {
		        if (PlayerData.Instance.APower >= 100*(idx + 1) + (500*i))
		        {
			        REtuen = i;
		        }
	        }
        }

		return (int)REtuen + 1;
	}
	/// <summary>
	/// Base 0.2 plus 0.2 for each living knight, assassin, wizard and doctor, then scaled by
	/// ability 15 and multiplied by the passive level. With all four alive and level 2, `InitPower`
	/// adds 2.0 times the power.
	/// </summary>
	public ObscuredFloat PassiveA1()
	{
        ObscuredFloat REtuen = 0.2f;//  기본 파워 증가업적 악랄 전용
        if (Enemy.Instance.knight.LiveFlag)
            REtuen += 0.2f;

        if (Enemy.Instance.assassin.LiveFlag)
            REtuen += 0.2f;

        if (Enemy.Instance.wizard.LiveFlag)
            REtuen += 0.2f;

        if(Enemy.Instance.doctor.LiveFlag)
            REtuen += 0.2f;

        REtuen += REtuen * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);

        return REtuen * APassiveLV(0);
	}
	public ObscuredFloat PassiveA2()
	{
        if (!LiveFlag) { return 0f; }
        // 0.06 per passive level before the ability 15 scaling: level 3 gives 0.18.
        ObscuredFloat REtuen = 0.06f;//기본 치확률 증가업적 악랄 전용

        REtuen += REtuen * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);

        return REtuen * APassiveLV(1);
	}
	public ObscuredFloat PassiveA3()
	{
        if (!LiveFlag) { return 0f; }
        ObscuredFloat REtuen = 1f;// 기본 힘 증가업적 악랄 전용

        REtuen += REtuen * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);

        return REtuen * APassiveLV(2);
	}
	public ObscuredFloat PassiveA4()
	{
        if (!LiveFlag) { return 0f; }
        ObscuredFloat REtuen = 0.2f;//기본 펫 스킬쿨타임 감소업적 악랄 전용

        REtuen += REtuen * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);

        return REtuen * APassiveLV(3);
	}
    
	public ObscuredFloat PassiveA5()
	{
        if (!LiveFlag) { return 0f; }
        ObscuredFloat REtuen = 0.25f;//광역 힐량증가 악랄 전용

        REtuen += REtuen * CSingleton<AccAbility>.Instance.Get_Ability(m_Job, 15);
        return REtuen * APassiveLV(4);
	}
	public void InitPower2()
	{
		InitPower();
        PrintLV();
    }
	public void InitHealth2()
	{
		InitHealth();
		PrintHealth();
        PrintLV();
        // The health bar layout is only rebuilt for a living member.
        if (LiveFlag)
        {
            HBarSetting();
        }
    }
	public ObscuredDouble UP1Check(ObscuredInt _lv, ObscuredBool flag)
	{
		ObscuredDouble price = Enemy.Instance.knight.returnCost(_lv, m_Job, 1);

		return price;
	}
	public ObscuredDouble UP10Check(ObscuredInt _lv, ObscuredBool flag)
	{
		ObscuredDouble price = Enemy.Instance.knight.returnCost(_lv, m_Job, 10);

        return price;
    }
    public ObscuredDouble UP100Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble price = Enemy.Instance.knight.returnCost(_lv, m_Job, 100);
		// Both the 10 and 100 buttons follow the 100-level price; a true flag hides both.
		OBJ10.SetActive(PlayerData.Instance.Gold > price && !flag ? true : false);
		OBJ100.SetActive(PlayerData.Instance.Gold > price && !flag ? true : false);

		return price;
    }
    public ObscuredDouble Get1000Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble price = Enemy.Instance.knight.returnCost(_lv, m_Job, 1000);
        return price;
    }
    /// <summary>
    /// Checks from the largest step down: the 1000-level price, then 100, then 10. Each affordable
    /// step shows its button and all smaller ones, unless flag is true, which hides them all. It
    /// returns the last price checked.
    /// </summary>
    public ObscuredDouble UP1000Check(ObscuredInt _lv, ObscuredBool flag)
    {
        ObscuredDouble price = Enemy.Instance.knight.returnCost(_lv, m_Job, 1000);

        if (PlayerData.Instance.Gold > price)
		{		
			OBJ1000.SetActive( (flag) ? false : true);
			OBJ100.SetActive( (flag) ? false : true);
			OBJ10.SetActive( (flag) ? false : true);
		}
		else
		{
			OBJ1000.SetActive(false);
			price = Enemy.Instance.knight.returnCost(_lv, m_Job, 100);
			if (PlayerData.Instance.Gold > price)
			{			
				OBJ100.SetActive((flag) ? false : true);
				OBJ10.SetActive((flag) ? false : true);
			}
			else
			{
				OBJ1000.SetActive(false);
				OBJ100.SetActive(false);
				price = Enemy.Instance.knight.returnCost(_lv, m_Job, 10);
				if (PlayerData.Instance.Gold > price)
				{				
					OBJ10.SetActive((flag) ? false : true);
				}
				else
				{
					OBJ1000.SetActive(false);
					OBJ100.SetActive(false);
					OBJ10.SetActive(false);
				}
			}
		}
        return price;
    }

    /// <summary>
    /// Starts the pet skill at once for 60 seconds, skipping the cooldown, unless a pet skill is
    /// already playing.
    /// </summary>
    protected override void Acc18()
    {
        Time_duration = 60f;     
        if (!m_PetskillPlaying)
        {
            StartCoroutine("C_Petskill", Time_duration);
        }
    }
}
