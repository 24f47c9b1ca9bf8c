/*
 * Limited-time sale panel. Start wires the exit and buy buttons and shows the remaining time.
 * Update counts that time down once per second through the Energy singleton. A purchase spends 250
 * coins to unlock the first three entries in row 1 of GameRandomManager.games, marks the sale as
 * ended and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBagPanel : UIBasePanel
{
    private Button _J_Button_Exit;

    private Button buyLimitedCoinsBtn;

    private Text timeLeftTxt;

    private float leftTime;

    private bool isHiddenLimit;

    private bool isShowGift = true;

    /// <summary>
    /// Holds the whole-second reading of Energy's clock from the last redraw; Update compares
    /// against it so the label changes at most once per second.
    /// </summary>
    private int currentDisplayTime;//當前顯示的時間

    private int limitedSalesPrice = 250;//限時特賣花費價格

    private int unlockLevel = 3;//解鎖的等級数

    void Start()
    {

        _J_Button_Exit = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Exit").GetComponent<Button>();
        _J_Button_Exit.onClick.AddListener(_J_Button_Exit_OnClick);

        buyLimitedCoinsBtn = UIManager.Instance.FindGetChild(gameObject, "_B_Button_Go").GetComponent<Button>();
        buyLimitedCoinsBtn.onClick.AddListener(BuyLimitedCoins);

        timeLeftTxt = UIManager.Instance.FindGetChild(gameObject, "_B_Text_GetTime").GetComponent<Text>();

        InitialLimitedUI();

    }

    // Update is called once per frame
    void Update()
    {
        UpdateTimeLabel();
    }

    void BuyLimitedCoins()
    {
        // Not enough coins opens the shop and changes nothing; for example, 249 coins against the
        // price of 250.
        if (GameContext.Instance.coin < limitedSalesPrice)
        {
            UIManager.Instance.PushObject(UI_Type._ShoppingPanel);
        }
        else
        {
            GameContext.Instance.coin = GameContext.Instance.coin - limitedSalesPrice;
            for (int i = 0; i < unlockLevel; i++)
            {
                zenveLix.Excel.GameInfo info = ConfigManager.Instance.GetGameInfo(GameRandomManager.games[1, i]);
                info.buyPractice = true;
                ConfigManager.Instance.UpGameInfo(info);
            }

            // A sale start of -1 together with the static hide flag records that the offer was
            // bought.
            GameContext.Instance.hotsalelasttime = -1;
            UI_PlayPanelButton.isHiddenLimit = true;
            UIManager.Instance.PopObject();
            AnalyticsCtrl.PostEvent("limited", "click", "limited_buy");
        }
    }

    void BuyLimitedLevels()
    {
        ConfigManager.Instance.GetGameInfoList();
    }

    void _J_Button_Exit_OnClick()
    {
        UIManager.Instance.PopObject();
        AnalyticsCtrl.PostEvent("limited","click","close");
    }


    //初始化数据
    void InitialLimitedData()
    {
        // Only an elapsed time in [0, maxhotsaletime) sets leftTime; otherwise leftTime keeps its
        // previous value.
        int startTime = (int)GameContext.Instance.hotsalelasttime;
        float curTime = Energy.Instance.GetCurrentTime();
        float elapsedTime = curTime - startTime;
        if (elapsedTime>= 0&& elapsedTime < GameContext.maxhotsaletime)
        {
            leftTime = (int)((Energy.Instance.TotalLimitedTime() - elapsedTime));
        }
        
    }

    void InitialLimitedUI()
    {
        InitialLimitedData();

        if (timeLeftTxt != null&&isShowGift)
        {
            leftTime = Energy.Instance.GetCurrentLimitedTime();
            timeLeftTxt.text = LimitedTimeSpan.UpdateHotSaleTime(leftTime);
        }
        
    }



    void UpdateTimeLabel()
    {

        if (currentDisplayTime != (int)(Energy.Instance.GetCurrentTime()))
        {
            if (timeLeftTxt != null)
            {
                // Reads the stored remaining time, shows it minus one and writes the lowered value
                // back; for example, 120 is shown and stored as 119.
                leftTime = Energy.Instance.GetCurrentLimitedTime();
                timeLeftTxt.text = LimitedTimeSpan.UpdateLeftTime(leftTime-=1);
                Energy.Instance.SetCurrentLimitedTime(leftTime);
            }

            currentDisplayTime = (int)Energy.Instance.GetCurrentTime();
        }
    }
}
