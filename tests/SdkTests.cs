// The SDK jobs: the _SDK prefab's boot with the ad config server (served here on 127.0.0.1) or without it,
// rewarded videos, interstitial pacing, purchases on the unpaid store, the leaderboard and the rating.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tests share the static asked and the server setting, and they rely on the assembly's
/// disabled test parallelization.
/// </summary>
public class SdkTests
{
    // Config_Android reads the setting once, so it points at a free local port before any test runs.
    [ModuleInitializer]
    internal static void ServerSetting()
    {
        // Port 0 lets the system pick a free port, which is read from LocalEndpoint. The probe is
        // then stopped so Serve can bind that port later.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Environment.SetEnvironmentVariable("DIE_SERVER_URL", "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/config?app=die");
        probe.Stop();
    }

    /// <summary>
    /// The query string of the last request the server answered. It is written on the listener's
    /// callback thread.
    /// </summary>
    static string asked;

    /// <summary>A fresh install (or one installed days ago) whose _SDK prefab is instantiated; config null: no server.</summary>
    static AdMgr Boot(string config, int installedDaysAgo = 0)
    {
        TestHost.Fresh();
        if (installedDaysAgo > 0)
            PlayerPrefs.SetString("Hw_InstallTime", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - installedDaysAgo * 86400L).ToString());
        return Start(config);
    }

    /// <summary>The _SDK prefab instantiated on the current data folder; config null: no server.</summary>
    static AdMgr Start(string config)
    {
        new GameObject("HwAdStatus").AddComponent<Text>();
        GameObject sdk = Host.Prefab("_SDK");
        // SDKManager is added to the loaded prefab before Instantiate, so the copy carries it.
        sdk.AddComponent<SDKManager>();
        // A null resource is allowed in using, so without a config no server runs. A served config
        // is answered only until the server is disposed after the boot log appears.
        using (HttpListener server = config == null ? null : Serve(config))
        {
            UnityEngine.Object.Instantiate(sdk);
            // Until tries up to 1000 times, sleeping 5 ms before each frame, so the config answer
            // can arrive over the network.
            TestHost.Until(() => TestHost.Logged("AdMgr getArr()"));
        }
        TestHost.Frames(2);
        return AdMgr.Instance;
    }

    static HttpListener Serve(string json)
    {
        var server = new HttpListener();
        server.Prefixes.Add(new Uri(new Uri(Config_Android.SERVER_URL), "/").ToString());
        server.Start();
        // Only one BeginGetContext is made, so only the first request is answered.
        server.BeginGetContext(r =>
        {
            HttpListenerContext c = server.EndGetContext(r);
            asked = c.Request.Url.Query;
            byte[] body = Encoding.UTF8.GetBytes(json);
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }, null);
        return server;
    }

    [Fact]
    public void Boot_TakesServerConfigOrKeepsDefaults()
    {
        AdMgr mgr = Boot("{\"conf\":{\"noadtime\":5,\"noadday\":0,\"interadsinteral\":30,\"interadscount\":2,\"hwnoadsinterval\":10}," +
            "\"country\":\"DE\"}");
        Assert.NotNull(mgr);
        // A fresh install has no stored country, so the request carries country=-1.
        Assert.Contains("country=-1", asked);
        Assert.Equal(30, AdMgr.InterAdsInteral);
        Assert.Equal(10, AdMgr.NoAdsInterval);
        Assert.Equal("DE", PlayerPrefs.GetString("Hw_CountryCode"));
        Assert.True(HwAdsCtrl.IsInterstitialAvailable());
        // noadtime is 5, and a boot seconds after install is younger than that, so no interstitial
        // is loaded even though the unit is available.
        Assert.False(mgr.IsInterStitialAdLoaded);  // installed under noadtime seconds ago
        Assert.True(HwAdsCtrl.IsRewardedVideoAvailable());

        // No server: the defaults stay, a new install gets no interstitial unit, the rewarded one loads.
        Boot(null);
        Assert.True(TestHost.Logged("Server Error"));
        Assert.Equal(90, AdMgr.InterAdsInteral);
        // Without a server, the defaults of 90 and 300 stay in place.
        Assert.Equal(300, AdMgr.NewUserNoAdDayTime);
        Assert.False(PlayerPrefs.HasKey("Hw_CountryCode"));
        Assert.False(HwAdsCtrl.IsInterstitialAvailable());
        Assert.True(AdMgr.Instance.IsRewardVideoAdLoaded);
    }

    [Fact]
    public void RewardedVideo_ReportsRewardAndCountsTheDay()
    {
        AdMgr mgr = Boot(null);
        // The loaded video expires: another is asked for.
        int asked = Host.Log.Count(l => l.Contains("Hw load rewarded video"));
        Host.Send(mgr.gameObject, "OnRewardedVideoExpiredEvent", Config_Android.REWARD_ID_MOPUB);
        Assert.Equal(asked + 1, Host.Log.Count(l => l.Contains("Hw load rewarded video")));
        // The music source exists before ShowReward, so the test can see it disabled during the
        // video and enabled again after 0.6 seconds.
        AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
        bool? rewarded = null;
        mgr.ShowReward(r => rewarded = r);
        Assert.False(music.enabled);
        TestHost.Frames(1);
        Assert.True(rewarded);
        Assert.Equal(1, ES2.Load<int>("Hw_TodayWatchVideo"));
        TestHost.Run(0.6f);
        Assert.True(music.enabled);

        // The video closes before its reward.
        TestHost.Frames(2);
        rewarded = null;
        mgr.ShowReward(r => rewarded = r);
        // Closing the video before its reward reports false.
        Host.Send(mgr.gameObject, "OnRewardedVideoClosedEvent", Config_Android.REWARD_ID_MOPUB);
        Assert.False(rewarded);

        // A start later the same day keeps the day's count.
        TestHost.Restart(Application.persistentDataPath);
        Start(null);
        // After the restart the count reads 2, so the closed video was counted as well as the
        // rewarded one.
        Assert.Equal(2, InterChangeToVideoCtrl.Instance.todayWatchVideo);
    }

    [Fact]
    public void InterstitialPacing()
    {
        // The install is 2 days old against a noadday of 1, so ads are allowed.
        // interChangeToVideoCount 1 with an interval of 0 lets the first interstitial be swapped
        // for a rewarded video.
        AdMgr mgr = Boot("{\"conf\":{\"noadtime\":20,\"noadday\":1,\"interadsinteral\":3600,\"interadscount\":2,\"hwnoadsinterval\":2," +
            "\"interChangeToVideoCount\":1,\"interChangeToVideoIntervalTime\":0}}", 2);
        Assert.True(mgr.IsInterStitialAdLoaded);
        bool? shown = null;
        mgr.ShowInterstitial(r => shown = r);
        TestHost.Frames(3);
        Assert.True(shown);
        Assert.Equal(1, InterChangeToVideoCtrl.Instance.todayWatchVideo);  // swapped to a rewarded video

        mgr.setGameCount();
        mgr.setGameCount();
        Assert.False(mgr.IsInterStitialAdLoaded);  // within NoAdsInterval
        // No frames are stepped, so the 2-second hwnoadsinterval is waited out on the real clock.
        // After it, the two counted games reach interadscount 2.
        Thread.Sleep(2100);
        Assert.True(mgr.IsInterStitialAdLoaded);  // InterAdsCount games
        PlayerPrefs.SetInt("Hw_NoAds", 1);
        mgr.ShowInterstitial(r => shown = r);
        // With Hw_NoAds at 1, the callback reports false at once, before any frame is stepped.
        Assert.False(shown);
        PlayerPrefs.SetInt("Hw_NoAds", 0);
        mgr.ShowInterstitial(r => shown = r);
        TestHost.Frames(3);
        Assert.True(shown);
        Assert.Equal(1, InterChangeToVideoCtrl.Instance.todayWatchVideo);  // the interstitial this time
    }

    [Fact]
    public void Purchases_UnpaidStoreTestCodeAndUnknownSku()
    {
        TestHost.Fresh();
        Purchaser shop = Purchaser.Instance;
        TestHost.Frames(1);
        string bought = null;
        shop.onPurchaseSucces += id => bought = id;
        // On the unpaid store every SKU's purchase fails and is logged, and no success event
        // fires.
        for (int i = 0; i < Purchaser.Skus.Length; i++)
        {
            shop.BuyProductID(i);
            Assert.True(TestHost.Logged("OnPurchaseFailed: FAIL. Product: '" + Purchaser.Skus[i] + "'"));
        }
        Assert.Null(bought);

        shop.ProcessPurchase(Paid(Purchaser.Skus[2]));
        Assert.Equal(Purchaser.Skus[2], bought);
        bought = null;
        // An unknown SKU processed as paid raises no success event.
        shop.ProcessPurchase(Paid("free_coins"));
        Assert.Null(bought);

        shop.IsTest = true;
        shop.BuyProductID(4);
        shop.ProcessPurchase(Paid(Purchaser.TestSKU));
        // In test mode the test SKU stands for the product asked for: buying index 4 reports
        // Skus[4].
        Assert.Equal(Purchaser.Skus[4], bought);
    }

    static PurchaseEventArgs Paid(string sku)
    {
        return new PurchaseEventArgs(new Product(new ProductDefinition(sku, ProductType.Consumable)));
    }

    [Fact]
    public void Leaderboard_SignsInBeforeScoresAndBoards()
    {
        TestHost.Fresh();
        RankList.instance.Android_SubmitScore(10, "best");
        // The first submit, before sign-in, records nothing. The first board request signs in, and
        // only the second shows the board.
        Assert.False(Social.scores.ContainsKey("best"));
        RankList.instance.Android_ShowLeadBoard("best");
        Assert.False(TestHost.Logged("showing leaderboard best"));
        RankList.instance.Android_ShowLeadBoard("best");
        Assert.True(TestHost.Logged("showing leaderboard best"));
        RankList.instance.Android_SubmitScore(42, "best");
        // Only the score submitted after sign-in, 42, is recorded.
        Assert.Equal(new long[] { 42 }, Social.scores["best"]);
    }

    [Fact]
    public void GuideComment_RecordsRatingAndOpensStore()
    {
        AdMgr mgr = Boot(null);
        Assert.False(mgr.isComment);
        mgr.guideComment();
        Assert.True(mgr.isComment);
        // guideComment records the rating in isComment and opens the store URL exactly once.
        Assert.Equal(new[] { UnityStoreKitMgr.StoreUrl }, Host.OpenedUrls);
    }
}
