/*
 * Adds up the current round's score from cleared levels, keeps the all-time best in GameContext,
 * and collects level-up coins until they are paid into the coin total. One shared, lazily created
 * object holds the running score, the doubling flag and the pending coins. NewGameRound resets the
 * score for a new round, and StoreLevelUpCoin or ClearLevelUpCoin empties the pending coins.
 */
using zenveLix;
using zenveLix.Excel;
using System;
using zenveLix.Cs;

public class Scores
{
    static Scores instance;
    public int currentScore;
    public bool useDoubleItem;
    public int levelUpCoin = 0;

    public Scores()
    {

    }

    public static Scores Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Scores();
            }
            return instance;
        }
    }

    private int GetRandom()
    {
        Random rdm = new Random();
        // The upper bound is exclusive, so the bonus is 1 to 4 percent.
        return rdm.Next(1, 5);
    }

    public void NewGameRound()
    {
        currentScore = 0;
    }

    public int LevelOver(GameConfig config)
    {
        var gameInfo = ConfigManager.Instance.GetGameInfo(config.kind);
        int score = gameInfo.score;
        // Base points times (level + 1) times the bonus, truncated: base 50, level 1, bonus 2
        // gives about 102.
        score = (int)(score * (config.level + 1) * ((100 + GetRandom()) / 100.0f));
        if(useDoubleItem)
        {
            score = score*2;
        }
        currentScore += score;
        // The best score is compared with the running round total, not with this level's points.
        if (Singleton<GameContext>.Instance.tophighscore < currentScore)
        {
            Singleton<GameContext>.Instance.tophighscore = currentScore;
        }
        GameRandomManager.Instance.NewScore(currentScore);
        return score;
    }

    internal void GetLevelUpCoin()
    {
        levelUpCoin++;
    }
    public   void StoreLevelUpCoin(int multiple = 1)
    {
        // Pending coins are multiplied, then cleared: 3 pending with multiple = 2 adds 6.
        Singleton<GameContext>.Instance.coin += levelUpCoin * multiple;
        levelUpCoin = 0;
    }

    public void ClearLevelUpCoin()
    {
        levelUpCoin = 0;
    }
}
