/*
 * Sells store products by SKU and grants the matching reward only in the store's paid callback.
 * Every public button method calls Purchase with a SKU and a reward delegate; Purchase clears
 * PurchaseOver, asks the store, then sets PurchaseOver once the store answers. On payment the
 * delegate runs and the diamond and honor labels are redrawn; otherwise an alert popup is shown.
 * Rewards go to IdleGameManager, ServerBrigde or PlayerData bit fields.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;

// 인앱 결제: 스토어가 결제됨으로 응답했을 때만 지급한다
public class InAppPurchaser : MonoBehaviour
{
	private static InAppPurchaser instance = null;

	public static InAppPurchaser Instance
	{
		get { return instance; }
	}

	// 스토어 응답 여부 (Shop.C_responseTimer 에서 확인)
	public ObscuredBool PurchaseOver = false;

	void Awake()
	{
		instance = this;
	}

	//====== 다이아 ======//
	public void Purchase1000()  { Purchase("cash1", delegate { IdleGameManager.Instance.SendPost_Dia(150); }); }
	public void Purchase4900()  { Purchase("cash2", delegate { IdleGameManager.Instance.SendPost_Dia(900); }); }
	public void Purchase9900()  { Purchase("cash3", delegate { IdleGameManager.Instance.SendPost_Dia(1950); }); }
	public void Purchase29000() { Purchase("cash4", delegate { IdleGameManager.Instance.SendPost_Dia(6300); }); }
	public void Purchase49000() { Purchase("cash5", delegate { IdleGameManager.Instance.SendPost_Dia(11250); }); }
	public void Purchase99000() { Purchase("cash6", delegate { IdleGameManager.Instance.SendPost_Dia(24000); }); }

	//====== 명예 ======//
	public void PurchaseHonor1000()  { Purchase("ahonor1", delegate { IdleGameManager.Instance.SendPost_Honor(20); }); }
	public void PurchaseHonor4900()  { Purchase("ahonor2", delegate { IdleGameManager.Instance.SendPost_Honor(120); }); }
	public void PurchaseHonor9900()  { Purchase("ahonor3", delegate { IdleGameManager.Instance.SendPost_Honor(260); }); }
	public void PurchaseHonor29000() { Purchase("ahonor4", delegate { IdleGameManager.Instance.SendPost_Honor(840); }); }
	public void PurchaseHonor49000() { Purchase("ahonor5", delegate { IdleGameManager.Instance.SendPost_Honor(1500); }); }
	public void PurchaseHonor99000() { Purchase("ahonor6", delegate { IdleGameManager.Instance.SendPost_Honor(3200); }); }

	//====== 코스튬 패키지 (type 1 다이아 / 2 명예, closet 1 갑옷 / 2 무기) ======//
	public void PurchaseVip19900()    { Purchase("new_dia_armor", delegate { IdleGameManager.Instance.SendPost_ClosetPack(1, 1, 4990); }); }
	public void PurchaseVip29900()    { Purchase("new_dia_weapon", delegate { IdleGameManager.Instance.SendPost_ClosetPack(1, 2, 6990); }); }
	public void PurchaseHonorArmor()  { Purchase("new_honor_armor", delegate { IdleGameManager.Instance.SendPost_ClosetPack(2, 1, 490); }); }
	public void PurchaseHonorWeapon() { Purchase("new_honor_weapon", delegate { IdleGameManager.Instance.SendPost_ClosetPack(2, 2, 690); }); }

	//====== 데일리 패키지 (구매 시 29일 남음으로 첫 보상) ======//
	public void PurchaseMonth1() { Purchase("month1", delegate { ServerBrigde.Instance.MonthPack1(1, 29); }); }
	public void PurchaseMonth2() { Purchase("month2", delegate { ServerBrigde.Instance.MonthPack2(1, 29); }); }

	//====== 성장 패키지 (비트 1~512 = 스테이지 보상, 1024 = 구매함) ======//
	public void PurchaseGrowUP()
	{
		Purchase("growup", delegate {
			// 1020 | 1024 is 2044, which sets the bits from 4 up to 1024; bits 1 and 2 are left as
			// they were.
			CSingleton<PlayerData>.Instance.GrowUpPack |= 1020 | 1024;
			if (GrowUpPack.Instance != null)
				GrowUpPack.Instance.Check_State();
		});
	}

	public void PurchaseGrowUP2()
	{
		Purchase("growup2", delegate {
			// 2047 sets every bit from 1 to 1024 at once.
			CSingleton<PlayerData>.Instance.GrowUpPack2 |= 2047;
			RefreshGrowUpPack23();
		});
	}

	public void PurchaseGrowUP3()
	{
		Purchase("growup3", delegate {
			CSingleton<PlayerData>.Instance.GrowUpPack3 |= 2047;
			RefreshGrowUpPack23();
		});
	}

	public void PurchaseGrowUP4()
	{
		Purchase("growup4", delegate {
			CSingleton<PlayerData>.Instance.GrowUpPack4 |= 2047;
			RefreshGrowUpPack23();
		});
	}

	//====== 패키지 상점 ======//
	public void PurchaseOnPackageDia()   { Purchase("package_shop_once_dia", delegate { IdleGameManager.Instance.SendPost_OncePackageItem(1); }); }
	public void PurchaseOnPackageHonor() { Purchase("package_shop_once_honor", delegate { IdleGameManager.Instance.SendPost_OncePackageItem(2); }); }
	public void PurchaseOnPackageItem()  { Purchase("package_shop_once_item", delegate { IdleGameManager.Instance.SendPost_OncePackageItem(3); }); }

	public void PurchaseOnEventPackageLow()    { Purchase("package_shop_once_package_low", delegate { IdleGameManager.Instance.SendPost_OncePackageNewItem(2, 1); }); }
	public void PurchaseOnEventPackageMiddle() { Purchase("package_shop_once_package_middle", delegate { IdleGameManager.Instance.SendPost_OncePackageNewItem(2, 2); }); }
	public void PurchaseOnEventPackageHigh()   { Purchase("package_shop_once_package_high", delegate { IdleGameManager.Instance.SendPost_OncePackageNewItem(2, 3); }); }

	// LT / MT / HT
	public void PurchaseOnTournamentPackage(ObscuredString id)
	{
		// Example: "MT" gives 2; any id other than "LT" or "MT" gives 3.
		ObscuredInt value = CSingleton<StringManager>.Instance.Compare(id, "LT") ? 1 : CSingleton<StringManager>.Instance.Compare(id, "MT") ? 2 : 3;
		ObscuredString sku = value == 1 ? "package_shop_once_tournament_low" : value == 2 ? "package_shop_once_tournament_middle" : "package_shop_once_tournament_high";

		// value is captured by the delegate, so the tier chosen here is the one granted after
		// payment.
		Purchase(sku, delegate { IdleGameManager.Instance.SendPost_OnceTournamentPackage(4, value); });
	}

	/// <summary>
	/// Redraws the package panel only when one exists in the scene; shared by the GrowUP2, 3 and 4
	/// rewards.
	/// </summary>
	private void RefreshGrowUpPack23()
	{
		if (GrowUpPack23.Instance != null)
			GrowUpPack23.Instance.Init();
	}

	private void Purchase(ObscuredString sku, Action provide)
	{
		// Cleared before asking the store so a waiting caller sees this purchase's answer rather
		// than the previous one.
		PurchaseOver = false;

		StandInStore.InitiatePurchase(sku, (bool paid) =>
		{
			// Set on both outcomes, so a waiting timer can stop whether or not payment went
			// through.
			PurchaseOver = true;

			if (paid)
			{
				// The reward runs only inside this callback after a paid answer, so an unpaid
				// request grants nothing.
				provide();

				// Both balances are redrawn whatever was bought, since the delegate may change
				// either.
				IdleGameManager.Instance.Label_Dia_Print();
				IdleGameManager.Instance.Print_Honor();
				return;
			}

			// Unpaid answer: a confirm popup with a single OK button that only hides it; nothing
			// is granted.
			IdleGameManager.Instance.cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_OK"));
			IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_inapp_message"), null, null, delegate {
				IdleGameManager.Instance.cpopup.Hide(); }, null);
		});
	}
}
