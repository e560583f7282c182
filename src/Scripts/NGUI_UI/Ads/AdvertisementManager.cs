/*
 * Shows a rewarded video at one placement. Only a finished video flags the ad reward in
 * DataManager and calls the result callback with true; other results are just logged and no
 * callback runs. Each Show method records the shop video by its number, then grants diamonds,
 * honor or game speed.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;

// 보상형 동영상 광고: 끝까지 보면 보상을 주고 콜백
public class AdvertisementManager : CSingleton<AdvertisementManager>
{
	private const string REWARDED_PLACEMENT = "rewardedVideo";

	private ObscuredFloat m_GameSpeedTime = 900;

	public void ExecuteAdvertisement(Action<ObscuredBool> result)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = (ShowResult rs) =>
		{
			if (rs == ShowResult.Finished)
			{
				CSingleton<DataManager>.Instance.m_AdRewardActive = true;
				if (result != null)
					result(true);
			}
			else
			{
				CLogManager.Log("Advertisement not finished : " + rs);
			}
		};
		Advertisement.Show(REWARDED_PLACEMENT, options);
	}

	// 다이아 광고 (쿨타임 600초)
	public void ShowDiaAds(Action callback)
	{
		ExecuteAdvertisement((rs) =>
		{
			Item.Instance.ShopRawardVideo(1);
			Notice.Instance.honordiaOpen((ObscuredString)"D", 0, true, true, callback);
		});
	}

	// 명예 광고 (쿨타임 1200초)
	public void ShowHonorAds(Action callback)
	{
		ExecuteAdvertisement((rs) =>
		{
			Item.Instance.ShopRawardVideo(2);
			Notice.Instance.honordiaOpen((ObscuredString)"H", 0, true, true, callback);
		});
	}

	// 게임 속도 광고 (쿨타임 1800초), 이벤트 중 2배
	public void ShowItemAds(Action callback)
	{
		ExecuteAdvertisement((rs) =>
		{
			Item.Instance.ShopRawardVideo(3);

			// The base time is 900, doubled to 1800 while event 4 is current.
			ObscuredFloat time = m_GameSpeedTime;
			if (CSingleton<DataManager>.Instance.GetCurrentEvent(4))
				time = time * 2;
			Item.Instance.PlusGameSpeed(time, false);

			if (callback != null)
				callback();
		});
	}
}
