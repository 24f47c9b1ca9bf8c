/*
 * Keeps one persistent ad controller that sets local timing defaults, then fetches a JSON config
 * from the server and overwrites them before starting the ad SDK. Awake sets the defaults and
 * builds the request URL. GetServerConfig waits for a network, and LoadProcess parses the reply.
 * The finally block in LoadProcess always calls InitHwAds, which may stop there or initialize
 * MoPub and register ad units through startRequestAd. After that, banner, interstitial and
 * rewarded shows are gated on seconds since install, seconds since the last interstitial and games
 * played since then. PlayerPrefs keeps the install time, country code, audit flag and no-ads
 * purchase across launches.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using UnityEngine.UI;
using SimpleJSON;
public class AdMgr : MonoBehaviour
{
    [HideInInspector]
    public static AdMgr Instance;

    /// <summary>
    /// Cached copy of the Hw_LocalAuditAds pref, read in InitHwAds; it is 1 when the pref was never
    /// written.
    /// </summary>
    private int localAuditAds = 0;

    private string url;

    private bool isClickPraise;//是否出现过好评

    public DateTime Hw_First_Start;//游戏开始时间

    Action<bool> adPlayClosedCallBack;//插屏全屏视频回调

    /// <summary>
    /// Unix seconds of the last interstitial, set by setLastShowAdTime; it starts at 0, so the
    /// first pacing check always sees a gap far beyond any interval.
    /// </summary>
    private double lastShowAdTime;//上次显示插屏的时间

    public static int NewUserNoAdTime { get; private set; } //插屏间隔（允许展示插屏的时间）
    public static int NewUserNoAdDayTime { get; private set; }
    public static int InterAdsInteral { get; private set; } //插屏间隔（允许展示插屏的时间）
    public static int InterAdsCount { get; private set; } //插屏间隔（局数）

    public static int Gift_Time { get; private set; } //特殊渠道礼包（暂时无效）

    public static int AdBreak_Switch { get; private set; } //插屏游戏分享概率-开关
    public static float AdBreak_Time { get; private set; } //插屏游戏分享概率

    public static int GetBanner { get; private set; } //是否展示banner
    public static int BannerStartShow { get; private set; }

    public static int NoAdsInterval { get; private set; }

    public static int InterChangeToVideoCount { get; private set; }
    public static int InterChangeToVideoIntervalTime { get; private set; }

    /// <summary>
    /// Server audit flag; together with the local pref it decides in InitHwAds whether the ad SDK
    /// starts at all.
    /// </summary>
    public static int AuditAds { get; private set; }

    public static int NetWorkDetectionCanClose { get; private set; }

    public static int RequestAdsAgain {get;private set;}

    void Awake()
    {
        // Only the first instance survives; any later copy destroys its own object and skips all
        // setup below.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        GetBanner = 0;
        // Install time is written once as Unix seconds in a string and never overwritten; every
        // age check parses it back with long.Parse.
        if (PlayerPrefs.HasKey("Hw_InstallTime"))
        {
            Debug.Log("Hw_InstallTime :" + PlayerPrefs.GetString("Hw_InstallTime"));
        }
        else
        {
            //写入安装时间
            PlayerPrefs.SetString("Hw_InstallTime", GetSecondsByCurrentTime().ToString());
        }

        if (PlayerPrefs.HasKey("Hw_CountryCode"))
        {
            Debug.Log("Hw_CountryCode :" + PlayerPrefs.GetString("Hw_CountryCode"));
            hwCountryCode = PlayerPrefs.GetString("Hw_CountryCode");
        }
        else
        {
            // The country is only known after a server reply has been saved, so a first launch
            // sends -1.
            hwCountryCode = "-1";
        }
        Hw_First_Start = DateTime.Now;
        PlayerPrefs.SetInt("Hw_Current_Awake", 1);

        // Local defaults, which stay in force whenever the server reply fails to parse, since
        // InitHwAds runs either way.
        NewUserNoAdTime = 20;
        NewUserNoAdDayTime = 300;
        InterAdsInteral = 90;
        InterAdsCount = 3;
        Gift_Time = 0;
        AdBreak_Switch = 1;
        AdBreak_Time = 0.9f;
        GetBanner = 0;
        BannerStartShow = 1;
        NoAdsInterval = 20;

        InterChangeToVideoCount = 0;
        InterChangeToVideoIntervalTime = 3;

        AuditAds = 0;

        NetWorkDetectionCanClose = 0;

        url = Config_Android.SERVER_URL;
        // The URL is built once here, so a country code saved by LoadProcess only reaches the
        // server on the next launch.
        url = url + "&country=" + hwCountryCode;
        GetServerConfig();
    }

    public void GetServerConfig()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("网络不可用，等待10秒");
            // Invoke calls by method name, so the string must match GetServerConfig; it keeps
            // polling every 10 seconds while offline.
            Invoke("GetServerConfig", 10);
            return;
        }

        AnalyticsCtrl.PostEvent("Hw_AD", "Internet_ok", "Begin");
        StartCoroutine(LoadProcess(url));
    }

    private static string App_Config_KEY = "conf"; //服务器数据key
    private static string NewUserNoAdTimeKey = "noadtime"; //允许插屏广告最少时间
    private static string NewUserNoAdDayTimeKey = "noadday";
    private static string InterAdsInteralKey = "interadsinteral"; //间隔时间
    private static string InterAdsCountKey = "interadscount"; //允许显示插屏广告局数
    private static string Gift_TimeKey = "gift_time"; //特殊渠道礼包(暂时无效)
    private static string AdBreak_Key = "AdBreak"; //插屏游戏分享概率-游戏结束插屏广告
    private static string AdBreakTime_Key = "AdBreak_time"; //游戏概率
    private static string GetBanner_Key = "Banner_Switch";//是否展示banner
    private static string BannerStartShow_Key = "banneradsinteral";//显示banner的时间

    private static string NoAdsInterval_Key = "hwnoadsinterval";//无广告的时间

    private static string InterChangeToVideoCount_Key = "interChangeToVideoCount"; //插屏切换为视频广告（局数）
    private static string InterChangeToVideoIntervalTime_Key = "interChangeToVideoIntervalTime"; //插屏切换为视频广告（时间）

    private static string AuditAds_Key = "AuditAds"; //判断审核

    private static string NetWorkDetectionCanClose_Key = "NetWorkDetectionCanClose";//检测网络时是否可以关闭广告

    private static string HwCountryCode_Key = "country"; //地区代码

    private static string RequestAdsAgain_Key = "RequestAdsAgain";//请求广告服务失败时，再配置时间后进行请求

    IEnumerator LoadProcess(string url)
    {
        Debug.Log("请求服务器信息:" + url);
        WWW www = new WWW(url);
        // Waits for the download to finish before the text is read.
        yield return www;

        string configStr = www.text;
        Debug.Log("AD Config content:" + configStr);
        try
        {
            var configJson = JSON.Parse(configStr);
            //主配置
            JSONNode mainConfig = configJson[App_Config_KEY];

            NewUserNoAdTime = mainConfig[NewUserNoAdTimeKey].AsInt;
            NewUserNoAdDayTime = mainConfig[NewUserNoAdDayTimeKey].AsInt;

            InterAdsInteral = mainConfig[InterAdsInteralKey].AsInt;
            InterAdsCount = mainConfig[InterAdsCountKey].AsInt;

            Gift_Time = mainConfig[Gift_TimeKey].AsInt;

            AdBreak_Switch = mainConfig[AdBreak_Key].AsInt;
            AdBreak_Time = mainConfig[AdBreakTime_Key].AsFloat;

            GetBanner = mainConfig[GetBanner_Key].AsInt;
            BannerStartShow = mainConfig[BannerStartShow_Key].AsInt;

            NoAdsInterval = mainConfig[NoAdsInterval_Key].AsInt;

            InterChangeToVideoCount = mainConfig[InterChangeToVideoCount_Key].AsInt;
            InterChangeToVideoIntervalTime = mainConfig[InterChangeToVideoIntervalTime_Key].AsInt;

            AuditAds = mainConfig[AuditAds_Key].AsInt;

            NetWorkDetectionCanClose = mainConfig[NetWorkDetectionCanClose_Key].AsInt;

            RequestAdsAgain = mainConfig[RequestAdsAgain_Key].AsInt;

            //地区代码
            JSONNode jsonCountryCode = configJson[HwCountryCode_Key];
            // The country node is saved only when present; its ToString keeps the JSON quotes,
            // which the Replace strips.
            if (string.Empty != jsonCountryCode)
            {
                PlayerPrefs.SetString("Hw_CountryCode", jsonCountryCode.ToString().Replace("\"", string.Empty));
                Debug.Log("jsonCountryCode:" + PlayerPrefs.GetString("Hw_CountryCode"));
            }

            AnalyticsCtrl.PostEvent("Hw_AD", "Server_success", "Begin");
            Debug.Log("jsonCountryCode:" + (string)jsonCountryCode + " InterAdsCount:" + InterAdsCount + " NewUserNoAdTime:" + NewUserNoAdTime + " NewUserNoAdDayTime:" + NewUserNoAdDayTime + " InterAdsInteral:" + InterAdsInteral + " Gift_Time:" + Gift_Time);

        }
        catch (Exception e)
        {
            AnalyticsCtrl.PostEvent("Hw_AD", "Server_failed", "Begin");
            Debug.LogError("Server Error:" + e.Message);
        }
        finally
        {
            // Runs after success and failure alike, so ads start with either the server values or
            // the Awake defaults.
            Debug.Log("AdMgr getArr()");
            InitHwAds();
        }
    }

    private readonly string[] _bannerAdUnits = new[]
    {
        Config_Android.BANNER_ID_MOPUB
    };
    private readonly string[] _interstitialAdUnits = new []
    {
        Config_Android.INTER_ID_MOPUB
    };
    private readonly string[] _rewardedVideoAdUnits = new []
	{
        Config_Android.REWARD_ID_MOPUB
	};

    void InitHwAds()
    {
        localAuditAds = PlayerPrefs.GetInt("Hw_LocalAuditAds", 1); //获取本地值
        Debug.Log("Hw local ad switch :" + localAuditAds);

        // Both flags at 1 means the SDK is never initialized and no ads are requested this launch.
        if (AuditAds == 1 && localAuditAds == 1)
        {
            return;
        }

        // Server 1 with local 0 falls through. Once the local pref has been lowered to 0, a later
        // server audit flag no longer blocks ads.
        if (AuditAds == 1 && localAuditAds == 0)
        {
        }
        else if (AuditAds == 0 && localAuditAds == 1)
        {
            //写入本地数据
            PlayerPrefs.SetInt("Hw_LocalAuditAds", AuditAds);
            Debug.Log("Hw set local ad switch :" + AuditAds);
        }

        // The rewarded-video unit ID is the one passed to SDK initialization.
        var anyAdUnitId = this._rewardedVideoAdUnits[0];

        if (isShowLog)
            showTextMessage("初始化广告sdk");
        MoPubAndroid.InitializeSdk(anyAdUnitId);

        MoPubAndroid.LoadBannerPluginsForAdUnits(this._bannerAdUnits);
        MoPubAndroid.LoadInterstitialPluginsForAdUnits(this._interstitialAdUnits);
        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(this._rewardedVideoAdUnits);

        Debug.Log("Hw before request ad");
        startRequestAd();
    }

    void startRequestAd()
    {
        Debug.Log("Hw start request ad");

        // A no-ads purchase skips the banner and interstitial units, but the rewarded unit is
        // always set.
        if (PlayerPrefs.GetInt("Hw_NoAds") != 1)
        {

            if (GetBanner == 1)
            {
                HwAdsCtrl.SetAdUnit(HwConstClass.AdUnitType.Banner, this._bannerAdUnits[0]);
            }

            // Interstitials are registered only after NewUserNoAdDayTime days. With the default
            // 300, that is 300 * 24 * 3600 = 25,920,000 seconds since install.
            if (GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("Hw_InstallTime")) >= NewUserNoAdDayTime * 24 * 3600)
            {
                HwAdsCtrl.SetAdUnit(HwConstClass.AdUnitType.Interstitial, this._interstitialAdUnits[0]);
            }
        }

        if (isShowLog)
            showTextMessage("请求激励广告");
        HwAdsCtrl.SetAdUnit(HwConstClass.AdUnitType.RewardedVideo, this._rewardedVideoAdUnits[0]);
    }
    /// <summary>
    /// Show the banner.
    /// </summary>
    public void ShowBanner()
    {
        // This overload shows the banner without the install-age check.
        HwAdsCtrl.ShowBanner(null);
    }

    public void ShowBanner(Action bannerAction)
    {
        // BannerStartShow is in seconds since install; with the default 1, the banner is held back
        // only during the first second after install.
        if (GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("Hw_InstallTime")) >= BannerStartShow)
        {
            HwAdsCtrl.ShowBanner(bannerAction);
        }
    }

    /// <summary>
    /// Hides the banner.
    /// </summary>
    public void HideBanner()
    {
        HwAdsCtrl.HideBanner();
    }
    /// <summary>
    /// Show the interstitial.
    /// </summary>
    public void ShowInterstitial()
    {
        ShowInterstitial(null);
    }
    /// <summary>
    /// Games played since the last interstitial; setGameCount adds one and setLastShowAdTime resets
    /// it to 0.
    /// </summary>
    private int playedGameCount;
    public void setGameCount()
    {
        playedGameCount += 1;
    }
    /// <summary>
    /// Show the interstitial. 加回调
    /// </summary>
    /// <param name="interAction">Interstitial action.</param> 
    public void ShowInterstitial(Action<bool> interAction)
    {
        // The callback is stored so that IsInterStitialAdLoaded can report false through it when
        // no-ads was bought.
        adPlayClosedCallBack = interAction;
        bool isShowAd = false;

        if (IsInterStitialAdLoaded)
        {
            // When an ad is ready, showing it and the callback are handed to
            // InterChangeToVideoCtrl; otherwise the callback gets false right away.
            InterChangeToVideoCtrl.Instance.ShowInter(interAction);
            isShowAd = true;
        }
        if (!isShowAd)
        {
            if (adPlayClosedCallBack != null)
            {
                adPlayClosedCallBack(false);
            }
        }
    }

    /// <summary>
    /// Show the Reward
    /// </summary>
    public void ShowReward()
    {
        HwAdsCtrl.ShowRewardedVideo(null);
    }
    /// <summary>
    /// Show the Reward . 加回调
    /// </summary>
    /// <param name="rewardAction">Reward action.</param>
    public void ShowReward(Action<bool> rewardAction)
    {
        // Only this overload mutes audio; StartAudioSource is what turns it back on.
        StopAudioSource();
        HwAdsCtrl.ShowRewardedVideo(rewardAction);
    }

    /// <summary>
    ///停止AudioSource
    /// </summary>
    public void StopAudioSource()
    {
        Debug.Log("reward stop audio");
        // FindObjectsOfType returns only active objects, so sources created or activated later
        // stay enabled.
        AudioSource[] musicSource = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audio in musicSource)
        {
            audio.enabled = false;
        }
    }

    /// <summary>
    /// 启动AudioSource
    /// </summary>
    public void StartAudioSource()
    {
        Debug.Log("reward start audio");
        StopCoroutine("CorunStartAudioSource");
        StartCoroutine(CorunStartAudioSource());
    }
    IEnumerator CorunStartAudioSource()
    {
        // Audio comes back half a second after the call rather than at once.
        yield return new WaitForSeconds(0.5f);
        AudioSource[] musicSource = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audio in musicSource)
        {
            audio.enabled = true;
        }
    }
    private string hwCountryCode = "-1";

    public bool isShowLog = true;

    /// <summary>
    /// 插屏广告是否加载成功方法
    /// </summary>
    /// <value><c>true</c> if is inter stitial ad loaded; otherwise, <c>false</c>.</value>
    public bool IsInterStitialAdLoaded
    {
        get
        {
            // Checks run in this order: the SDK has an ad, no-ads was not bought, install age is
            // past both thresholds, then pacing.
            if (!HwAdsCtrl.IsInterstitialAvailable())
            {
                Debug.Log("InterTest inter not loaded");
                return false;
            }

            // Besides returning false, a no-ads purchase also fires the stored interstitial
            // callback with false.
            if (PlayerPrefs.GetInt("Hw_NoAds") == 1)
            {
                Debug.Log("InterTest user purchase no ads");
                //购买去广告
                if (adPlayClosedCallBack != null)
                {
                    adPlayClosedCallBack(false);
                }
                return false;
            }

            // Both thresholds must pass: NewUserNoAdTime in seconds and NewUserNoAdDayTime in
            // days.
            if (GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("Hw_InstallTime")) >= NewUserNoAdTime && GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("Hw_InstallTime")) >= NewUserNoAdDayTime * 24 * 3600) //当前时间大于设定时间
            {
                Debug.Log("安装时间" + long.Parse(PlayerPrefs.GetString("Hw_InstallTime")) + "当前时间" + GetSecondsByCurrentTime() + "配置时间" + NewUserNoAdTime);

                // NoAdsInterval is a hard floor. With the default 20, an ad 15 seconds after the
                // last one is refused whatever the game count.
                if (GetSecondsByCurrentTime() - lastShowAdTime < NoAdsInterval)
                {
                    Debug.Log("InterTest less than 20 seconds");
                    Debug.Log("current less than " + NoAdsInterval + " no show interstitial");
                    return false;
                }
                // Past the floor, either enough time or enough games is sufficient. With the
                // defaults, 50 seconds since the last ad fails the 90-second test, so the ad shows
                // only if playedGameCount has reached 3. InterAdsCount 0 turns off the game-count
                // route.
                if (GetSecondsByCurrentTime() - lastShowAdTime >= InterAdsInteral || (InterAdsCount > 0 && playedGameCount >= InterAdsCount))
                {
                    Debug.Log("InterTest meet the conditions");
                    Debug.Log("配置时间" + InterAdsInteral);
                    return true;
                }
                Debug.Log("InterTest conditions else");
                return false;

            }
            // Installs younger than either threshold get no interstitial.
            return false;
        }
    }

    /// <summary>
    /// Rewards the video ad loaded method.
    /// </summary>
    /// <value><c>true</c> if is reward video ad loaded; otherwise, <c>false</c>.</value>
    public bool IsRewardVideoAdLoaded
    {
        get
        {
            return HwAdsCtrl.IsRewardedVideoAvailable();
        }
    }



    /// <summary>
    /// 获取当前时间距离1970年1月1日，0时0分0秒（UTC）的秒数
    /// </summary>
    /// <returns>The seconds by current time.</returns>
    public long GetSecondsByCurrentTime()
    {
        System.DateTime starDateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // Whole seconds since the Unix epoch in UTC; the cast drops the fraction.
        long timeStap = (int)(System.DateTime.UtcNow - starDateTime).TotalSeconds;
        return timeStap;
    }

    /// <summary>
    /// 设置上次广告显示的时间
    /// </summary>
    public void setLastShowAdTime()
    {
        // Call after an interstitial shows to restart both the time pacing and the game-count
        // pacing.
        playedGameCount = 0;
        lastShowAdTime = GetSecondsByCurrentTime();
    }

    public bool isComment
    {
        get
        {
            // True once the key exists, whatever value is stored.
            if (PlayerPrefs.HasKey("HaoPing"))
            {
                return true;
            }
            return false;
        }
    }

    public void guideComment()
    {
        //写入评价
        PlayerPrefs.SetString("HaoPing", "0");
        // The key is written before the store page opens, so isComment becomes true even if the
        // player leaves without rating.
        UnityStoreKitMgr.Instance.GoToCommnet();
    }

    public void showTextMessage(string msg)
    {
        // Needs a scene object named HwAdStatus with a Text component; GameObject.Find returns
        // null otherwise and the next call throws.
        Text text = GameObject.Find("HwAdStatus").GetComponent<Text>();
        text.text = msg;
    }

    public float GetSeconds(System.DateTime startTime, System.DateTime endTime)
    {
        TimeSpan ts = new TimeSpan(endTime.Ticks - startTime.Ticks);
        // Sums the span's parts and drops the fraction: 1 day, 2 h, 3 min and 4.5 s give 4 + 180 +
        // 7200 + 86400 = 93784.
        return (float)ts.Seconds + ts.Minutes * 60 + ts.Hours * 3600 + ts.Days * 3600 * 24;
    }
}
