/// <summary>
/// Lazily creates one shared table of seven fixed rewards for the login week. The Instance getter
/// builds the table on first access, and the constructor fills the array through initDailyReward.
/// </summary>
public class DailyRewardConfig
{
    private static DailyRewardConfig cm;

    public RewardData[] rewardDatas = new RewardData[7];

    public DailyRewardConfig()
    {
        initDailyReward();
    }

    public static DailyRewardConfig Instance
    {
        get
        {
            if (cm == null)
            {
                cm = new DailyRewardConfig();
            }
            return cm;
        }
    }
    /// <summary>
    /// Slot i pairs with the login panel's i-th day button; the coin slots at indexes 0, 2, 4 and 6
    /// pay 5, 10, 15 and 20.
    /// </summary>
    public void initDailyReward()
    {
        rewardDatas[0] = new RewardData(RewardType.Coins, 5);
        rewardDatas[1] = new RewardData(RewardType.Engergy, 1);
        rewardDatas[2] = new RewardData(RewardType.Coins, 10);
        rewardDatas[3] = new RewardData(RewardType.Scores, 1);
        rewardDatas[4] = new RewardData(RewardType.Coins, 15);
        rewardDatas[5] = new RewardData(RewardType.Times, 30);
        rewardDatas[6] = new RewardData(RewardType.Coins, 20);
    }
}
