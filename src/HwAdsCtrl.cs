/*
 * The ad units behind AdMgr: one interstitial and one rewarded video component, created when AdMgr
 * registers their unit ids, and the banner. Showing hands the caller's callback to the unit's
 * OnComplete.
 */
using System;
using UnityEngine;

public static class HwAdsCtrl
{
    public static bool AutoLoadAd = true;

    private static string bannerAdUnit;
    private static HwInterstitialAd interstitialAd;
    private static HwRewardedVideoAd rewardedVideoAd;

    /// <summary>
    /// An interstitial or rewarded registration adds a new component on AdMgr's object and replaces
    /// the stored reference, so AdMgr.Instance must already be set; a banner registration only
    /// keeps the id.
    /// </summary>
    public static void SetAdUnit(HwConstClass.AdUnitType type, string adUnitId)
    {
        switch (type)
        {
            case HwConstClass.AdUnitType.Banner:
                bannerAdUnit = adUnitId;
                break;
            case HwConstClass.AdUnitType.Interstitial:
                interstitialAd = AdMgr.Instance.gameObject.AddComponent<HwInterstitialAd>();
                interstitialAd.adUnitid = adUnitId;
                interstitialAd.Init();
                break;
            case HwConstClass.AdUnitType.RewardedVideo:
                rewardedVideoAd = AdMgr.Instance.gameObject.AddComponent<HwRewardedVideoAd>();
                rewardedVideoAd.adUnitid = adUnitId;
                rewardedVideoAd.Init();
                break;
        }
    }

    public static void ShowBanner(Action callback)
    {
        // With no banner id registered, nothing is shown and the callback is not called.
        if (bannerAdUnit == null)
            return;
        MoPubAndroid.ShowBanner(bannerAdUnit, true);
        if (callback != null) callback();
    }

    public static void HideBanner()
    {
        MoPubAndroid.ShowBanner(bannerAdUnit, false);
    }

    public static void ShowInterstitial(Action<bool> callback)
    {
        // The callback is stored before Show so the unit's OnComplete can reach it; a later call
        // replaces it. This requires an earlier Interstitial registration.
        interstitialAd.OnComplete = callback;
        interstitialAd.Show();
    }

    public static void ShowRewardedVideo(Action<bool> callback)
    {
        // When no video is loaded, the caller gets false at once instead of waiting for a
        // completion that will not come.
        if (!IsRewardedVideoAvailable())
        {
            if (callback != null) callback(false);
            return;
        }
        rewardedVideoAd.OnComplete = callback;
        rewardedVideoAd.Show();
    }

    public static bool IsInterstitialAvailable()
    {
        // A component that was never created or has been destroyed converts to false through
        // Unity's Object bool operator.
        return interstitialAd && interstitialAd.IsLoaded;
    }

    public static bool IsRewardedVideoAvailable()
    {
        return rewardedVideoAd && rewardedVideoAd.IsRewardLoaded();
    }
}
