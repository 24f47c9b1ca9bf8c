/*
 * Lazily created singleton that picks which mini-game id plays next and tracks the difficulty
 * level. Each island's games come from one row of a two-row table, and nextUnlock limits play to
 * the leading entries of that row. That limit grows by one per UnlockGame call on the current
 * island, and for island 1 it also grows through score thresholds in NewScore. StartNewGame must
 * run first to set the entry mode and reset level and win count. NextGame then returns level times
 * 100 plus a game id, and GameWin raises the level.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRandomManager
{
    private static GameRandomManager instance;

    public static GameRandomManager Instance
    {
        get
        {
            if (instance == null)
                instance = new GameRandomManager();
            return instance;
        }
    }

    /// <summary>
    /// In Normal mode the level rises on the win that pushes winCount above this value, so on the
    /// sixth counted win, and then the count restarts.
    /// </summary>
    public const int LevelUpWinCount = 5;

    private const int MAX_LEVEL = 3;

    private int currentIndex;

    private int currentLevel;

    private int currenIslandId;

    private int winCount;
    /// <summary>
    /// Row index is the island id, and each row lists game ids in unlock order.
    /// </summary>
    public static int[,] games = new int[,] 
    {
        {0,2,8,10,13,15,17,19,20,21,22,23,22 },
        {1,3,4,5,9,11,12,16,18,6,7,14,27 }
    };

    private System.Collections.Generic.List<int> currentGameOrder = new System.Collections.Generic.List<int>();

    private GameManager.GameEntry entry;

    private int fixedGameId;
    public int[] nextUnlock = new int[2];
    /// <summary>
    /// Reaching scores[i] makes at least i+1 of island 1's games available; a score of 2000 passes
    /// 500 and 1500, giving at least 2.
    /// </summary>
    private int[] scores = { 500, 1500, 3000, 8000, 18000,50000,99999 };

    private GameRandomManager()
    {
        // Island 0 starts with its whole row available, while island 1 restores the count saved in
        // GameContext.
        nextUnlock[0] = games.GetLength(1);
        nextUnlock[1] = zenveLix.Cs.Singleton<GameContext>.Instance.nextunlock1;
    }
    internal void NewScore(int currentScore)
    {
        for (int i = 0; i < scores.Length; i++)
        {
            // The count only ever rises here, never drops.
            if (currentScore >= scores[i] && nextUnlock[1] < i + 1)
                nextUnlock[1] = i + 1;
        }
    }
    public void UnlockGame()
    {
        // Capped at the row length so the index stays inside the table.
        if (nextUnlock[currenIslandId] < games.GetLength(1))
            nextUnlock[currenIslandId]++;
        // Filling island 0's row clears the island2locked flag, and both counts are saved back.
        if (currenIslandId == 0 && nextUnlock[0] == games.GetLength(1))
            zenveLix.Cs.Singleton<GameContext>.Instance.island2locked = false;
        zenveLix.Cs.Singleton<GameContext>.Instance.nextunlock0 = nextUnlock[0];
        zenveLix.Cs.Singleton<GameContext>.Instance.nextunlock1 = nextUnlock[1];
    }    

    public void StartNewGame(GameManager.GameEntry entry, int extra)
    {
        currentLevel = 0;
        winCount = 0;

        this.entry = entry;
        var lastIslandId = currenIslandId;
        switch (entry)
        {
            case GameManager.GameEntry.Normal:
                currenIslandId = extra;
                // Reshuffles only when there is no order yet or the island changed, so otherwise
                // play continues where the old order left off.
                if(currentGameOrder.Count < 1 || lastIslandId != currenIslandId)
                    RefreshLevels();
                break;
            default:
                // In the other modes extra is taken as a single game id.
                fixedGameId = extra;
                break;
        }
    }
    public int GetNextUnlockGame()
    {
        // Island 0 is checked before island 1, and -1 means both rows are fully unlocked.
        if (nextUnlock[0] < games.GetLength(1))
            return games[0, nextUnlock[0]];
        else if (nextUnlock[1] < games.GetLength(1))
            return games[1, nextUnlock[1]];
        else
            return -1;
    }    
    private void RefreshLevels()
    {
        int lastGame = -1;
        if (currentGameOrder.Count > 0)
        {
            // Uses the most recently returned game, or the last game of the old order when
            // currentIndex is 0 or past its end.
            if (currentIndex < currentGameOrder.Count && currentIndex > 0)
            {
                lastGame = currentGameOrder[currentIndex - 1];
            }
            else
            {
                lastGame = currentGameOrder[currentGameOrder.Count - 1];
            }
        }

        RandomOrder();

        // Tries up to three more shuffles so that game is not repeated right away, and keeps the
        // last result even if it still matches.
        var maxTry = 3;
        while (lastGame == currentGameOrder[0] && maxTry-- > 0)
        {
            RandomOrder();
        }
                
    }

    /// <summary>
    /// Shuffles by giving each available game a random key, sorting the keys and reading the games
    /// back in key order.
    /// </summary>
    void RandomOrder()
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        List<int> list = new List<int>();
        Debug.Log(nextUnlock[currenIslandId]);
        for (int i = 0; i < nextUnlock[currenIslandId]; i++)
        {
            var rand = Random.Range(0, int.MaxValue);
            list.Add(rand);
            dic.Add(rand, games[currenIslandId, i]);
        }
        list.Sort();
        currentGameOrder.Clear();
        var st = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            currentGameOrder.Add(dic[list[i]]);
            st += "," + ConfigManager.Instance.GetGameInfo(dic[list[i]]).name;
        }
        Debug.Log(st);
    }

    public int NextGame()
    {
        var result = 0;
        switch (entry)
        {
            case GameManager.GameEntry.Note:
                // The level sits in the hundreds, so level 2 with game 15 gives 215.
                result = currentLevel * 100 + fixedGameId;
                break;
            case GameManager.GameEntry.Normal:
                // Once the order is used up, a fresh shuffle starts from index 0.
                if (currentIndex >= currentGameOrder.Count)
                {
                    RefreshLevels();
                    currentIndex = 0;
                }

                result = currentLevel * 100 + currentGameOrder[currentIndex++];
                break;
            case GameManager.GameEntry.Special:
                // Special mode always returns the fixed id without any level.
                result = fixedGameId;
                break;

        }
        return result;
    }

    public void GameWin(string name)
    {
        switch (entry)
        {
            case GameManager.GameEntry.Note:
                // Saves the highest level won for this name, where -1 means none was saved yet,
                // before moving up a level.
                var maxSolveLevel = PlayerPrefs.GetInt("MaxLevel_" + name, -1);
                if (maxSolveLevel < currentLevel)
                {
                    PlayerPrefs.SetInt("MaxLevel_" + name, currentLevel);
                }

                currentLevel++;
                break;
            case GameManager.GameEntry.Normal:
                winCount++;
                var log = "win count " + winCount;
                if (winCount > LevelUpWinCount)
                {
                    winCount = 0;
                    currentLevel++;
                    log += "LEVEL UP!!  ";
                }
                break;
            case GameManager.GameEntry.Special:
                break;
        }
        // Keeps currentLevel from going above MAX_LEVEL.
        if (currentLevel > MAX_LEVEL)
        {
            currentLevel = MAX_LEVEL;
        }       
    }
    public bool IsMaxLevel()
    {
        return currentLevel == MAX_LEVEL;
    }
}
