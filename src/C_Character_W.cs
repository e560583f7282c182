/*
 * Drives the W hero of the home team: it reads and writes the W fields of the shared PlayerData
 * singleton, rebuilds attack power and health from level, gear, relic and team bonuses, and runs
 * combat as coroutines. CustomStart picks one of three states from saved data (not bought, dead,
 * alive) and, for a live hero, starts the attack loop and the pet timer. C_loop fires C_Attack
 * each time its timer passes the scaled attack interval, and every hit charges SkillGauge. A full
 * bar lets BTN_SkillAttack or auto-skill pause the loop, deal the skill hit and restart it.
 * HitChar, Cure and Revival move health between alive and dead, and the upgrade methods spend
 * Gold, raise WPower and rebuild the stats.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Wizard : HomeTeam
{
	/// <summary>
	/// Caches the Pet and CharChange components. m_PetObj stays null until this has run, and
	/// CustomStart uses it in both its dead and alive branches. The live flag comes from the saved
	/// death flag, so a hero that died before a reload stays dead.
	/// </summary>
	private void OnEnable()
	{
		this.m_PetObj = this.Pet.GetComponent<Pet>();
		this.m_CharChangeObj = this.CC.GetComponent<CharChange>();
		this.SetLiveFlag(CSingleton<PlayerData>.Instance.WDieflag);
	}

	/// <summary>
	/// Rebuilds the hero from saved PlayerData in one of three cases. WPower 0 means not yet
	/// bought, so only the price and level labels are shown. A saved death flag keeps the hero dead
	/// with its pet off. Otherwise the hero is made live and the attack loop starts. The pet skill
	/// then either resumes with its remaining WSkillTimer seconds or begins a fresh cooldown.
	/// </summary>
	public void CustomStart()
	{
		this.m_Job = "W";
		if (CSingleton<PlayerData>.Instance.WPower == 0)
		{
			this.PrintCost(true);
			this.NopurChase();
			this.PrintLV();
		}
		else if (CSingleton<PlayerData>.Instance.WDieflag)
		{
			this.SetLiveFlag(CSingleton<PlayerData>.Instance.WDieflag);
			this.m_PetObj.WpetOnOff(false, false);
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
			// firstAttack false makes the next C_loop start its timer at zero rather than at 2.22
			// s, so the first hit waits a full interval.
			this.firstAttack = false;
			this.AttackPower = this.FIRSTPOWER;
			this.DataSetting();
			this.PrintLV();
			this.PrintCost(true);
			this.startC_loop();
			this.m_PetObj.WpetOnOff(true, false);
			// A positive WSkillTimer is the time left of a pet skill that was running when data
			// was saved; C_Petskill writes it every frame, so the skill is resumed for just that
			// remainder.
			if (CSingleton<PlayerData>.Instance.WSkillTimer > 0)
			{
				base.StartCoroutine(this.C_Petskill(CSingleton<PlayerData>.Instance.WSkillTimer));
			}
			else
			{
				this.Time_duration = 60;
				this.PetSkillStart();
			}
		}
		this.GoldCost();
		this.InitUpLock();
		this.SetPet();
		// With no pet owned, the parent object holding both auto-toggle icons is hidden.
		if (CSingleton<PlayerData>.Instance.WPet == 0)
		{
			this.Lock[0].transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Mirrors AutoFlagW in the two toggle icons: Lock[1] visible means auto on, Lock[0] visible
	/// means off. Btn_PetFlag and PetFlagOn keep the same pairing.
	/// </summary>
	public void SetPet()
	{
		if (CSingleton<PlayerData>.Instance.AutoFlagW)
		{
			this.Lock[0].SetActive(false);
			this.Lock[1].SetActive(true);
		}
		else
		{
			this.Lock[0].SetActive(true);
			this.Lock[1].SetActive(false);
		}
	}

	public void DataSetting()
	{
		// A running heal coroutine is stopped first, so no heal tick lands on the health values
		// rebuilt below.
		if (this.m_CureCorou != null)
		{
			base.StopCoroutine(this.m_CureCorou);
			this.m_CureCorou = null;
		}
		this.InitPower();
		this.InitHealth();
		this.AttackSpeed = this.Speed;
		// Pet speed shortens the interval by a fraction of itself. With Speed 4.16 and a PetSpeed
		// of 0.1, the interval becomes 4.16 − 0.416 = 3.744 s.
		this.AttackSpeed = this.Speed - this.Speed * (float)this.PetSpeed(CSingleton<PlayerData>.Instance.WPet);
		// Gauge and HP bar are refreshed only for a live hero; a dead hero keeps its emptied
		// display.
		if (!CSingleton<PlayerData>.Instance.WDieflag)
		{
			this.SetGauge();
			this.SetHP();
		}
		this.PrintHealth();
	}

	/// <summary>
	/// Attack loop, started and stopped by name through startC_loop and stopC_loop; Attackfalg
	/// guards against a second copy. Each frame it adds deltaTime to a timer and compares it with
	/// the current interval. The interval is recomputed every frame, so buffs take effect at once.
	/// The loop ends by itself when the hero or the enemy dies and clears Attackfalg; nothing here
	/// restarts it.
	/// </summary>
	private IEnumerator C_loop()
	{
		this.Attackfalg = true;
		ObscuredFloat time = 0.0f;
		// The first run after CustomStart or Revival waits a full interval. Later restarts, such
		// as after a skill, begin at 2.22 s, so with the base 4.16 s interval the next hit comes
		// about 1.94 s later.
		if (!this.firstAttack)
		{
			this.firstAttack = true;
		}
		else
		{
			time = 2.22f;
		}
		for (;;)
		{
			time += Time.deltaTime;
			// Interval choices in priority order. While m_TripleAttack is positive the interval is
			// a tenth (4.16 s becomes 0.416 s). Otherwise TeamSkill3Flag cuts it to a third, else
			// the base value is used.
			if (this.m_TripleAttack > 0)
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
			// TimeManager speed-up levels: above 1 uses m_AttackSpeedInterval, exactly 1 uses
			// m_AttackSpeedIntervalNormal. Each removes that fraction of the interval, so a value
			// of 0.5 halves it.
			if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 1)
			{
				speed = speed - speed * CSingleton<TimeManager>.Instance.m_AttackSpeedInterval;
			}
			else if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 0)
			{
				speed = speed - speed * CSingleton<TimeManager>.Instance.m_AttackSpeedIntervalNormal;
			}
			else
			{
				speed = this.tempSpeed;
			}
			// The timer resets to zero rather than subtracting the interval, so leftover frame
			// time is dropped. m_TripleAttack is decremented on every attack and can go negative;
			// only a positive value changes the interval above.
			if (speed <= time)
			{
				time = 0f;
				if (Enemy.Instance.EnemyLive)
				{
					this.m_TripleAttack--;
					base.StartCoroutine(this.C_Attack());
				}
			}
			yield return null;
		}
		this.Attackfalg = false;
		yield break;
	}

	/// <summary>
	/// Called once per normal attack from C_Attack. While the skill is ready or running, or either
	/// side is dead, the bar does not grow. In that case a ready skill fires at once if auto-skill
	/// or m_BangchiKingOpen is set. Otherwise each call adds 0.056, so the bar fills on the 18th
	/// hit (17 × 0.056 = 0.952, 18 × 0.056 = 1.008).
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
		ObscuredFloat f = 0.056f;
		this.SKillBar.fillAmount += f;
		if (this.SKillBar.fillAmount >= 1f)
		{
			// On filling, SKillFlag marks the skill ready; BTN_SkillAttack consumes it.
			this.SkillFullCharge3(true);
			this.SKillFlag = true;
			this.SkillLight.SetActive(true);
			MemoryPool.Instance.CallPaticle(this.m_Job);
			if (Item.Instance.m_AutoSkillFlag || CSingleton<DataManager>.Instance.m_BangchiKingOpen)
			{
				this.BTN_SkillAttack();
			}
		}
		else
		{
			this.SkillLight.SetActive(false);
		}
	}

	/// <summary>
	/// One normal hit. It plays the attack animation and activates the first inactive Magic object,
	/// or none if all are active. After waiting 0.85 s it rolls for a critical hit and deals
	/// damage. Power is captured before the wait, so a change to AttackPower during the wait does
	/// not affect this hit.
	/// </summary>
	private IEnumerator C_Attack()
	{
		SoundGM.Instance.CallAttak_W();
		ObscuredDouble tempPower = this.AttackPower;
		ObscuredBool _fatal = false;
		this.ani.SetTrigger("attack1");
		for (ObscuredInt a = 0; a < this.Magic.Length; a++)
		{
			if (!this.Magic[a].activeSelf)
			{
				this.Magic[a].SetActive(true);
				break;
			}
		}
		yield return new WaitForSeconds(0.85f);
		// Crit chance is in tenths of a percent, compared with Random.Range(0, 1000): a sword
		// value of 5 gives 50, i.e. 5 %. The ancient relic raises it by level × INCREASE percent,
		// so level 3 with INCREASE 10 turns 50 into 65.
		ObscuredFloat rate = (float)CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.WSwordLV, "cri") * 10f;
		rate += (float)this.CriPlus();
		ObscuredInt ancientLv = CSingleton<DataManager>.Instance.m_AncientLvList[1];
		ObscuredFloat ancientValue = GameDataManager.GetAncientRelicByNo(2).INCREASE;
		ObscuredFloat multiple = ancientLv * ancientValue * 0.01f;
		if (CSingleton<DataManager>.Instance.m_AncientLvList[1] > 0)
		{
			rate += rate * multiple;
		}
		if (Random.Range(0, 1000) < rate)
		{
			tempPower *= this.FatalValue();
			_fatal = true;
		}
		if (CSingleton<PlayerData>.Instance.SpetSkill)
		{
			tempPower *= this.SpetSkill();
		}
		// The gauge is charged after the crit roll and before damage, so with auto-skill on a bar
		// that fills on this hit fires the skill right away.
		this.SkillGauge();
		// Adds a ±5 % random spread, then rounds to a whole number before the enemy receives it.
		tempPower *= Random.Range(0.95f, 1.05f);
		tempPower = System.Math.Round(tempPower);
		Enemy.Instance.EnemyHit(tempPower, false, _fatal, false);
		this.AniSpeedOne();
		yield break;
	}

	/// <summary>
	/// Consumes a ready skill and does nothing if the skill is not ready or the enemy is dead. The
	/// attack loop is stopped for the duration, and C_skillBar_Drop restarts it after a landed hit.
	/// The drop coroutine is started by name so StopC_skillBar_Drop can cancel it.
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
			this.SkillFullCharge3(false);
			MemoryPool.Instance.CallPaticle2(this.m_Job);
			base.StartCoroutine("C_skillBar_Drop");
			this.stopC_loop();
			this.SkillLight.SetActive(false);
			MemoryPool.Instance.CallBlack();
			base.StartCoroutine(this.C_SpotLight());
		}
	}

	/// <summary>
	/// Skill sequence. After 0.1 s the flags switch from ready to running, and the bar drains at 1
	/// per second, so a full bar takes about a second. The hit lands only if the enemy still lives
	/// when the bar is empty, and only then is the attack loop restarted. If the enemy dies
	/// mid-drain, SkillDropEnd clears the state without a restart. A true Acc19 also triggers the
	/// doctor's AutoSkill.
	/// </summary>
	private IEnumerator C_skillBar_Drop()
	{
		yield return new WaitForSeconds(0.1f);
		if (this.Acc19())
		{
			Enemy.Instance.doctor.AutoSkill(true);
		}
		// m_SkillIng stops SkillGauge from refilling and enables the dodge roll in HitChar while
		// the skill plays.
		this.m_SkillIng = true;
		this.SKillFlag = false;
		this.ani.SetTrigger("skill");
		this.m_PetObj.PetWSkill();
		if (Enemy.Instance.EnemyLive)
		{
			MemoryPool.Instance.CallSKillWCharge();
		}
		SoundGM.Instance.CallSkill_W();
		while (this.SKillBar.fillAmount > 0f)
		{
			if (!Enemy.Instance.EnemyLive)
			{
				this.SkillDropEnd();
				yield break;
			}
			this.SKillBar.fillAmount -= 1f * Time.deltaTime;
			yield return null;
		}
		if (Enemy.Instance.EnemyLive)
		{
			ObscuredDouble power = this.InitSkill();
			MemoryPool.Instance.CallSkillWHit();
			Enemy.Instance.EnemyHit(power, false, false, true);
			MemoryPool.Instance.CallCoinEffect("W");
			CameraShake.Instance.StartC_Shake();
			SoundGM.Instance.CallSkillHit_W();
			this.startC_loop();
		}
		this.SkillDropEnd();
		yield break;
	}

	/// <summary>
	/// Common exit of the skill: clears the running flag and empties the bar so SkillGauge can
	/// charge again.
	/// </summary>
	private void SkillDropEnd()
	{
		this.m_SkillIng = false;
		this.SKillBar.fillAmount = 0f;
	}

	/// <summary>
	/// Damage intake in order: a dodge roll while the skill runs, then an Acc21 result of 1 ending
	/// the call. Next, while the knight's PassiveK2 is active and the knight is alive, it takes
	/// half the damage instead. Then the team shield factor applies, then health loss. The early
	/// exits return before the animation and bar refresh, so health is unchanged.
	/// </summary>
	public void HitChar(ObscuredDouble value)
	{
		if (this.m_SkillIng)
		{
			// Get_Ability(job, 27) is read as a percent: a value of 15 dodges when the roll of
			// 0–99 is below 15, i.e. on 15 % of hits.
			int a = Random.Range(0, 100);
			if ((float)a < (float)CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 27))
			{
				MemoryPool.Instance.CallCharMiss(base.transform);
				return;
			}
		}
		if (this.Acc21() == 1)
		{
			return;
		}
		if (Enemy.Instance.knight.PassiveK2() && Enemy.Instance.knight.LiveFlag)
		{
			Enemy.Instance.knight.HitChar(value * 0.5);
			MemoryPool.Instance.CallLoyalty();
			this.m_CharChangeObj.P_Hitface(false);
			return;
		}
		if (CSingleton<PlayerData>.Instance.TeamShield > 0)
		{
			value *= (float)this.ShieldValue();
		}
		this.ani.SetTrigger("hit");
		this.DemageFont.gameObject.SetActive(true);
		this.DemageFont.text = this.abcprint.Calcul(value);
		this.Nhealth -= value;
		MemoryPool.Instance.EnemyFatal(base.transform);
		MemoryPool.Instance.CallCharHit(base.transform);
		this.OneKillCheck();
		// At zero or below, a true Acc30 leaves the hero at 1.2 health instead of dying; otherwise
		// DieChar runs. A hit the hero survives may trigger CounterAttack.
		if (this.Nhealth <= 0.0)
		{
			if (this.Acc30("W"))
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
			SoundGM.Instance.CallHitChar_W();
			this.CounterAttack();
		}
		// Bars are refreshed on every path that reaches here, including death.
		this.SetGauge();
		this.SetHP();
		this.HealthPercent();
		this.PrintHealth();
		this.Acc24and26();
	}

	/// <summary>
	/// Acts only with CounterFlagW, pet 15 and no skill running. Random.Range(0, 10) gives 0–9, and
	/// the threshold is 2 plus the ability value × 100. With ability 0 the chance is 2 in 10 (20
	/// %), and any ability of 0.08 or more makes it fire on every hit.
	/// </summary>
	public void CounterAttack()
	{
		if (!CSingleton<PlayerData>.Instance.CounterFlagW)
		{
			return;
		}
		if (CSingleton<PlayerData>.Instance.WPet == 15 && !this.m_SkillIng)
		{
			ObscuredInt a = Random.Range(0, 10);
			if (a < 2f + (float)CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 16) * 100f)
			{
				this.AutoSkill(true);
			}
		}
	}

	/// <summary>
	/// Marks the hero dead in saved data and in LiveFlag. It stops the pet timer (Petdie saves the
	/// elapsed cooldown) and the attack loop, and empties the skill bar. LiveFlag is cleared before
	/// the teammates' InitPower2 and InitHealth2 calls, and PassiveW2 to PassiveW5 return 0 from
	/// then on.
	/// </summary>
	public void DieChar()
	{
		SoundGM.Instance.CallDie_W();
		MemoryPool.Instance.CallPetskillEF("W", false);
		CSingleton<PlayerData>.Instance.WDieflag = true;
		this.LiveFlag = false;
		Enemy.Instance.assassin.InitPower2();
		MemoryPool.Instance.CallTemaskill3(false);
		this.SKillFlag = false;
		this.m_PetObj.WpetOnOff(false, false);
		this.Petdie();
		this.SKillBar.fillAmount = 0f;
		this.DeathIcon.SetActive(true);
		this.AttackStop();
		this.SkillLight.SetActive(false);
		this.m_CharChangeObj.LockSkillimg();
		Enemy.Instance.assassin.InitPower2();
		Enemy.Instance.archer.InitPower2();
		Enemy.Instance.knight.InitHealth2();
		Enemy.Instance.doctor.InitHealth2();
		base.StartCoroutine(this.C_DieCharHome());
		GameDataManager.UpdateMission(8, "D", null);
	}

	/// <summary>
	/// Does nothing for an unbought hero (WPower 0); otherwise it reverses DieChar. It clears the
	/// saved death flag, restores full health, moves the hero to its home position and restarts the
	/// attack loop from a fresh timer. It also restarts the pet cooldown and lets teammates
	/// recompute. A true flag also calls RevivalHome.
	/// </summary>
	public override void Revival(ObscuredBool flag)
	{
		if (CSingleton<PlayerData>.Instance.WPower == 0)
		{
			return;
		}
		this.firstAttack = false;
		SoundGM.Instance.CallEF8();
		this.SkillFullCharge3(false);
		CSingleton<PlayerData>.Instance.WDieflag = false;
		MemoryPool.Instance.CallReborn("W");
		this.ani.SetTrigger("idle");
		this.m_CharChangeObj.UnlockSkillimg();
		this.DieLockBtn(false);
		// LiveFlag must be set before AttackStart and PetSkillStart, since both return early for a
		// dead hero.
		this.LiveFlag = true;
		Enemy.Instance.assassin.InitPower2();
		Enemy.Instance.archer.InitPower2();
		this.AttackStart();
		this.DeathIcon.SetActive(false);
		this.Nhealth = this.Fhealth;
		this.SKillBar.fillAmount = 0f;
		this.SetGauge();
		this.SetHP();
		this.HealthPercent();
		base.gameObject.transform.position = IdleGameManager.Instance.WPosition.position;
		this.PrintHealth();
		this.m_PetObj.WpetOnOff(true, true);
		this.PetSkillStart();
		Enemy.Instance.knight.InitHealth2();
		Enemy.Instance.doctor.InitHealth2();
		if (flag)
		{
			this.RevivalHome();
		}
	}

	/// <summary>
	/// Restarts the attack loop only for a live hero, and startC_loop ignores the call while a loop
	/// is already running. The walk animation is cleared either way.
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
	/// Single-level purchase. It is blocked while the upgrade lock is off, during a menu return, or
	/// when Gold is below cost1, which PrintCost keeps at the current level's price. When not
	/// buying in bulk, UP1000Check then refreshes the bulk buttons.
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
		this.UpgradPowerAuto();
		if (!all)
		{
			this.UP1000Check(CSingleton<PlayerData>.Instance.WPower, all);
		}
	}

	/// <summary>
	/// Performs the purchase with no checks of its own. Gold is charged at the old level's cost1,
	/// then PrintCost prices the next level before power and health are rebuilt.
	/// </summary>
	public void UpgradPowerAuto()
	{
		MemoryPool.Instance.CallUpgradeLight(this.LV_Power.gameObject, true);
		PlayerData instance;
		(instance = CSingleton<PlayerData>.Instance).Gold = instance.Gold - this.cost1;
		PlayerData instance2;
		(instance2 = CSingleton<PlayerData>.Instance).WPower = instance2.WPower + 1;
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
	/// First purchase, acting only when WPower is 0. Raising it to 1 makes CustomStart take its
	/// alive branch and start combat. A false _flag shows a tip. No gold is deducted here.
	/// </summary>
	public void UnLockChar(ObscuredBool _flag)
	{
		if (CSingleton<PlayerData>.Instance.WPower == 0)
		{
			PlayerData instance;
			(instance = CSingleton<PlayerData>.Instance).WPower = instance.WPower + 1;
			base.gameObject.transform.position = IdleGameManager.Instance.WPosition.position;
			this.m_CharChangeObj.UnlockSkillimg();
			this.CustomStart();
			MemoryPool.Instance.CallWeaponEffect(this.m_Job);
			if (!_flag)
			{
				TipGm.Instance.CallTake4();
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
	/// Price of the next single level: 20 before the hero is bought, otherwise returnCost for one
	/// level at the current WPower. The label is updated only when flag is set.
	/// </summary>
	public void PrintCost(ObscuredBool flag)
	{
		ObscuredInt lv = CSingleton<PlayerData>.Instance.WPower;
		if (lv == 0)
		{
			this.cost1 = 20.0;
		}
		else
		{
			this.cost1 = Enemy.Instance.knight.returnCost(lv, this.m_Job, 1);
		}
		if (flag)
		{
			this.Label_Cost1.text = this.abcprint.Calcul(this.cost1);
		}
	}

	public override void PrintLV()
	{
		// Level text is "LV." followed by WPower, e.g. "LV.12".
		this.LV_Power.text = CSingleton<StringManager>.Instance.Concat(new string[]
		{
			"LV.",
			CSingleton<PlayerData>.Instance.WPower.ToString()
		});
		this.Value_Power.text = this.abcprint.Calcul(this.AttackPower);
		this.Value_Health.text = this.abcprint.Calcul(this.Fhealth);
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
	/// Builds AttackPower in stages, each applied to the running total. The order is: level curve,
	/// set bonus, legend slot 1, then an additive bundle of relic, sword, team passives and
	/// accessory, all taken against the pre-bundle value. After that come accessory AP, legend slot
	/// 4, timed buffs and m_Acc28value. NormalAP stores the value before the bundle, TotalAP the
	/// final one.
	/// </summary>
	public override void InitPower()
	{
		this.AttackPower = this.FIRSTPOWER;
		if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
		{
			// Level curve 11.03 × PowValue^(WPower − 1) / 0.2 − 40. At level 1 the power term is
			// 1, giving 55.15 − 40 ≈ 15.15. With m_BangchiKingOpen the exponent is fixed at 0, so
			// the level-1 value is used whatever WPower is.
			this.AttackPower = 11.029999732971191 * System.Math.Pow((float)HomeTeam.PowValue, 0f) / 0.20000004768371582 - 40.0;
		}
		else
		{
			this.AttackPower = 11.029999732971191 * System.Math.Pow((float)HomeTeam.PowValue, (double)(CSingleton<PlayerData>.Instance.WPower - 1)) / 0.20000004768371582 - 40.0;
		}
		// The set value is a percentage: 30 adds 30 %.
		this.AttackPower += this.AttackPower * (float)CSingleton<SwordDataManager>.Instance.SwordIndex(IdleGameManager.Instance.SwordSetCheck(), "set") * 0.009999999776482582;
		if (CSingleton<DataManager>.Instance.m_LegendLvList[1] > 0)
		{
			this.AttackPower += this.AttackPower * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[1] * 0.01f);
		}
		this.infovalue.NormalAP = this.AttackPower;
		// The bundle terms are each AttackPower × factor and are summed before being added, so
		// they stack additively. Relic 0.5 and sword 0.3 on 100 give 100 + 50 + 30 = 180, not 195.
		// Legend slot 1 applies again to the relic and sword part of the bundle.
		ObscuredDouble ap = this.AttackPower * (float)this.RelicPower();
		ap += this.AttackPower * (float)this.SwordPower(CSingleton<PlayerData>.Instance.WSwordLV);
		if (CSingleton<DataManager>.Instance.m_LegendLvList[1] > 0)
		{
			ap += ap * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[1] * 0.01f);
		}
		ap += this.AttackPower * (float)Enemy.Instance.assassin.PassiveS5();
		ap += this.AttackPower * (float)Enemy.Instance.archer.PassiveA3();
		ap += this.AttackPower * (float)this.PassiveW1();
		ap += this.AttackPower * (float)this.AccPercentFloat();
		this.AttackPower += ap;
		this.AttackPower += this.AttackPower * (float)CSingleton<AccAbility>.Instance.Get_AccAP();
		if (CSingleton<DataManager>.Instance.m_LegendLvList[4] > 0)
		{
			this.AttackPower += this.AttackPower * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[4] * 0.01f);
		}
		ObscuredDouble temp = 0.0;
		ObscuredDouble temp2 = 0.0;
		ObscuredDouble temp3 = 0.0;
		ObscuredDouble temp4 = 0.0;
		// Each timed buff adds 2, 4 or 8 times the value so far, all against the same base: buffs
		// 2 and 3 on 100 give 100 + 200 + 400 = 700. None of the buffs apply while
		// m_BangchiKingOpen is set.
		if (CSingleton<PlayerData>.Instance.Bufftime2 != 0f)
		{
			temp = this.AttackPower * 2.0;
		}
		if (CSingleton<PlayerData>.Instance.Bufftime3 != 0f)
		{
			temp2 = this.AttackPower * 4.0;
		}
		if (CSingleton<PlayerData>.Instance.Bufftime4 != 0f)
		{
			temp3 = this.AttackPower * 8.0;
		}
		if (Item.Instance.m_PowerX2Flag)
		{
			temp4 = this.AttackPower * 2.0;
		}
		if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen)
		{
			this.AttackPower += temp + temp2 + temp3 + temp4;
		}
		this.AttackPower += this.AttackPower * (float)this.m_Acc28value;
		this.infovalue.TotalAP = this.AttackPower;
	}

	/// <summary>
	/// Same staging as InitPower, for health, using armor set, legend slot 0, relic, weapon, the
	/// doctor's PassiveD4 and accessories. Missing health (Fhealth − Nhealth) is captured first and
	/// subtracted from the new maximum, so a rebuild keeps damage taken. Full 100 with current 80
	/// and a new maximum of 150 gives 150 full and 130 current.
	/// </summary>
	public override void InitHealth()
	{
		ObscuredDouble healthPercentValue = 0.0;
		healthPercentValue = this.Fhealth - this.Nhealth;
		this.Fhealth = this.FIRSTHEALTH;
		if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
		{
			// Level curve 18 × PowValue^(WPower − 1) / 0.2 − 65, which gives 90 − 65 = 25 at level
			// 1.
			this.Fhealth = 18.0 * System.Math.Pow((float)HomeTeam.PowValue, 0f) / 0.20000004768371582 - 65.0;
		}
		else
		{
			this.Fhealth = 18.0 * System.Math.Pow((float)HomeTeam.PowValue, (double)(CSingleton<PlayerData>.Instance.WPower - 1)) / 0.20000004768371582 - 65.0;
		}
		this.Fhealth += this.Fhealth * (float)CSingleton<ArmorDataManager>.Instance.ArmorIndex(IdleGameManager.Instance.ArmorSetCheck(), "set") * 0.009999999776482582;
		if (CSingleton<DataManager>.Instance.m_LegendLvList[0] > 0)
		{
			this.Fhealth += this.Fhealth * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[0] * 0.01f);
		}
		this.infovalue.NormalHP = this.Fhealth;
		ObscuredDouble temp = this.Fhealth * (float)this.RelicPower();
		temp += this.Fhealth * (float)this.WeaponPowerValue(CSingleton<PlayerData>.Instance.WWeaponLV);
		if (CSingleton<DataManager>.Instance.m_LegendLvList[0] > 0)
		{
			temp += temp * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[0] * 0.01f);
		}
		temp += this.Fhealth * (float)Enemy.Instance.doctor.PassiveD4();
		temp += this.Fhealth * (float)this.AccPercentFloat();
		this.Fhealth += temp;
		this.Fhealth += this.Fhealth * (float)CSingleton<AccAbility>.Instance.Get_AccHP();
		if (CSingleton<DataManager>.Instance.m_LegendLvList[4] > 0)
		{
			this.Fhealth += this.Fhealth * ((float)CSingleton<DataManager>.Instance.m_LegendAbilityList[4] * 0.01f);
		}
		ObscuredDouble temp2 = 0.0;
		ObscuredDouble temp3 = 0.0;
		ObscuredDouble temp4 = 0.0;
		if (CSingleton<PlayerData>.Instance.Bufftime2 != 0f)
		{
			temp2 = this.Fhealth * 2.0;
		}
		if (CSingleton<PlayerData>.Instance.Bufftime3 != 0f)
		{
			temp3 = this.Fhealth * 4.0;
		}
		if (CSingleton<PlayerData>.Instance.Bufftime4 != 0f)
		{
			temp4 = this.Fhealth * 8.0;
		}
		if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen)
		{
			this.Fhealth += temp2 + temp3 + temp4;
		}
		// With m_Acc29value set, the missing health is scaled once by the same factor, guarded by
		// m_AccPowerUpFlag, so the lost fraction stays the same. A maximum going from 100 to 120
		// with factor 0.2 turns 20 missing into 24. Otherwise the missing amount carries over and
		// the flag is reset.
		if (this.m_Acc29value != 0f)
		{
			this.Fhealth += this.Fhealth * (float)this.m_Acc29value;
			this.Nhealth = this.Fhealth;
			if (!this.m_AccPowerUpFlag)
			{
				this.m_AccPowerUpFlag = true;
				healthPercentValue += healthPercentValue * (float)this.m_Acc29value;
			}
			this.Nhealth -= healthPercentValue;
		}
		else
		{
			this.Nhealth = this.Fhealth;
			if (this.m_AccPowerUpFlag)
			{
				this.m_AccPowerUpFlag = false;
				healthPercentValue -= healthPercentValue * (float)this.m_Acc29value;
			}
			this.Nhealth -= healthPercentValue;
		}
		this.infovalue.TotalHP = this.Fhealth;
	}

	/// <summary>
	/// Skill damage as a display percentage: SValue1 20 gives 2000, raised by relic main 7 as a
	/// fraction, so 0.1 gives 2200.
	/// </summary>
	public ObscuredFloat ReturnValue21()
	{
		ObscuredFloat relicValue = CSingleton<RelicAbility>.Instance.Get_Main(7);
		ObscuredFloat rt = this.SValue1 * 100f;
		rt += rt * (float)relicValue;
		return rt;
	}

	/// <summary>
	/// Skill hit starts as AttackPower × SValue1 (20 × by default). Relic, knight, assassin and own
	/// W2 bonuses are added, each as a fraction of that base, plus the pet-skill term (SpetSkill −
	/// 1). Crit chance starts at SkillAB2 (200, i.e. 20 %) plus sword and CriPlus, in tenths of a
	/// percent against Random.Range(0, 1000). The result is also stored in SkillPower.
	/// </summary>
	private ObscuredDouble InitSkill()
	{
		this.SkillPower = this.AttackPower * (float)this.SValue1;
		ObscuredDouble relicValue = this.SkillPower * (float)CSingleton<RelicAbility>.Instance.Get_Main(7);
		ObscuredDouble knightValue = this.SkillPower * (float)Enemy.Instance.knight.PassiveK4();
		ObscuredDouble assassinValue = this.SkillPower * (float)Enemy.Instance.assassin.PassiveS3();
		ObscuredDouble passiveValue = this.SkillPower * (float)this.PassiveW2();
		ObscuredDouble dogValue = 0.0;
		if (CSingleton<PlayerData>.Instance.SpetSkill)
		{
			dogValue = this.SkillPower * ((float)this.SpetSkill() - 1f);
		}
		this.SkillPower += relicValue + knightValue + assassinValue + passiveValue + dogValue;
		ObscuredFloat cri = (float)this.SkillAB2();
		cri += (float)CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.WSwordLV, "cri") * 10f;
		cri += (float)this.CriPlus();
		if (CSingleton<DataManager>.Instance.m_AncientLvList[1] > 0)
		{
			cri += cri * (int)CSingleton<DataManager>.Instance.m_AncientLvList[1] * GameDataManager.GetAncientRelicByNo(2).INCREASE * 0.01f;
		}
		int rate = Random.Range(0, 1000);
		if (rate < cri)
		{
			this.SkillPower *= this.FatalValue();
			MemoryPool.Instance.CallFatal();
		}
		return this.SkillPower;
	}

	/// <summary>
	/// Stores current health into WHpStore when flag is set, else clears it to 0.
	/// </summary>
	public void HpDataSave(ObscuredBool flag)
	{
		if (flag)
		{
			CSingleton<PlayerData>.Instance.WHpStore = this.Nhealth;
		}
		else
		{
			CSingleton<PlayerData>.Instance.WHpStore = 0.0;
		}
	}

	/// <summary>
	/// Started by name so stopC_loop can stop it by name. Attackfalg keeps a second loop from
	/// running beside the first, which would double the attack rate.
	/// </summary>
	private void startC_loop()
	{
		if (!this.Attackfalg && this.LiveFlag)
		{
			base.StartCoroutine("C_loop");
		}
	}

	/// <summary>
	/// Attackfalg is cleared here because a stopped coroutine never reaches the reset at the end of
	/// C_loop.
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

	public void PetTimeSave(ObscuredBool _flag)
	{
		if (_flag)
		{
			CSingleton<PlayerData>.Instance.WPetSkillTime = this.Pst;
		}
	}

	/// <summary>
	/// Saves how far the cooldown got, so PetSkillStart later continues from there, then stops the
	/// timer.
	/// </summary>
	public void Petdie()
	{
		CSingleton<PlayerData>.Instance.WPetSkillTime = this.Pst;
		base.StopCoroutine("C_PetTimer");
		this.m_PetFlag = false;
	}

	/// <summary>
	/// Starts the 300 s pet cooldown unless one is already counting or the hero is dead; no timer
	/// starts without a pet. The count continues from the saved WPetSkillTime, clamped to at least
	/// 0. With Skill3second and a saved time already at the full cooldown, it resumes from 296.5 s,
	/// so the skill is ready 3.5 s later.
	/// </summary>
	public void PetSkillStart()
	{
		if (this.m_PetFlag || !this.LiveFlag)
		{
			return;
		}
		this.PetCooltime = 300f;
		if (CSingleton<PlayerData>.Instance.WPetSkillTime < 0f)
		{
			CSingleton<PlayerData>.Instance.WPetSkillTime = 0f;
		}
		if (CSingleton<PlayerData>.Instance.WPetSkillTime >= this.PetCooltime && CSingleton<PlayerData>.Instance.Skill3second)
		{
			CSingleton<PlayerData>.Instance.WPetSkillTime = this.PetCooltime - 3.5f;
		}
		ObscuredFloat timer = this.PetCooltime;
		if (CSingleton<PlayerData>.Instance.WPet > 0)
		{
			this.m_PetFlag = true;
			base.StartCoroutine("C_PetTimer", timer);
		}
	}

	/// <summary>
	/// Counts Pst from the saved time up to _timer using unscaled time, so Time.timeScale does not
	/// slow it. When done, the pet skill is marked ready. With AutoFlagW it then starts for 60 s
	/// unless one is already playing; otherwise Btn_PeTSkill must start it.
	/// </summary>
	private IEnumerator C_PetTimer(ObscuredFloat _timer)
	{
		this.Pst = CSingleton<PlayerData>.Instance.WPetSkillTime;
		this.m_PetSkillFlag = false;
		while (_timer > this.Pst)
		{
			this.Pst += Time.unscaledDeltaTime;
			yield return null;
		}
		this.m_PetSkillFlag = true;
		this.m_PetFlag = false;
		this.Time_duration = 60;
		if (CSingleton<PlayerData>.Instance.AutoFlagW && !this.m_PetskillPlaying)
		{
			base.StartCoroutine("C_Petskill", this.Time_duration);
		}
		yield break;
	}

	/// <summary>
	/// Manual pet-skill button; it acts only after C_PetTimer has set m_PetSkillFlag.
	/// </summary>
	public void Btn_PeTSkill()
	{
		if (!this.m_PetSkillFlag)
		{
			return;
		}
		this.Time_duration = 60;
		if (!this.m_PetskillPlaying)
		{
			base.StartCoroutine("C_Petskill", this.Time_duration);
		}
	}

	/// <summary>
	/// Toggles automatic pet skill in saved data and in the icons. Switching it on also fires a
	/// skill that is already ready.
	/// </summary>
	public void Btn_PetFlag()
	{
		if (CSingleton<PlayerData>.Instance.AutoFlagW)
		{
			this.Lock[0].SetActive(true);
			this.Lock[1].SetActive(false);
			CSingleton<PlayerData>.Instance.AutoFlagW = false;
		}
		else
		{
			this.Lock[0].SetActive(false);
			this.Lock[1].SetActive(true);
			CSingleton<PlayerData>.Instance.AutoFlagW = true;
			this.Btn_PeTSkill();
		}
		PetTopTap.Instance.BtnPetSetting();
		SoundGM.Instance.CallSound_1();
	}

	/// <summary>
	/// Turns auto on without firing a ready skill, unlike Btn_PetFlag.
	/// </summary>
	public void PetFlagOn()
	{
		this.Lock[0].SetActive(false);
		this.Lock[1].SetActive(true);
		CSingleton<PlayerData>.Instance.AutoFlagW = true;
	}

	/// <summary>
	/// Runs the pet skill for _timer seconds of unscaled time. It resets the cooldown counters and
	/// calls Enemy.CurseOn at both start and end. Each frame it writes the remaining time to
	/// WSkillTimer so CustomStart can resume the skill, and PlayerData.m_Init ends it early.
	/// Afterwards PetSkillStart begins the next cooldown.
	/// </summary>
	private IEnumerator C_Petskill(ObscuredFloat _timer)
	{
		this.m_PetSkillFlag = false;
		this.Pst = 0f;
		Enemy.Instance.WizardPetAB(true);
		CSingleton<PlayerData>.Instance.WPetSkillTime = 0f;
		MemoryPool.Instance.CallPetskill("W");
		SoundGM.Instance.CallPetskill();
		CSingleton<PlayerData>.Instance.WpetSkill = true;
		ObscuredFloat time = 0f;
		MemoryPool.Instance.CallPetskillEF("W", true);
		Enemy.Instance.CurseOn();
		while (_timer > time && !CSingleton<PlayerData>.Instance.m_Init)
		{
			time += Time.unscaledDeltaTime;
			CSingleton<PlayerData>.Instance.WSkillTimer = _timer - time;
			yield return null;
		}
		CSingleton<PlayerData>.Instance.WpetSkill = false;
		Enemy.Instance.CurseOn();
		this.PetSkillStart();
		yield break;
	}

	public override void Cure(ObscuredDouble value, ObscuredInt cnt)
	{
		if (this.LiveFlag)
		{
			MemoryPool.Instance.CallHealEffectW();
			// The handle is kept so DataSetting can stop the heal before rebuilding health.
			this.m_CureCorou = base.StartCoroutine(this.C_Crue(value, cnt));
		}
	}

	/// <summary>
	/// Heal over time: _cnt + 1 ticks 0.2 s apart, so cnt 3 gives 4 ticks. The first tick heals
	/// value, and later ticks heal 4 % of it (1000 first, then 40). Before every fifth tick it
	/// waits an extra second. It waits while the enemy is dead and stops on a boss-kill flag or the
	/// hero's death. Health is clamped at Fhealth.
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
			while (!Enemy.Instance.EnemyLive)
			{
				yield return null;
			}
			if (CSingleton<DataManager>.Instance.m_BossMonsterKillFlag)
			{
				yield return null;
			}
			num++;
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
			if (!this.LiveFlag || CSingleton<DataManager>.Instance.m_BossMonsterKillFlag)
			{
				if (this.m_CureCorou != null)
				{
					base.StopCoroutine(this.m_CureCorou);
				}
				break;
			}
			this.PrintHealFont(value);
			this.Nhealth += value;
			if (this.Nhealth > this.Fhealth)
			{
				this.Nhealth = this.Fhealth;
			}
			this.SetGauge();
			this.HealthPercent();
			this.PrintHealth();
			_cnt--;
			yield return new WaitForSeconds(0.2f);
		}
		this.SetHP();
		yield break;
	}

	/// <summary>
	/// Base skill crit chance in tenths of a percent: 200 (20 %) plus relic main 20 × 1000, so 0.05
	/// adds 50.
	/// </summary>
	public ObscuredInt SkillAB2()
	{
		ObscuredInt fatal = 200 + (int)((float)CSingleton<RelicAbility>.Instance.Get_Main(20) * 1000f);
		return fatal;
	}

	/// <summary>
	/// Skill multiplier as a rounded display percentage, summing the same factors as InitSkill but
	/// without the pet term. PassiveW2 is read through Enemy.Instance.wizard. With no bonuses, 20
	/// gives 2000.
	/// </summary>
	public ObscuredInt SkillDmg()
	{
		ObscuredFloat f = 0f;
		f = this.SValue1;
		f += this.SValue1 * (float)CSingleton<RelicAbility>.Instance.Get_Main(7);
		f += this.SValue1 * (float)Enemy.Instance.knight.PassiveK4();
		f += this.SValue1 * (float)Enemy.Instance.assassin.PassiveS3();
		f += this.SValue1 * (float)Enemy.Instance.wizard.PassiveW2();
		f *= 100f;
		f = Mathf.Round(f);
		return (int)f;
	}

	/// <summary>
	/// Casts the skill without a charged bar and without touching SKillFlag, as CounterAttack does.
	/// The attack loop is stopped, and C_Autoskill restarts it only when flag is true.
	/// </summary>
	public override void AutoSkill(ObscuredBool flag)
	{
		if (!Enemy.Instance.EnemyLive)
		{
			return;
		}
		if (!this.LiveFlag)
		{
			return;
		}
		base.StartCoroutine("C_Autoskill", flag);
		this.stopC_loop();
		MemoryPool.Instance.CallBlack();
		base.StartCoroutine(this.C_SpotLight());
	}

	/// <summary>
	/// Deals the skill hit 1 s after the cast if the enemy still lives. Unlike C_skillBar_Drop, it
	/// does not touch m_SkillIng or the bar.
	/// </summary>
	private IEnumerator C_Autoskill(ObscuredBool flag)
	{
		MemoryPool.Instance.CallSKillWCharge();
		this.ani.SetTrigger("skill");
		this.m_PetObj.PetWSkill();
		yield return new WaitForSeconds(1f);
		if (Enemy.Instance.EnemyLive)
		{
			ObscuredDouble dmg = this.InitSkill();
			MemoryPool.Instance.CallSkillWHit();
			Enemy.Instance.EnemyHit(dmg, false, false, true);
			MemoryPool.Instance.CallCoinEffect("W");
			CameraShake.Instance.StartC_Shake();
			if (flag)
			{
				this.startC_loop();
			}
		}
		yield break;
	}

	/// <summary>
	/// Toggles the upgrade lock and saves it under "WUpLock". 1 shows child 0 and blocks upgrades;
	/// 2 shows child 1 and allows them.
	/// </summary>
	public void Btn_UpLock()
	{
		SoundGM.Instance.CallSound_2();
		if (!this.UpLock.transform.GetChild(0).gameObject.activeSelf)
		{
			ObscuredPrefs.SetInt("WUpLock", 1);
			this.UpLock.transform.GetChild(0).gameObject.SetActive(true);
			this.UpLock.transform.GetChild(1).gameObject.SetActive(false);
			this.UpLockFlag = false;
		}
		else
		{
			ObscuredPrefs.SetInt("WUpLock", 2);
			this.UpLock.transform.GetChild(0).gameObject.SetActive(false);
			this.UpLock.transform.GetChild(1).gameObject.SetActive(true);
			this.UpLockFlag = true;
		}
		IdleGameManager.Instance.Label_Gold_Print();
	}

	/// <summary>
	/// Restores the saved lock state; with any other stored value, UpLockFlag keeps its current
	/// value.
	/// </summary>
	private void InitUpLock()
	{
		if (ObscuredPrefs.GetInt("WUpLock") == 1)
		{
			this.UpLock.transform.GetChild(0).gameObject.SetActive(true);
			this.UpLock.transform.GetChild(1).gameObject.SetActive(false);
			this.UpLockFlag = false;
			return;
		}
		if (ObscuredPrefs.GetInt("WUpLock") == 2)
		{
			this.UpLock.transform.GetChild(0).gameObject.SetActive(false);
			this.UpLock.transform.GetChild(1).gameObject.SetActive(true);
			this.UpLockFlag = true;
		}
	}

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

	public void Upgrade(ObscuredInt term, ObscuredBool flag)
	{
		this.UP10_100(term, flag);
	}

	/// <summary>
	/// Bulk purchase of value levels at the returnCost price for that many levels from the current
	/// WPower. Unlike UpgradPower, it does not compare Gold with the price here; UP1000Check
	/// decides which bulk buttons are shown.
	/// </summary>
	private void UP10_100(ObscuredInt value, ObscuredBool all)
	{
		if (!this.UpLockFlag || Menu.Instance.ReturnDoing)
		{
			return;
		}
		SoundGM.Instance.CallSound_3();
		ObscuredDouble value2 = Enemy.Instance.knight.returnCost(CSingleton<PlayerData>.Instance.WPower, this.m_Job, (int)value);
		PlayerData instance;
		(instance = CSingleton<PlayerData>.Instance).Gold = instance.Gold - value2;
		PlayerData instance2;
		(instance2 = CSingleton<PlayerData>.Instance).WPower = instance2.WPower + value;
		MemoryPool.Instance.CallUpgradeLight(this.LV_Power.gameObject, true);
		FreeCheck.Instance.FreeSArmor();
		this.InitPower();
		this.InitHealth();
		this.PrintHealth();
		this.BarReset();
		this.PrintLV();
		MemoryPool.Instance.CallUpgradeEffect(this.m_Job);
		if (!all)
		{
			this.UP1000Check(CSingleton<PlayerData>.Instance.WPower, all);
		}
		// cost1 was already refreshed for the new level by PrintLV's call to PrintCost.
		this.Label_Cost1.text = this.abcprint.Calcul(this.cost1);
	}

	/// <summary>
	/// Level of passive idx (0–4). It is 0 below 100 × (idx + 1) power, then rises by one every 500
	/// levels past that threshold. For idx 0: 99 gives 0, 100–599 give 1, 600–1099 give 2, 1100
	/// gives 3.
	/// </summary>
	public ObscuredInt WPassiveLV(ObscuredInt idx)
	{
		ObscuredInt lv = 0;
		if (CSingleton<PlayerData>.Instance.WPower < 100 * (idx + 1))
		{
			return lv;
		}
		if (CSingleton<PlayerData>.Instance.WPower >= 600 + idx * 100)
		{
			for (ObscuredInt i = 0; i < CSingleton<PlayerData>.Instance.WPower / 500 + 1; i++)
			{
				if (CSingleton<PlayerData>.Instance.WPower >= 100 * (idx + 1) + 500 * i)
				{
					lv = i;
				}
			}
		}
		return lv + 1;
	}

	/// <summary>
	/// Starts at 0.2 plus 0.2 for each living teammate, up to 1.0 with all four. It is raised by
	/// accessory ability 15, then multiplied by the passive level, so all alive at passive level 2
	/// gives 2.0, and passive level 0 gives 0.
	/// </summary>
	public ObscuredFloat PassiveW1()
	{
		ObscuredFloat value = 0.2f;
		if (Enemy.Instance.knight.LiveFlag)
		{
			value += 0.2f;
		}
		if (Enemy.Instance.assassin.LiveFlag)
		{
			value += 0.2f;
		}
		if (Enemy.Instance.archer.LiveFlag)
		{
			value += 0.2f;
		}
		if (Enemy.Instance.doctor.LiveFlag)
		{
			value += 0.2f;
		}
		value += value * (float)CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
		return value * (float)this.WPassiveLV(0);
	}

	/// <summary>
	/// PassiveW2 to PassiveW5 each return 0 for a dead hero, else base × (1 + ability 15) × their
	/// passive level, with bases 0.05, 0.1, 0.2 and 0.15.
	/// </summary>
	public ObscuredFloat PassiveW2()
	{
		if (!this.LiveFlag)
		{
			return 0f;
		}
		ObscuredFloat value = 0.05f;
		value += value * (float)CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
		return value * (float)this.WPassiveLV(1);
	}

	public ObscuredFloat PassiveW3()
	{
		if (!this.LiveFlag)
		{
			return 0f;
		}
		ObscuredFloat value = 0.1f;
		value += value * (float)CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
		return value * (float)this.WPassiveLV(2);
	}

	public ObscuredFloat PassiveW4()
	{
		if (!this.LiveFlag)
		{
			return 0f;
		}
		ObscuredFloat value = 0.2f;
		value += value * (float)CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
		return value * (float)this.WPassiveLV(3);
	}

	public ObscuredFloat PassiveW5()
	{
		if (!this.LiveFlag)
		{
			return 0f;
		}
		ObscuredFloat value = 0.15f;
		value += value * (float)CSingleton<AccAbility>.Instance.Get_Ability(this.m_Job, 15);
		return value * (float)this.WPassiveLV(4);
	}

	public void InitPower2()
	{
		this.InitPower();
		this.PrintLV();
	}

	public void InitHealth2()
	{
		this.InitHealth();
		this.PrintHealth();
		this.PrintLV();
		// HBarSetting is skipped for a dead hero so its empty bar is not redrawn.
		if (this.LiveFlag)
		{
			this.HBarSetting();
		}
	}

	public ObscuredDouble UP1Check(ObscuredInt _lv, ObscuredBool flag)
	{
		ObscuredDouble value = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 1);
		return value;
	}

	public ObscuredDouble UP10Check(ObscuredInt _lv, ObscuredBool flag)
	{
		ObscuredDouble value = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 10);
		return value;
	}

	public ObscuredDouble UP100Check(ObscuredInt _lv, ObscuredBool flag)
	{
		ObscuredDouble value = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 100);
		// Hides the 10 and 100 buttons when Gold is not above the 100-level price or when flag is
		// set.
		this.OBJ10.SetActive((CSingleton<PlayerData>.Instance.Gold <= value || flag) ? false : true);
		this.OBJ100.SetActive((CSingleton<PlayerData>.Instance.Gold <= value || flag) ? false : true);
		return value;
	}

	public ObscuredDouble Get1000Check(ObscuredInt _lv, ObscuredBool flag)
	{
		ObscuredDouble value = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 1000);
		return value;
	}

	/// <summary>
	/// Shows the largest affordable bulk step and those below it. Gold above the 1000-level price
	/// shows 1000, 100 and 10; otherwise it falls back to 100, then to 10. A true flag hides them
	/// all. Returns the price of the last step checked.
	/// </summary>
	public ObscuredDouble UP1000Check(ObscuredInt _lv, ObscuredBool flag)
	{
		ObscuredDouble value = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 1000);
		if (CSingleton<PlayerData>.Instance.Gold > value)
		{
			this.OBJ1000.SetActive((!flag) ? true : false);
			this.OBJ100.SetActive((!flag) ? true : false);
			this.OBJ10.SetActive((!flag) ? true : false);
		}
		else
		{
			this.OBJ1000.SetActive(false);
			value = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 100);
			if (CSingleton<PlayerData>.Instance.Gold > value)
			{
				this.OBJ100.SetActive((!flag) ? true : false);
				this.OBJ10.SetActive((!flag) ? true : false);
			}
			else
			{
				this.OBJ1000.SetActive(false);
				this.OBJ100.SetActive(false);
				value = Enemy.Instance.knight.returnCost(_lv, this.m_Job, 10);
				if (CSingleton<PlayerData>.Instance.Gold > value)
				{
					this.OBJ10.SetActive((!flag) ? true : false);
				}
				else
				{
					this.OBJ1000.SetActive(false);
					this.OBJ100.SetActive(false);
					this.OBJ10.SetActive(false);
				}
			}
		}
		return value;
	}

	/// <summary>
	/// Starts a 60 s pet skill directly, bypassing the cooldown, unless one is already playing.
	/// </summary>
	protected override void Acc18()
	{
		this.Time_duration = 60;
		if (!this.m_PetskillPlaying)
		{
			base.StartCoroutine("C_Petskill", this.Time_duration);
		}
	}

	/// <summary>
	/// Effect objects for normal attacks; C_Attack activates the first inactive one per hit.
	/// </summary>
	[SerializeField]
	private GameObject[] Magic;

	private Pet m_PetObj;

	private CharChange m_CharChangeObj;

	/// <summary>
	/// Skill multiplier of AttackPower, 20 by default; ReturnValue21 and SkillDmg also show it as a
	/// percentage.
	/// </summary>
	private ObscuredFloat SValue1 = 20f;

	/// <summary>
	/// Base seconds between normal attacks, before pet and buff reductions.
	/// </summary>
	private ObscuredFloat Speed = 4.16f;

	/// <summary>
	/// Starting values that InitPower and InitHealth overwrite straight away with the level curve.
	/// </summary>
	private ObscuredDouble FIRSTPOWER = 15.0;

	private ObscuredDouble FIRSTHEALTH = 25.0;

	private ObscuredInt DoubleSkillFlag = 2;

	/// <summary>
	/// True while C_PetTimer counts a cooldown; it keeps PetSkillStart from starting a second
	/// timer.
	/// </summary>
	private ObscuredBool m_PetFlag = false;

	/// <summary>
	/// Elapsed pet cooldown in seconds; Petdie and PetTimeSave save it to WPetSkillTime.
	/// </summary>
	private ObscuredFloat Pst = 0f;
}
