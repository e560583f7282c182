/*
 * Drives one home-team fighter: its timed attack loop, skill gauge and skill strike, taking
 * damage, death and revival, the pet cooldown and pet skill, healing, and gold-priced level
 * upgrades. OnEnable caches the Pet and CharChange components, and CustomStart must run after it
 * because it uses them. CustomStart then branches on the saved KDieflag: one branch shows the dead
 * state, the other starts C_loop and the pet timers. C_loop fires C_Attack on an interval, and
 * each hit charges SkillGauge; a full gauge leads through BTN_SkillAttack to C_skillBar_Drop,
 * which pauses the loop, strikes and restarts it. Persistent state such as KPower, Gold, the death
 * flag and the pet timers lives in the PlayerData singleton, while InitPower and InitHealth
 * rebuild AttackPower, Fhealth and Nhealth after any change.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
public class Knight : HomeTeam
{
	/// <summary>
	/// Used as a damage multiplier, not a count: InitSkill and ReturnSkillPower start from
	/// AttackPower * SValue, and SkillDmg reports it as a percentage, so 5 shows as 500 before
	/// bonuses.
	/// </summary>
	private ObscuredFloat SValue = 5f;//스킬 횟수
	/// <summary>
	/// Base interval between normal attacks in seconds. DataSetting subtracts the pet's PetSpeed
	/// fraction of it, so a fraction of 0.1 gives 2.83 - 0.283 = 2.547.
	/// </summary>
	private ObscuredFloat Speed = 2.83f; //공격속도
	/// <summary>
	/// InitPower overwrites this at once with the level formula, which gives about 10 at KPower 1.
	/// </summary>
	private ObscuredDouble FIRSTPOWER = 10;//초기 공격력
	private ObscuredDouble FIRSTHEALTH = 30;//초기 체력
	/// <summary>
	/// returnCost prices one level as GValue1 * GValue2 * GoldValue^level - GValue3, that is 22.5 *
	/// GoldValue^level - 17, before discounts.
	/// </summary>
	private ObscuredFloat GValue1 = 4.5f; // Gold 증가상수1
	private ObscuredFloat GValue2 = 5f; //Gold 증가상수2
	private ObscuredFloat GValue3 = 17f; //Gold 상수3
	
	/// <summary>
	/// Effect objects switched on 0.3 s into C_Attack; the same random roll that chose attack1 or
	/// attack2 picks which one.
	/// </summary>
	[SerializeField] private GameObject OBJ_AttackK;
    [SerializeField] private GameObject OBJ_AttackK2;

    private Animator animator;
	private Pet m_PetObj;
    private CharChange m_CharChangeObj;
    
    /// <summary>
    /// True while C_PetTimer is counting the pet cooldown. PetSkillStart will not start a second
    /// timer while it is set, and Petdie clears it.
    /// </summary>
    private ObscuredBool m_PetFlag = false;
    /// <summary>
    /// Elapsed pet cooldown seconds. C_PetTimer counts it up and C_Petskill resets it to 0, and
    /// each frame it is mirrored into PlayerData.KPetSkillTime so a save or a death can keep it.
    /// </summary>
    private ObscuredFloat Pst = 0;
	/// <summary>
	/// Caches the components before CustomStart uses m_PetObj and m_CharChangeObj, and applies the
	/// saved death flag so the live state is right from the start.
	/// </summary>
	void OnEnable(){
		m_PetObj = Pet.GetComponent<Pet> ();
        m_CharChangeObj = CC.GetComponent<CharChange>();
        SetLiveFlag (CSingleton<PlayerData>.Instance.KDieflag);
	}

	public void CustomStart(){
		m_Job = "K";
		//처음 데이터 셋팅
		if(CSingleton<PlayerData>.Instance.KDieflag){
			SetLiveFlag (CSingleton<PlayerData>.Instance.KDieflag);
			m_PetObj.KpetOnOff(false,false);
			StartDie(); 
			AttackPower= FIRSTPOWER;
			DataSetting();
			PrintLV();
			PrintCost(true);
		}else{
			LiveFlag = true;
			DieLockBtn (false);
			// With firstAttack false the first C_loop run waits a full interval; later restarts
			// begin with 2.22 s already counted.
			firstAttack = false;
			AttackPower = FIRSTPOWER;
			DataSetting();
			PrintLV();
			PrintCost(true);
			startC_loop ();
			m_PetObj.KpetOnOff(true,false);

            // KSkillTimer holds the seconds left on a pet skill that was running; a positive value
            // resumes C_Petskill for that many seconds.
            if(CSingleton<PlayerData>.Instance.KSkillTimer > 0){
				StartCoroutine (C_Petskill (CSingleton<PlayerData>.Instance.KSkillTimer));
			}else{
				Time_duration = 40f;
				PetSkillStart();
			}
            
        }
       
        
        // Both branches end here: the cost label, the saved upgrade lock and the auto-pet toggle
        // visuals are applied.
        GoldCost();
        InitUpLock ();
		SetPet ();

		// With no pet (KPet 0) the parent of the pet toggle is hidden.
		if (CSingleton<PlayerData>.Instance.KPet == 0) {
			Lock [0].transform.parent.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Lock[0] and Lock[1] are a pair of toggle visuals; exactly one is active, chosen by the saved
	/// AutoFlagK.
	/// </summary>
	public void SetPet(){
		if (CSingleton<PlayerData>.Instance.AutoFlagK) {
			Lock [0].SetActive (false);
			Lock [1].SetActive (true);
		} else {
			Lock [0].SetActive (true);
			Lock [1].SetActive (false);
		}
	}

	public void DataSetting(){
		// A heal over time started by Cure is stopped first, so it does not keep adding to the
		// health that InitHealth rebuilds.
		if (m_CureCorou != null) {
			StopCoroutine (m_CureCorou);
			m_CureCorou = null;
		}
		InitPower ();
		InitHealth ();
		AttackSpeed = Speed;
		// The cut is always taken from Speed, not from the current AttackSpeed, so calling
		// DataSetting again does not compound it.
		AttackSpeed -= Speed*PetSpeed (CSingleton<PlayerData>.Instance.KPet);
		// The gauge and HP bar are refreshed only while alive; the dead display is left alone.
		if (!CSingleton<PlayerData>.Instance.KDieflag) {
			SetGauge ();
			SetHP ();
		}
		PrintHealth ();
	}

	public ObscuredBool GetfirstAttack(){
		return firstAttack;
	}

	/// <summary>
	/// Frame-driven attack timer. Attackfalg marks it as running so startC_loop cannot start a
	/// second copy. Each frame it picks an interval: pending triple attacks cut it to 10% and team
	/// skill 3 cuts it to 33%, then the TimeManager speed-up removes a further fraction. For
	/// example, AttackSpeed 2.83 with team skill 3 and no speed-up gives 0.9339 s.
	/// </summary>
	IEnumerator C_loop(){
		Attackfalg = true;
		ObscuredFloat time = 0;
		// Only the run right after CustomStart or Revival starts from 0. Later restarts begin at
		// 2.22 s, so with a 2.83 s interval the next hit comes 0.61 s later.
		if (!firstAttack) {
			firstAttack = true;
		} else {
			time = 2.22f;
		}
			
		while (true) {
			time += Time.deltaTime;
			// Each fired shot decrements m_TripleAttack, and only a positive count shortens the
			// interval.
			if (m_TripleAttack > 0) {
				tempSpeed = AttackSpeed * 0.1f;			
			}else if (CSingleton<PlayerData> .Instance.TeamSkill3Flag) {
				tempSpeed = AttackSpeed * 0.33f;
			}else{
				tempSpeed = AttackSpeed;
			}

			// The loop ends and clears Attackfalg as soon as the fighter dies or the enemy is
			// gone; only startC_loop runs it again.
			if (!LiveFlag || !Enemy.Instance.EnemyLive) {
				break;
			}
				
			{
				ObscuredFloat speed = tempSpeed;
				// An m_AttackSpeedUp above 1 uses m_AttackSpeedInterval, and a value above 0 up to
				// 1 uses the normal interval; otherwise there is no cut.
				if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 1) {
					speed -= speed * CSingleton<TimeManager>.Instance.m_AttackSpeedInterval;
				} else if (CSingleton<TimeManager>.Instance.m_AttackSpeedUp > 0) {
					speed -= speed * CSingleton<TimeManager>.Instance.m_AttackSpeedIntervalNormal;
				}else{
					speed = tempSpeed;
				}
				// time resets only when a shot fires, so each wait is measured from the last shot.
				if (speed <= time) {
					time = 0;
					if (Enemy.Instance.EnemyLive) {
						m_TripleAttack --;
						StartCoroutine (C_Attack ());
					}
				}
			}
			yield return null;
		}
		Attackfalg = false;
	}

	/// <summary>
	/// Called once per normal hit by C_Attack. When the skill is already ready and auto-skill or
	/// m_BangchiKingOpen is on, it casts at once. Otherwise each hit adds 0.13, so the eighth hit
	/// fills the bar (0.13 * 8 = 1.04). At 1 it sets SKillFlag, lights the skill and auto-casts
	/// when allowed.
	/// </summary>
	public void SkillGauge(){
		if(SKillFlag){
			if(Item.Instance.m_AutoSkillFlag || CSingleton<DataManager>.Instance.m_BangchiKingOpen){
				BTN_SkillAttack();
			}
		}

		// Nothing charges while the skill is ready, the loop is stopped, the fighter is dead or
		// the enemy is gone.
		if(SKillFlag || !Attackfalg || !LiveFlag || !Enemy.Instance.EnemyLive){
			return;
		}

		ObscuredFloat flow = 0.13f;
		SKillBar.fillAmount += flow;
		if (SKillBar.fillAmount >= 1f) {
			//새로운 스킬 체크부분
			if (CSingleton<PlayerData>.Instance.NewTuto == 1) {
				TipGm.Instance.CallTake1_8 ();
				CSingleton<PlayerData>.Instance.NewTuto = 2;
			}
			SkillFullCharge (true);
			SKillFlag = true;
			SkillLight.SetActive (true);
			MemoryPool.Instance.CallPaticle (m_Job);

			if(Item.Instance.m_AutoSkillFlag || CSingleton<DataManager>.Instance.m_BangchiKingOpen){
				BTN_SkillAttack();
			}
		}else{
			SkillLight.SetActive(false);
		}
	}
		
	
	/// <summary>
	/// Stopping by name only affects a coroutine started with the string overload, as
	/// BTN_SkillAttack does.
	/// </summary>
	void StopC_skillBar_Drop(){
		StopCoroutine ("C_skillBar_Drop");
	}

	/// <summary>
	/// Makes one normal hit. A roll of 0 or 1 picks the animation and, 0.3 s later, the matching
	/// effect. Crit chance is per mille: the sword's "cri" value times 10 plus CriPlus, raised by
	/// the ancient relic at index 1. Sword cri 5 gives 50 (5%), and relic level 2 with INCREASE 10
	/// raises that to 60. Damage then gets a ±5% jitter and is rounded.
	/// </summary>
	IEnumerator C_Attack(){
		SoundGM.Instance.CallAttak_K ();
		ObscuredDouble tempPower= AttackPower;
		ObscuredBool _fatal = false;
        // Random.Range with int arguments excludes its upper bound, so ranran is 0 or 1.
        int ranran=Random.Range(0,2);
        if (ranran == 0)
        {
            ani.SetTrigger("attack1");
        }else{
            ani.SetTrigger("attack2");
        }
		yield return new WaitForSeconds (0.3f);
        if (ranran == 0)
        {
            OBJ_AttackK.SetActive(true);
        }else{
            OBJ_AttackK2.SetActive(true);
        }

		ObscuredFloat rate = CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.KSwordLV,"cri")*10;
		rate += CriPlus();
		ObscuredInt ancientLv = CSingleton<DataManager>.Instance.m_AncientLvList [1];
		ObscuredFloat ancientValue = GameDataManager.GetAncientRelicByNo (2).INCREASE;
		ObscuredFloat multiple = ancientLv * ancientValue*0.01f;
		// 치명타 유물 레벨이 0이상일 경우
		if (CSingleton<DataManager>.Instance.m_AncientLvList [1] > 0) {
			rate = rate + (rate * multiple);
		}
		if(Random.Range(0,1000)<rate){
			//치명타냥
			tempPower = tempPower*FatalValue();
			_fatal = true;
		}
		// SpetSkill multiplies after the crit, so both stack.
		if(CSingleton<PlayerData>.Instance.SpetSkill){
			tempPower = tempPower*SpetSkill();
		}
		// The gauge is charged before damage is dealt, so a hit that fills it can auto-cast in the
		// same frame.
		SkillGauge();
		tempPower = tempPower*Random.Range(0.95f,1.05f);
		tempPower = System.Math.Round(tempPower);
		Enemy.Instance.EnemyHit(tempPower,false,_fatal,false);
		AniSpeedOne();
	}

	/// <summary>
	/// Spends a ready skill: clears SKillFlag, stops the attack loop and starts C_skillBar_Drop by
	/// name so it can be stopped by name. C_skillBar_Drop restarts the loop after the strike.
	/// </summary>
	public void BTN_SkillAttack(){
		if (!Enemy.Instance.EnemyLive) {
			return;
		}
		if (SKillFlag) {
			SoundGM.Instance.CallBtn_Skill ();
			SkillFullCharge (false);
			MemoryPool.Instance.CallPaticle2 (m_Job);
			SKillFlag = false;
			StartCoroutine ("C_skillBar_Drop");
			stopC_loop ();
			SkillLight.SetActive (false);
			MemoryPool.Instance.CallBlack ();
			StartCoroutine (C_SpotLight ());
		}
	}
	
	/// <summary>
	/// After 0.1 s the skill animation plays while the full bar drains at 0.670 per second, about
	/// 1.5 s from 1 to 0. If the enemy dies during the drain it ends early, with no hit and no loop
	/// restart.
	/// </summary>
	IEnumerator C_skillBar_Drop(){
		yield return new WaitForSeconds (0.1f);
		// When Acc19 returns true, the assassin's AutoSkill fires as well.
		if(Acc19()){
			Enemy.Instance.assassin.AutoSkill(true);
		}
		m_SkillIng = true;
		ani.SetTrigger ("skill");
		m_PetObj.PetKSkill();
        SoundGM.Instance.CallSkill_K ();
		while(SKillBar.fillAmount > 0f){
			if(!Enemy.Instance.EnemyLive){
				SkillDropEnd ();
				yield break;
			}
			SKillBar.fillAmount -= 0.670f * Time.deltaTime;
			yield return null;
		}
		if(Enemy.Instance.EnemyLive){
			SoundGM.Instance.CallSkillHit_K ();
			MemoryPool.Instance.CallCoinEffect(m_Job);
			MemoryPool.Instance.CallSkillKHit();
			// InitSkill rolls its own crit for the strike. The heal that follows uses
			// ReturnSkillPower, which has neither passives nor crit.
			ObscuredDouble TS = InitSkill ();
			Enemy.Instance.EnemyHit (TS,false,false,true);
			StartCoroutine (C_CrueTimer (ReturnSkillPower()));
			yield return new WaitForSeconds (0.5f);
			// firstAttack is already true here, so the resumed loop starts with the 2.22 s head
			// start.
			startC_loop ();
		}
		SkillDropEnd ();
	}

	/// <summary>
	/// Half a second after a skill hit, heals by relic-boosted skill power times SkillAB. For
	/// example, skill power 1000 with no HEALING relic heals 150.
	/// </summary>
	IEnumerator C_CrueTimer(ObscuredDouble _value){
		yield return new WaitForSeconds (0.5f);
        SelfCure (_value*SkillAB(),0);
	}

	/// <summary>
	/// m_SkillIng enables the IGNORE dodge in HitChar and blocks CounterAttack, so each skill exit
	/// path must clear it.
	/// </summary>
	void SkillDropEnd(){
		m_SkillIng = false;
		SKillBar.fillAmount = 0;
	}

	/// <summary>
	/// Damage path. During a skill an IGNORE roll can dodge the hit, and Acc21 returning 1 cancels
	/// it; an active team shield scales the damage by ShieldValue. At zero health or below, Acc30
	/// can leave the fighter at 1.2; otherwise DieChar runs. A surviving hit can trigger a counter.
	/// The health UI and the Acc24and26 check run in both cases.
	/// </summary>
	public void HitChar(ObscuredDouble value){
		if (m_SkillIng) {
			ObscuredInt ran = Random.Range (0, 100);
			// The IGNORE ability is compared directly with a 0-99 roll, so it acts as a whole
			// percent here.
			if (ran < CSingleton<AccAbility> .Instance.Get_Ability(m_Job,(ObscuredInt)AccAbiltyType.IGNORE)) {
				MemoryPool.Instance.CallCharMiss (transform);
				return;	
			}
		}
		if (Acc21 () == 1) {
			return;
		}
		if (CSingleton<PlayerData> .Instance.TeamShield > 0) {
			value = value*ShieldValue ();
		}

		ani.SetTrigger ("hit");
		DemageFont.gameObject.SetActive (true);
		DemageFont.text = abcprint.Calcul (value);
		Nhealth -= value;
		MemoryPool.Instance.EnemyFatal (transform);
		MemoryPool.Instance.CallCharHit (transform);
		OneKillCheck ();
		if(Nhealth <= 0){
			if (Acc30 (m_Job)) {
				Nhealth = 1.2f;
			} else {
				DieChar ();
				m_CharChangeObj.P_Hitface (true);
			}
			
		}else{
			m_CharChangeObj.P_Hitface (false);
			//아무데대 내는 소리
			SoundGM.Instance.CallHitChar_K ();
			CounterAttack ();
		}
		SetGauge ();
		SetHP ();
		HealthPercent ();
		PrintHealth ();
		Acc24and26 ();
	}

	/// <summary>
	/// Needs CounterFlagK and KPet 15, and never fires during a skill. The chance is 20% plus the
	/// COUNTER ability as a fraction, so 0.05 gives 25%. A success runs AutoSkill(true), which
	/// resumes the loop afterwards.
	/// </summary>
	public void CounterAttack(){
		if (!CSingleton<PlayerData>.Instance.CounterFlagK) {
			return;
		}
		if (CSingleton<PlayerData>.Instance.KPet == 15 && !m_SkillIng) {
			ObscuredInt counter = Random.Range (0, 100);
			if (counter < 20f + CSingleton<AccAbility>.Instance.Get_Ability (m_Job, (ObscuredInt)AccAbiltyType.COUNTER) * 100f) {
				AutoSkill (true);
			}
		}
	}

	/// <summary>
	/// Sets the saved death flag and shuts down attacks, the pet, the skill charge and the skill
	/// light. As in Revival, the assassin, archer and wizard rebuild power and the doctor rebuilds
	/// health. C_DieCharHome and a DEATH mission update follow.
	/// </summary>
	public void DieChar(){
		MemoryPool.Instance.CallPetskillEF (m_Job,false);
		SoundGM.Instance.CallDie_K ();
		CSingleton<PlayerData>.Instance.KDieflag = true;
		LiveFlag = false;
		Enemy.Instance.assassin.InitPower2 ();
		Enemy.Instance.archer.InitPower2 ();
		Enemy.Instance.wizard.InitPower2 ();
		MemoryPool.Instance.CallTemaskill3 (false);
		SKillFlag = false;
		m_PetObj.KpetOnOff(false,false);
		// Petdie saves the elapsed cooldown before stopping its timer, so PetSkillStart on revival
		// resumes from it.
		Petdie ();
		AttackStop ();
		SKillBar.fillAmount = 0;
		DeathIcon.SetActive (true);
		SkillLight.SetActive (false);
		m_CharChangeObj.LockSkillimg ();
		Enemy.Instance.doctor.InitHealth2 ();
		StartCoroutine (C_DieCharHome());
		GameDataManager.UpdateMission ((int)MissionType.DEATH, "D");
	}

	/// <summary>
	/// Does nothing at KPower 0. It clears the death flag and resets pose, position and skill bar,
	/// then restarts the loop from a full interval because firstAttack is false. The pet cooldown
	/// resumes from the saved time. RevivalHome runs only when flag is true.
	/// </summary>
	public override void Revival(ObscuredBool flag){
		if (CSingleton<PlayerData> .Instance.KPower == 0) {
			return;
		}
		
		firstAttack = false;
		SoundGM.Instance.CallEF8 ();
		SkillFullCharge (false);
		CSingleton<PlayerData>.Instance.KDieflag = false;
		MemoryPool.Instance.CallReborn (m_Job);
		ani.SetTrigger ("idle");
		DieLockBtn (false);
		LiveFlag = true;
		Enemy.Instance.assassin.InitPower2 ();
		Enemy.Instance.archer.InitPower2 ();
		Enemy.Instance.wizard.InitPower2 ();
		// This must follow LiveFlag = true, because startC_loop refuses to run while dead.
		AttackStart ();
		m_CharChangeObj.UnlockSkillimg ();
		DeathIcon.SetActive (false);
		gameObject.transform.position = IdleGameManager.Instance.KPosition.position;
		Nhealth = Fhealth;
		SKillBar.fillAmount = 0;
		SetGauge ();
		SetHP ();
		HealthPercent ();
		PrintHealth ();
		m_PetObj.KpetOnOff(true,false);
		PetSkillStart ();
		Enemy.Instance.doctor.InitHealth2 ();
		// Nhealth was set to Fhealth first, so InitHealth sees no missing health and leaves the
		// fighter at the rebuilt full value.
		InitHealth ();
		if (flag) {
			RevivalHome ();
		}
	}

	/// <summary>
	/// The loop starts only while alive; the walk animation ends either way.
	/// </summary>
	public void AttackStart(){
		if (LiveFlag) {
			startC_loop ();
		}
		ani.SetBool("walk",false);
	}
	public void AttackStop(){
		stopC_loop ();
	}

	/// <summary>
	/// Buys one level only when the upgrade lock is open, no menu return is running, NewTuto is not
	/// 0 and Gold covers cost1. PrintCost keeps cost1 current.
	/// </summary>
	public override void UpgradPower(ObscuredBool all){
		if (!UpLockFlag || Menu.Instance.ReturnDoing || CSingleton<PlayerData>.Instance.NewTuto == 0) {
			return;
		}
		if (CSingleton<PlayerData>.Instance.Gold < cost1) {
			return;
		}
		SoundGM.Instance.CallSound_3 ();
		UpgradPowerAuto ();
		// all true skips the refresh of the 10/100/1000 buttons.
		if (!all) {
			UP1000Check(CSingleton<PlayerData> .Instance.KPower,all);
		}
	}

    /// <summary>
    /// Spends cost1 with no Gold check of its own, so UpgradPower checks first. PrintCost then
    /// reprices cost1 for the new level.
    /// </summary>
    public void UpgradPowerAuto(){
		MemoryPool.Instance.CallUpgradeLight (LV_Power.gameObject, true);
		CSingleton<PlayerData>.Instance.Gold -= cost1;
				CSingleton<PlayerData>.Instance.KPower++;
				FreeCheck.Instance.FreeSArmor ();
				MemoryPool.Instance.CallUpgradeEffect(m_Job);
				PrintCost (true);
				InitPower ();
				InitHealth ();
				PrintHealth ();
				BarReset ();
				PrintLV ();
	}
	
	/// <summary>
	/// Keeps cost1 in step with KPower; flag false updates the value but leaves the label alone.
	/// </summary>
	public void PrintCost(ObscuredBool flag){
		ObscuredInt Lv = CSingleton<PlayerData> .Instance.KPower;
		cost1 = returnCost (Lv,m_Job);
		if (flag) {
			Label_Cost1.text = abcprint.Calcul(cost1);
		}
	}

	/// <summary>
	/// Sums the price of term levels starting at _lv, each 22.5 * GoldValue^(lv+i) - 17. The
	/// discount fraction adds the relic and accessory GOLD_COST values and 1% per costume. With
	/// term 1 and GoldValue^lv = 100 that is 2233; a 0.1 discount gives 2009.7, rounded to 2010.
	/// </summary>
	public ObscuredDouble returnCost(ObscuredInt _lv,ObscuredString job,int term = 1){
		ObscuredDouble _cost = 0;

		ObscuredInt lv = _lv;
		for (ObscuredInt i = 0; i < term; i++) {
			_cost +=GValue1*GValue2*System.Math.Pow((double)GoldValue,(lv+i)) - GValue3;
		}
		ObscuredFloat multiple = CSingleton<RelicAbility>.Instance.Get_Main((ObscuredInt)MainAbiltyType.GOLD_COST);
		multiple += CSingleton<AccAbility>.Instance.Get_Ability (job, (ObscuredInt)AccAbiltyType.GOLD_COST);
		multiple += CostumeCount () * 0.01f;
		// This scales the discount itself, so ancient relic level 10 turns a 0.2 discount into
		// 0.22.
		multiple += multiple*(CSingleton<DataManager> .Instance.m_AncientLvList [4]*0.01f);
		_cost = _cost - (_cost * multiple);
		_cost = System.Math.Round (_cost);
		return _cost;
	}

	/// <summary>
	/// Also reprices cost1 through PrintCost, so any stat refresh keeps the cost label current.
	/// </summary>
	public override void PrintLV(){
		LV_Power.text = "LV."
			+ CSingleton<PlayerData> .Instance.KPower;
		Value_Power.text = abcprint.Calcul (AttackPower);
		Value_Health.text = abcprint.Calcul (Fhealth);
		PrintCost(true);
	}

	/// <summary>
	/// Full rebuild and redraw after relic changes, with the bars reset too.
	/// </summary>
	public void RelicInit(){
		InitPower ();
		InitHealth ();
		PrintLV ();
		PrintHealth ();
		BarReset ();
	}

	/// <summary>
	/// Rebuilds AttackPower from scratch. The level curve 6 * PowValue^(KPower-1) / 0.20000005 - 20
	/// (exponent 0 under m_BangchiKingOpen) gives about 10 at level 1. The sword set bonus and
	/// legend POWER then give NormalAP. Relic, sword, legend, ally-passive and accessory bonuses
	/// are each taken from that base and added once. Accessory AP, MELEE legend, timed buffs and
	/// Acc28 then multiply in turn, giving TotalAP.
	/// </summary>
	public override void InitPower(){
		AttackPower = FIRSTPOWER;
		if (CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
			AttackPower = (6*System.Math.Pow(PowValue,0)/0.20000005f - 20);
		}else{
			AttackPower = (6*System.Math.Pow(PowValue,CSingleton<PlayerData>.Instance.KPower-1)/0.20000005f - 20);			
		}
		AttackPower += AttackPower*CSingleton<SwordDataManager>.Instance.SwordIndex(IdleGameManager.Instance.SwordSetCheck(),"set")*0.01f;
		//레전드 상점 1번(전사의 힘)
		if (CSingleton<DataManager> .Instance.m_LegendLvList [(ObscuredInt)ShopSkillType.POWER] > 0) {
			AttackPower += AttackPower * (CSingleton<DataManager>.Instance.m_LegendAbilityList [(ObscuredInt)ShopSkillType.POWER] * 0.01f);
		}
		infovalue.NormalAP = AttackPower;
		ObscuredDouble ABF = AttackPower*RelicPower();
		ABF += AttackPower * SwordPower (CSingleton<PlayerData> .Instance.KSwordLV);
		if (CSingleton<DataManager> .Instance.m_LegendLvList [(ObscuredInt)ShopSkillType.POWER] > 0) {
			// Legend POWER is applied again here, to the summed bonus, on top of its use on the
			// base.
			ABF += ABF * (CSingleton<DataManager>.Instance.m_LegendAbilityList [(ObscuredInt)ShopSkillType.POWER] * 0.01f);
		}

		ABF += AttackPower*Enemy.Instance.assassin.PassiveS5();
		ABF += AttackPower*Enemy.Instance.archer.PassiveA3 ();
		ABF += AttackPower * AccPercentFloat ();

		AttackPower += ABF;
		AttackPower += AttackPower * CSingleton<AccAbility>.Instance.Get_AccAP ();

		// 응급상자 1번(전사의 강화)
		if (CSingleton<DataManager>.Instance.m_LegendLvList [(ObscuredInt)ShopSkillType.MELEE] > 0) {
			AttackPower += AttackPower * (CSingleton<DataManager>.Instance.m_LegendAbilityList [(ObscuredInt)ShopSkillType.MELEE] * 0.01f);
		}

		// Each buff is a multiple of the already boosted power and they add up: Bufftime2 alone
		// triples power (1 + 2), and all four give 1 + 2 + 4 + 8 + 2 = 17 times.
		ObscuredDouble Buff = 0;
		ObscuredDouble Buff2 = 0;
		ObscuredDouble Buff3 = 0;
		ObscuredDouble Buff4 = 0;
		if (CSingleton<PlayerData>.Instance.Bufftime2 != 0) {
			Buff = AttackPower * 2;
		}
		if (CSingleton<PlayerData>.Instance.Bufftime3 != 0) {
			Buff2 = AttackPower * 4;
		}
		if (CSingleton<PlayerData>.Instance.Bufftime4 != 0) {
			Buff3 = AttackPower * 8;
		}
		if (Item.Instance.m_PowerX2Flag) {
			Buff4 = AttackPower * 2;
		}

		// m_BangchiKingOpen ignores these buffs, but Acc28 still applies.
		if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
			AttackPower = AttackPower + Buff + Buff2 + Buff3 + Buff4;
		}
		AttackPower = AttackPower+(AttackPower*m_Acc28value);
		infovalue.TotalAP = AttackPower;
	}

	/// <summary>
	/// Rebuilds Fhealth the same way InitPower rebuilds power, using armor set, weapon level,
	/// PassiveK1 and the doctor's PassiveD4. abf records how much health was missing, so the
	/// fighter keeps the same damage taken instead of being refilled. For example, Fhealth 100 with
	/// Nhealth 60, rebuilt to 150, gives Nhealth 110.
	/// </summary>
	public override void InitHealth(){
		ObscuredDouble abf = 0;
		abf = Fhealth - Nhealth;
		Fhealth = FIRSTHEALTH;
		if (CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
			Fhealth = (24*System.Math.Pow(PowValue,0)/0.20000005f - 90);
		}else{
			Fhealth = (24*System.Math.Pow(PowValue,CSingleton<PlayerData>.Instance.KPower-1)/0.20000005f - 90);			
		}
		Fhealth += Fhealth*CSingleton<ArmorDataManager>.Instance.ArmorIndex(IdleGameManager.Instance.ArmorSetCheck(),"set")*0.01f;
		if (CSingleton<DataManager> .Instance.m_LegendLvList [(ObscuredInt)ShopSkillType.HEALTH] > 0) {
			Fhealth += Fhealth * (CSingleton<DataManager>.Instance.m_LegendAbilityList [(ObscuredInt)ShopSkillType.HEALTH] * 0.01f);
		}
		infovalue.NormalHP = Fhealth;
		ObscuredDouble abf2 = Fhealth*RelicPower();
		abf2 += Fhealth * WeaponPowerValue (CSingleton<PlayerData> .Instance.KWeaponLV);
		if (CSingleton<DataManager> .Instance.m_LegendLvList [(ObscuredInt)ShopSkillType.HEALTH] > 0) {
			abf2 += abf2 * (CSingleton<DataManager>.Instance.m_LegendAbilityList [(ObscuredInt)ShopSkillType.HEALTH] * 0.01f);
		}

		abf2 += Fhealth*PassiveK1();
		abf2 += Fhealth*Enemy.Instance.doctor.PassiveD4();
		abf2 += Fhealth*AccPercentFloat ();

		Fhealth += abf2;
		Fhealth += Fhealth * CSingleton<AccAbility>.Instance.Get_AccHP ();

		if (CSingleton<DataManager> .Instance.m_LegendLvList [(ObscuredInt)ShopSkillType.MELEE] > 0) {
			Fhealth += Fhealth * (CSingleton<DataManager>.Instance.m_LegendAbilityList [(ObscuredInt)ShopSkillType.MELEE] * 0.01f);
		}

		ObscuredDouble Buff = 0;
		ObscuredDouble Buff2 = 0;
		ObscuredDouble Buff3 = 0;
		ObscuredDouble Buff4 = 0;
		if (CSingleton<PlayerData>.Instance.Bufftime2 != 0) {
			Buff = Fhealth * 2;
		}
		if (CSingleton<PlayerData>.Instance.Bufftime3 != 0) {
			Buff2 = Fhealth * 4;
		}
		if (CSingleton<PlayerData>.Instance.Bufftime4 != 0) {
			Buff3 = Fhealth * 8;
		}

		if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
			Fhealth = Fhealth + Buff + Buff2 + Buff3;
		}

		// While Acc29 is active the missing amount is scaled up once, tracked by m_AccPowerUpFlag.
		// On the other branch m_Acc29value is 0, so the subtraction leaves abf as it is.
		if (m_Acc29value != 0) {
			Fhealth = Fhealth + (Fhealth * m_Acc29value);
			Nhealth = Fhealth;
			if (!m_AccPowerUpFlag) {
				m_AccPowerUpFlag = true;
				abf = abf + (abf * m_Acc29value);
			}
			Nhealth = Nhealth - abf;
		} else {
			Nhealth = Fhealth;
			if (m_AccPowerUpFlag) {
				m_AccPowerUpFlag = false;
				abf = abf - (abf * m_Acc29value);
			}
			Nhealth = Nhealth - abf;
		}
		infovalue.TotalHP = Fhealth;
	}

	/// <summary>
	/// Skill damage is AttackPower * SValue plus fractions from the SKILL relic, PassiveK4,
	/// assassin PassiveS3, wizard PassiveW2 and SpetSkill minus one. It also stores the result in
	/// SkillPower. With AttackPower 100, a relic value of 0.2 and the rest 0 it gives 500 + 100 =
	/// 600. The crit uses the same per-mille chance as C_Attack.
	/// </summary>
	ObscuredDouble InitSkill(){
		SkillPower = AttackPower * SValue;
		ObscuredDouble SB = SkillPower*CSingleton<RelicAbility>.Instance.Get_Main((ObscuredInt)MainAbiltyType.SKILL);
		ObscuredDouble SB2 = SkillPower*PassiveK4();
		ObscuredDouble SB3 = SkillPower*Enemy.Instance.assassin.PassiveS3();
		ObscuredDouble SB4 = SkillPower*Enemy.Instance.wizard.PassiveW2();
		ObscuredDouble SB5 = 0;
		if(CSingleton<PlayerData>.Instance.SpetSkill){
			SB5 = SkillPower*(SpetSkill()-1);
		}
		SkillPower += SB+SB2+SB3+SB4+SB5;
		ObscuredFloat FC = 0;
		FC += CSingleton<SwordDataManager>.Instance.SwordIndex(CSingleton<PlayerData>.Instance.KSwordLV,"cri")*10;
		FC += CriPlus();
		if (CSingleton<DataManager>.Instance.m_AncientLvList [1] > 0) {
			FC += FC * (CSingleton<DataManager>.Instance.m_AncientLvList [1] * GameDataManager.GetAncientRelicByNo (2).INCREASE * 0.01f);
		}
		ObscuredInt ran = Random.Range(0,1000);
		if(ran<FC){
			SkillPower = SkillPower*FatalValue();
			MemoryPool.Instance.CallFatal ();
		}
		return SkillPower;
	}
	/// <summary>
	/// Skill power with only the SKILL relic, no passives or crit; both skill paths use it for the
	/// follow-up heal.
	/// </summary>
	ObscuredDouble ReturnSkillPower(){
		ObscuredDouble SP = AttackPower * SValue;
		ObscuredDouble SB = SP*CSingleton<RelicAbility>.Instance.Get_Main((ObscuredInt)MainAbiltyType.SKILL);
		SP += SB;
		return SP;
	}

	public void HpDataSave(ObscuredBool flag){
		if(flag){
			CSingleton<PlayerData> .Instance.KHpStore = Nhealth;
		}else{
			CSingleton<PlayerData> .Instance.KHpStore = 0;
		}
	}
	//공격 코루틴 스타트
	void startC_loop(){
		if(!Attackfalg && LiveFlag == true){
			StartCoroutine("C_loop");
		}
	}
	//공격 코루틴 스톱
	void stopC_loop(){
		// Attackfalg must be cleared here, because a stopped coroutine never reaches its own
		// reset.
		StopCoroutine ("C_loop");
		Attackfalg = false;
	}

    //펫스킬
	public void PetTimeSave(ObscuredBool _flag){
		if (_flag) {
			CSingleton<PlayerData>.Instance.KPetSkillTime = Pst;
		}
	}

	public void Petdie(){
		CSingleton<PlayerData>.Instance.KPetSkillTime = Pst;
		StopCoroutine ("C_PetTimer");
		m_PetFlag = false;
	}

    /// <summary>
    /// Starts the 180 s pet cooldown unless one is already counting or the fighter is dead, and
    /// only with a pet (KPet above 0). A negative saved time is clamped to 0. With Skill3second, a
    /// finished cooldown is set to 176.5, so the skill arrives 3.5 s later instead of at once.
    /// </summary>
    public void PetSkillStart()
    {
        if (m_PetFlag || !LiveFlag){
            return;
        }
        PetCooltime = 180f;
		if (CSingleton<PlayerData> .Instance.KPetSkillTime < 0) {
			CSingleton<PlayerData> .Instance.KPetSkillTime = 0;
		}

		if (CSingleton<PlayerData>.Instance.KPetSkillTime >= PetCooltime && CSingleton<PlayerData>.Instance.Skill3second) {
			CSingleton<PlayerData>.Instance.KPetSkillTime = PetCooltime - 3.5f;
		}
		ObscuredFloat _ptemptimer = PetCooltime;
        if (CSingleton<PlayerData>.Instance.KPet > 0)
		{
			m_PetFlag = true;
			StartCoroutine("C_PetTimer",_ptemptimer);
        }        
    }
	/// <summary>
	/// Counts Pst up from the saved time to _timer in unscaled time, so game speed does not change
	/// it, and saves it every frame. At the end m_PetSkillFlag marks the pet skill ready, and with
	/// auto on and no skill running it starts C_Petskill for 40 s.
	/// </summary>
	IEnumerator C_PetTimer(ObscuredFloat _timer){
		Pst = CSingleton<PlayerData> .Instance.KPetSkillTime;
		ObscuredFloat tempTime = PetCooltime;
		m_PetSkillFlag = false;
		while (_timer > Pst) {
			Pst += Time.unscaledDeltaTime;
			CSingleton<PlayerData> .Instance.KPetSkillTime = Pst;
			yield return null;
		}
		m_PetSkillFlag = true;
		m_PetFlag = false;
		Time_duration = 40f;
		if (CSingleton<PlayerData>.Instance.AutoFlagK && !m_PetskillPlaying) {
			StartCoroutine ("C_Petskill", Time_duration);
		}
	}
		
	/// <summary>
	/// Casts only once C_PetTimer has set the ready flag, and never while a pet skill is running.
	/// </summary>
	public void Btn_PeTSkill(){
		if (!m_PetSkillFlag) {
			return;	
		}
		Time_duration = 40f;
		if (!m_PetskillPlaying) {
			StartCoroutine ("C_Petskill", Time_duration);
		}
	}

	/// <summary>
	/// Switching auto on also tries to cast at once if the skill is ready. PetTopTap then refreshes
	/// its button.
	/// </summary>
	public void Btn_PetFlag(){
		if (CSingleton<PlayerData>.Instance.AutoFlagK) {
			Lock [0].SetActive (true);
			Lock [1].SetActive (false);
			CSingleton<PlayerData>.Instance.AutoFlagK = false;
		} else {
			Lock [0].SetActive (false);
			Lock [1].SetActive (true);
			CSingleton<PlayerData>.Instance.AutoFlagK = true;
			Btn_PeTSkill ();
		}
		PetTopTap.Instance.BtnPetSetting ();
		SoundGM.Instance.CallSound_1 ();
	}

	/// <summary>
	/// Turns auto on with no cast and no sound.
	/// </summary>
	public void PetFlagOn(){
		Lock [0].SetActive (false);
		Lock [1].SetActive (true);
		CSingleton<PlayerData>.Instance.AutoFlagK = true;
	}

	/// <summary>
	/// Resets the cooldown to 0 and sets TeamShield to 1, which makes HitChar scale damage, for
	/// _timer unscaled seconds. The remaining time is saved to KSkillTimer every frame so
	/// CustomStart can resume it. It ends early once PlayerData.m_Init is set. Then the shield
	/// comes off and PetSkillStart begins the next cooldown.
	/// </summary>
	IEnumerator C_Petskill(ObscuredFloat _timer){
		m_PetSkillFlag = false;
		Pst = 0;
		CSingleton<PlayerData> .Instance.KPetSkillTime = Pst;
		MemoryPool.Instance.CallPetskill (m_Job);
		TeamSkillGM.Instance.TeamShieldOn (true);
		CSingleton<PlayerData> .Instance.TeamShield = 1;
		MemoryPool.Instance.CallPetskillEF (m_Job,true);
		ObscuredFloat playtime = 0;
		ObscuredInt[] timeArry = new ObscuredInt[2]{0,0};
		while (_timer > playtime && !CSingleton<PlayerData>.Instance.m_Init) {
			m_PetskillPlaying = true;
			playtime +=  Time.unscaledDeltaTime;
			CSingleton<PlayerData>.Instance.KSkillTimer = _timer-playtime;
			timeArry = itemtimer.itemtimer ((Time_duration - playtime));
			yield return null;
		}
		m_PetskillPlaying = false;
		SoundGM.Instance.CallPetskill ();
		CSingleton<PlayerData> .Instance.TeamShield = 0;
		TeamSkillGM.Instance.TeamShieldOn (false);
		PetSkillStart ();
	}

	/// <summary>
	/// Heal over time from outside; the handle is kept so DataSetting can stop it.
	/// </summary>
	public override void Cure(ObscuredDouble value,ObscuredInt cnt){
		if (LiveFlag) {
			MemoryPool.Instance.CallHealEffectK ();
			m_CureCorou = StartCoroutine (C_Crue (value,cnt));
		}
	}
	/// <summary>
	/// Single instant heal used after skills; cnt is not passed on.
	/// </summary>
	void SelfCure(ObscuredDouble value,ObscuredInt cnt){
		if (LiveFlag) {
			MemoryPool.Instance.CallHealEffectK ();
			StartCoroutine (C_SelfCure (value));
		}
	}
	/// <summary>
	/// Heals value once, then 4% of it on each later tick, _cnt + 1 ticks in all, 0.2 s apart. With
	/// value 1000 and cnt 3 it heals 1000, 40, 40, 40. It waits while no enemy is alive, pauses an
	/// extra second on every fifth tick and clamps Nhealth to Fhealth.
	/// </summary>
	IEnumerator C_Crue(ObscuredDouble value,ObscuredInt _cnt){
		ObscuredInt crueCnt = 0;
		while(_cnt >= 0){
			if(crueCnt == 1){
				value = value*0.04f;
			}
			while(!Enemy.Instance.EnemyLive){
				yield return null;
			}

            // With a boss kill flagged it yields one frame, and the check below then ends the
            // heal.
            if (CSingleton<DataManager>.Instance.m_BossMonsterKillFlag)
            {
                yield return null;
            }
            
			crueCnt++;
            while (crueCnt % 5 == 0)
            {
                yield return new WaitForSeconds(1f);
                break;
            }
            if (CSingleton<DataManager>.Instance.m_BossMonsterKillFlag){
                _cnt = -1;
                break;
            }
			if(LiveFlag && !CSingleton<DataManager>.Instance.m_BossMonsterKillFlag){
				PrintHealFont (value);
				Nhealth += value;
				if ((double)Nhealth > (double)Fhealth) {
					Nhealth = Fhealth;
				}
				SetGauge ();
				HealthPercent ();
				PrintHealth ();
				--_cnt;
			}else{
				// Death also ends the heal, and SetHP still runs after the loop.
				if (m_CureCorou != null) {
					StopCoroutine (m_CureCorou);
				}
				break;
			}
			yield return new WaitForSeconds (0.2f);
		}
		SetHP ();
	}

	/// <summary>
	/// Applies the heal at once, clamped to Fhealth, and redraws the bars.
	/// </summary>
	IEnumerator C_SelfCure(ObscuredDouble value){
		PrintHealFont (value);
		Nhealth += value;
		if ((double)Nhealth > (double)Fhealth) {
			Nhealth = Fhealth;
		}
		SetGauge ();
		SetHP ();
		HealthPercent ();
		PrintHealth ();
		yield return null;
	}

    /// <summary>
    /// Fraction of skill power healed after a skill: 0.15 plus the HEALING relic value.
    /// </summary>
    public ObscuredFloat SkillAB(){
        ObscuredFloat SB = 0.15f;
        SB = SB + CSingleton<RelicAbility>.Instance.Get_Main((ObscuredInt)MainAbiltyType.HEALING);
        return SB;
    }

    /// <summary>
    /// The same fraction as a truncated whole percent for display, 15 with no relic.
    /// </summary>
    public ObscuredInt SkillAB2(){
        ObscuredFloat SB = 0.15f;
        SB = SB + CSingleton<RelicAbility>.Instance.Get_Main((ObscuredInt)MainAbiltyType.HEALING);
		SB = SB * 100f;
        return (ObscuredInt)(int)(float)SB;
    }

	/// <summary>
	/// Skill multiplier as a rounded percent without SpetSkill or crit: 500 with no bonuses, 600
	/// with a 0.2 SKILL relic.
	/// </summary>
	public ObscuredInt SkillDmg(){
		ObscuredFloat SB = 0;
		SB = SValue;
		SB = SB + SValue*CSingleton<RelicAbility>.Instance.Get_Main((ObscuredInt)MainAbiltyType.SKILL);
		SB = SB + SValue*PassiveK4();
		SB = SB + SValue*Enemy.Instance.assassin.PassiveS3();
		SB = SB + SValue*Enemy.Instance.wizard.PassiveW2();
        SB = SB * 100f;
        SB = Mathf.Round(SB);
		return (ObscuredInt)Mathf.RoundToInt(SB);
    }

	/// <summary>
	/// Free cast that skips the gauge. It stops the loop, and flag decides whether C_Autoskill
	/// restarts it.
	/// </summary>
	public override void AutoSkill(ObscuredBool flag){
		if(!Enemy.Instance.EnemyLive){
			return;
		}
		if(!LiveFlag){
			return;
		}
		stopC_loop ();
		StartCoroutine ("C_Autoskill",flag);
		MemoryPool.Instance.CallBlack ();
		StartCoroutine (C_SpotLight ());
	}

	/// <summary>
	/// Waits 1.7 s for the animation, then strikes and heals like C_skillBar_Drop. If the enemy
	/// dies during the wait, nothing here restarts the loop.
	/// </summary>
	IEnumerator C_Autoskill(ObscuredBool flag){
		ani.SetTrigger ("skill");
		m_PetObj.PetKSkill();
		yield return new WaitForSeconds (1.7f);
		if(Enemy.Instance.EnemyLive){
			ObscuredDouble TS = InitSkill ();
			Enemy.Instance.EnemyHit (TS,false,false,true);
			MemoryPool.Instance.CallCoinEffect(m_Job);
			StartCoroutine (C_CrueTimer (ReturnSkillPower()));
			MemoryPool.Instance.CallSkillKHit();
			yield return new WaitForSeconds (0.5f);
			if (flag) {
				startC_loop ();
			}
		}
	}

	//Up 버튼 잠금 버튼
	public void Btn_UpLock(){
		// Child 0 active means locked. KUpLock is saved as 1 for locked and 2 for unlocked, and
		// only UpLockFlag true lets upgrades run.
		SoundGM.Instance.CallSound_2 ();
		if (!UpLock.transform.GetChild (0).gameObject.activeSelf) {
			ObscuredPrefs.SetInt ("KUpLock", 1);
			UpLock.transform.GetChild (0).gameObject.SetActive (true);
			UpLock.transform.GetChild (1).gameObject.SetActive (false);
			UpLockFlag = false;
		} else {
			ObscuredPrefs.SetInt ("KUpLock", 2);
			UpLock.transform.GetChild (0).gameObject.SetActive (false);
			UpLock.transform.GetChild (1).gameObject.SetActive (true);
			UpLockFlag = true;
		}
		IdleGameManager.Instance.Label_Gold_Print ();
	}

	/// <summary>
	/// Saved values other than 1 or 2 leave the scene's visuals and UpLockFlag unchanged.
	/// </summary>
	void InitUpLock(){
		if (ObscuredPrefs.GetInt ("KUpLock") == 1) {
			UpLock.transform.GetChild (0).gameObject.SetActive (true);
			UpLock.transform.GetChild (1).gameObject.SetActive (false);
			UpLockFlag = false;
		} else if (ObscuredPrefs.GetInt ("KUpLock") == 2) {
			UpLock.transform.GetChild (0).gameObject.SetActive (false);
			UpLock.transform.GetChild (1).gameObject.SetActive (true);
			UpLockFlag = true;
		}
	}

	// Up 버튼 골드비교표시 및 업그레이드 함수
	public void UP1(){
		UP10_100 (1, false);
	}

	public void UP10(){
		UP10_100 (10, false);
	}

	public void UP100(){
		UP10_100 (100, false);
	}

	public void UP1000(){
		UP10_100 (1000, false);
	}

	public void Upgrade(ObscuredInt term,ObscuredBool flag){
		UP10_100 (term,flag);
	}

	/// <summary>
	/// Buys value levels at the summed returnCost price. It checks only the lock and menu state,
	/// not Gold; UP1000Check shows the bulk buttons only when Gold exceeds their price. PrintLV
	/// refreshes cost1 for the final label.
	/// </summary>
	void UP10_100(ObscuredInt value,ObscuredBool all){
		if (!UpLockFlag || Menu.Instance.ReturnDoing) {
			return;
		}
		SoundGM.Instance.CallSound_3 ();
		ObscuredDouble cost = returnCost (CSingleton<PlayerData>.Instance.KPower,m_Job, value);
		CSingleton<PlayerData>.Instance.Gold -= cost;
		CSingleton<PlayerData>.Instance.KPower+= value;
		MemoryPool.Instance.CallUpgradeLight (LV_Power.gameObject, true);
		FreeCheck.Instance.FreeSArmor ();
		InitPower ();
		InitHealth ();
		PrintHealth ();
		BarReset ();
		PrintLV ();
		MemoryPool.Instance.CallUpgradeEffect(m_Job);

		if (!all) {
			UP1000Check(CSingleton<PlayerData> .Instance.KPower,all);
		}
		Label_Cost1.text = abcprint.Calcul(cost1);
	}

	// KUpgradeLv 계산 함수.
	public ObscuredInt KPassiveLV(ObscuredInt idx){
		ObscuredInt ability = 0;
		if(CSingleton<PlayerData> .Instance.KPower < (100*(int)(idx+1))){	// idx 0이면 100보다 낮아야 분기.
			return ability;
		}
		if (CSingleton<PlayerData>.Instance.KPower >= (600 + idx * 100)) {	// idx 0이면 600보다 크거나 같으면 분기.
			for (ObscuredInt i = 0; i < (CSingleton<PlayerData>.Instance.KPower / 500) + 1; i++) {
				if (CSingleton<PlayerData>.Instance.KPower >= 100*((int)(idx+1)) + 500 * i) {
					ability = i;
				}
			}
		}
		return (ObscuredInt)(ability+1);
	}

	/// <summary>
	/// Health bonus fraction for InitHealth: 0.2 plus 0.2 per living assassin, archer, wizard and
	/// doctor, raised by STR_UP, times the passive level. With two allies alive, no STR_UP and
	/// level 2 it gives 0.6 * 2 = 1.2, that is +120% health.
	/// </summary>
	public ObscuredFloat PassiveK1(){
		ObscuredFloat AbilityValue = 0.2f;
		if (Enemy.Instance.assassin.LiveFlag) {
			AbilityValue = AbilityValue + 0.2f;
		}
		if (Enemy.Instance.archer.LiveFlag) {
			AbilityValue = AbilityValue + 0.2f;
		}
		if (Enemy.Instance.wizard.LiveFlag) {
			AbilityValue = AbilityValue + 0.2f;
		}
		if (Enemy.Instance.doctor.LiveFlag) {
			AbilityValue = AbilityValue + 0.2f;
		}
		AbilityValue = AbilityValue + (AbilityValue * CSingleton<AccAbility>.Instance.Get_Ability(m_Job,(ObscuredInt)AccAbiltyType.STR_UP));
		return AbilityValue*KPassiveLV(0);
	}
	//체력이 65%이상일 경우 20 + 20*n% 확률로 널 턴하게 만든다.
	public ObscuredBool PassiveK2(){
		ObscuredDouble tempNhp = Nhealth/Fhealth;	// 캐릭터의 체력 백분율 계산.
		if (tempNhp >= 0.65f) {	// 캐릭터의 체력이 65% 이상일 경우.
			ObscuredInt value = Random.Range (0, 100);	// 0부터 100사이에 있는 난수를 뽑아서.
			ObscuredFloat probability = 20;
			probability += (probability * CSingleton<AccAbility>.Instance.Get_Ability(m_Job,(ObscuredInt)AccAbiltyType.STR_UP));
			if(value < probability*KPassiveLV(1)){
				return true;
			}else{
				return false;
			}
		} else {
			return false;
		}
	}

	//턴을 돌 때 마다 체력을 (9+9*n)% 회복한다.
	public ObscuredFloat PassiveK3(){
		if(!LiveFlag){
			return 0;
		}
		ObscuredFloat value = 0;
		ObscuredFloat Per = 0.09f;
		Per += (Per * CSingleton<AccAbility>.Instance.Get_Ability(m_Job,(ObscuredInt)AccAbiltyType.STR_UP));
		value = Per*KPassiveLV(2);
		return value;
	}
	//스킬을 쓸 때마다 스킬 데미지가 (7+ 7*n)% 증가한다.
	public ObscuredFloat PassiveK4(){
		if(!LiveFlag){
			return 0;
		}
		ObscuredFloat value = 0;
		ObscuredFloat Per = 0.07f;
		Per += (Per * CSingleton<AccAbility>.Instance.Get_Ability(m_Job,(ObscuredInt)AccAbiltyType.STR_UP));
		value = Per*KPassiveLV(3);
		return value;
	}
	//스킬이 발동될 때 자신의 체력을 (30+ 30*n)% 회복한다.
	public ObscuredFloat PassiveK5(){
		if(!LiveFlag){
			return 0;
		}
		ObscuredFloat value = 0;
		ObscuredFloat Per = 0.3f;
		Per += (Per * CSingleton<AccAbility>.Instance.Get_Ability(m_Job,(ObscuredInt)AccAbiltyType.STR_UP));
		value = Per*KPassiveLV(4);
		return value;
	}


	/// <summary>
	/// Rebuilds power and redraws the labels and cost.
	/// </summary>
	public void InitPower2(){
		InitPower ();
		PrintLV ();
	}

	/// <summary>
	/// When dead, HBarSetting also redraws the bar.
	/// </summary>
	public void InitHealth2(){
		InitHealth ();
		PrintHealth ();
		PrintLV ();
		if (!LiveFlag) {
			HBarSetting ();
		}
	}

	//업그레이드 하기전의 비용 체크
	public ObscuredDouble UP1Check(ObscuredInt _lv,ObscuredBool flag){
        ObscuredDouble _cost = returnCost(_lv,m_Job,1);
		return _cost;
	}
	//업그레이드 하기전의 비용 체크
	public ObscuredDouble UP10Check(ObscuredInt _lv,ObscuredBool flag){
        ObscuredDouble _cost = returnCost(_lv,m_Job,(int)10);
		return _cost;
	}

	//업그레이드 하기전의 비용 체크
	public ObscuredDouble UP100Check(ObscuredInt _lv,ObscuredBool flag){
        ObscuredDouble _cost = returnCost(_lv,m_Job,100);
		OBJ10.SetActive (CSingleton<PlayerData>.Instance.Gold > _cost && !flag? true : false);
		OBJ100.SetActive (CSingleton<PlayerData>.Instance.Gold > _cost && !flag? true : false);
		return _cost;
	}

	public ObscuredDouble Get1000Check(ObscuredInt _lv,ObscuredBool flag){
        ObscuredDouble _cost = returnCost(_lv,m_Job,1000);
		return _cost;
	}

	/// <summary>
	/// Shows the largest affordable bulk tier: all three buttons if Gold beats the 1000-level
	/// price, 100 and 10 if it beats the 100-level price, only 10 if it beats the 10-level price.
	/// flag true hides them. The return value is the last price checked, so which tier it prices
	/// depends on the branch taken.
	/// </summary>
	public ObscuredDouble UP1000Check(ObscuredInt _lv,ObscuredBool flag){
        ObscuredDouble _cost = returnCost(_lv,m_Job,1000);
		if (CSingleton<PlayerData>.Instance.Gold > _cost) {
			OBJ1000.SetActive (flag? false : true);
			OBJ100.SetActive (flag? false : true);
			OBJ10.SetActive (flag? false : true);
		} else {
			OBJ1000.SetActive (false);
            _cost = returnCost(_lv,m_Job,100);
			if (CSingleton<PlayerData>.Instance.Gold > _cost) {
				OBJ100.SetActive (flag? false : true);
				OBJ10.SetActive (flag? false : true);
			} else {
				OBJ1000.SetActive (false);
				OBJ100.SetActive (false);
                _cost = returnCost(_lv,m_Job,10);
				if (CSingleton<PlayerData>.Instance.Gold > _cost) {
					OBJ10.SetActive (flag? false : true);
				} else {
					OBJ1000.SetActive (false);
					OBJ100.SetActive (false);
					OBJ10.SetActive (false);
				}
			}
		}
		return _cost;
	}

	/// <summary>
	/// Starts a 40 s pet skill at once, with no ready check, unless one is already running.
	/// </summary>
	protected override void Acc18(){
		Time_duration = 40f;
		if (!m_PetskillPlaying) {
			StartCoroutine ("C_Petskill", Time_duration);
		}
	}
}
