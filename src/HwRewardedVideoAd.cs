/*
 * Loads and shows one MoPub rewarded video unit, reports through OnComplete whether the reward was
 * earned, and reloads after each show when HwAdsCtrl.AutoLoadAd is on. LoadRewardedVideo skips the
 * request while a video is already loaded; otherwise it clears isBackAction, stamps the request
 * time and asks the SDK. The SDK's load, fail and expire handlers set isBackAction so that
 * CheckAdIsOK can re-request when no answer came back. The reward handler sets
 * isRewardWatchSuccess and the close handler passes it to Complete, which reloads, fires
 * OnComplete once and updates InterChangeToVideoCtrl and AdMgr. Load timings go to AnalyticsCtrl,
 * with extra events while the Hw_Current_Awake preference is 1.
 */
using System;
using UnityEngine;

public class HwRewardedVideoAd : MonoBehaviour
{
    public Action<bool> OnComplete;
    public Action OnAdLoaded;
    public Action OnAdFailed;

    private static bool rewardedVideoInit;

    public String adUnitid;

    /// <summary>
    /// Set true by this unit's load handler; cleared by Show, by this unit's expiry and by each
    /// request that is actually sent.
    /// </summary>
    protected bool isLoaded;

    /// <summary>
    /// Its only entry is adUnitid, copied in by Init and sent with each request.
    /// </summary>
    private string[] _rewardedVideoAdUnits = new string[1];

    /// <summary>
    /// False while a request waits for an answer; set true by the load, fail and expire handlers,
    /// for any unit.
    /// </summary>
    private bool isBackAction = false;

    /// <summary>
    /// Set by the reward event and handed to Complete on close; reset by each call to
    /// LoadRewardedVideo and by a failed play.
    /// </summary>
    bool isRewardWatchSuccess = false;//true 看完奖励广告

    /// <summary>
    /// Needs adUnitid set first. Each call adds the handlers again, so a second call without
    /// Destroy makes them run twice per event.
    /// </summary>
    public void Init()
    {
        _rewardedVideoAdUnits[0] = adUnitid;
        Debug.Log("Hw Creating an rewarded video for ad unit:" + adUnitid);
        RegisterEvents();
        if (HwAdsCtrl.AutoLoadAd)
        {
            LoadRewardedVideo();
        }
    }
    private DateTime Hw_Start_Request;

    protected void LoadRewardedVideo()
    {

        // Runs before the isLoaded check, so every call clears the reward flag, even one that
        // sends no request.
        isRewardWatchSuccess = false;
        if (AdMgr.Instance.isShowLog)
        {
            AdMgr.Instance.showTextMessage("请求激励广告，isLoaded：" + isLoaded);
        }
        // Keeps at most one loaded video; Show clears isLoaded so that the reload after closing
        // gets past this return.
        if (isLoaded)
        {
            return;
        }

        isBackAction = false;

        // While the preference is 1, each request posts the time since
        // AdMgr.Instance.Hw_First_Start; the first successful load sets it back to 0.
        if (PlayerPrefs.GetInt("Hw_Current_Awake") == 1)
        {
            float firstRequestExpendTime = AdMgr.Instance.GetSeconds(AdMgr.Instance.Hw_First_Start, DateTime.Now);
           AnalyticsCtrl.PostEvent("Hw_AD", "First_start_request", firstRequestExpendTime + string.Empty);

            Debug.Log("Reward first Request Time:" + firstRequestExpendTime);
        }

        AnalyticsCtrl.PostEvent("Hw_AD", "Reward", "Request");

		Debug.Log("update rewarded video id");



        // Start time that OnRewardedVideoLoadedEvent uses for the Reward_expend timing.
        Hw_Start_Request = DateTime.Now;
        Debug.Log("Hw load rewarded video for ad unit:" + adUnitid);

        isLoaded = false;
        MoPubAndroid.RequestRewardedVideo(_rewardedVideoAdUnits[0], null, null, null, 99999, 99999, null);

        Debug.Log("QLM CheckAdIsOK AdMgr.RequestAdsAgain"+ AdMgr.RequestAdsAgain);
    
       
    }

    /// <summary>
    /// Re-requests only when no load, fail or expire answer has arrived since the last request that
    /// was sent.
    /// </summary>
    public void CheckAdIsOK() {
        if (!isBackAction)
        {

            if (AdMgr.Instance.isShowLog) {
                AdMgr.Instance.showTextMessage("未接收到激励回调，再次请求广告");
            }
            Debug.Log("reward 进入无回调重新请求");
            LoadRewardedVideo();
        }
    }



