/*
 * Handles the rewards and bookkeeping for a defeated monster on a Unity component. OnEnable
 * records the first time each MonsetNum is seen, both in persisted ObscuredPrefs keys and in
 * DataManager's monster list. SetName looks up a monster's display name and pushes it to the enemy
 * label. ItemDrop branches on CatalystNum to grant ingredients, catalysts, diamonds, keys or a
 * coin effect through the PlayerData singleton, then updates the SpecialState bit and DataManager
 * flags and refreshes the sword and material views. IngredientCollect_Normal and
 * IngredientCollect_Boss grant ingredient ids that depend on the stage, and both return early
 * while NewTuto is below 7 or on stage 12.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Fields use the anti-cheat library's ObscuredInt so their values are kept masked in memory, and
/// every reward goes through the singletons rather than state held here.
/// </summary>
public class MonsterItem : MonoBehaviour 
{
	/// <summary>
	/// Selects which ItemDrop branch runs. 0 gives the normal stage roll and 1 to 31 give the fixed
	/// rewards listed there. Any other value grants nothing, but the shared tail of ItemDrop still
	/// runs.
	/// </summary>
	public ObscuredInt CatalystNum;
	/// <summary>
	/// Builds the per-monster pref keys in OnEnable and is cast to int for DataManager's
	/// m_MonsterNoList.
	/// </summary>
	public ObscuredInt MonsetNum = 0;

	void OnEnable()
	{
		// The key is the prefix plus the number, so MonsetNum 7 gives "MonsetNum7".
		ObscuredString keyword = "MonsetNum" + MonsetNum.ToString ();
		// OnEnable runs every time the object is enabled, so this persisted flag acts as a
		// once-only guard. After the first pass the key reads true, and the list and the Show_Mon
		// flag are not touched again, even in later sessions.
		if(ObscuredPrefs.GetBool (keyword) == false) //처음 해당 몬스터 처치
		{
			ObscuredPrefs.SetBool (keyword, true);
			// A number is added only when its pref key was false; the list itself is not checked
			// for duplicates here.
			CSingleton< DataManager >.Instance.m_MonsterNoList.Add ((int)MonsetNum);

			// A second flag is stored per number under a separate key, for example "Show_Mon7".
			ObscuredString keyword2 = "Show_Mon" + MonsetNum.ToString ();
			ObscuredPrefs.SetBool (keyword2, true);
		}
	}

	/// <summary>
	/// Picks the normal list, or the special list when special is true, converts each entry's PATH
	/// to an integer and compares it with no. Every entry is scanned, so if several match the last
	/// one wins. If none match, the empty string is sent to the enemy label.
	/// </summary>
	public void SetName(ObscuredInt no, ObscuredBool special)
	{
		ObscuredString name = string.Empty;

		var monsterlist = GameDataManager.GetNormalMonsters();
		if ((bool)special) monsterlist = GameDataManager.GetSpecialMonsters();
		
		Monster data = new Monster();
		for(ObscuredInt i = 0; i < monsterlist.Count; i++)
		{
			data = monsterlist[i];
			
			if(CSingleton< StringManager >.Instance.StringToInteger(data.PATH) == no)
			{
				name = data.NAME;
			}
		}

		Enemy.Instance.CallLabel_EName (name);
	}

	/// <summary>
	/// Grants the reward for CatalystNum, then runs a tail for every value. The tail sets the
	/// SpecialState bit on the first non-zero drop, flags the special kill, refreshes the sword and
	/// refreshes the material list when it is active.
	/// </summary>
	public void ItemDrop()
	{
		// Used only by the branches that roll 3 to 5; the fixed branches declare their own locals.
		ObscuredInt bonus = 0;

		// Value 0 delegates to the stage-based roll, which can grant nothing under its NewTuto or
		// stage 12 checks.
		if (CatalystNum == 0)
		{
			IngredientCollect_Normal();
		}
		else if(CatalystNum == 1)
		{
			// Random.Range with int bounds excludes the upper bound, so ran is 0 to 9. Values 0 to
			// 2 give 3 (30%), 3 to 6 give 4 (40%) and 7 to 9 give 5 (30%). Every branch that
			// grants 3 to 5 uses this same split.
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			// Value 1 grants ingredient id 6. Values 2 to 4 repeat the same roll for ids 7, 8 and
			// 9.
			CSingleton<PlayerData>.Instance.PlusIngre(6, bonus, 2);
		}
		else if(CatalystNum == 2)
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(7, bonus, 2);
		}
		else if(CatalystNum == 3)
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(8, bonus, 2);
		}
		else if(CatalystNum == 4)
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(9, bonus, 2);
		}
		else if(CatalystNum == 5)
		{
			// Values 5 to 8 pair with 1 to 4, using the same ids 6 to 9 but a fixed 30 instead of
			// the roll.
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(6, value3, 2);
		}
		else if(CatalystNum == 6)
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(7, value3, 2);
		}
		else if(CatalystNum == 7)
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(8, value3, 2);
		}
		else if(CatalystNum == 8)
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(9, value3, 2);
		}
		else if(CatalystNum == 9) // G 
		{
			// Only triggers the coin effect; this branch makes no PlayerData call.
			MemoryPool.Instance.CallCoinEffect("G");
		}
		else if(CatalystNum == 10) // 촉매1
		{
			// The catalyst amount is 1, doubled to 2 while Item's m_Ingre2Flag is set. Values 11
			// and 12 repeat this.
			ObscuredInt ran = 1;
			if(Item.Instance.m_Ingre2Flag)
			{
				ran *= 2;
			}

			// PlayerData's catalyst index runs 0 to 2 for values 10 to 12, while CallCatalyst
			// receives 1 to 3, so the two indices differ by one for the same catalyst.
			CSingleton<PlayerData>.Instance.PlusCatal(0, ran, true);
			MemoryPool.Instance.CallCatalyst(1, ran);
		}
		else if(CatalystNum == 11) // 촉매2
		{
			ObscuredInt ran = 1;
			if(Item.Instance.m_Ingre2Flag)
			{
				ran *= 2;
			}

			CSingleton<PlayerData>.Instance.PlusCatal(1, ran, true);
			MemoryPool.Instance.CallCatalyst(2, ran);
		}
		else if(CatalystNum == 12) // 촉매3
		{
			ObscuredInt ran = 1;
			if(Item.Instance.m_Ingre2Flag)
			{
				ran *= 2;
			}

			CSingleton<PlayerData>.Instance.PlusCatal(2, ran, true);
			MemoryPool.Instance.CallCatalyst(3, ran);
		}
		else if(CatalystNum == 13) // Dia
		{
			// Diamonds are a fixed 100, passed both to the effect and to SetDia.
			MemoryPool.Instance.CallDiaEffect(100);
			CSingleton<PlayerData>.Instance.SetDia(100);
		}
		else if(CatalystNum == 14) // Key
		{
			// The key reward is 10% of RelicCaculate(0), rounded to a whole number, then doubled
			// while m_Ingre2Flag is set. For example, 250 gives 25, or 50 with the flag.
			RelicKeyCalculate relickey = new RelicKeyCalculate();
			ObscuredDouble plus = 0;

			// 가진 유물 키에대의 10% 획득
			plus = (ObscuredDouble)(relickey.RelicCaculate (0) * 0.1f);
			plus = (ObscuredDouble)Math.Round(plus);
			// BangChi is looked up by tag on each drop. When no object has that tag, only
			// PlayerData receives the keys.
			GameObject obj = GameObject.FindWithTag ("BangChi");

			ObscuredInt catal_num = 1;
			if(Item.Instance.m_Ingre2Flag)
			{
				catal_num *= 2;
			}
			if (obj != null) 
			{
				obj.GetComponent<BangChi>().PlusKey(plus * catal_num);
			}
			CSingleton<PlayerData>.Instance.SetKey(plus * catal_num);
			// The effect count is 5 or 10 and depends only on the flag, not on the number of keys
			// granted.
			MemoryPool.Instance.CallKeyEffect(5 * catal_num);
		}
		else if(CatalystNum == 15) // Ingredient
		{
			// Value 15 grants 500 of one ingredient chosen by stage band. Stages above 15000 are
			// first shifted down by 15000, so 15500 is treated as 500.
			ObscuredInt stageNum = CSingleton< PlayerData >.Instance.Stage;
			ObscuredInt ran = 0;

			if (stageNum > 15000)
			{
				stageNum -= 15000;
			}

			// The bands follow the same id sequence as IngredientCollect_Normal. Up to 500 gives 1
			// or 2, then 3, 4 and 5 for each 500 stages up to 2000, then 18 to 22 and 27 to 31 for
			// each 1000 stages, then 36, 37 and 38. For example, stage 4500 gives id 20.
			if(stageNum <= 500)
				ran = UnityEngine.Random.Range(1,3); //1, 2
			else if(stageNum <= 1000)
				ran = 3;
			else if (stageNum <= 1500)
				ran = 4;
			else if (stageNum <= 2000)
				ran = 5;
			else if (stageNum <= 3000)
				ran = 18;
			else if (stageNum <= 4000)
				ran = 19;
			else if (stageNum <= 5000)
				ran = 20;
			else if (stageNum <= 6000)
				ran = 21;
			else if (stageNum <= 7000)
				ran = 22;
			else if (stageNum <= 8000)
				ran = 27;
			else if (stageNum <= 9000)
				ran = 28;
			else if (stageNum <= 10000)
				ran = 29;
			else if (stageNum <= 11000)
				ran = 30;
			else if (stageNum <= 12000)
				ran = 31;
			else if (stageNum <= 13500)
				ran = 36;
			else if (stageNum <= 14000)
				ran = 37;
			else if (stageNum <= 15000)
				ran = 38;
			
			CSingleton<PlayerData>.Instance.PlusIngre(ran, 500, 2);
		}
		//==========================================//
		else if(CatalystNum == 16) // A재료 획득
		{
			// Values 16 to 31 come in pairs for ids 23, 24, 25, 26, 32, 33, 34 and 35. The even
			// value rolls 3 to 5 and the odd value grants a fixed 30.
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(23, bonus, 2);
		}
		else if(CatalystNum == 17) // A재료 2획득
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(23, value3, 2);
		}
		else if(CatalystNum == 18) // B재료 획득
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(24, bonus, 2);
		}
		else if(CatalystNum == 19) // B재료 2획득
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(24, value3, 2);
		}
		else if(CatalystNum == 20) // C재료 획득
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(25, bonus, 2);
		}
		else if(CatalystNum == 21) // C재료 2획득
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(25, value3, 2);
		}
		else if(CatalystNum == 22) // D재료 획득
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(26, bonus, 2);
		}
		else if(CatalystNum == 23) // D재료 2획득
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(26, value3, 2);
		}
		else if(CatalystNum == 24) // E재료 획득
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(32, bonus, 2);
		}
		else if(CatalystNum == 25) // E재료 2획득
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(32, value3, 2);
		}
		else if(CatalystNum == 26) // F재료 획득
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(33, bonus, 2);
		}
		else if(CatalystNum == 27) // F재료 2획득
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(33, value3, 2);
		}
		else if(CatalystNum == 28) // G재료 획득
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(34, bonus, 2);
		}
		else if(CatalystNum == 29) // G재료 2획득
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(34, value3, 2);
		}
		else if(CatalystNum == 30) // H재료 획득
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,10);
			if(ran < 3)
				bonus = 3;
			else if (ran < 7)
				bonus = 4;
			else
				bonus = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(35, bonus, 2);
		}
		else if(CatalystNum == 31) // H재료 2획득
		{
			ObscuredInt value3 = 30;
			CSingleton<PlayerData>.Instance.PlusIngre(35, value3, 2);
		}
		//=============================================//

		// 스페셜 몬스터를 잡았고 특이몬스터를 처음 잡는 경우 - 타이틀변경
		if(CatalystNum != 0)
		{
			// Bit 0 of SpecialState records that a non-zero drop has happened. It is set with |=
			// so the other bits keep their values, and the tip is shown only on the first such
			// drop.
			ObscuredInt bit = (CSingleton< PlayerData >.Instance.SpecialState & 1);
			if(bit == 0)
			{
				CSingleton< PlayerData >.Instance.SpecialState |= 1;
				TipGm.Instance.CallTakeSpecial();
			}
		}

		// This is set after every ItemDrop call, including value 0 and values that match no
		// branch.
		CSingleton<DataManager>.Instance.m_KillSpecialMonster = true;
		Sword.Instance.setting ();

		// The list view is refreshed only while m_MaterialActive is set, so an open material list
		// shows the amounts just added.
		if(CSingleton<DataManager>.Instance.m_MaterialActive)
		{
			MaterialManager.Instance.m_ListView.Refresh ();
		}
	}

	/// <summary>
	/// Grants a fixed 5 of one ingredient, picked by the raw stage: id 2 up to 501, id 3 up to
	/// 1001, id 4 up to 1501 and id 5 for anything higher. Unlike the normal roll, stages above
	/// 15000 are not shifted here.
	/// </summary>
	public void IngredientCollect_Boss()
	{
		ObscuredInt stageNum = CSingleton< PlayerData >.Instance.Stage;

		if(CSingleton< PlayerData >.Instance.NewTuto < 7 || CSingleton< PlayerData >.Instance.Stage == 12)
			return;

		if(stageNum <= 501) // 1-0 스테이지
		{
			ObscuredInt ran2 = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(2,ran2, 1);
		}
		else if(stageNum <= 1001) // 1-1 스테이지
		{
			ObscuredInt ran2 = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(3,ran2,1);
		}
		else if(stageNum <= 1501) // 1-2 스테이지
		{
			ObscuredInt ran2 = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(4,ran2,1);
		}
		else // 1-3-9 + (1됨)
		{
			ObscuredInt ran2 = 5;
			CSingleton<PlayerData>.Instance.PlusIngre(5,ran2,1);
		}
		// The early return above also skips this sword refresh.
		Sword.Instance.setting ();
	}

	/// <summary>
	/// Rolls small random amounts of the current band's ingredients, always with third argument 0.
	/// Stages above 15000 are shifted down by 15000 first, and a shifted value above 29999 returns
	/// with nothing.
	/// </summary>
	public void IngredientCollect_Normal()
	{
		ObscuredInt stageNum = CSingleton< PlayerData >.Instance.Stage;

		if(CSingleton< PlayerData >.Instance.NewTuto < 7 || CSingleton< PlayerData >.Instance.Stage == 12)
			return;

		if(stageNum > 15000)
			stageNum -= 15000;
		if(stageNum > 29999)
			return;

		// These first three checks use < while the later ones use <=, so stage 500 falls into the
		// next band. Range(0,4) gives 0 to 3 and Range(0,2) gives 0 or 1, so a kill can grant
		// nothing.
		if(stageNum < 500) // 1-0 스테이지 ~500 스테이지까지 수집
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,4);
			ObscuredInt ran2 = UnityEngine.Random.Range(0,2);
			CSingleton<PlayerData>.Instance.PlusIngre(2,ran,0);
			CSingleton<PlayerData>.Instance.PlusIngre(1,ran2,0);
		}
		else if(stageNum < 1000) // 1-1 스테이지
		{
			// Each roll becomes 0 or 1. Below 75 of 100 gives 0, so 1 has a 25% chance, and below
			// 875 of 1000 gives 1 a 12.5% chance. Later bands add 94 of 100 (6%) and 97 of 100
			// (3%).
			ObscuredInt ran = UnityEngine.Random.Range(0,100);
			if(ran < 75)
				ran = 0;
			else
				ran = 1;

			ObscuredInt ran2 = UnityEngine.Random.Range(0,1000);
			if(ran2 < 875)
				ran2 = 0;
			else
				ran2 = 1;

			ObscuredInt ran3 = 0;
			ran3 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(2,ran,0);
			CSingleton<PlayerData>.Instance.PlusIngre(1,ran2,0);
			CSingleton<PlayerData>.Instance.PlusIngre(3,ran3,0);

		}
		else if(stageNum < 1500) // 1-2 스테이지
		{
			ObscuredInt ran = UnityEngine.Random.Range(0,100);
			if(ran < 94)
				ran = 0;
			else
				ran = 1;

			ObscuredInt ran2 = UnityEngine.Random.Range(0,1000);
			if(ran2 < 875)
				ran2 = 0;
			else
				ran2 = 1;

			ObscuredInt ran3 = UnityEngine.Random.Range(0,100);
			if(ran3 < 75)
				ran3 = 0;
			else
				ran3 = 1;

			ObscuredInt ran4 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(2,ran,0);
			CSingleton<PlayerData>.Instance.PlusIngre(1,ran2,0);
			CSingleton<PlayerData>.Instance.PlusIngre(3,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(4,ran4,0);
		}
		else if(stageNum <= 2000) // 1-3 스테이지
		{
			// Five ids drop in this band. The oldest have the rarest chances (3% and 6%), then
			// 12.5% and 25%, and the newest, id 5, gets 0 to 3.
			ObscuredInt ran = UnityEngine.Random.Range(0,100);
			if(ran < 97)
				ran = 0;
			else
				ran = 1;

			ObscuredInt ran2 = UnityEngine.Random.Range(0,100);
			if(ran2 < 94)
				ran2 = 0;
			else
				ran2 = 1;

			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;

			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;

			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(2,ran,0);
			CSingleton<PlayerData>.Instance.PlusIngre(1,ran2,0);
			CSingleton<PlayerData>.Instance.PlusIngre(3,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(4,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(5,ran5,0);
		}
		else if(stageNum <= 3000) // 2-0 스테이지
		{
			// From here each band drops three ids from the sequence 4, 5, 18 to 22, 27 to 31, 36
			// to 38, sliding one step per band. The oldest has a 12.5% chance of 1, the next 25%,
			// and the newest gets 0 to 3. For example, stage 4500 gives ids 18, 19 and 20.
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(4,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(5,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(18,ran5,0);
		}
		else if(stageNum <= 4000) // 2-1 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(5,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(18,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(19,ran5,0);
		}
		else if(stageNum <= 5000) // 2-2 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(18,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(19,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(20,ran5,0);
		}
		else if(stageNum <= 6000) // 2-3 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(19,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(20,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(21,ran5,0);
		}
		else if(stageNum <= 7000) // 3-0스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(20,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(21,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(22,ran5,0);
		}
		else if(stageNum <= 8000) // 3-1 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(21,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(22,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(27,ran5,0);
		}
		else if(stageNum <= 9000) // 3-2 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(22,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(27,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(28,ran5,0);
		}
		else if(stageNum <= 10000)// 3-3 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(27,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(28,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(29,ran5,0);
		}
		else if(stageNum <= 11000) // 4-0 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(28,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(29,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(30,ran5,0);
		}
		else if(stageNum <= 12000) // 4-1 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(29,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(30,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(31,ran5,0);
		}
		else if(stageNum <= 13000) // 4-2 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(30,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(31,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(36,ran5,0);
		}
		else if(stageNum <= 14000) //4-3 스테이지
		{
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(31,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(36,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(37,ran5,0);
		}
		else if(stageNum <= 15000) // 5-0 스테이지
		{
			// This is the last band. A shifted stage from 15001 to 29999 (original 30001 to 44999)
			// matches no band and grants nothing.
			ObscuredInt ran3 = UnityEngine.Random.Range(0,1000);
			if(ran3 < 875)
				ran3 = 0;
			else
				ran3 = 1;
			
			ObscuredInt ran4 = UnityEngine.Random.Range(0,100);
			if(ran4 < 75)
				ran4 = 0;
			else
				ran4 = 1;
			
			ObscuredInt ran5 = UnityEngine.Random.Range(0,4);
			CSingleton<PlayerData>.Instance.PlusIngre(36,ran3,0);
			CSingleton<PlayerData>.Instance.PlusIngre(37,ran4,0);
			CSingleton<PlayerData>.Instance.PlusIngre(38,ran5,0);
		}
	}
}
