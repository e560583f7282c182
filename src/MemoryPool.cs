/*
 * Shows in-scene visual feedback (damage and gold number labels, "new" icons, hit, skill, heal and
 * reward effects) by switching on GameObjects and UILabels assigned in the Inspector. Per-member
 * arrays are indexed 0 to 4 by the codes K, S, A, W, D, which the Call methods pair with
 * Enemy.Instance's knight, assassin, archer, wizard and doctor, and many effects fire only for
 * members whose LiveFlag is set. Small pools of labels and effects are reused by taking the first
 * inactive element, so a request is dropped when every element is already active. Coin, diamond,
 * honor, key and ingredient effects are instead spawned through PoolManager.ReuseObject. Instance
 * is usable only after Awake, and a few effects hide themselves through coroutines after fixed
 * delays.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MemoryPool : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake with no duplicate check, so it is null before any Awake runs, and if several
	/// MemoryPool components exist the one whose Awake runs last is returned.
	/// </summary>
	private static MemoryPool instance = null;
	public static MemoryPool Instance
	{
		get { return instance; }
	}

	public GameObject m_EnemyFatal;

	/// <summary>
	/// Pool of labels that EMISSFont switches on without changing their text.
	/// </summary>
	public UILabel[] m_EmissFont; 

	[SerializeField]
	private UILabel[] Edemagefonts;
	[SerializeField]
	private UILabel[] EFataldemagefont;
	[SerializeField]
	private UILabel[] Skillfont;
	[SerializeField]
	private GameObject[] TapNewIcon;
	[SerializeField]
	private GameObject[] NewIconGU;
	[SerializeField]
	private GameObject[] NewIconMonth;

	[SerializeField]
	private GameObject White;
	[SerializeField]
	private GameObject[] Newicon;
	[SerializeField]
	private GameObject Gost;
	/// <summary>
	/// UpgradeEffect, Reborn, WeaponEffect, ItemEffect, PetEffect, Paticle, Paticle2,
	/// PowerUpEffect, HealEffect, Petskill, TeamSkill2, AssPetSkill, AssPetPaticle, PetskillEF and
	/// m_SetEffect are all read at indexes 0 to 4, so each needs at least five elements in the
	/// Inspector or those calls throw IndexOutOfRangeException.
	/// </summary>
	[SerializeField]
	private GameObject[] UpgradeEffect;
	[SerializeField]
	private GameObject[] Reborn;
	[SerializeField]
	private GameObject Fatal;
	[SerializeField]
	private GameObject[] Magic;
	[SerializeField]
	private GameObject[] AttackA;
	[SerializeField]
	private GameObject[] AttackD;
	[SerializeField]
	private GameObject[] WeaponEffect;
	[SerializeField]
	private GameObject[] ItemEffect;
	[SerializeField]
	private GameObject[] PetEffect;
	[SerializeField]
	private GameObject[] UpgradeLight;
	[SerializeField]
	private GameObject Black;
	[SerializeField]
	private GameObject Black2;
	[SerializeField]
	private GameObject[] SkillArrow;
	[SerializeField]
	private GameObject[] Paticle;
	[SerializeField]
	private GameObject[] Paticle2;
	[SerializeField]
	private GameObject ItemDestroy;	
	[SerializeField]
	private GameObject[] SkillAHit;
	[SerializeField]
	private GameObject SkillACharge;
	[SerializeField]
	private GameObject SkillALight;
	[SerializeField]
	private GameObject[] SkillSHit;
	[SerializeField]
	private GameObject SkillSCharge;
	[SerializeField]
	private GameObject SkillWHit;
	[SerializeField]
	private GameObject SkillWCharg;
	[SerializeField]
	private GameObject SkillKHit;
	[SerializeField]
	private GameObject[] PowerUpEffect;
	[SerializeField]
	private GameObject SKillDHeal;
	[SerializeField]
	private GameObject[] HealEffect;
	[SerializeField]
	private GameObject Teamskill1;
	/// <summary>
	/// Formats every damage and gold value before it is written to a label; it is created in Awake,
	/// so the font methods must not run before Awake.
	/// </summary>
	private  ABCPrint abcprint;
	[SerializeField]
	private GameObject[] Petskill;
	[SerializeField]
	private GameObject[] TeamSkill2;
	[SerializeField]
	private GameObject[] AssPetSkill;
	[SerializeField]
	private GameObject[] AssPetPaticle;
	[SerializeField]
	private GameObject CharHit;
	[SerializeField]
	private GameObject CharMiss;
	[SerializeField]
	private UILabel[] Goldfont;
	[SerializeField]
	private GameObject[] PetskillEF;
	[SerializeField]
	private GameObject Loyalty;
		
	public GameObject[] m_SetEffect;
	public GameObject[] m_SmokeEF;

	private void Awake()
	{
		instance = this;
		abcprint = new ABCPrint ();
	}

	/// <summary>
	/// Picks how many gold effects to spawn from the code string. Unity's integer Random.Range
	/// excludes its upper bound, so "K" gives 8 to 12, "S" always 0, "A" always 2, "W" 15 to 17,
	/// "T" 20 to 24 and "G" exactly 100. Any other string leaves num at 0 and spawns nothing.
	/// Example: "W" rolls 16 and ApetSkill is set, so 32 effects are spawned.
	/// </summary>
	public void CallCoinEffect(ObscuredString _str)
	{

				int num = 0;
				if(CSingleton<StringManager>.Instance.Compare(_str,"K")) num = Random.Range (8, 13);
				else if(CSingleton<StringManager>.Instance.Compare(_str,"S")) num = Random.Range (0, 1);
				else if(CSingleton<StringManager>.Instance.Compare(_str,"A")) num = Random.Range (2, 3);
				else if(CSingleton<StringManager>.Instance.Compare(_str,"W")) num = Random.Range (15, 18);
				else if(CSingleton<StringManager>.Instance.Compare(_str,"T")) num = Random.Range (20, 25);
				else if(CSingleton<StringManager>.Instance.Compare(_str,"G")) num = 100;

				if(CSingleton<PlayerData>.Instance.ApetSkill) num *= 2;
				C_timer(num);
		
	}

	/// <summary>
	/// The integer Random.Range(0, 5) gives 0 to 4, and ApetSkill multiplies it by 8, so at most 32
	/// effects are spawned. A roll of 0 spawns none.
	/// </summary>
	public void CallCoinEffect()
	{
		int num = Random.Range (0, 5);
		if(CSingleton<PlayerData>.Instance.ApetSkill) num *= 8;
		C_timer(num);
	}

	/// <summary>
	/// Requests temp gold effects one at a time from PoolManager, all at the same fixed world point
	/// with variant 0. A count of zero or less runs no iterations.
	/// </summary>
	private void C_timer(ObscuredInt temp)
	{
		for (ObscuredInt i = 0; i < temp; i++) 
		{
			PoolManager.Instance.ReuseObject (MakeObejct.GoldEffect, new Vector3 (1.7f, 2f, 0), 0);
		}
	}

	/// <summary>
	/// Same spawn loop as C_timer but for diamond effects, with num taken as given and not
	/// randomized.
	/// </summary>
	public void CallDiaEffect(ObscuredInt num)
	{
		for (ObscuredInt i = 0; i < num; i++) 
		{
			PoolManager.Instance.ReuseObject (MakeObejct.DiaEffect, new Vector3 (1.7f, 2f, 0), 0);
		}
	}

	public void CallHonorEffect(ObscuredInt num)
	{
		for (ObscuredInt i = 0; i < num; i++) 
		{
			PoolManager.Instance.ReuseObject (MakeObejct.HonorEffetct,new Vector3 (1.7f, 2f, 0), 0);
		}
	}

	public void CallKeyEffect(ObscuredInt num)
	{
		for (ObscuredInt i = 0; i < num; i++) 
		{
			PoolManager.Instance.ReuseObject (MakeObejct.KeyEffect,new Vector3 (1.7f, 2f, 0), 0);
		}
	}

	/// <summary>
	/// Activates only the first inactive label. When all are active the call does nothing, so rapid
	/// calls beyond the pool size are lost.
	/// </summary>
	public void EMISSFont()
	{
		for (int i = 0; i < m_EmissFont.Length; i++) 
		{ 
			if(!m_EmissFont[i].gameObject.activeSelf)
			{ 
				m_EmissFont[i].gameObject.SetActive(true); 
				break;
			}
		}
	}

	/// <summary>
	/// Fills the first inactive label with the formatted value and then activates it. Setting the
	/// text before SetActive means the label already shows the new value on the frame it appears.
	/// With every label active, the value is not shown.
	/// </summary>
	public void EDemageFont(ObscuredDouble  value)
	{
		for (int i = 0; i < Edemagefonts.Length; i++) {
						if (!Edemagefonts [i].gameObject.activeSelf) {
								Edemagefonts [i].text = abcprint.Calcul (value);
								Edemagefonts [i].gameObject.SetActive (true);
								break;
						}
				}
	}

	public void EFatalDemageFont(ObscuredDouble value)
	{
		for (int i = 0; i < EFataldemagefont.Length; i++) {
						if (!EFataldemagefont [i].gameObject.activeSelf) {
								EFataldemagefont [i].text = abcprint.Calcul (value);
								EFataldemagefont [i].gameObject.SetActive (true);
								break;
						}
				}
	}

	public void SkillDemageFont(ObscuredDouble value)
	{
		for (int i = 0; i < Skillfont.Length; i++) { 
						if (!Skillfont [i].gameObject.activeSelf) { 
								Skillfont [i].text = abcprint.Calcul (value);
								Skillfont [i].gameObject.SetActive (true);
								break;
						}
				}
	}

	/// <summary>
	/// Like the damage fonts but prefixes "+" to the formatted value, joined through
	/// StringManager.Concat.
	/// </summary>
	public void CallGoldfont(ObscuredDouble value)
	{
		for (int i = 0; i < Goldfont.Length; i++) 
		{ 
			if(!Goldfont[i].gameObject.activeSelf)
			{ 
				Goldfont[i].text = CSingleton<StringManager>.Instance.Concat(new string[] { "+", abcprint.Calcul(value) });
				Goldfont[i].gameObject.SetActive(true);
				break;
			}
		}
	}

	public void NewIconWeapon(ObscuredBool flag)
	{
		if(flag) TapNewIcon[0].SetActive(true);
		else TapNewIcon[0].SetActive(false);
	}

	public void NewIconPet(ObscuredBool flag)
	{
		if(flag) TapNewIcon[1].SetActive(true);
		else TapNewIcon[1].SetActive(false);
	}

	/// <summary>
	/// Element 0 always follows flag. num 1 or 2 also switches element 1 or 2 to the same state,
	/// and any other num touches only element 0.
	/// </summary>
	public void NewIconShop(ObscuredBool flag, ObscuredInt num)
	{
		if (flag) 
		{
			NewIconMonth[0].SetActive(true);

			if(num == 1) NewIconMonth[1].SetActive(true);
			else if(num == 2) NewIconMonth[2].SetActive(true);
		} 
		else 
		{
			NewIconMonth[0].SetActive(false);
			
			if(num == 1) NewIconMonth[1].SetActive(false);
			else if(num == 2) NewIconMonth[2].SetActive(false);
		}
	}

	public void NewIconGrowUP(ObscuredBool flag)
	{
		if (flag) 
		{
			NewIconGU[0].SetActive(true);
			NewIconGU[1].SetActive(true);
			NewIconGU[2].SetActive(true);
		} 
		else 
		{
			NewIconGU[0].SetActive(false);
			NewIconGU[1].SetActive(false);
			NewIconGU[2].SetActive(false);
		}
	}

	public void NewIconRliec (ObscuredBool flag)
	{

	}


	/// <summary>
	/// When White is already active, switching it off and on makes Unity fire OnDisable and
	/// OnEnable, which restarts anything driven by those callbacks. The final SetActive(true) then
	/// only matters when White started inactive.
	/// </summary>
	public void WhiteOn()
	{
		if (White.activeSelf) {
						White.SetActive (false);
						White.SetActive (true);

				} 
		White.SetActive (true);
	}

	/// <summary>
	/// Each Newicon element must carry a Newicon component, because GetComponent returns null
	/// otherwise and the call throws.
	/// </summary>
	public void NewiconCheck(ObscuredBool flag)
	{
		if (flag) {
			for (int i = 0; i < Newicon.Length; i++) {		
				Newicon [i].GetComponent<Newicon> ().NewiconOn ();
					}
				} else {
			for (int i = 0; i < Newicon.Length; i++) {		
				Newicon [i].GetComponent<Newicon> ().NewiconOff ();
			}
				}
	}

	/// <summary>
	/// Places the single Gost object at the target's position offset by (+0.3, -0.2, -3) and shows
	/// it. A second call while it is active only moves it.
	/// </summary>
	public void CallGost(Transform _pos)
	{
		Vector3 _position = _pos.position;
		_position.x += 0.3f;
		_position.y -= 0.2f; 
		_position.z -= 3f;
		Gost.transform.position = _position;
		Gost.SetActive (true);
	}

	/// <summary>
	/// Shows the upgrade effect only for the member whose code matches and whose LiveFlag is set. A
	/// dead member or an unknown code shows nothing.
	/// </summary>
	public void CallUpgradeEffect(ObscuredString str)
	{
		 if(str == "K" && Enemy.Instance.knight.LiveFlag)UpgradeEffect[0].SetActive(true);
		else if(str == "S" && Enemy.Instance.assassin.LiveFlag)UpgradeEffect[1].SetActive(true);
		else if(str == "A" && Enemy.Instance.archer.LiveFlag)UpgradeEffect[2].SetActive(true);
		else if(str == "W" && Enemy.Instance.wizard.LiveFlag)UpgradeEffect[3].SetActive(true);
		else if(str == "D" && Enemy.Instance.doctor.LiveFlag)UpgradeEffect[4].SetActive(true);
	}

	/// <summary>
	/// Does nothing while PlayerData.m_Init is true. Unlike the upgrade effects, no LiveFlag check
	/// is made here.
	/// </summary>
	public void CallReborn(ObscuredString str)
	{
		if (CSingleton<PlayerData>.Instance.m_Init)
			return;
		
		 if(str == "K") Reborn[0].SetActive(true);
		else if(str == "S") Reborn[1].SetActive(true);
		else if(str == "A") Reborn[2].SetActive(true);
		else if(str == "W") Reborn[3].SetActive(true);
		else if(str == "D") Reborn[4].SetActive(true);
		
	}
	
	/// <summary>
	/// Each call starts its own 0.7 s hide timer. So if it is called again within 0.7 s, the
	/// earlier timer hides Fatal sooner than 0.7 s after the later call.
	/// </summary>
	public void CallFatal()
	{
		Fatal.SetActive (true);
		StartCoroutine (DeactiveFatal ());
	}

	IEnumerator DeactiveFatal()
	{
		yield return new WaitForSeconds (0.7f);
		Fatal.SetActive (false);
	}

	/// <summary>
	/// Moves the first inactive Magic effect to the target position and shows it. CallAttackA and
	/// CallSkillAHit use the same first-free pattern.
	/// </summary>
	public void CallMagic(Transform _pos)
	{
		for(int i=0 ; i < Magic.Length; i++)
		{
			if(!Magic[i].activeSelf)
			{
				Magic[i].transform.position = _pos.position;
				Magic[i].SetActive(true);
				break;
			}
		}
	}

	public void CallAttackA(Transform _pos)
	{
		for(int i=0 ; i < AttackA.Length; i++)
		{
			if(!AttackA[i].activeSelf)
			{
				AttackA[i].transform.position = _pos.position;
				AttackA[i].SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// The loop body always breaks on its first pass, so only AttackD[0] is ever activated, and
	/// nothing happens when the array is empty.
	/// </summary>
	public void CallAttackD()
	{
		int i = 0;
		while(i<AttackD.Length)
			{
				AttackD[i].SetActive(true); 
				break;
			}
	}

	/// <summary>
	/// Shows the weapon effect for one matching member if alive, while the overload below shows it
	/// for every living member at once.
	/// </summary>
	public void CallWeaponEffect(ObscuredString str)
	{

		if(str == "K" && Enemy.Instance.knight.LiveFlag)WeaponEffect[0].SetActive(true);
		else if(str == "S" && Enemy.Instance.assassin.LiveFlag)WeaponEffect[1].SetActive(true);
		else if(str == "A" && Enemy.Instance.archer.LiveFlag)WeaponEffect[2].SetActive(true);
		else if(str == "W" && Enemy.Instance.wizard.LiveFlag)WeaponEffect[3].SetActive(true);
		else if(str == "D" && Enemy.Instance.doctor.LiveFlag)WeaponEffect[4].SetActive(true);
	}

	public void CallWeaponEffect()
	{
		if(Enemy.Instance.knight.LiveFlag)WeaponEffect[0].SetActive(true);
		if(Enemy.Instance.assassin.LiveFlag)WeaponEffect[1].SetActive(true);
		if(Enemy.Instance.archer.LiveFlag)WeaponEffect[2].SetActive(true);
		if(Enemy.Instance.wizard.LiveFlag)WeaponEffect[3].SetActive(true);
		if(Enemy.Instance.doctor.LiveFlag)WeaponEffect[4].SetActive(true);
	}

	public void CallPetEffect(ObscuredString str)
	{
		if(str == "K" && Enemy.Instance.knight.LiveFlag)PetEffect[0].SetActive(true);
		else if(str == "S" && Enemy.Instance.assassin.LiveFlag)PetEffect[1].SetActive(true);
		else if(str == "A" && Enemy.Instance.archer.LiveFlag)PetEffect[2].SetActive(true);
		else if(str == "W" && Enemy.Instance.wizard.LiveFlag)PetEffect[3].SetActive(true);
		else if(str == "D" && Enemy.Instance.doctor.LiveFlag)PetEffect[4].SetActive(true);
	}

	/// <summary>
	/// Unlike the single-code methods, this checks all five members independently, so any number of
	/// them from none to five get the effect.
	/// </summary>
	public void CallItemEffect()
	{
		if(Enemy.Instance.knight.LiveFlag) ItemEffect[0].SetActive(true);
		if(Enemy.Instance.assassin.LiveFlag)ItemEffect[1].SetActive(true);
		if(Enemy.Instance.archer.LiveFlag)ItemEffect[2].SetActive(true);
		if(Enemy.Instance.wizard.LiveFlag)ItemEffect[3].SetActive(true);
		if(Enemy.Instance.doctor.LiveFlag)ItemEffect[4].SetActive(true);
	}
	
	/// <summary>
	/// Uses the first free light, re-parents it under obj and then sets its world position.
	/// Assigning transform.parent keeps the world position, so the position set afterwards decides
	/// where the light appears. With flag set it sits 0.02 up and right of obj. Otherwise it keeps
	/// its own current x and sits 0.05 below obj.
	/// </summary>
	public void CallUpgradeLight(GameObject obj,ObscuredBool flag)
	{
		for(int i=0 ; i<UpgradeLight.Length ; i++)
		{
			if(!UpgradeLight[i].activeSelf)
			{
				if(flag)
				{
					UpgradeLight[i].transform.parent = obj.transform;
					
					Vector3 postion = obj.transform.position;
					postion.x += 0.02f;
					postion.y += 0.02f;
					
					UpgradeLight[i].transform.position = postion;
					UpgradeLight[i].SetActive(true);
				}
				else
				{
					UpgradeLight[i].transform.parent = obj.transform;
					
					Vector3 postion = obj.transform.position;
					postion.x = UpgradeLight[i].transform.position.x ;
					postion.y -= 0.05f;
					
					UpgradeLight[i].transform.position = postion;
					UpgradeLight[i].SetActive(true);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Activates Black only if it is inactive, so repeated calls do not toggle or restart it.
	/// </summary>
	public void CallBlack()
	{
		if(!Black.activeSelf) Black.SetActive(true);
	}
	
	public void CallBlack2()
	{
		if(!Black2.activeSelf) Black2.SetActive(true);
	}
	
	public void CallSkillArrow()
	{
		StartCoroutine (C_SkillArrow ());
	}

	/// <summary>
	/// Shows arrows in array order, one every 0.2 s, and plays a hit sound for each. It stops
	/// before the next arrow once Enemy.Instance.EnemyLive is false. Example: 5 arrows span 0.8 s
	/// from the first to the last.
	/// </summary>
	IEnumerator C_SkillArrow()
	{
		for(int i=0 ; i<SkillArrow.Length ; i++)
		{ 
			if(!Enemy.Instance.EnemyLive)break;
			SkillArrow[i].SetActive(true);
			SoundGM.Instance.CallSkillHit_Aa();
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// Like CallPetskill, this selects by code but makes no LiveFlag check, so dead members can
	/// still get the particle.
	/// </summary>
	public void CallPaticle(ObscuredString str)
	{
		if(str == "K")Paticle[0].SetActive(true);
		else if(str == "S")Paticle[1].SetActive(true);
		else if(str == "A")Paticle[2].SetActive(true);
		else if(str == "W")Paticle[3].SetActive(true);
		else if(str == "D")Paticle[4].SetActive(true);
	}
	
	public void CallPaticle2(ObscuredString str)
	{
		if(str == "K")Paticle2[0].SetActive(true);
		else if(str == "S")Paticle2[1].SetActive(true);
		else if(str == "A")Paticle2[2].SetActive(true);
		else if(str == "W")Paticle2[3].SetActive(true);
		else if(str == "D")Paticle2[4].SetActive(true);
	}
	
	public void CallItemDestroy()
	{
		ItemDestroy.SetActive(true);
	}
		
	public void CallSkillAHit(Transform _pos)
	{
		for(int i=0 ; i < SkillAHit.Length; i++)
		{
			if(!SkillAHit[i].activeSelf)
			{
				SkillAHit[i].transform.position = _pos.position;
				SkillAHit[i].SetActive(true);
				break;
			}
		}
	}

	public void CallSkillALight()
	{
		SkillALight.SetActive (true);
	}

	public void CallSkillACharge()
	{
		SkillACharge.SetActive (true);
	}

	public void CallSkillSHit()
	{
		for(int i=0 ; i < SkillSHit.Length; i++)
		{
			if(!SkillSHit[i].activeSelf)
			{ 
				SkillSHit[i].SetActive(true);
				break;
			}
		}
	}

	public void CallSkillSCharge()
	{
		SkillSCharge.SetActive (true);
	}

	public void CallSkillWHit()
	{
		SkillWHit.SetActive (true);
	}

	public void CallSKillWCharge()
	{
		SkillWCharg.SetActive (true);
	}

	public void CallSkillKHit()
	{
		SkillKHit.SetActive (true);
	}

	/// <summary>
	/// With _flag set, the power-up effect turns on for every living member. With _flag cleared, it
	/// turns off only for members that are dead, so living members keep their effect.
	/// AllTeamskill3Off is what clears all five.
	/// </summary>
	public void CallTemaskill3(ObscuredBool _flag)
	{
		if (_flag) 
		{
						if (Enemy.Instance.knight.LiveFlag) {
								PowerUpEffect [0].SetActive (true);
						}
						if (Enemy.Instance.assassin.LiveFlag) {
								PowerUpEffect [1].SetActive (true);
						}
						if (Enemy.Instance.archer.LiveFlag) {
								PowerUpEffect [2].SetActive (true);
						}
						if (Enemy.Instance.wizard.LiveFlag) {
								PowerUpEffect [3].SetActive (true);
						}
						if (Enemy.Instance.doctor.LiveFlag) {
								PowerUpEffect [4].SetActive (true);
						}
		} 
		else 
		{
						if (!Enemy.Instance.knight.LiveFlag) {
								PowerUpEffect [0].SetActive (false);
						}
						if (!Enemy.Instance.assassin.LiveFlag) {
								PowerUpEffect [1].SetActive (false);
						}
						if (!Enemy.Instance.archer.LiveFlag) {
								PowerUpEffect [2].SetActive (false);
						}
						if (!Enemy.Instance.wizard.LiveFlag) {
								PowerUpEffect [3].SetActive (false);
						}
						if (!Enemy.Instance.doctor.LiveFlag) {
								PowerUpEffect [4].SetActive (false);
						}
		}
				
	}

	public void AllTeamskill3Off()
	{
		PowerUpEffect [0].SetActive (false);
		PowerUpEffect [1].SetActive (false);
		PowerUpEffect [2].SetActive (false);
		PowerUpEffect [3].SetActive (false);
		PowerUpEffect [4].SetActive (false);
	}

	public void CallSKillDHeal()
	{
		SKillDHeal.SetActive (true);
	}
	
	public void CallHealEffectK()
	{
		HealEffect [0].SetActive (true);
	}
	
	public void CallHealEffectS()
	{
		HealEffect [1].SetActive (true);
	}
	
	public void CallHealEffectA()
	{
		HealEffect [2].SetActive (true);
	}
	
	public void CallHealEffectW()
	{
		HealEffect [3].SetActive (true);
	}
	
	public void CallHealEffectD()
	{
		HealEffect [4].SetActive (true);
	}

	public void CallTeamskill1()
	{
		Teamskill1.SetActive (true);
	}

	public void CallPetskill(ObscuredString str)
	{
		if(str == "K")Petskill[0].SetActive(true);
		else if(str == "S")Petskill[1].SetActive(true);
		else if(str == "A")Petskill[2].SetActive(true);
		else if(str == "W")Petskill[3].SetActive(true);
		else if(str == "D")Petskill[4].SetActive(true);
	}

	public void CallTeamSkill2()
	{
		if(Enemy.Instance.knight.LiveFlag)TeamSkill2[0].SetActive(true);
		if(Enemy.Instance.assassin.LiveFlag)TeamSkill2[1].SetActive(true);
		if(Enemy.Instance.archer.LiveFlag)TeamSkill2[2].SetActive(true);
		if(Enemy.Instance.wizard.LiveFlag)TeamSkill2[3].SetActive(true);
		if(Enemy.Instance.doctor.LiveFlag)TeamSkill2[4].SetActive(true);
	}

	/// <summary>
	/// Sets the effect to flag only for living members. Dead members' objects keep whatever state
	/// they had.
	/// </summary>
	public void CallAssPetSkill(ObscuredBool flag)
	{
		if (Enemy.Instance.knight.LiveFlag) 
		{
						AssPetSkill[0].SetActive(flag);
				}
		if (Enemy.Instance.assassin.LiveFlag) 
		{
						AssPetSkill[1].SetActive(flag);
				}
		if (Enemy.Instance.archer.LiveFlag) 
		{
						AssPetSkill[2].SetActive(flag);
				}
		if (Enemy.Instance.wizard.LiveFlag) 
		{
						AssPetSkill[3].SetActive(flag);
				}
		if (Enemy.Instance.doctor.LiveFlag) 
		{
						AssPetSkill[4].SetActive(flag);
				}
	}

	/// <summary>
	/// Differs from CallAssPetSkill in that dead members' particles are forced off, while living
	/// members follow flag.
	/// </summary>
	public void CallAssPetPaticle(ObscuredBool flag)
	{
		if (Enemy.Instance.knight.LiveFlag) 
		{
			AssPetPaticle[0].SetActive(flag);
		}else{
			AssPetPaticle[0].SetActive(false);
		}
		if (Enemy.Instance.assassin.LiveFlag) 
		{
			AssPetPaticle[1].SetActive(flag);
		}else{
			AssPetPaticle[1].SetActive(false);
		}
		if (Enemy.Instance.archer.LiveFlag) 
		{
			AssPetPaticle[2].SetActive(flag);
		}else{
			AssPetPaticle[2].SetActive(false);
		}
		if (Enemy.Instance.wizard.LiveFlag) 
		{
			AssPetPaticle[3].SetActive(flag);
		}else{
			AssPetPaticle[3].SetActive(false);
		}
		if (Enemy.Instance.doctor.LiveFlag) 
		{
			AssPetPaticle[4].SetActive(flag);
		}else{
			AssPetPaticle[4].SetActive(false);
				}
	}

	/// <summary>
	/// CharHit is placed at (+0.1, +0.1, -1) from the target and has no hide timer here, unlike
	/// CharMiss below.
	/// </summary>
	public void CallCharHit(Transform _trs)
	{
		Vector3 _pos = _trs.position ;
		_pos.x += 0.1f;
		_pos.y += 0.1f;
		_pos.z -= 1f;
		CharHit.transform.position =  _pos;
		CharHit.SetActive (true);
	}

	/// <summary>
	/// Placed higher than CharHit, at (+0.02, +0.6, -1), and hidden after 0.7 s by DiscallCharMiss.
	/// Overlapping calls share one object, so an earlier timer can hide a later miss early.
	/// </summary>
	public void CallCharMiss(Transform _trs)
	{
		Vector3 _pos = _trs.position ;
		_pos.x += 0.02f;
		_pos.y += 0.6f;
		_pos.z -= 1f;
		CharMiss.transform.position =  _pos;
		CharMiss.SetActive (true);

		StartCoroutine (DiscallCharMiss ());
	}

	IEnumerator DiscallCharMiss()
	{
		yield return new WaitForSeconds (0.7f);
		CharMiss.SetActive (false);
	}

	/// <summary>
	/// Spawns cnt ingredient effects through PoolManager, passing idx as the variant argument.
	/// </summary>
	public void CallIngredient(ObscuredInt idx, ObscuredInt cnt)
	{
			for (int i = 0; i < cnt; i++) 
			{
				PoolManager.Instance.ReuseObject (MakeObejct.Ingredients, new Vector3 (1.7f, 1.7f, 0), idx);
			}
	}

	/// <summary>
	/// Uses the same Ingredients pool as CallIngredient but shifts the variant by 38. Example:
	/// catalyst idx 2 is requested as variant 40.
	/// </summary>
	public void CallCatalyst(ObscuredInt idx, ObscuredInt cnt)
	{
		for (int i = 0; i < cnt; i++) 
		{
			PoolManager.Instance.ReuseObject (MakeObejct.Ingredients, new Vector3 (1.7f, 1.7f, 0), idx+38);
		}
	}
	
	/// <summary>
	/// Only repositions m_EnemyFatal to (+0.1, +0.5) from the target. It does not activate the
	/// object.
	/// </summary>
	public void EnemyFatal(Transform tranform)
	{ 
		Vector3 postion = tranform.position;
		postion.x += 0.1f;
		postion.y += 0.5f;
		m_EnemyFatal.gameObject.transform.position = postion;
	} 
	
	/// <summary>
	/// Compares str against each of the five codes through StringManager.Compare and sets the
	/// matching index to _flag. An unmatched string changes nothing.
	/// </summary>
	public void CallPetskillEF(ObscuredString str, ObscuredBool _flag)
	{ 
		ObscuredString[] arr = { "K", "S", "A", "W", "D" };
		for (int i = 0; i < arr.Length; i++) 
		{
			if(CSingleton<StringManager>.Instance.Compare(arr[i] , str))
			{
				PetskillEF[i].SetActive (_flag);
			}
		}
	} 
	
	/// <summary>
	/// Only turns effects on for living members. Nothing here switches them off.
	/// </summary>
	public void CallSetEffect()
	{
		if (Enemy.Instance.knight.LiveFlag) {
			m_SetEffect [0].SetActive (true);
		}
		if (Enemy.Instance.assassin.LiveFlag) {
			m_SetEffect [1].SetActive (true);
		}
		if (Enemy.Instance.archer.LiveFlag) {
			m_SetEffect [2].SetActive (true);
		}
		if (Enemy.Instance.wizard.LiveFlag) {
			m_SetEffect [3].SetActive (true);
		}
		if (Enemy.Instance.doctor.LiveFlag) {
			m_SetEffect [4].SetActive (true);
		} 
	}
	
	/// <summary>
	/// Shows Loyalty for 5 s. As with CallFatal, each call starts its own timer.
	/// </summary>
	public void CallLoyalty()
	{
		Loyalty.SetActive (true);
		StartCoroutine (LoyaltyTimer ());
	}

	IEnumerator LoyaltyTimer()
	{
		yield return new WaitForSeconds (5.0f);
		Loyalty.SetActive (false);
	}

	IEnumerator C_CallWPetconter(GameObject _obj)
	{
		yield return new WaitForSeconds (0.3f);
		_obj.SetActive (true);
	}

	

}
