/*
 * When the offerwall closes, reads the Tapjoy currency balance. If it is positive, spends all of
 * it, passes the same amount to SetDia and shows a notice. The callback runs after the balance
 * check whether or not anything was paid.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// Tapjoy 오퍼월: 닫히면 쌓인 포인트를 다이아로 지급
public class TapjoyGM : MonoBehaviour {
	private static TapjoyGM instance = null;

	public static TapjoyGM Instance {
		get { return instance; }
	}

	void Awake() {
		instance = this;
	}

	public void ExecuteTapjoyOfferWallAds(Action callback) {
		TapjoyUnity.Tapjoy.ShowOfferwall("Offerwall", delegate {
			TapjoyUnity.Tapjoy.GetCurrencyBalance(delegate (int point) {
				if (point > 0) {
					TapjoyUnity.Tapjoy.SpendCurrency(point);
					CSingleton<PlayerData>.Instance.SetDia(point);
					Notice.Instance.honordiaOpen((ObscuredString)"D", point, false, false, null);
				}

				if (callback != null)
					callback();
			});
		});
	}
}
