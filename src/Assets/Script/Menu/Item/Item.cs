/*
 * Sells, grants and times buff items for the game menu: purchases spend Dia or Honor from the
 * PlayerData singleton and add item charges, catalysts, gold or magic powder, and using a charge
 * starts or lengthens a timed buff. Each buff is a coroutine that counts a float seconds field
 * down once per frame. It mirrors the remaining time into PlayerData, updates the icon fill and
 * time labels, and on expiry clears the field, the saved value and the icon. Starting and
 * extending share one rule: a nonzero saved time means a countdown is running, so seconds are
 * added to the field it reads; otherwise a new coroutine is started. OnEnable resumes countdowns
 * from the saved times, and DataSave copies the live timers back into PlayerData.
 */
#define ENABLE_LOG
using UnityEngine;
using System.Collections;
using Tapjoy;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;

public class Item : MonoBehaviour {
	
	/// <summary>
	/// Returns whichever Item last ran Awake; it is null until then, so callers must not use it
	/// earlier in the startup order.
	/// </summary>
	public static Item Instance{
		get{ 
			return instance;
		}
	}
	private static Item instance = null;
	/// <summary>
	/// Runs before OnEnable, so the timer helper, BGV and the cached ItemIcon component already
	/// exist when OnEnable starts the countdowns that use them.
	/// </summary>
	void Awake(){
		instance = this;
		itemtimer = new ItemTimer ();
		BGV = new BossGoldValue ();
		m_ItemIcon = ItemIcon.GetComponent<ItemIcon> ();
	}

	void OnEnable(){

		//--------------------아이템 타임 재설정
		item3Time = (ObscuredFloat)(float)(int)CSingleton<PlayerData>.Instance.Item3;
		if((float)item3Time != 0){ StartCoroutine (C_loop1 (item3Time));}

		item4Time = (ObscuredFloat)(float)(int)CSingleton<PlayerData>.Instance.Item4;
		if((float)item4Time != 0){ StartCoroutine (C_loop2 (item4Time));}

		item5Time = (ObscuredFloat)(float)(int)CSingleton<PlayerData>.Instance.Item5;
		if((float)item5Time != 0){ StartCoroutine (C_loop3 (item5Time));}

		item7Time = (ObscuredFloat)(float)(int)CSingleton<PlayerData>.Instance.Item7;
		if((float)item7Time != 0){ StartCoroutine (GameSpeedDouble (item7Time));}

		item10Time = (ObscuredFloat)(float)(int)CSingleton<PlayerData>.Instance.Item10;
		if((float)item10Time != 0){ StartCoroutine (C_loop8 (item10Time));}

		item11Time = (ObscuredFloat)(float)(int)CSingleton<PlayerData>.Instance.Item11;
		if((float)item11Time != 0){ StartCoroutine (C_loop9 (item11Time));}

		//패키지2~4 타이머세팅 C_Pack 추가.
		timepack2 = CSingleton<PlayerData>.Instance.Bufftime2;
		if((float)timepack2 != 0){ StartCoroutine (C_Pack2 (timepack2));}
		
		timepack3 = CSingleton<PlayerData>.Instance.Bufftime3;
		if((float)timepack3 != 0){ StartCoroutine (C_Pack3 (timepack3));}
		
		timepack4 = CSingleton<PlayerData>.Instance.Bufftime4;
		if((float)timepack4 != 0){ StartCoroutine (C_Pack4 (timepack4));}
		//------------------------아이템 타임 재설정 끝

		printItem1Value ();

		// StartCoroutine runs each countdown up to its first yield before returning, so the labels
		// already hold remaining-time text here. This call overwrites those labels with the
		// descriptions, and the coroutines write the time back on the next frame.
		SetBuffItemTimer ();
	}

	/// <summary>
	/// Fills the description labels with each buff's base minutes, scaled by its ability ratio. For
	/// example, ratio 0.2 gives 15 + 15 × 0.2 = 18. The (int) cast truncates, so ratio 0.1 gives
	/// 16.5, shown as 16. The letter keys with index 46 match the ones that UseItem4, UseItem2,
	/// UseItem5, UseItem3 and UseItem6 use to scale the real 900 or 1800 second durations.
	/// </summary>
	public void SetBuffItemTimer(){
		
		ObscuredFloat baseCnt = 15;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("W", 46));
		Label_Item [0].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_goldx2_comment"), (int)(float)baseCnt);

