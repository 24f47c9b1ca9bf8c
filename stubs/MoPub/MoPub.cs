// Stand-in for the MoPub Unity SDK (legacy static MoPubAndroid API; plain stand-in, shows no ads).
// The SDK's answers come on a later frame through MoPubManager's events, as from the native side:
// a request answers loaded; showing a rewarded video raises shown, reward received and closed;
// showing an interstitial raises dismissed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubBase
{
    public class LocalMediationSetting : Dictionary<string, object> { }
}

public class MoPubAndroid : MoPubBase
{
    public static void InitializeSdk(string anyAdUnitId) { Debug.Log("MoPub: initialized with " + anyAdUnitId); }

    public static void LoadBannerPluginsForAdUnits(string[] bannerAdUnitIds) { }

    public static void LoadInterstitialPluginsForAdUnits(string[] interstitialAdUnitIds) { }

    public static void LoadRewardedVideoPluginsForAdUnits(string[] rewardedVideoAdUnitIds) { }

    public static void RequestInterstitialAd(string adUnitId, string keywords = "", string userDataKeywords = "")
    {
        MoPubManager.Post(() => MoPubManager.RaiseInterstitialLoaded(adUnitId));
    }

    public static void ShowBanner(string adUnitId, bool shouldShow)
    {
        // Only logs in this stub; the SDK shows or hides the banner ad itself.
        Debug.Log("MoPub: banner " + adUnitId + (shouldShow ? " shown" : " hidden"));
    }

    public static void ShowInterstitialAd(string adUnitId)
    {
        MoPubManager.Post(() => MoPubManager.RaiseInterstitialDismissed(adUnitId));
    }

    /// <summary>
    /// This stub ignores every argument except adUnitId and never fails a request; the SDK passes
    /// keywords, location, customer id and mediation settings on to the native request.
    /// </summary>
    public static void RequestRewardedVideo(string adUnitId, List<LocalMediationSetting> mediationSettings = null, string keywords = null,
        string userDataKeywords = null, double latitude = 99999, double longitude = 99999, string customerId = null)
    {
        MoPubManager.Post(() => MoPubManager.RaiseRewardedVideoLoaded(adUnitId));
    }

    public static void ShowRewardedVideo(string adUnitId, string customData = null)
    {
        MoPubManager.loadedVideos.Remove(adUnitId);
        MoPubManager.Post(() => MoPubManager.RaiseRewardedVideoShown(adUnitId));
    }

    public static bool HasRewardedVideo(string adUnitId) { return MoPubManager.loadedVideos.Contains(adUnitId); }
}

// Created on the first SDK call; each frame it raises the answers posted before that frame.
public class MoPubManager : MonoBehaviour
{
    public static event Action<string> OnInterstitialLoadedEvent;
    /// <summary>
    /// No code in this stub raises the failed, expired, clicked, failed-to-play or
    /// leaving-application events; in the SDK they come from native callbacks.
    /// </summary>
    public static event Action<string, string> OnInterstitialFailedEvent;
    public static event Action<string> OnInterstitialDismissedEvent;
    public static event Action<string> OnInterstitialExpiredEvent;
    public static event Action<string> OnInterstitialClickedEvent;
    public static event Action<string> OnRewardedVideoLoadedEvent;
    public static event Action<string, string> OnRewardedVideoFailedEvent;
    public static event Action<string> OnRewardedVideoExpiredEvent;
    public static event Action<string> OnRewardedVideoShownEvent;
    public static event Action<string> OnRewardedVideoClickedEvent;
    public static event Action<string, string> OnRewardedVideoFailedToPlayEvent;
    public static event Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
    public static event Action<string> OnRewardedVideoClosedEvent;
    public static event Action<string> OnRewardedVideoLeavingApplicationEvent;

    internal static readonly HashSet<string> loadedVideos = new HashSet<string>();
    private static readonly List<Action> s_Pending = new List<Action>();
    private static MoPubManager s_Instance;

    static MoPubManager()
    {
        Host.Resetting += () =>
        {
            s_Pending.Clear();
            loadedVideos.Clear();
            s_Instance = null;
            OnInterstitialLoadedEvent = null; OnInterstitialFailedEvent = null; OnInterstitialDismissedEvent = null;
            OnInterstitialExpiredEvent = null; OnInterstitialClickedEvent = null;
            OnRewardedVideoLoadedEvent = null; OnRewardedVideoFailedEvent = null; OnRewardedVideoExpiredEvent = null;
            OnRewardedVideoShownEvent = null; OnRewardedVideoClickedEvent = null; OnRewardedVideoFailedToPlayEvent = null;
            OnRewardedVideoReceivedRewardEvent = null; OnRewardedVideoClosedEvent = null; OnRewardedVideoLeavingApplicationEvent = null;
        };
    }

    internal static void Post(Action answer)
    {
        s_Pending.Add(answer);
        if (s_Instance == null)
        {
            GameObject go = new GameObject("MoPubManager");
            DontDestroyOnLoad(go);
            s_Instance = go.AddComponent<MoPubManager>();
        }
    }

    // Answers posted while these run wait for the next frame; if a handler throws, the rest wait too.
    private void Update()
    {
        for (int n = s_Pending.Count; n > 0 && s_Pending.Count > 0; n--)
        {
            Action answer = s_Pending[0];
            s_Pending.RemoveAt(0);
            answer();
        }
    }

    internal static void RaiseInterstitialLoaded(string adUnitId)
    {
        if (OnInterstitialLoadedEvent != null) OnInterstitialLoadedEvent(adUnitId);
    }

    internal static void RaiseInterstitialDismissed(string adUnitId)
    {
        if (OnInterstitialDismissedEvent != null) OnInterstitialDismissedEvent(adUnitId);
    }

    internal static void RaiseRewardedVideoLoaded(string adUnitId)
    {
        loadedVideos.Add(adUnitId);
        if (OnRewardedVideoLoadedEvent != null) OnRewardedVideoLoadedEvent(adUnitId);
    }

    // Watching to the end: shown, then the reward, then closed.
    internal static void RaiseRewardedVideoShown(string adUnitId)
    {
        if (OnRewardedVideoShownEvent != null) OnRewardedVideoShownEvent(adUnitId);
        // The label "reward" and the amount 1 are fixed here; the SDK reports the reward set up
        // for the ad unit.
        if (OnRewardedVideoReceivedRewardEvent != null) OnRewardedVideoReceivedRewardEvent(adUnitId, "reward", 1f);
        if (OnRewardedVideoClosedEvent != null) OnRewardedVideoClosedEvent(adUnitId);
    }
}