    /// <summary>
    /// Clears isLoaded right after asking the SDK to show, so the reload in Complete is not stopped
    /// by LoadRewardedVideo's early return.
    /// </summary>
    public void Show()
    {
        AdMgr.Instance.setLastShowAdTime();
        Debug.Log("Hw display rewarded video");
        MoPubAndroid.ShowRewardedVideo(adUnitid, null);
        isLoaded = false;
    }

    /// <summary>
    /// The reward result arrives as a parameter, so the reset of isRewardWatchSuccess inside
    /// LoadRewardedVideo cannot change what OnComplete receives. OnComplete runs before the
    /// InterChangeToVideoCtrl counter update and the AdMgr audio restart.
    /// </summary>
    void Complete(bool complete)
    {
        if (HwAdsCtrl.AutoLoadAd)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Hw Network is not available, waiting 1 second before reloading rewarded ad...");
                WhetherNetworkIsConnect();
            }
            else
            {
                LoadRewardedVideo();
            }
        }
        else
        {
            isLoaded = false;
        }
        // Cleared after the call so one callback serves exactly one show.
        if (OnComplete != null) OnComplete(complete);
        OnComplete = null;
        
        InterChangeToVideoCtrl.Instance.todayWatchVideo++;
        InterChangeToVideoCtrl.Instance.lastPlayVideoTime = System.DateTime.Now;
        InterChangeToVideoCtrl.Instance.OnCloseGame();
        AdMgr.Instance.StartAudioSource();
    }

    /// <summary>
    /// Asks the SDK directly; the local isLoaded flag is returned only when that call throws.
    /// </summary>
    public bool IsRewardLoaded()
    {
        try
        {
            return MoPubAndroid.HasRewardedVideo(adUnitid);
        }
        catch
        {
            return isLoaded;
        }
    }

    /// <summary>
    /// Polls every 5 seconds while offline, then sends one load request.
    /// </summary>
    void WhetherNetworkIsConnect()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Hw Network is not available, waiting 5 second before reloading reward ad...");
            Invoke("WhetherNetworkIsConnect", 5f);
        }
        else
        {
            LoadRewardedVideo();
        }
    }

    public void Destroy()
    {
        Debug.Log("Hw destroy rewarded video for ad unit " + adUnitid);

        UnregisterEvents();

        OnComplete = null;
        OnAdLoaded = null;
        OnAdFailed = null;
    }

    #region SDK Events
    void RegisterEvents()
    {
        MoPubManager.OnRewardedVideoLoadedEvent += OnRewardedVideoLoadedEvent;
        MoPubManager.OnRewardedVideoFailedEvent += OnRewardedVideoFailedEvent;
        MoPubManager.OnRewardedVideoExpiredEvent += OnRewardedVideoExpiredEvent;
        MoPubManager.OnRewardedVideoShownEvent += OnRewardedVideoShownEvent;
        MoPubManager.OnRewardedVideoClickedEvent += OnRewardedVideoClickedEvent;
        MoPubManager.OnRewardedVideoFailedToPlayEvent += OnRewardedVideoFailedToPlayEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedRewardEvent;
        MoPubManager.OnRewardedVideoClosedEvent += OnRewardedVideoClosedEvent;
        MoPubManager.OnRewardedVideoLeavingApplicationEvent += OnRewardedVideoLeavingApplicationEvent;
    }

    void UnregisterEvents()
    {
        MoPubManager.OnRewardedVideoLoadedEvent -= OnRewardedVideoLoadedEvent;
        MoPubManager.OnRewardedVideoFailedEvent -= OnRewardedVideoFailedEvent;
        MoPubManager.OnRewardedVideoExpiredEvent -= OnRewardedVideoExpiredEvent;
        MoPubManager.OnRewardedVideoShownEvent -= OnRewardedVideoShownEvent;
        MoPubManager.OnRewardedVideoClickedEvent -= OnRewardedVideoClickedEvent;
        MoPubManager.OnRewardedVideoFailedToPlayEvent -= OnRewardedVideoFailedToPlayEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent -= OnRewardedVideoReceivedRewardEvent;
        MoPubManager.OnRewardedVideoClosedEvent -= OnRewardedVideoClosedEvent;
        MoPubManager.OnRewardedVideoLeavingApplicationEvent -= OnRewardedVideoLeavingApplicationEvent;

    }

    void OnRewardedVideoLoadedEvent(string adUnit)
    {
        if (AdMgr.Instance.isShowLog)
        {
            AdMgr.Instance.showTextMessage("激励广告加载成功");
        }
        // Set before the unit check, so a load for any rewarded unit counts as an answer for
        // CheckAdIsOK.
        isBackAction = true;
        AnalyticsCtrl.PostEvent("Hw_AD", "Reward", "Load_success");
        // Measured from this component's last request, before the unit check.
        float expendTime = AdMgr.Instance.GetSeconds(Hw_Start_Request, DateTime.Now);

        if (PlayerPrefs.GetInt("Hw_Current_Awake") == 1)
        {
            AnalyticsCtrl.PostEvent("Hw_AD", "First_request_loaded", expendTime + string.Empty);
            // Cleared so the first-load timing is posted once, until the preference is set to 1
            // again.
            PlayerPrefs.SetInt("Hw_Current_Awake", 0);
            Debug.Log("Reward First_request_loaded Time:" + expendTime);
        }
        AnalyticsCtrl.PostEvent("Hw_AD", "Reward_expend", expendTime + string.Empty);
        Debug.Log("Reward Reward_expend Time:" + expendTime);

        Debug.Log("Hw Rewarded video ad loaded:" + adUnit);
        if (adUnit == adUnitid)
        {
            isLoaded = true;
            if (OnAdLoaded != null) OnAdLoaded();
        }
    }



    void OnRewardedVideoFailedEvent(string adUnit, string errorMsg)
    {
        if (AdMgr.Instance.isShowLog)
        {
            AdMgr.Instance.showTextMessage("激励广告加载失败，msg：" + errorMsg);
        }
        isBackAction = true;
        AnalyticsCtrl.PostEvent("Hw_AD", "Reward", "Load_failed");
        // Matches by finding this component's unit id in the error text, not by comparing the
        // adUnit argument.
        if (errorMsg.Contains(adUnitid))
        {
            Debug.Log("Hw rewarded video ad for ad unit " + adUnitid + " failed to load");
            if (HwAdsCtrl.AutoLoadAd)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    // Offline: WhetherNetworkIsConnect polls every 5 seconds until the network
                    // returns, then requests.
                    WhetherNetworkIsConnect();
                }
                else
                {
                    LoadRewardedVideo();
                }
            }
            // OnAdFailed is not cleared, so it fires on every matching failure.
            if (OnAdFailed != null) OnAdFailed();

        }
    }

    void OnRewardedVideoExpiredEvent(string adUnit)
    {
        if (AdMgr.Instance.isShowLog)
        {
            AdMgr.Instance.showTextMessage("激励广告加载超时");
        }
        isBackAction = true;
        AnalyticsCtrl.PostEvent("Hw_AD", "Reward", "Load_expiredtime");
        if (adUnit == adUnitid)
        {
            Debug.Log("Hw Rewarded video expired for ad unit " + adUnit);
            isLoaded = false;
            // Unlike a load failure, no network check is made before re-requesting.
            if (HwAdsCtrl.AutoLoadAd)
            {
                LoadRewardedVideo();
            }
        }
    }

    void OnRewardedVideoShownEvent(string adUnit)
    {
		if (adUnit == adUnitid)
        {
            Debug.Log("Hw Rewarded OnRewardedVideoShownEvent: " + adUnit);
        }
    }

    void OnRewardedVideoClickedEvent(string adUnit)
    {
        if (adUnit == adUnitid)
        {
            Debug.Log("Hw Rewarded OnRewardedVideoClickedEvent: " + adUnit);
        }
    }

    void OnRewardedVideoFailedToPlayEvent(string adUnit, string error)
    {
        if (adUnit == adUnitid)
        {
            Debug.Log("Hw Rewarded video failed to play,errormsg " + error);
            // A later close then reports no reward, unless a reward event arrives before it.
            isRewardWatchSuccess = false;
        }
    }

    void OnRewardedVideoReceivedRewardEvent(string adUnit, string label, float amount)
    {
        Debug.Log("Hw Rewarded OnRewardedVideoReceivedRewardEvent for ad unit id " + adUnit + " currency:" + label + " amount:" + amount);
        if (adUnit == adUnitid)
        {
            Debug.Log("Hw Rewarded OnRewardedVideoReceivedRewardEvent for ad unit id " + adUnit + " currency:" + label + " amount:" + amount);      
            // Example: the reward event sets this to true, and the close that follows calls
            // Complete(true); a close without the reward event gives Complete(false).
            isRewardWatchSuccess = true;
        }
    }

    void OnRewardedVideoClosedEvent(string adUnit)
    {
        if (adUnit == adUnitid)
        {
            Debug.Log("Hw Rewarded OnRewardedVideoClosedEvent: " + adUnit);
            // Also set in Show; this call moves the last-show time to the close.
            AdMgr.Instance.setLastShowAdTime();
            Complete(isRewardWatchSuccess);
        }
    }

    void OnRewardedVideoLeavingApplicationEvent(string adUnit)
    {
        if (adUnit == adUnitid)
        {
            Debug.Log("Hw Rewarded OnRewardedVideoLeavingApplicationEvent: " + adUnit);
        }
    }
    #endregion
}