		baseCnt = 30;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("K", 46));
		Label_Item [1].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_autoskill_comment"), (int)(float)baseCnt);

		baseCnt = 15;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("A", 46));
		Label_Item [2].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_powerx2_comment"), (int)(float)baseCnt);
		
		baseCnt = 15;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("D", 46));
		Label_Item [7].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_ingrex2_comment"), (int)(float)baseCnt);

		baseCnt = 30;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("S", 46));
		Label_Item [8].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_autolvup_comment"), (int)(float)baseCnt);

		m_GameSpeedUpLabel.text = CSingleton<StringManager>.Instance.GetString ("str_game_speed_2");
	}

	string doubleO = "00";
	/// <summary>
	/// Splits a seconds value into an array that the countdowns display with index 2 first, then 0,
	/// then 1, in an hh:mm:ss layout.
	/// </summary>
	ItemTimer itemtimer;
	public BossGoldValue BGV;

	/// <summary>
	/// These hold the live remaining seconds for gold x2 (item3Time), auto skill (item4Time), power
	/// x2 (item5Time), game speed (item7Time), ingredient x2 (item10Time) and auto level-up
	/// (item11Time). The running coroutine re-reads the field each frame, so adding to it lengthens
	/// a buff already in progress.
	/// </summary>
	public ObscuredFloat item3Time = 0;
	public ObscuredFloat item4Time = 0;
	public ObscuredFloat item5Time = 0;
	public ObscuredFloat item7Time = 0;
	public ObscuredFloat item10Time = 0;
	public ObscuredFloat item11Time = 0;

	/// <summary>
	/// Only DataSave touches these. Its false branch reduces them by the elapsed seconds, and its
	/// true branch writes them into the ShopRaward fields of PlayerData.
	/// </summary>
	ObscuredFloat Shoptemp = 0;
	ObscuredFloat ShoptempHonor = 0;
	ObscuredFloat ShoptempItem = 0;

	/// <summary>
	/// These hold the remaining seconds of package buffs 2, 3 and 4, read and decremented by
	/// C_Pack2, C_Pack3 and C_Pack4.
	/// </summary>
	public ObscuredFloat timepack2 = 0;
	public ObscuredFloat timepack3 = 0;
	public ObscuredFloat timepack4 = 0;

	//게임 씬에서 실제 버프가 적용됐는지 여부
	public ObscuredBool m_GoldX2Flag = false;
	/// <summary>
	/// Only the countdown coroutines set these flags: true on each frame the timer advances, false
	/// while m_BangchiKingOpen is set and after expiry. Game speed and the packages have no flag.
	/// </summary>
	public ObscuredBool m_AutoSkillFlag = false;
	public ObscuredBool m_PowerX2Flag = false;
	public ObscuredBool m_Ingre2Flag = false;
	public ObscuredBool m_AutoLvUpFlag = false;

	/// <summary>
	/// With flag true, it copies every live timer into PlayerData. With flag false, it subtracts
	/// the seconds between PlayerData.SavedTime and the server time from the three shop values.
	/// </summary>
	public void DataSave(ObscuredBool flag){
		if (flag) {
			// The float-to-int casts truncate toward zero, so 12.7 is saved as 12 and a value of
			// -0.3 left at expiry is saved as 0.
			CSingleton<PlayerData>.Instance.Item3 = (ObscuredInt)(int)(float)item3Time;
			CSingleton<PlayerData>.Instance.Item4 = (ObscuredInt)(int)(float)item4Time;
			CSingleton<PlayerData>.Instance.Item5 = (ObscuredInt)(int)(float)item5Time;
			CSingleton<PlayerData>.Instance.Item7 = (ObscuredInt)(int)(float)item7Time;
			CSingleton<PlayerData>.Instance.Item10 = (ObscuredInt)(int)(float)item10Time;
			CSingleton<PlayerData>.Instance.Item11 = (ObscuredInt)(int)(float)item11Time;
			CSingleton<PlayerData>.Instance.ShopRaward = (ObscuredInt)(int)(float)Shoptemp;
			CSingleton<PlayerData>.Instance.ShopRaward2 = (ObscuredInt)(int)(float)ShoptempHonor;
			CSingleton<PlayerData>.Instance.ShopReward3 = (ObscuredInt)(int)(float)ShoptempItem;

			CSingleton<PlayerData>.Instance.Bufftime2 = timepack2;
			CSingleton<PlayerData>.Instance.Bufftime3 = timepack3;
			CSingleton<PlayerData>.Instance.Bufftime4 = timepack4;
		}

		else{
			// As an example, SavedTime 1000 and server time 1300 give difftime 300, and each shop
			// value drops by 300. No clamp is applied, so a value can fall below zero.
			ObscuredInt SaveTimeTemp = CSingleton<PlayerData>.Instance.SavedTime;
			ObscuredInt Timetemp = CSingleton<ServerSource> .Instance.GetIntTime ();
			ObscuredInt difftime = (ObscuredInt)((int)Timetemp - (int)SaveTimeTemp);

			Shoptemp -= (int)difftime;
			ShoptempHonor -= (int)difftime;
			ShoptempItem -= (int)difftime;
		}
	}

	/// <summary>
	/// Shows the single timer label for the tapped icon and records its id (1 here) in DataManager.
	/// Tapping the same icon again returns early. Ids 1 to 9 map to LeftTime indices 0 to 8.
	/// </summary>
	public void Click_BuffImg1(){
		if (CSingleton<DataManager>.Instance.m_ItemIconClicked == 1)
			return;
		// Every LeftTime label is hidden first, so only one stays visible after the call.
		for (ObscuredInt i = 0; i < LeftTime.Length; i++) {
			LeftTime [i].gameObject.SetActive (false);
		}
		CSingleton<DataManager>.Instance.m_ItemIconClicked = 1;
		// LeftTime[0] is the label that C_Pack2 writes; ids 2 to 6 below reveal the labels of
		// C_loop2, C_loop3, C_loop1, C_loop8 and C_loop9.
		LeftTime [0].gameObject.SetActive (true);

	}

	public void Click_BuffImg2(){
		if (CSingleton<DataManager>.Instance.m_ItemIconClicked == 2)
			return;
		for (ObscuredInt i = 0; i < LeftTime.Length; i++) {
			LeftTime [i].gameObject.SetActive (false);
		}
		CSingleton<DataManager>.Instance.m_ItemIconClicked = 2;
		LeftTime [1].gameObject.SetActive (true);
	}

	public void Click_BuffImg3(){
		if (CSingleton<DataManager>.Instance.m_ItemIconClicked == 3)
			return;
		for (ObscuredInt i = 0; i < LeftTime.Length; i++) {
			LeftTime [i].gameObject.SetActive (false);
		}
		CSingleton<DataManager>.Instance.m_ItemIconClicked = 3;
		LeftTime [2].gameObject.SetActive (true);
	}

	public void Click_BuffImg4(){
		if (CSingleton<DataManager>.Instance.m_ItemIconClicked == 4)
			return;
		for (ObscuredInt i = 0; i < LeftTime.Length; i++) {
			LeftTime [i].gameObject.SetActive (false);
		}
		CSingleton<DataManager>.Instance.m_ItemIconClicked = 4;
		LeftTime [3].gameObject.SetActive (true);
	}

	public void Click_BuffImg5(){
		if (CSingleton<DataManager>.Instance.m_ItemIconClicked == 5)
			return;
		for (ObscuredInt i = 0; i < LeftTime.Length; i++) {
			LeftTime [i].gameObject.SetActive (false);
		}
		CSingleton<DataManager>.Instance.m_ItemIconClicked = 5;
		LeftTime [4].gameObject.SetActive (true);
	}

	public void Click_BuffImg6(){
		if (CSingleton<DataManager>.Instance.m_ItemIconClicked == 6)
			return;
		for (ObscuredInt i = 0; i < LeftTime.Length; i++) {
			LeftTime [i].gameObject.SetActive (false);
		}
		CSingleton<DataManager>.Instance.m_ItemIconClicked = 6;
		LeftTime [5].gameObject.SetActive (true);
	}

	/// <summary>
	/// Id 7 reveals LeftTime[6], which C_Pack3 writes.
	/// </summary>
	public void Click_Pack2(){
		if (CSingleton<DataManager>.Instance.m_ItemIconClicked == 7)
			return;
		for (ObscuredInt i = 0; i < LeftTime.Length; i++) {
			LeftTime [i].gameObject.SetActive (false);
		}
		CSingleton<DataManager>.Instance.m_ItemIconClicked = 7;
		LeftTime [6].gameObject.SetActive (true);
	}

	/// <summary>
	/// Id 8 reveals LeftTime[7], which C_Pack4 writes.
	/// </summary>
	public void Click_Pack3(){
		if (CSingleton<DataManager>.Instance.m_ItemIconClicked == 8)
			return;
		for (ObscuredInt i = 0; i < LeftTime.Length; i++) {
			LeftTime [i].gameObject.SetActive (false);
		}
		CSingleton<DataManager>.Instance.m_ItemIconClicked = 8;
		LeftTime [7].gameObject.SetActive (true);
	}

	/// <summary>
	/// Id 9 reveals LeftTime[8], which GameSpeedDouble writes.
	/// </summary>
	public void Click_SppedUp(){
		if (CSingleton<DataManager>.Instance.m_ItemIconClicked == 9)
			return;
		for (ObscuredInt i = 0; i < LeftTime.Length; i++) {
			LeftTime [i].gameObject.SetActive (false);
		}
		CSingleton<DataManager>.Instance.m_ItemIconClicked = 9;
		LeftTime [8].gameObject.SetActive (true);
	}

	public void printItem1Value(){
		ABCPrint print = new ABCPrint ();
		// Shows the gold amount that Item1 would grant, formatted by ABCPrint, followed by the
		// localized suffix. OnEnable calls it so the label matches the current BGV value.
		Item1Value.text =  (string)print.Calcul(BGV.BuyGold())+ CSingleton<StringManager>.Instance.GetString ("str_get_gold");
	}

	/// <summary>
	/// Spends 100 Dia and grants BGV.BuyGold() gold at once, with no stored charge. Unlike most
	/// purchases here, the sound plays only when the purchase goes through.
	/// </summary>
	public void Item1(){
		if(CSingleton<PlayerData>.Instance.Dia < 100){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			SoundGM.Instance.CallSound_3();
			
			CSingleton<PlayerData>.Instance.SetDia (-100);
			CSingleton<PlayerData>.Instance.SetGold(BGV.BuyGold());
		}
	}

	/// <summary>
	/// Spends 300 Dia for one ItemCnt1 charge, which UseItem1 consumes.
	/// </summary>
	public void Item2(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 300){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia (-300);			
			CSingleton<PlayerData>.Instance.ItemCnt1 += 1;

			PrintItem_1 ();
		}
	}

	/// <summary>
	/// Consumes one ItemCnt1 charge to hit the current enemy with the fixed arguments shown. It
	/// also runs the pooled effect and a camera shake.
	/// </summary>
	public void UseItem1(){

		// Both guards run before the charge is taken, so nothing is spent when no enemy is alive
		// or no charge is left.
		if (!Enemy.Instance.EnemyLive) {
			return;
		}

		if (CSingleton<PlayerData>.Instance.ItemCnt1 <= 0) {
			return;
		}

		Enemy.Instance.EnemyHit (-111, false, false,false);
		
		MemoryPool.Instance.CallItemDestroy();

		CameraShake.Instance.StartC_Shake();

		CSingleton<PlayerData>.Instance.ItemCnt1 -= 1;

		PrintItem_1 ();
		DataSave (true);
	}

	/// <summary>
	/// Spends 100 Dia for one ItemCnt4 charge, the gold x2 item that UseItem4 consumes.
	/// </summary>
	public void Item3(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 100){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia(-100);
			CSingleton<PlayerData>.Instance.ItemCnt4 += 1;
			
			PrintItem_4 ();
		}
	}

	/// <summary>
	/// Consumes one ItemCnt4 charge for a gold x2 buff of 900 seconds scaled by ability W/46. For
	/// example, ratio 0.2 gives 900 + 180 = 1080 seconds.
	/// </summary>
	public void UseItem4(){
		
		ObscuredFloat waitTime = 900;
		waitTime = waitTime + (waitTime * CSingleton<AccAbility>.Instance.Get_Ability ("W", 46));

		if (CSingleton<PlayerData>.Instance.ItemCnt4 <= 0) {
			return;
		}

		// The test reads the saved whole-second value, not item3Time, and that value reads 0 once
		// less than one second remains.
		if (CSingleton<PlayerData>.Instance.Item3 != 0) {
			item3Time = item3Time + waitTime;
		}

		else {
			// Starting the coroutine sets item3Time and PlayerData.Item3 right away, before the
			// charge is taken below.
			StartCoroutine (C_loop1(waitTime));
		}
		MemoryPool.Instance.CallItemEffect();

		CSingleton<PlayerData>.Instance.ItemCnt4 -= 1;

		PrintItem_4 ();
		
		DataSave (true);
	}

	/// <summary>
	/// Spends 100 Dia for one ItemCnt2 charge, the auto-skill item that UseItem2 consumes, then
	/// saves the timers.
	/// </summary>
	public void Item4(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 100){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia (-100);

			CSingleton<PlayerData>.Instance.ItemCnt2 += 1;
			
			PrintItem_2 ();
			
			DataSave (true);
		}
	}

	/// <summary>
	/// Consumes one ItemCnt2 charge for an auto-skill buff of 1800 seconds scaled by ability K/46.
	/// </summary>
	public void UseItem2(){

		ObscuredFloat waitTime = 1800;
		waitTime = waitTime + (waitTime * CSingleton<AccAbility>.Instance.Get_Ability ("K", 46));

		if (CSingleton<PlayerData>.Instance.ItemCnt2 <= 0) {
			return;
		}

		if (CSingleton<PlayerData>.Instance.Item4 != 0) {
			item4Time = item4Time + waitTime;
		}
		
		else {
			// Only a fresh start fires all five heroes' skills at once; extending a running buff
			// adds time without triggering them.
			Enemy.Instance.knight.BTN_SkillAttack ();
			Enemy.Instance.assassin.BTN_SkillAttack ();
			Enemy.Instance.archer.BTN_SkillAttack ();
			Enemy.Instance.wizard.BTN_SkillAttack ();
			Enemy.Instance.doctor.BTN_SkillAttack ();
			
			StartCoroutine (C_loop2 (waitTime));
			
		}
		MemoryPool.Instance.CallItemEffect();

		CSingleton<PlayerData>.Instance.ItemCnt2 -= 1;
		
		PrintItem_2 ();
		
		DataSave (true);
	}

	/// <summary>
	/// Spends 100 Dia for one ItemCnt5 charge, the ingredient x2 item that UseItem3 consumes.
	/// </summary>
	public void Item13_IngreX2(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 100){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia (-100);
			CSingleton<PlayerData>.Instance.ItemCnt5 += 1;
			
			PrintItem_5 ();
			
			DataSave (true);
		}
	}

	/// <summary>
	/// Consumes one ItemCnt5 charge for an ingredient x2 buff of 900 seconds scaled by ability
	/// D/46, tracked in item10Time by C_loop8.
	/// </summary>
	public void UseItem3(){


		ObscuredFloat waitTime = 900;
		waitTime = waitTime + (waitTime * CSingleton<AccAbility>.Instance.Get_Ability ("D", 46));

		if (CSingleton<PlayerData>.Instance.ItemCnt5 <= 0) {
			return;
		}

		if (CSingleton<PlayerData>.Instance.Item10 != 0) {
			item10Time = item10Time + waitTime;
		}
		
		else {
			StartCoroutine (C_loop8(waitTime));
		}
		MemoryPool.Instance.CallItemEffect();

		CSingleton<PlayerData>.Instance.ItemCnt5 -= 1;
		
		PrintItem_5 ();
		
		DataSave (true);
	}
	
	/// <summary>
	/// Grants gold x2 for the given seconds without spending a charge, using the same
	/// extend-or-start rule as UseItem4.
	/// </summary>
	public void Itemx2_gold(ObscuredFloat second){
		
		if (CSingleton<PlayerData>.Instance.Item3 != 0) {
			item3Time = item3Time + second;
		}
		
		else {
			StartCoroutine (C_loop1(second));
		}
		MemoryPool.Instance.CallItemEffect();

		DataSave (true);
	}
	
	/// <summary>
	/// Grants auto skill for the given seconds without a charge. As in UseItem2, only a fresh start
	/// fires the hero skills at once.
	/// </summary>
	public void Item_AutoSkill(ObscuredFloat second){
		
		if (CSingleton<PlayerData>.Instance.Item4 != 0) {
			item4Time = item4Time + second;
		}
		
		else {
			Enemy.Instance.knight.BTN_SkillAttack ();
			Enemy.Instance.assassin.BTN_SkillAttack ();
			Enemy.Instance.archer.BTN_SkillAttack ();
			Enemy.Instance.wizard.BTN_SkillAttack ();
			Enemy.Instance.doctor.BTN_SkillAttack ();
			
			StartCoroutine (C_loop2 (second));
			
		}
		MemoryPool.Instance.CallItemEffect();

		DataSave (true);
	}
	
	/// <summary>
	/// Grants ingredient x2 without a charge. PrintItem_5 only redraws the unchanged count.
	/// </summary>
	public void Itemx2_ingredient(ObscuredFloat second){
		
		if (CSingleton<PlayerData>.Instance.Item10 != 0) {
			item10Time = item10Time + second;
		}
		
		else {
			StartCoroutine (C_loop8(second));
		}
		MemoryPool.Instance.CallItemEffect();
		PrintItem_5 ();
		
		DataSave (true);
	}
	
	/// <summary>
	/// Grants power x2 without a charge. StartCoroutine runs C_loop3 to its first yield, so Item5,
	/// item5Time and the flag are already set when the two Enemy calls run. C_loop3 makes the same
	/// calls again at expiry.
	/// </summary>
	public void Itemx2_power(ObscuredFloat second){
		
		if (CSingleton<PlayerData>.Instance.Item5 != 0) {
			item5Time = item5Time + second;
		}
		
		else {
			StartCoroutine (C_loop3 (second));
			//2배 적용
			Enemy.Instance.AllInitPower2();
			Enemy.Instance.AllInitHealth2();
		}
		MemoryPool.Instance.CallItemEffect();
		PrintItem_3 ();
		DataSave (true);
	}
	
	/// <summary>
	/// Grants auto level-up without a charge, using the same extend-or-start rule as UseItem6.
	/// </summary>
	public void Item_AutoLvUp(ObscuredFloat second){

		if (CSingleton<PlayerData>.Instance.Item11 != 0) {
			item11Time = item11Time + second;
		}
		
		else {
			StartCoroutine (C_loop9 (second));
		}
		MemoryPool.Instance.CallItemEffect();
		PrintItem_6 ();
		DataSave (true);
	}

	/// <summary>
	/// Spends 100 Dia for one ItemCnt3 charge, the power x2 item that UseItem5 consumes.
	/// </summary>
	public void Item5_PowerX2(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 100){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia (-100);
			CSingleton<PlayerData>.Instance.ItemCnt3 += 1;
			
			PrintItem_3 ();
			
			DataSave (true);
		}
	}

	/// <summary>
	/// Consumes one ItemCnt3 charge for a power x2 buff of 900 seconds scaled by ability A/46. As
	/// in Itemx2_power, only a fresh start calls the Enemy recalculation.
	/// </summary>
	public void UseItem5(){

		ObscuredFloat waitTime = 900;
		waitTime = waitTime + (waitTime * CSingleton<AccAbility>.Instance.Get_Ability ("A", 46));

		if (CSingleton<PlayerData>.Instance.ItemCnt3 <= 0) {
			return;
		}

		if (CSingleton<PlayerData>.Instance.Item5 != 0) {
			item5Time = item5Time + waitTime;
		}
		
		else {
			StartCoroutine (C_loop3 (waitTime));
			//2배 적용
			Enemy.Instance.AllInitPower2();
			Enemy.Instance.AllInitHealth2();
		}
		MemoryPool.Instance.CallItemEffect();

		CSingleton<PlayerData>.Instance.ItemCnt3 -= 1;
		
		PrintItem_3 ();
		
		DataSave (true);
	}

	/// <summary>
	/// Spends 50 Dia for one low catalyst and stores the new count in ObscuredPrefs under the key
	/// built from "Catalyst_1". The three methods below use 100 Dia, 300 Dia and 100 Honor.
	/// </summary>
	public void Item10_Catal_1(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 50){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia (-50);			
			CSingleton<PlayerData>.Instance.m_Catal[0]++;
			
			ObscuredString key = CSingleton<StringManager>.Instance.Concat(new string[] {"Catalyst_1"});
			ObscuredPrefs.SetInt (key, CSingleton<PlayerData>.Instance.m_Catal[0]);
			PrintCatal_1 ();
		}
	}

	public void Item11_Catal_2(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 100){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia (-100);			
			CSingleton<PlayerData>.Instance.m_Catal[1]++;

			ObscuredString key = CSingleton<StringManager>.Instance.Concat(new string[] {"Catalyst_2"});
			ObscuredPrefs.SetInt (key, CSingleton<PlayerData>.Instance.m_Catal[1]);
			PrintCatal_2 ();
		}
	}

	public void Item12_Catal_3(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 300){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia (-300);			
			CSingleton<PlayerData>.Instance.m_Catal[2]++;

			ObscuredString key = CSingleton<StringManager>.Instance.Concat(new string[] {"Catalyst_3"});
			ObscuredPrefs.SetInt (key, CSingleton<PlayerData>.Instance.m_Catal[2]);
			PrintCatal_3 ();
		}
	}

	/// <summary>
	/// Pays in Honor instead of Dia: it subtracts directly from PlayerData.Honor and shows the
	/// Notice panel when Honor is short.
	/// </summary>
	public void Item12_Catal_4(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Honor < 100){
			Notice.Instance.NohonorOpen();
		}
		else{
			CSingleton<PlayerData>.Instance.Honor -= 100;			
			CSingleton<PlayerData>.Instance.m_Catal[3]++;

			ObscuredString key = CSingleton<StringManager>.Instance.Concat(new string[] {"Catalyst_4"});
			ObscuredPrefs.SetInt (key, CSingleton<PlayerData>.Instance.m_Catal[3]);
			PrintCatal_4 ();
		}
	}

	/// <summary>
	/// Shows the same amount that Item_magicPowder grants: 1000 plus the ceiling of 1000 times the
	/// K/47 ratio. For example, ratio 0.1235 gives 123.5, rounded up to 124, for a total of 1124.
	/// </summary>
	public void SetPowderCnt(){
		ObscuredInt magicPowderCnt = 1000;
		ObscuredFloat plusAbilityRatio = magicPowderCnt * CSingleton<AccAbility>.Instance.Get_Ability ("K", 47);
		magicPowderCnt += Mathf.CeilToInt (plusAbilityRatio);
		m_PowderCntLabel.text = CSingleton<StringManager>.Instance.AddComma (magicPowderCnt);
	}

	/// <summary>
	/// Spends 100 Dia and adds the computed powder to PlayerData.MagicPowder straight away.
	/// </summary>
	public void Item_magicPowder(){
		if(CSingleton<PlayerData>.Instance.Dia < 100){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			SoundGM.Instance.CallSound_3();
			CSingleton<PlayerData>.Instance.SetDia (-100);
			ObscuredInt _magicPowder = 1000; 
			ObscuredFloat plusAbilityRatio = _magicPowder * CSingleton<AccAbility>.Instance.Get_Ability ("K", 47);
			_magicPowder += Mathf.CeilToInt (plusAbilityRatio);
			CSingleton<PlayerData>.Instance.MagicPowder += _magicPowder;
		}
	}

	/// <summary>
	/// Spends 100 Dia for one ItemCnt6 charge, the auto level-up item that UseItem6 consumes; this
	/// overload takes no argument.
	/// </summary>
	public void Item_AutoLvUp(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 100){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia (-100);			
			CSingleton<PlayerData>.Instance.ItemCnt6 += 1;
			PrintItem_6 ();
		}
	}

	/// <summary>
	/// Consumes one ItemCnt6 charge for a 1800-second auto level-up buff scaled by ability S/46.
	/// Unlike the other Use methods, it checks the count before computing the duration; the outcome
	/// is the same.
	/// </summary>
	public void UseItem6(){
		
		if (CSingleton<PlayerData>.Instance.ItemCnt6 <= 0) {
			return;
		}

		ObscuredFloat waitTime = 1800;
		waitTime = waitTime + (waitTime * CSingleton<AccAbility>.Instance.Get_Ability ("S", 46));

		if (CSingleton<PlayerData>.Instance.Item11 != 0) {
			item11Time = item11Time + waitTime;
		}
		
		else {
			StartCoroutine (C_loop9 (waitTime));
		}
		MemoryPool.Instance.CallItemEffect();
	
		CSingleton<PlayerData>.Instance.ItemCnt6 -= 1;
		
		PrintItem_6 ();
		
		DataSave (true);
	}

	/// <summary>
	/// Spends 200 Dia for one ItemCnt7 game-speed charge.
	/// </summary>
	public void BuyGameSpeedUp(){
		SoundGM.Instance.CallSound_3();
		if(CSingleton<PlayerData>.Instance.Dia < 200){
			Menu.Instance.Btn_Nodia_On();
		}
		else{
			CSingleton<PlayerData>.Instance.SetDia (-200);			
			CSingleton<PlayerData>.Instance.ItemCnt7 += 1;
			PrintItem_7 ();
		}
	}

	/// <summary>
	/// Game speed uses a flat 1800 seconds with no ability scaling.
	/// </summary>
	public void UsesGameSpeedUp(){
		if (CSingleton<PlayerData>.Instance.ItemCnt7 <= 0) {
			return;
		}
		ObscuredFloat waitTime = 1800;
		PlusGameSpeed (waitTime, true);
	}

	/// <summary>
	/// Unlike the other buffs, this tests Item7 with &gt; 0. When useItem is false, callers can add
	/// time without spending a charge or saving the timers.
	/// </summary>
	public void PlusGameSpeed(ObscuredFloat time,ObscuredBool useItem){
		if (CSingleton<PlayerData>.Instance.Item7 > 0) {
			item7Time = item7Time + time;
		}else {
			StartCoroutine (GameSpeedDouble (time));
		}

		if (useItem) {
			MemoryPool.Instance.CallItemEffect();
		
			CSingleton<PlayerData>.Instance.ItemCnt7 -= 1;
			PrintItem_7 ();
			DataSave (true);
		}
	}

	/// <summary>
	/// Redraws all seven charge counters and their lock overlays.
	/// </summary>
	public void PrintAllItem(){
		PrintItem_1 ();
		PrintItem_2 ();
		PrintItem_3 ();
		PrintItem_4 ();
		PrintItem_5 ();
		PrintItem_6 ();
		PrintItem_7 ();
	}

	/// <summary>
	/// Writes the count through the localized "str_item_count" format and shows the LockUse overlay
	/// whenever the count is zero or below. PrintItem_2 to PrintItem_7 do the same for ItemCnt2 to
	/// ItemCnt7 at indices 1 to 6.
	/// </summary>
	public void PrintItem_1(){
		Label_Item_Cnt [0].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.ItemCnt1);
		if (CSingleton<PlayerData>.Instance.ItemCnt1 <= 0) {
			LockUse [0].SetActive (true);
		} else {
			LockUse [0].SetActive (false);
		}
	}

	public void PrintItem_2(){
		Label_Item_Cnt [1].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.ItemCnt2);
		if (CSingleton<PlayerData>.Instance.ItemCnt2 <= 0) {
			LockUse [1].SetActive (true);
		} else {
			LockUse [1].SetActive (false);
		}
	}

	public void PrintItem_3(){
		Label_Item_Cnt [2].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.ItemCnt3);
		if (CSingleton<PlayerData>.Instance.ItemCnt3 <= 0) {
			LockUse [2].SetActive (true);
		} else {
			LockUse [2].SetActive (false);
		}
	}

	public void PrintItem_4(){
		Label_Item_Cnt [3].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.ItemCnt4);
		if (CSingleton<PlayerData>.Instance.ItemCnt4 <= 0) {
			LockUse [3].SetActive (true);
		} else {
			LockUse [3].SetActive (false);
		}
	}

	public void PrintItem_5(){
		Label_Item_Cnt [4].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.ItemCnt5);
		if (CSingleton<PlayerData>.Instance.ItemCnt5 <= 0) {
			LockUse [4].SetActive (true);
		} else {
			LockUse [4].SetActive (false);
		}
	}

	public void PrintItem_6(){
		Label_Item_Cnt [5].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.ItemCnt6);
		if (CSingleton<PlayerData>.Instance.ItemCnt6 <= 0) {
			LockUse [5].SetActive (true);
		} else {
			LockUse [5].SetActive (false);
		}
	}

	public void PrintItem_7(){
		Label_Item_Cnt [6].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.ItemCnt7);
		if (CSingleton<PlayerData>.Instance.ItemCnt7 <= 0) {
			LockUse [6].SetActive (true);
		} else {
			LockUse [6].SetActive (false);
		}
	}

	/// <summary>
	/// Besides the count, it shows the low catalyst's percentage: 10 plus the ceiling of the A/47
	/// ratio times 100. For example, ratio 0.051 gives 5.1, rounded up to 6, so the label shows 16.
	/// </summary>
	public void PrintCatal_1(){
		Label_Catal_Cnt [0].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.m_Catal[0]);
		ObscuredInt temp = 10;
		temp = temp + Mathf.CeilToInt (CSingleton<AccAbility>.Instance.Get_Ability ("A", 47) * 100);
		m_LowCatalComment.text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_catal_commnet"), temp);
	}

	/// <summary>
	/// The middle catalyst's percentage starts at 30 and adds the W/47 ratio.
	/// </summary>
	public void PrintCatal_2(){
		Label_Catal_Cnt [1].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.m_Catal[1]);
		ObscuredInt temp = 30;
		temp = temp + Mathf.CeilToInt (CSingleton<AccAbility>.Instance.Get_Ability ("W", 47) * 100);
		m_MiddleCatalComment.text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_catal_commnet"), temp);
	}

	/// <summary>
	/// The high catalyst's percentage starts at 50 and adds the D/47 ratio.
	/// </summary>
	public void PrintCatal_3(){
		Label_Catal_Cnt [2].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.m_Catal[2]);
		ObscuredInt temp = 50;
		temp = temp + Mathf.CeilToInt (CSingleton<AccAbility>.Instance.Get_Ability ("D", 47) * 100);
		m_HighCatalComment.text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_catal_commnet"), temp);
	}

	/// <summary>
	/// The Honor catalyst has no percentage comment, only its count.
	/// </summary>
	public void PrintCatal_4(){
		Label_Catal_Cnt [3].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_item_count"),CSingleton<PlayerData>.Instance.m_Catal[3]);
	}
		
	//아이템1
	IEnumerator C_loop1(ObscuredFloat time){
		// Assigning here replaces any pending remainder. The value is saved at once, so a use in
		// the same frame already sees Item3 as nonzero and extends instead of starting a second
		// loop.
		item3Time = time;
		CSingleton<PlayerData>.Instance.Item3 = (ObscuredInt)(int)(float)item3Time;
		// The two-element placeholder is never indexed; every read of value[2] follows the
		// reassignment from itemtimer.
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		IIconGX2.transform.parent.gameObject.SetActive(true);
		
		Label_Item[0].gameObject.SetActive (true); 
		m_ItemIcon.Setting ();
		// The loop keeps running while the time is at or above zero, so it ends on the first frame
		// after the time goes negative. Each pass yields once, so there is one pass per frame.
		while ((float)item3Time >= 0) {
			// While m_BangchiKingOpen is set, the timer does not advance and the flag is false.
			// The labels still redraw with the frozen value.
			if (CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
				m_GoldX2Flag = false;
			} else {
				// Time.unscaledDeltaTime is independent of Time.timeScale, so the countdown
				// follows real time.
				item3Time -= Time.unscaledDeltaTime;
				CSingleton<PlayerData>.Instance.Item3 = (ObscuredInt)(int)(float)item3Time;
				m_GoldX2Flag = true;
			}
			value = itemtimer.itemtimer (item3Time);
			// The divisor is the 900-second base, so a bonus or an extension pushes the ratio
			// above 1; for example, 1080 / 900 = 1.2.
			IIconGX2.fillAmount = (float)item3Time / (900);

			// The hour format is used only when the hour part is nonzero; otherwise the minute
			// format shows minutes and seconds.
			if ((int)value [2] != 0) {
				Label_Item [0].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_hour"),CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			} else {
				Label_Item [0].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_minute"),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			}

			// LeftTime[3] always shows hours:minutes:seconds with two-digit fields, shown when
			// icon id 4 is tapped.
			LeftTime [3].text = CSingleton<StringManager>.Instance.Concat (new string[] {CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2)});
			yield return null;
		}

		// On expiry, the field, the flag and the saved value are cleared, the description from
		// SetBuffItemTimer is restored, and the icon is hidden. Setting lets ItemIcon re-lay out
		// its icons after the change.
		item3Time = 0;
		m_GoldX2Flag = false;
		CSingleton<PlayerData>.Instance.Item3 = 0;
		ObscuredFloat baseCnt = 15;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("W", 46));
		Label_Item [0].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_goldx2_comment"), (int)(float)baseCnt);
		
		IIconGX2.transform.parent.gameObject.SetActive(false);
		m_ItemIcon.Setting ();
	}
	
	//아이템2
	IEnumerator C_loop2(ObscuredFloat time){
		// This countdown is the same as the gold one, for auto skill: fill over 1800 seconds,
		// Label_Item[1] and LeftTime[1].
		item4Time = time;
		CSingleton<PlayerData>.Instance.Item4 = (ObscuredInt)(int)(float)item4Time;
		ObscuredInt[] value = new ObscuredInt[]{0,0};

		Label_Item [1].gameObject.SetActive (true);
		IIconAuto.transform.parent.gameObject.SetActive(true);
		m_ItemIcon.Setting ();

		while ((float)item4Time >= 0) {
			if (CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
				m_AutoSkillFlag = false;				
			} else {
				item4Time -= Time.unscaledDeltaTime;
				CSingleton<PlayerData>.Instance.Item4 = (ObscuredInt)(int)(float)item4Time;
				m_AutoSkillFlag = true;
			}
			value = itemtimer.itemtimer (item4Time);
			IIconAuto.fillAmount = (float)item4Time / (1800);

			if ((int)value [2] != 0) {
				Label_Item [1].text =   string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_hour"),CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			} else {
				Label_Item [1].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_minute"),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			}
			LeftTime [1].text = CSingleton<StringManager>.Instance.Concat (new string[] {CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2)});
			yield return null;
		}
		
		m_AutoSkillFlag = false;
		item4Time = 0;
		CSingleton<PlayerData>.Instance.Item4 = 0;
		ObscuredFloat baseCnt = 30;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("K", 46));
		Label_Item [1].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_autoskill_comment"), (int)(float)baseCnt);
		
		IIconAuto.transform.parent.gameObject.SetActive(false);
		m_ItemIcon.Setting ();
	}
	
	//아이템3
	IEnumerator C_loop3(ObscuredFloat time){
		// This countdown is the same as the gold one, for power x2: fill over 900 seconds,
		// Label_Item[2] and LeftTime[2].
		item5Time = time;
		CSingleton<PlayerData>.Instance.Item5 = (ObscuredInt)(int)(float)item5Time;
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		IIconPU.transform.parent.gameObject.SetActive(true);
		
		Label_Item [2].gameObject.SetActive (true);
		m_ItemIcon.Setting ();
		while ((float)item5Time >= 0) {
			if (CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
				m_PowerX2Flag = false;				
			} else {
				item5Time -= Time.unscaledDeltaTime;
				CSingleton<PlayerData>.Instance.Item5 = (ObscuredInt)(int)(float)item5Time;
				m_PowerX2Flag = true;
			}
			value = itemtimer.itemtimer (item5Time);
			IIconPU.fillAmount = (float)item5Time / 900;

			if ((int)value [2] != 0) {
				Label_Item [2].text = string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_hour"),CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			} else {
				Label_Item [2].text = string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_minute"),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			}

			LeftTime [2].text =CSingleton<StringManager>.Instance.Concat (new string[] {CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2)});
			yield return null;
		}

		m_PowerX2Flag = false;
		item5Time = 0;
		CSingleton<PlayerData>.Instance.Item5 = 0;
		// The Enemy recalculation runs after Item5 and the flag are cleared, so it runs once the
		// buff is off, matching the call made at start.
		Enemy.Instance.AllInitPower2 ();
		Enemy.Instance.AllInitHealth2 ();
		ObscuredFloat baseCnt = 15;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("A", 46));
		Label_Item [2].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_powerx2_comment"), (int)(float)baseCnt);
		
		IIconPU.transform.parent.gameObject.SetActive(false);
		m_ItemIcon.Setting ();
	}

	/// <summary>
	/// This countdown is the same as the gold one, for ingredient x2: fill over 900 seconds,
	/// Label_Item[7] and LeftTime[4].
	/// </summary>
	IEnumerator C_loop8(ObscuredFloat time){
		item10Time = time;
		CSingleton<PlayerData>.Instance.Item10 = (ObscuredInt)(int)(float)item10Time;
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		
		Label_Item [7].gameObject.SetActive (true); 
		IIconIX2.transform.parent.gameObject.SetActive(true);
		m_ItemIcon.Setting ();
		while ((float)item10Time >= 0) {
			if (CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
				m_Ingre2Flag = false;				
			} else {
				item10Time -= Time.unscaledDeltaTime;
				CSingleton<PlayerData>.Instance.Item10 = (ObscuredInt)(int)(float)item10Time;
				m_Ingre2Flag = true;
			}
			value = itemtimer.itemtimer (item10Time);
			IIconIX2.fillAmount = (float)item10Time / 900;

			if ((int)value [2] != 0) {
				Label_Item [7].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_hour"),CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			} else {
				Label_Item [7].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_minute"),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			}
			LeftTime [4].text = CSingleton<StringManager>.Instance.Concat (new string[] {CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2)});
			yield return null;
		}
		
		m_Ingre2Flag = false;
		item10Time = 0;
		CSingleton<PlayerData>.Instance.Item10 = 0;
		ObscuredFloat baseCnt = 15;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("D", 46));
		Label_Item [7].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_ingrex2_comment"), (int)(float)baseCnt);
		
		IIconIX2.transform.parent.gameObject.SetActive(false);
		m_ItemIcon.Setting ();
	}

	/// <summary>
	/// This countdown is the same as the gold one, for auto level-up: fill over 1800 seconds,
	/// Label_Item[8] and LeftTime[5].
	/// </summary>
	IEnumerator C_loop9(ObscuredFloat time){
		item11Time = time;
		CSingleton<PlayerData>.Instance.Item11 = (ObscuredInt)(int)(float)item11Time;
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		
		Label_Item [8].gameObject.SetActive (true);
		IIconLvUp.transform.parent.gameObject.SetActive(true);
		m_ItemIcon.Setting ();
		while ((float)item11Time >= 0) {
			if (CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
				m_AutoLvUpFlag = false;				
			} else {
				item11Time -= Time.unscaledDeltaTime;
				CSingleton<PlayerData>.Instance.Item11 = (ObscuredInt)(int)(float)item11Time;
				m_AutoLvUpFlag = true;
			}
			value = itemtimer.itemtimer (item11Time);
			IIconLvUp.fillAmount = (float)item11Time / 1800;

			if ((int)value [2] != 0) {
				Label_Item [8].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_hour"),CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			} else {
				Label_Item [8].text =  string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_minute"),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			}
			LeftTime [5].text = CSingleton<StringManager>.Instance.Concat (new string[] {CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2)});
			yield return null;
		}
		
		m_AutoLvUpFlag = false;
		item11Time = 0;
		CSingleton<PlayerData>.Instance.Item11 = 0;
		ObscuredFloat baseCnt = 30;
		baseCnt = baseCnt + (baseCnt * CSingleton<AccAbility>.Instance.Get_Ability ("S", 46));
		Label_Item [8].text = string.Format (CSingleton<StringManager>.Instance.GetString ("str_autolvup_comment"), (int)(float)baseCnt);
		
		IIconLvUp.transform.parent.gameObject.SetActive(false);
		m_ItemIcon.Setting ();
	}

	/// <summary>
	/// Counts down the game-speed buff. Unlike the others, m_BangchiKingOpen never pauses it and it
	/// keeps no applied flag.
	/// </summary>
	public IEnumerator GameSpeedDouble(ObscuredFloat time){
		item7Time = time;
		CSingleton<PlayerData>.Instance.Item7 = (ObscuredInt)(int)(float)item7Time;
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		
		m_GameSpeedUpLabel.gameObject.SetActive (true);
		m_GameSpeedUpIcon.transform.parent.gameObject.SetActive(true);
		m_ItemIcon.Setting ();
		while ((float)item7Time >= 0) {
			// Writing 2 on every frame reasserts the speed-up even if other code changes
			// m_AttackSpeedUp while the buff runs. The value goes back to 1 at expiry.
			CSingleton<TimeManager>.Instance.m_AttackSpeedUp = 2;
			item7Time -= Time.unscaledDeltaTime;
			CSingleton<PlayerData>.Instance.Item7 = (ObscuredInt)(int)(float)item7Time;
			value = itemtimer.itemtimer (item7Time);
			m_GameSpeedUpIcon.fillAmount = (float)item7Time / (1800);

			if ((int)value [2] != 0) {
				m_GameSpeedUpLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_hour"),CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			} else {
				m_GameSpeedUpLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString ("str_left_time_minute"),CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2),CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2));
			}
			LeftTime [8].text = CSingleton<StringManager>.Instance.Concat (new string[] {CSingleton<StringManager>.Instance.SetZero ((int)value [2], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [0], 2), ":", CSingleton<StringManager>.Instance.SetZero ((int)value [1], 2)});
			yield return null;
		}
		
		item7Time = 0;
		CSingleton<PlayerData>.Instance.Item7 = 0;
		CSingleton<TimeManager>.Instance.m_AttackSpeedUp = 1;
		m_GameSpeedUpLabel.text = CSingleton<StringManager>.Instance.GetString ("str_game_speed_2");
		m_GameSpeedUpIcon.transform.parent.gameObject.SetActive(false);
		m_ItemIcon.Setting ();
	}

	/// <summary>
	/// Starts a reward cooldown: idx 1 runs 600 seconds, 2 runs 1200, and any other value runs
	/// 1800. Each cooldown counts down in its own PlayerData field and calls AdsManager.Reset when
	/// it ends.
	/// </summary>
	public void ShopRawardVideo(ObscuredInt idx){
		if(idx == 1){
			StartCoroutine (C_Shop(600));
		}

		else if(idx == 2){
			StartCoroutine (C_HonorLoop(1200));
		}

		else {
			StartCoroutine (C_ItemAdsLoop(1800));
		}
	}
	
	/// <summary>
	/// The remaining time lives in a local, so nothing can extend it. Only PlayerData.ShopRaward
	/// exposes it, and that is rewritten every frame whether or not m_BangchiKingOpen is set.
	/// </summary>
	public IEnumerator C_Shop(ObscuredFloat time){
		ObscuredFloat temp = time;
		CSingleton<PlayerData>.Instance.ShopRaward = (ObscuredInt)(int)(float)temp;
	
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		
		while ((float)temp >= 0) {
			temp -= Time.unscaledDeltaTime;
			CSingleton<PlayerData>.Instance.ShopRaward = (ObscuredInt)(int)(float)temp;
			// This logs the remaining seconds on every frame of the cooldown.
			CLogManager.Log(	"PlayerData.Instance.ShopRaward -> " + CSingleton<PlayerData>.Instance.ShopRaward);
	
			yield return null;
		}

		CSingleton<PlayerData>.Instance.ShopRaward = 0;
		AdsManager.Instance.Reset ();
	}

	/// <summary>
	/// This is the same cooldown as C_Shop, kept in PlayerData.ShopRaward2, without logging.
	/// </summary>
	public IEnumerator C_HonorLoop(ObscuredFloat time){
		ObscuredFloat temp = time;
		CSingleton<PlayerData>.Instance.ShopRaward2 = (ObscuredInt)(int)(float)temp;
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		
		while ((float)temp >= 0) {
			temp -= Time.unscaledDeltaTime;
			CSingleton<PlayerData>.Instance.ShopRaward2 = (ObscuredInt)(int)(float)temp;
			
			yield return null;
		}

		CSingleton<PlayerData>.Instance.ShopRaward2 = 0;
		AdsManager.Instance.Reset ();
	}

	/// <summary>
	/// This is the same cooldown as C_Shop, kept in PlayerData.ShopReward3, without logging.
	/// </summary>
	public IEnumerator C_ItemAdsLoop(ObscuredFloat time){
		ObscuredFloat temp = time;
		CSingleton<PlayerData>.Instance.ShopReward3 = (ObscuredInt)(int)(float)temp;
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		
		while ((float)temp >= 0) {
			temp -= Time.unscaledDeltaTime;
			CSingleton<PlayerData>.Instance.ShopReward3 = (ObscuredInt)(int)(float)temp;
			
			yield return null;
		}

		CSingleton<PlayerData>.Instance.ShopReward3 = 0;
		AdsManager.Instance.Reset ();
	}
	
	/// <summary>
	/// Adds seconds to package 2 when its saved time is nonzero; otherwise it starts C_Pack2 and
	/// then runs the Enemy recalculation, after the first step has already set Bufftime2.
	/// </summary>
	public void Pack2(ObscuredFloat _time){
		if(CSingleton<PlayerData>.Instance.Bufftime2 != 0){
			timepack2 += _time;
		}
		else{
			StartCoroutine(C_Pack2(_time));
			Enemy.Instance.AllInitPower2 ();
			Enemy.Instance.AllInitHealth2 ();
		}
	}

	private void BuffLabelOnOff(bool flag){
	}

	/// <summary>
	/// Counts down package 2 against a one-hour fill, 3600 seconds. The saved value keeps its
	/// fraction, and unlike the item countdowns there is no applied flag.
	/// </summary>
	IEnumerator C_Pack2(ObscuredFloat time){
		timepack2 = time;
		CSingleton<PlayerData>.Instance.Bufftime2 = timepack2;
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		IIconItem [1].transform.parent.gameObject.SetActive (true);
		m_ItemIcon.Setting ();

		BuffLabelOnOff (true);
	
		while ((float)timepack2 >= 0) {
			// The whole update, including the fill and LeftTime[0], sits inside the unpaused
			// branch. While m_BangchiKingOpen is set, the icon and label freeze instead of
			// redrawing.
			if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
				timepack2 -= Time.unscaledDeltaTime;
				CSingleton<PlayerData>.Instance.Bufftime2 = timepack2;
				value = itemtimer.itemtimer (timepack2);
				IIconItem [1].fillAmount = (float)timepack2 / 3600;
				LeftTime[0].text = CSingleton<StringManager>.Instance.Concat(new string[] {CSingleton<StringManager>.Instance.SetZero((int)value[2],2), ":", CSingleton<StringManager>.Instance.SetZero((int)value[0],2), ":", CSingleton<StringManager>.Instance.SetZero((int)value[1],2)});			}
			yield return null;
		}

		timepack2 = 0;

		BuffLabelOnOff (false);

		CSingleton<PlayerData>.Instance.Bufftime2 = 0;
		// The Enemy recalculation repeats after Bufftime2 is cleared, mirroring the call Pack2
		// makes at start.
		Enemy.Instance.AllInitPower2 ();
		Enemy.Instance.AllInitHealth2 ();

		IIconItem [1].transform.parent.gameObject.SetActive (false);
		m_ItemIcon.Setting ();
	}

	/// <summary>
	/// Works like Pack2, for package 3 and C_Pack3.
	/// </summary>
	public void Pack3(ObscuredFloat _time){
		if(CSingleton<PlayerData>.Instance.Bufftime3 != 0){
			timepack3 += _time;
		}
		else{
			StartCoroutine(C_Pack3(_time));
			Enemy.Instance.AllInitPower2 ();
			Enemy.Instance.AllInitHealth2 ();
		}
	}
	
	/// <summary>
	/// Counts down package 3 against a two-hour fill, 7200 seconds, writing to LeftTime[6]. The
	/// pause and expiry steps are the same as in C_Pack2.
	/// </summary>
	IEnumerator C_Pack3(ObscuredFloat time){
		timepack3 = time;
		CSingleton<PlayerData>.Instance.Bufftime3 = timepack3;
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		IIconItem [2].transform.parent.gameObject.SetActive (true);
		m_ItemIcon.Setting ();
		
		BuffLabelOnOff (true);
		
		while ((float)timepack3 >= 0) {
			if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
				timepack3 -= Time.unscaledDeltaTime;
				CSingleton<PlayerData>.Instance.Bufftime3 = timepack3;
				value = itemtimer.itemtimer (timepack3);
				IIconItem [2].fillAmount = (float)timepack3 / 7200;
				LeftTime[6].text = CSingleton<StringManager>.Instance.Concat(new string[] {CSingleton<StringManager>.Instance.SetZero((int)value[2],2), ":", CSingleton<StringManager>.Instance.SetZero((int)value[0],2), ":", CSingleton<StringManager>.Instance.SetZero((int)value[1],2)});			}
			yield return null;
		}
		
		timepack3 = 0;
		
		BuffLabelOnOff (false);
		
		CSingleton<PlayerData>.Instance.Bufftime3 = 0;
		Enemy.Instance.AllInitPower2 ();
		Enemy.Instance.AllInitHealth2 ();
		
		IIconItem [2].transform.parent.gameObject.SetActive (false);
		m_ItemIcon.Setting ();
	}

	/// <summary>
	/// Unlike Pack2 and Pack3, a fresh start here makes no Enemy call, but C_Pack4 still makes one
	/// at expiry.
	/// </summary>
	public void Pack4(ObscuredFloat _time){
		if(CSingleton<PlayerData>.Instance.Bufftime4 != 0){
			timepack4 += _time;
		}
		else{
			StartCoroutine(C_Pack4(_time));
		}
	}

	/// <summary>
	/// Counts down package 4 against a three-hour fill, 10800 seconds, writing to LeftTime[7]. It
	/// pauses and expires like C_Pack2.
	/// </summary>
	IEnumerator C_Pack4(ObscuredFloat time){
		timepack4 = time;
		CSingleton<PlayerData>.Instance.Bufftime4 = timepack4;
		ObscuredInt[] value = new ObscuredInt[]{0,0};
		IIconItem [3].transform.parent.gameObject.SetActive (true);
		m_ItemIcon.Setting ();
		
		BuffLabelOnOff (true);
		
		while ((float)timepack4 >= 0) {
			if (!CSingleton<DataManager>.Instance.m_BangchiKingOpen) {
				timepack4 -= Time.unscaledDeltaTime;
				CSingleton<PlayerData>.Instance.Bufftime4 = timepack4;
				value = itemtimer.itemtimer (timepack4);
				IIconItem [3].fillAmount = (float)timepack4 / 10800;
				LeftTime[7].text = CSingleton<StringManager>.Instance.Concat(new string[] {CSingleton<StringManager>.Instance.SetZero((int)value[2],2), ":", CSingleton<StringManager>.Instance.SetZero((int)value[0],2), ":", CSingleton<StringManager>.Instance.SetZero((int)value[1],2)});			}
			yield return null;
		}
		
		timepack4 = 0;
		
		BuffLabelOnOff (false);
		
		CSingleton<PlayerData>.Instance.Bufftime4 = 0;
		Enemy.Instance.AllInitPower2 ();
		Enemy.Instance.AllInitHealth2 ();
		
		IIconItem [3].transform.parent.gameObject.SetActive (false);
		m_ItemIcon.Setting ();
	}

	/// <summary>
	/// Only indices 0, 1, 2, 7 and 8 are used: the gold, auto-skill, power, ingredient and level-up
	/// descriptions or timers.
	/// </summary>
	[SerializeField] UILabel[] Label_Item;
	[SerializeField] UILabel Item1Value;
	/// <summary>
	/// The lock overlays at indices 0 to 6 follow ItemCnt1 to ItemCnt7 through the PrintItem
	/// methods.
	/// </summary>
	[SerializeField] GameObject[] LockUse;
	[SerializeField] UILabel[] Label_Item_Cnt;
	[SerializeField] UILabel[] Label_Catal_Cnt;
	[SerializeField] UISprite IIconAuto;
	[SerializeField] UISprite IIconPU;
	[SerializeField] UISprite IIconGX2;
	[SerializeField] UISprite IIconIX2;
	[SerializeField] UISprite IIconLvUp;
	/// <summary>
	/// Only indices 1 to 3 are used, for packages 2 to 4.
	/// </summary>
	[SerializeField] UISprite[] IIconItem;
	/// <summary>
	/// Awake caches this object's ItemIcon component as m_ItemIcon, and Setting is called on it
	/// after every icon is shown or hidden.
	/// </summary>
	[SerializeField] GameObject ItemIcon;
	/// <summary>
	/// Indices 0 to 8 hold the hh:mm:ss labels that the Click methods reveal one at a time; each is
	/// written by one countdown, as mapped in Click_BuffImg1.
	/// </summary>
	[SerializeField] UILabel[] LeftTime;
	public UILabel Label_Reward;
	public UILabel m_HonorAdBtnLabel;
	public UILabel m_ItemAdsBtnLabel;
	public UILabel m_PowderCntLabel;

	private ItemIcon m_ItemIcon;

	[SerializeField] UILabel m_LowCatalComment;
	[SerializeField] UILabel m_MiddleCatalComment;
	[SerializeField] UILabel m_HighCatalComment;

	[SerializeField] UISprite m_GameSpeedUpIcon;
	[SerializeField] UILabel m_GameSpeedUpLabel;
}
