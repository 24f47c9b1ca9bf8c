/*
 * Holds one daily-login slot: a claimed flag, its reward and a day index; the login panel builds
 * seven of these and reads IsGet to style each day button.
 */
using UnityEngine.UI;

public class DailyGiftItem
{
    private bool isGet;

    private RewardData dailyRewardConfig;

    private int dayIndex = -1;

    public DailyGiftItem(bool isRewarded, RewardData rewardConfig, int day)
    {
        isGet = isRewarded;
        dailyRewardConfig = rewardConfig;
        this.dayIndex = day;
    }

    public bool IsGet
    {

        get { return isGet; }
        set { isGet = value; }
    }



    public int DayIndex
    {
        get { return dayIndex; }
        set { dayIndex = value; }
    }
}
