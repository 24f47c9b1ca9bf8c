/*
 * Immutable pair of a reward kind and an amount, set once in the constructor and read through two
 * getters.
 */
using UnityEngine.UI;

public class RewardData
{
    private RewardType mRewardType;

    private int mRewardCount;

    public RewardData(RewardType rewardType,int count) {
        mRewardType = rewardType;
        mRewardCount = count;
    }

    public RewardType GetRewardType() {
        return mRewardType;
    }

    public int GetRewardCount() {
        return mRewardCount;
    }
}
