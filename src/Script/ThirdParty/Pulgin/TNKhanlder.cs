/*
 * Handles TnkAd plugin callbacks: onShow pauses the game and onClose resumes it and queries
 * points, which onReturnQueryPoint adds to Honor and shows in a notice. onLoad shows an
 * interstitial only while isOkToShow is true.
 */
using UnityEngine;
using TnkAd;
using CodeStage.AntiCheat.ObscuredTypes;

public class TNKHandle : TnkAd.EventHandler {
	
	public bool isOkToShow = true;	
	
	public override void onReturnQueryPoint(int point) {

		CLogManager.Log("##### onReturnQueryPoint " + point);

		if(point != 0)
		{
			// A nonzero balance goes to purchaseItem and the same amount is added to Honor; a zero
			// balance does nothing.
			Plugin.Instance.purchaseItem(point, "item01", "TNKhandle");
			CSingleton<PlayerData>.Instance.Honor += point;
			
			Notice.Instance.honordiaOpen((ObscuredString)"H", point, false, false, null);
		}
	}

	public override void onReturnPurchaseItem(long curPoint, long seqId) {
		CLogManager.Log("##### onReturnPurchaseItem point = " + curPoint);
		CLogManager.Log("##### onReturnPurchaseItem seqId = " + seqId);
	}

	public override void onReturnQueryPublishState(int state) {
		CLogManager.Log("##### onReturnQueryPublishState " + state);
	}

	public override void onClose(int type) {
		CLogManager.Log("##### TnkAd.Listener onClose " + type);
		// Undoes the pause set in onShow.
		Time.timeScale = 1;
		Plugin.Instance.queryPoint("TNKhandle");
	if(type == 2) 
		Application.Quit();
	}

	public override void onFailure(int errCode) {
		CLogManager.Log("##### TnkAd.Listener onFailure " + errCode);
	}

	public override void onLoad() {
		CLogManager.Log("##### TnkAd.Listener onLoad ");
		if (isOkToShow)
			Plugin.Instance.showInterstitialAd();
	}
	
	
	public override void onShow() {
		CLogManager.Log("##### TnkAd.Listener onShow ");
		Time.timeScale = 0;
	}
}
