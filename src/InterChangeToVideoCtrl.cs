/*
 * Decides on each interstitial request whether to show a rewarded video instead, using daily caps
 * and a minimum wait, and keeps the day's counts in memory. Init must run first because it loads
 * or resets the counts and marks the session start. OnCloseGame saves the counts and the day back
 * under the same keys that Init reads.
 */
using System;
using UnityEngine;

public class InterChangeToVideoCtrl {
    static InterChangeToVideoCtrl _instance;
	public static InterChangeToVideoCtrl Instance {
		get
		{
			if (_instance == null) { _instance = new InterChangeToVideoCtrl(); }
			return _instance;
		}

	}

	public int todayWatchVideo;
    private float lastVideoDisSecond;
    public DateTime lastPlayVideoTime;
    private int todayChangeTimes;
    private DateTime lastPlayTime;
    public DateTime fistrEnterGame;
    public bool isSecondDay;
    public bool isFirst = false;

    public void Init() {
        isFirst = true;
        isSecondDay = false;
        lastPlayTime = HwTools.Instance.LoadES2<DateTime>("lastPlayTime", new DateTime());
        fistrEnterGame = DateTime.Now;
        // The counts restart when the current year, month or day number exceeds the saved
        // lastPlayTime's. A missing key yields the default DateTime, whose year 1 always triggers
        // the reset.
        if (DateTime.Now.Year > lastPlayTime.Year || DateTime.Now.Month > lastPlayTime.Month || DateTime.Now.Day > lastPlayTime.Day) {
            isSecondDay = true;
            todayWatchVideo = 0;
            todayChangeTimes = 0;
            lastPlayVideoTime = new DateTime();
        } else {
            todayWatchVideo = HwTools.Instance.LoadES2<int>("Hw_TodayWatchVideo", 0);
            lastPlayVideoTime = HwTools.Instance.LoadES2<DateTime>("Hw_LastPlayVideoTime", new DateTime());
            todayChangeTimes = HwTools.Instance.LoadES2<int>("Hw_TodayChangeTimes", 0);
        }
        Debug.LogFormat("todayWatchVideo:{0},todayChangeTimes:{1},lastPlayVideoTime:{2}", todayWatchVideo, todayChangeTimes, lastPlayVideoTime);
    }

    private bool IsChangeToVideo() {
        // Whole seconds since the last recorded video.
        lastVideoDisSecond = HwTools.Instance.GetSeconds(lastPlayVideoTime, DateTime.Now);
        Debug.LogFormat("IsRewardVideoAdLoaded:{0},lastVideoDisMinute:{1},todayChangeTimes:{2},lastPlayVideoTime:{3},firest:{4}", AdMgr.Instance.IsRewardVideoAdLoaded, lastVideoDisSecond, todayChangeTimes, lastPlayVideoTime, HwTools.Instance.GetSeconds(fistrEnterGame, DateTime.Now));
        // Every condition must hold: a video is loaded, fewer than 3 videos have been watched
        // today, at least InterChangeToVideoIntervalTime minutes have passed both since Init and
        // since the last video (an interval of 3 means 180 seconds), and today's swaps are below
        // InterChangeToVideoCount.
        if (AdMgr.Instance.IsRewardVideoAdLoaded && todayWatchVideo < 3 && (int)HwTools.Instance.GetSeconds(fistrEnterGame, DateTime.Now) >= AdMgr.InterChangeToVideoIntervalTime * 60 && lastVideoDisSecond >= AdMgr.InterChangeToVideoIntervalTime * 60 && todayChangeTimes < AdMgr.InterChangeToVideoCount) {
            return true;
        }
        return false;
    }

    public void ShowInter(Action<bool> interAction) {
        // When Hw_NoAds is 1, the method returns without showing anything and without invoking
        // interAction.
        if (PlayerPrefs.GetInt("Hw_NoAds") == 1) {
            return;
        }
        if (IsChangeToVideo()) {
            Debug.Log("播放视频");
            // The swap is counted as soon as it is chosen, before ShowReward runs.
            todayChangeTimes++;
            AdMgr.Instance.ShowReward(interAction);
        } else if (AdMgr.Instance != null) {
            Debug.Log("播放插屏");
            HwAdsCtrl.ShowInterstitial(interAction);

        }
    }

    public void OnCloseGame() {
        // The keys match those that Init loads on the same day.
        ES2.Save(todayWatchVideo, "Hw_TodayWatchVideo");
        ES2.Save(lastPlayVideoTime, "Hw_LastPlayVideoTime");
        ES2.Save(todayChangeTimes, "Hw_TodayChangeTimes");
        ES2.Save(DateTime.Now, "lastPlayTime");
    }


}
