/*
 * Loads and shows one MoPub interstitial ad unit, and keeps one ready when HwAdsCtrl.AutoLoadAd is
 * on. Init stores the unit id, subscribes to the MoPubManager interstitial events and may send the
 * first request. Each request records its start time so the load handler can post the elapsed time
 * to AnalyticsCtrl. Dismissal runs Complete, which requests the next ad (polling every 5 seconds
 * while offline) and fires OnComplete once. A load failure retries at once, or after 1 second when
 * offline, and Destroy unsubscribes and drops every callback.
 */
using System;
using UnityEngine;

public class HwInterstitialAd : MonoBehaviour
{
    private string TAG = "Interstitial ";

    private string[] _interstitialAdUnits = new string[1];

    /// <summary>
    /// Invoked with true from Complete after the ad is dismissed, then set to null, so it must be
    /// assigned again before each Show.
    /// </summary>
    public Action<bool> OnComplete;

    public Action OnAdClicked;

    public Action OnAdLoaded;

    public Action OnAdFailed;

    public string adUnitid;

    /// <summary>
    /// Set true only by the load handler for this unit; cleared by each new request, and by
    /// Complete when auto-load is off.
    /// </summary>
    public bool IsLoaded { get; private set; }

    private DateTime Hw_Inter_Start_Request;

    /// <summary>
    /// Needs adUnitid set first. Each call adds the event handlers again, so calling it twice
    /// without Destroy makes every handler run twice per SDK event.
    /// </summary>
    public void Init()
    {
        _interstitialAdUnits[0] = adUnitid;
        Debug.Log(TAG + "is loading");
        RegisterEvents();
        if (HwAdsCtrl.AutoLoadAd)
        {
            RequestInterAd();
        }
    }

    protected void RequestInterAd()
    {
        AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial", "Request");
        // Start time read by OnMoPubLoadedEvent to post how long the load took.
        Hw_Inter_Start_Request = DateTime.Now;
        IsLoaded = false;
        Debug.Log(TAG + "request inter ad :" + adUnitid);
        MoPubAndroid.RequestInterstitialAd(adUnitid, string.Empty, string.Empty);
    }

    /// <summary>
    /// Neither checks nor clears IsLoaded; the flag is reset later by Complete or by the next
    /// request.
    /// </summary>
    public void Show()
    {
        AdMgr.Instance.setLastShowAdTime();
        Debug.Log(TAG + "show ad");
        MoPubAndroid.ShowInterstitialAd(adUnitid);
    }

    /// <summary>
    /// Re-schedules itself by name every 5 seconds while offline, and sends one request once the
    /// network is back.
    /// </summary>
    void WhetherNetworkIsConnect()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Network is not available, waiting 5 second before reloading inter ad...");
            Invoke("WhetherNetworkIsConnect", 5f);
        }
        else
        {
            RequestInterAd();
        }
    }
    void Complete()
    {
        if (HwAdsCtrl.AutoLoadAd)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                WhetherNetworkIsConnect();
            }
            else
            {
                RequestInterAd();
            }
        }
        else
        {
            IsLoaded = false;
        }

        if (OnComplete != null)
        {
            OnComplete(true);
        }
        // Cleared after the call so one completion callback never fires for a later show.
        OnComplete = null;
    }

    public void Destroy()
    {
        Debug.Log(TAG + "destroy ad unit");

        UnregisterEvents();

        OnComplete = null;
        OnAdClicked = null;
        OnAdFailed = null;
        OnAdLoaded = null;
    }
    #region Events

    void RegisterEvents()
    {
        MoPubManager.OnInterstitialLoadedEvent += OnMoPubLoadedEvent;
        MoPubManager.OnInterstitialClickedEvent += OnMoPubClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent += OnMoPubClosedEvent;
        MoPubManager.OnInterstitialExpiredEvent += OnMoPubExpiredEvent;
        MoPubManager.OnInterstitialFailedEvent += OnMoPubFailedEvent;
    }

    void UnregisterEvents()
    {
        MoPubManager.OnInterstitialLoadedEvent -= OnMoPubLoadedEvent;
        MoPubManager.OnInterstitialClickedEvent -= OnMoPubClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent -= OnMoPubClosedEvent;
        MoPubManager.OnInterstitialExpiredEvent -= OnMoPubExpiredEvent;
        MoPubManager.OnInterstitialFailedEvent -= OnMoPubFailedEvent;
    }

    void OnMoPubLoadedEvent(string adUnit)
    {
        // Analytics is posted for every interstitial load event, before the check that the event
        // is for this unit.
        AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial", "Load_success");
        float expendTime = AdMgr.Instance.GetSeconds(DateTime.Now, Hw_Inter_Start_Request);
        AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial_expend", expendTime + string.Empty);
        if (adUnit == adUnitid)
        {

            Debug.Log(TAG + "ad loaded:" + adUnit);
            IsLoaded = true;	
			if (OnAdLoaded != null) OnAdLoaded();
        }
    }

    void OnMoPubClickedEvent(string adUnit)
    {
        if (adUnit == adUnitid)
        {
            Debug.Log(TAG + " ad clicked");
            if (OnAdClicked != null) OnAdClicked();
        }
    }

    void OnMoPubClosedEvent(string adUnit)
    {
        if (adUnit == adUnitid)
        {
            Debug.Log(TAG + "ad show success");
            // The last-show time is set in Show and again here, so it ends at the moment of
            // dismissal.
            AdMgr.Instance.setLastShowAdTime();
            Complete();
        }
    }
    void OnMoPubExpiredEvent(string adUnit)
    {
        // Posted for any unit's expiry; only this unit's expiry triggers a new request.
        AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial", "Load_expiredtime");
        if (adUnit == adUnitid)
        {
            Debug.Log(TAG + "ad load expired.Reloading...");

            if (HwAdsCtrl.AutoLoadAd)
            {
                RequestInterAd();
            }
        }
    }

    void OnMoPubFailedEvent(string adUnit, string errorMsg)
    {
        AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial", "Load_failed");
        // The branch runs when the error text contains the unit id the SDK passed in, not this
        // component's adUnitid.
        if (errorMsg.Contains(adUnit))
        {
            Debug.Log(TAG + "ad failed to load" + errorMsg);
            if (HwAdsCtrl.AutoLoadAd)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    Debug.Log(TAG + "network is not available, wating 1 second before reloading another inter...");
                    // Invoke by name can reach the protected method; if that request fails too,
                    // this handler runs again and schedules the next retry.
                    Invoke("RequestInterAd", 1f);
                }
                else
                {
                    RequestInterAd();
                }
            }
            // OnAdFailed is not cleared, unlike OnComplete, so it fires on every matching failure.
            if (OnAdFailed != null) OnAdFailed();

        }
    }
    #endregion
}
