/*
 * Runs the title screen: play, gift, daily-login and privacy buttons plus a limited-offer
 * countdown. The countdown start is kept in GameContext.hotsalelasttime. InitialGamePlayData turns
 * it into leftTime seconds, and Update ticks it down once per whole second, showing the text and
 * handing the value to Energy. The static isHiddenLimit flag hides the gift object once time runs
 * out or the offer window is exceeded; nothing here sets it back to false.
 */
using UnityEngine;
using UnityEngine.UI;
using zW.Cs;

public class UI_PlayPanelButton : UIBasePanel
{
	public static bool isHiddenLimit = false;

	private Button _J_button_play;
	private Button _J_button_Gift;
	private Button _J_button_Email;
    private Button _J_button_Privacy;

    private GameObject giftObj;
    private Text limitedOfferTxt;
	private float leftTime = 0;
	private int currentDisplayTime = 0;

	/// <summary>
	/// The page the privacy button opens through Application.OpenURL.
	/// </summary>
	private string privacyUrl = "http://studio.example/privacy-policy.html";

	// Use this for initialization
	void Start()
	{
		IsHard2 = false;
		UIManager.Instance.IsQuit = false;
		_J_button_play = UIManager.Instance.FindGetChild(gameObject, "_J_button_Play").GetComponent<Button>();
		_J_button_play.onClick.AddListener(_J_button_Play_onClick);

        // The offer's visibility is toggled on this globally found object, while clicks are wired
        // to the _J_button_Bag child.
        giftObj = GameObject.Find("_J_button_Gift");
		_J_button_Gift = UIManager.Instance.FindGetChild(gameObject, "_J_button_Bag").GetComponent<Button>();
		_J_button_Gift.onClick.AddListener(_J_button_Gift_onClick);

		_J_button_Email = UIManager.Instance.FindGetChild(gameObject, "_J_button_Email").GetComponent<Button>();
		_J_button_Email.onClick.AddListener(_J_button_Email_onClick);

        _J_button_Privacy = UIManager.Instance.FindGetChild(gameObject, "_J_button_Privacy").GetComponent<Button>();
        _J_button_Privacy.onClick.AddListener(_J_button_Privacy_onClick);

        limitedOfferTxt = UIManager.Instance.FindGetChild(gameObject,"Text").GetComponent<Text>();

		InitialGamePlayUI();
	}

	private void InitialGamePlayData() {
		//参数
		int startTime = ((int)GameContext.Instance.hotsalelasttime);
		// A zero start time means no offer has begun, so the current time becomes the start.
		if (startTime == 0) {//初始
			GameContext.Instance.hotsalelasttime = Energy.Instance.GetCurrentTime();
			startTime = ((int)GameContext.Instance.hotsalelasttime);
		}

		float curTime = Energy.Instance.GetCurrentTime();
		float gap = curTime - startTime;

		// Left time is the total minus the elapsed time: a total of 3600 with 600 seconds gone
		// gives 3000. A negative gap keeps the previous leftTime.
		if (gap >= 0) {
			leftTime = ((int)(Energy.Instance.TotalLimitedTime() - gap));
		}

		if ( ((int)leftTime) <= 0) {
			isHiddenLimit = true;
		}

		if(gap > GameContext.maxhotsaletime) {
			isHiddenLimit = true;
		}
	}

	private void InitialGamePlayUI() {
		//进入游戏前数据
		InitialGamePlayData();
		//游戏进行中 TimeManager
		Energy.Instance.SetCurrentLimitedTime(leftTime);
		limitedOfferTxt.text = LimitedTimeSpan.UpdateLeftTime(leftTime);

		if (isHiddenLimit) {
			giftObj.SetActive(false);
		}
	}

	private void UpdateTimeLabel() {
		//Cancel
		if (isHiddenLimit) {
			if (giftObj != null) {
				giftObj.SetActive(false);
				return;
			}
		}else {
			giftObj.SetActive(true);
		}

		//递减 一次更新一次时间
		if (currentDisplayTime != ((int)Energy.Instance.GetCurrentTime()) ) {
			if (limitedOfferTxt != null) {
				limitedOfferTxt.text = LimitedTimeSpan.UpdateLeftTime(leftTime-=1);
				Energy.Instance.SetCurrentLimitedTime(leftTime);
			}
			currentDisplayTime = (int)Energy.Instance.GetCurrentTime();
		}

		if (leftTime < 1) {
			isHiddenLimit = true;
		}
	}

	private void SaveLeftTimeData() {
		// Stores the current time as the offer start, which restarts the countdown on the next
		// InitialGamePlayData.
		GameContext.Instance.hotsalelasttime = Energy.Instance.GetCurrentTime();
	}

    public override void OnEnter(UI_Type uI_Type)
    {
        base.OnEnter(uI_Type);

		// Re-entering recomputes leftTime from the stored start; the label and Energy catch up on
		// the next tick.
		InitialGamePlayData();
    }

    // Update is called once per frame
    void Update()
    {
		UpdateTimeLabel();
    }

    private void _J_button_advertisin_onClick()
    {
    }

    private void _J_button_Play_onClick()
    {
		AnalyticsCtrl.PostEvent("main", "click", "play");
        UIManager.Instance.PushObject(UI_Type._GamePanel);
        UIManager.Instance.IsQuit = false;
        InitCale();
    }

    private void _J_button_Gift_onClick()
    {
		AnalyticsCtrl.PostEvent("main", "click", "gift");
        UIManager.Instance.PushObject(UI_Type._BagPanel);
    }

    private void _J_button_Email_onClick()
    {
		AnalyticsCtrl.PostEvent("main", "click", "everyday");
        UIManager.Instance.PushObject(UI_Type._EverydayLoginPanel);
    }

    private void _J_button_Privacy_onClick()
    {
		AnalyticsCtrl.PostEvent("main", "click", "privacy");
        Application.OpenURL(privacyUrl);
    }
}
