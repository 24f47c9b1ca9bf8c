/*
 * Seven-day login reward panel. Start builds seven DailyGiftItem slots from
 * GameContext.continuelogindays, styles each day button as claimed or open, then prepares today's
 * button at the index equal to the streak. If today's gift is unclaimed, a click on that button
 * grants the reward from the config list, shows it in the draw panel and saves the streak. The
 * date check clears the claimed flag when a new calendar day begins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using zenveLix.Excel;
using zenveLix.Unity;



/// <summary>
/// 每日登录的面板
/// </summary>
public class UIEverydayLoginPanel : UIBasePanel
{
    private Button _J_Button_Exit;

    private Transform _J_Button_Day;

    /// <summary>
    /// Config rows indexed by day slot; AddDailyGift reads reward_id and reward_num from the row at
    /// today's index.
    /// </summary>
    private List<DaliyRewardConfig> _DayList;

    private Button cofirmBtn;//点击领取后关闭面板

    /// <summary>
    /// Loaded from GameContext. Closing the panel also sets it, but only SaveDailyGiftStatus writes
    /// a claim back to GameContext.
    /// </summary>
    private bool isTodayGotGift;

    private int giftDay = 1;

    private int continueLoginDays;

    private DailyGiftItem[] dailyRewardItem;

    private int todayIndex;

    /// <summary>
    /// Replaced with Color.grey when the UI is built, and used to dim open slots.
    /// </summary>
    private Color grey = new Color(0f,0f,0f,1f);

    void Start()
    {

        cofirmBtn = UIManager.Instance.FindGetChild(gameObject, "_J_Button_RECE").GetComponent<Button>();
        _J_Button_Exit = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Exit").GetComponent<Button>();
        _J_Button_Exit.onClick.AddListener(_J_Button_Exit_OnClick);
        _DayList = ConfigManager.Instance.GetDailyList();
        _J_Button_Day = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Day");

        cofirmBtn.onClick.AddListener(() =>
        {
            _J_Button_Exit_OnClick();
        });
        InitialGiftLoginUI();
        // The streak count is both the number of claimed slots and today's index: a streak of 2
        // checks slots 0 and 1 and makes slot 2 today.
        InitialTodayGiftItemUI(continueLoginDays);

    }

    // Update is called once per frame
    void Update()
    {

    }

    void _J_Button_Exit_OnClick()
    {
        isTodayGotGift = true;

        UIManager.Instance.PopObject();
    }


    //初始化数据
    void InitialGiftLoginData()
    {

        InitialTodayGiftData();
        continueLoginDays = GameContext.Instance.continuelogindays;
        dailyRewardItem = new DailyGiftItem[7];
        for (int i = 0; i < dailyRewardItem.Length; i++)
        {
            dailyRewardItem[i] = new DailyGiftItem(false, DailyRewardConfig.Instance.rewardDatas[i], -1);
            if (i < continueLoginDays)
            {
                dailyRewardItem[i].IsGet = true;
            }
            else
            {
                dailyRewardItem[i].IsGet = false;
            }
        }
    }

    void InitialGiftLoginUI()
    {
        InitialGiftLoginData();
        grey = Color.grey;
        // Indexes dailyRewardItem by child position, so the day row must have no more than seven
        // children.
        for (int i = 0; i < _J_Button_Day.childCount; i++)
        {

            Transform trans = _J_Button_Day.GetChild(i);
            Text name_txt = trans.Find("_T_Text_Day").GetComponent<Text>();
            GameObject _Gold = trans.Find("_Gold").gameObject;
            GameObject _Check = trans.Find("_Check").gameObject;

            if (dailyRewardItem[i].IsGet == true)
            {
                _Gold.SetActive(false);
                _Check.SetActive(true);
            }
            else
            {
                _Gold.SetActive(true);
                _Check.SetActive(false);
            }
            ChangeDisplayStatus(trans, dailyRewardItem[i].IsGet);

        }
    }

    void ChangeDisplayStatus(Transform trans, bool isGet)
    {
        Text name_txt = trans.Find("_T_Text_Day").GetComponent<Text>();
        Image _Bg = trans.GetComponent<Image>();
        Image _Gold = trans.Find("_J_Gold").GetComponent<Image>();

        if (isGet)
        {
            // Claimed slots get full colour. Open slots keep their text colour and dim only the
            // background and icon.
            name_txt.color = Color.white;
            _Bg.color = Color.white;
            _Gold.color = Color.white;
        }
        else
        {
            _Bg.color = grey;
            _Gold.color = grey;
        }
    }

    //领取今天的礼品信息
    void InitialTodayGiftData()
    {
        // Compares local-time dates as yyyy-MM-dd strings. The first open on a new day stores the
        // new date and clears the claimed flag.
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (GameContext.Instance.lastlogintime != today)
        {
            GameContext.Instance.lastlogintime = today;
            GameContext.Instance.isgotdalygifttime = false;
        }
        isTodayGotGift = GameContext.Instance.isgotdalygifttime;
    }

    //显示/领取今天的礼物
    void InitialTodayGiftItemUI(int dayIndex)
    {
        // An index outside 0..6, such as a streak of 7 after a full week, sets nothing up and
        // leaves todayIndex unchanged.
        if (dayIndex < 0)
        {
            return;
        }

        if (dayIndex > 6)
        {
            return;
        }

        Debug.Log("dayIndex: " + dayIndex);

        todayIndex = dayIndex;

        Transform trans = _J_Button_Day.GetChild(dayIndex);
        GameObject _Check = trans.Find("_Check").gameObject;
        GameObject _Gold = trans.Find("_Gold").gameObject;

        if (isTodayGotGift)
        {
            _Check.SetActive(true);
            _Gold.SetActive(false);
        }
        else
        {
            // When today's gift is unclaimed, both icons are hidden and the click handler is
            // attached; either way, today's slot is drawn at full colour below.
            EventTriggerListener.Get(trans.gameObject).onClick = OnGiftClick;
            _Check.SetActive(false);
            _Gold.SetActive(false);
        }

        ChangeDisplayStatus(trans, true);
    }

    private void OnGiftClick(GameObject obj)
    {
        // Blocks a second claim in the same session, because the flag turns true before the reward
        // is granted.
        if (!isTodayGotGift)
        {
            Transform trans = _J_Button_Day.GetChild(todayIndex);
            GameObject _Check = trans.Find("_Check").gameObject;
            GameObject _Gold = trans.Find("_Gold").gameObject;
            isTodayGotGift = true;
            _Check.SetActive(true);
            _Gold.SetActive(false);

            AddDailyGift(todayIndex, obj);

            AnalyticsCtrl.PostEvent("daily", "click", "gift_" + todayIndex);
        }
    }
    void UpdateReceiveGiftUI()
    {

    }

    void updateDailyState(DailyGiftItem rewardItem, int loginDays)
    {
    }

    void setDailyReceiveState(int dayIndex)
    {
    }

    void AddDailyGift(int day, GameObject obj)
    {
        if (day < 0)
        {
            return;
        }

        if (day > 7)
        {
            return;
        }

        DaliyRewardConfig config = _DayList[day];
        if (config.reward_id == "coin")
        {
            // Coins are added directly, and the draw panel shows the sprite of the clicked
            // button's _J_Gold image; other reward ids go into the inventory.
            GameContext.Instance.coin = GameContext.Instance.coin + config.reward_num;
            UIManager.Instance.ActiveDrawPanel("_UI_Picture/_EveryDay/" + obj.transform.Find("_J_Gold").GetComponent<Image>().sprite.name, false);
        }
        else
        {
            ConfigManager.Instance.AddItem(config.reward_id, config.reward_num);
            string path = "shop_0";
            // item_1 shows shop_1; any other item id shows shop_2.
            if (config.reward_id == "item_1")
            {
                path = "shop_1";
            }
            else
            {
                path = "shop_2";
            }
            UIManager.Instance.ActiveDrawPanel("_UI_Picture/_Shopping/" + path, false);
        }

        SaveDailyGiftStatus();
    }



    void AddTodayGift()
    {

    }

    private void LoadGiftStatus()
    {
    }

    private void SaveDailyGiftStatus()
    {
        // Claiming extends the streak by one and marks today done, so the next day's panel moves
        // to the next slot.
        GameContext.Instance.continuelogindays++;
        GameContext.Instance.isgotdalygifttime = true;
    }


}
