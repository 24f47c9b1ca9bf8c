/*
 * Runs one minigame at a time. NewGameRound resets the round counters and starts
 * GameRandomManager's sequence. PlayNextGame destroys the previous game and gets the next one from
 * GamePool: a level-up bonus, a special pick, a test config or a random config. When a game's
 * Animator leaves its final state, GameOverBehaviour calls back into
 * CurrentGameFinalAnimationOver. That method records the win or loss, updates the counters and
 * opens the achievement panel, and the next PlayNextGame call then reads those counters.
 */
using UnityEngine;
using zenveLix.Excel;
using zenveLix.Cs;


/// <summary>
/// Attached to Animator states. On exit it passes the state info to the manager, which checks the
/// state name to decide between win and lose.
/// </summary>
public class GameOverBehaviour : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameManager.Instance.CurrentGameFinalAnimationOver(animator, stateInfo);
    }
}


public class GameManager : MonoBehaviour {
    private GameEntry entry;

    /// <summary>
    /// Final animation states are matched by these names through IsName, so each game's final state
    /// must use one of them.
    /// </summary>
    public const string WinAnimationState = "Win";
    public const string LoseAnimationState = "Lose";
    public const string LoseAnimationState2 = "Lose2";
    public enum GameEntry
    {
        Normal, Note, Special
    }

    public enum GameName
    {
        MusicTrain, RunningMachine, SunShine, WC, Scare, DropLight, BlowWire, ConnectWire, HitFish, AvoidManholeCover, TapWaterRush, AvoidLightning,
        HitMosquito, AvoidShoot, ChoosePoisionousWine, PickBanana, BlockHole, CodedLock, LiftButton, Fishing, IceSkating, CatchBook, Parachute, Swimming, FlyBird, PassCactus, Trampoline, 
        WaterFly, RapidFire, ShootBalloon, WaterMachine
    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
                instance = new GameManager();
            return instance;
        }
    }
	private static GameManager instance;

    public bool useTestGame;
    public GameName testGameName;
    public GameConfig testConfig;


	private AbsDieGame			currentGame;
    private GamePool pool;
    private bool playing;

    /// <summary>
    /// These track Note-mode progress: every fifth Note win sets levelUp, so the next PlayNextGame
    /// starts a level-up game.
    /// </summary>
    private bool levelUp;
    private int wincount = 0;
    private int nextLevel = 0;

    void Awake ()
    {
        // Awake assigns the scene's component, so later Instance calls return it.
        instance = this;
        pool = GamePool.Instance;
    }

    public void CurrentGameFinalAnimationOver (Animator animator , AnimatorStateInfo stateInfo)
    {
        currentGame.status = AbsDieGame.GameStatus.Over;
        bool win = stateInfo.IsName(GameManager.WinAnimationState);
        bool lose = stateInfo.IsName(GameManager.LoseAnimationState) || stateInfo.IsName(GameManager.LoseAnimationState2);
        // If the state is neither Win nor Lose, an error is logged and processing continues with
        // win false, so the game counts as a loss.
        if (!(win || lose ))
            Debug.LogError("Check :  " + animator.name + "   final state name ,is Win or Lose");
        else
            Debug.Log("Game over  : " + animator.name + "  " + win);
        currentGame.gameObject.SetActive(false);

        // An id of -1 marks the level-up game built in PlayNextGame. It only shows the level-up UI
        // and skips all counters and the panel.
        if (currentGame.gameConfig.id == -1)
        {
            GameUI.Instance.ShowLevelUp();
            return;
        }

        // In Special mode the round ends after a single game: playing is cleared and the top UI
        // object is popped.
        if (entry == GameEntry.Special)
        {
            playing = false;
            UIManager.Instance.PopObject();
            return;
        }

        if (win)
        {
            GameContext.Instance.wincount += 1;
            GameRandomManager.Instance.GameWin(currentGame.gameInfo.name);
            if (entry == GameEntry.Note)
            {
                wincount++;
                // For example, the fifth Note win sets levelUp, sets wincount back to 0 and raises
                // nextLevel from 0 to 1.
                if (wincount >= 5)
                {
                    levelUp = true;
                    wincount = 0;
                    nextLevel++;
                }
            }
        
        }else
        {
            GameContext.Instance.diecount += 1;

        }

        UIManager.Instance.PushObject(UI_Type._AchievementPanel);

        // Per-game achievement counters change only on wins reached from the Normal entry.
        if (win && entry == GameEntry.Normal)
        {
            // | LiftButton, WC, Scare, DropLight, AvoidLightning, Fishing, BlockHole, Parachute , CodedLock
            // | TapWaterRush, BlowWire, IceSkating
            AchvCount();
        }


		_AchievementPanel.Instance.GameOver(win, currentGame.gameConfig);

        // Analytics gets "Lose" for both lose states, including Lose2.
        AnalyticsCtrl.PostEvent("game", currentGame.gameInfo.name, win ? GameManager.WinAnimationState : GameManager.LoseAnimationState);
    }


    void AchvCount()
    {
        // Game names not listed here leave every counter unchanged.
        switch (currentGame.gameInfo.name)
        {
            case "LiftButton":
                GameContext.Instance.liftbuttonwin += 1;
                break;
            case "WC":
                GameContext.Instance.wcwin += 1;
                break;
            case "Scare":
                GameContext.Instance.scarewin += 1;
                break;
            case "DropLight":
                GameContext.Instance.droplightwin += 1;
                break;
            case "AvoidLightning":
                GameContext.Instance.lightningwin += 1;
                break;
            case "Fishing":
                GameContext.Instance.fishingwin += 1;
                break;
            case "BlockHole":
                GameContext.Instance.blockholewin += 1;
                break;
            case "Parachute":
                GameContext.Instance.parachutewin += 1;
                break;
            case "CodedLock":
                GameContext.Instance.codedlockwin += 1;
                break;
            case "TapWaterRush":
                GameContext.Instance.waterwin += 1;
                break;
            case "BlowWire":
                GameContext.Instance.wirelinewin += 1;
                break;
            case "IceSkating":
                GameContext.Instance.iceskatingwin += 1;
                break;
            default:
                break;
        }


    }

	/// <summary>
	/// timeScale is reset even when no game is active. Gesture handlers are cleared before the game
	/// object is destroyed.
	/// </summary>
	public void StopAndQuit()
    {
        playing = false;
        Time.timeScale = 1;
		if (currentGame != null)
        {
            GesturesManager.Instance.ClearAll();
			Destroy(currentGame.gameObject);
			currentGame = null;
		}
	}

	/// <summary>
	/// Acts as a toggle: a paused game resumes, and any other status pauses.
	/// </summary>
	public void Pause()
    {
        if (currentGame != null)
        {
            if (currentGame.status == AbsDieGame.GameStatus.Pause)
            {
                Resume();
            }
            else
            {
                currentGame.Pause();
            }
        }
    }

    public void Resume()
    {
        if (currentGame != null)
        {
            // timeScale goes back to 1 before the game's own Resume runs.
            Time.timeScale = 1;
            currentGame.Resume();
        }
    }

    /// <summary>
    /// Note-mode progress is wiped at the start of each round.
    /// </summary>
    public void NewGameRound(GameEntry entry , int extra)
    {
        playing = true;
        wincount = 0;
        levelUp = false;
        nextLevel = 0;
        this.entry = entry;
        GameRandomManager.Instance.StartNewGame(entry , extra);
    }

    public void PlayNextGame()
    {
        if (currentGame != null)
        {
            Destroy(currentGame.gameObject);    
        }
        if (useTestGame)
        {
            // In test mode the kind is filled in from the enum's name, so testConfig loads the
            // matching prefab.
            testConfig.kind = ConfigManager.Instance.GetKindFromName(testGameName.ToString()); 
        }
     
        // Level-up games stop once nextLevel reaches 4. The config built here has id and kind -1
        // and the level taken from nextLevel.
        if ( levelUp && nextLevel < 4)
        {
            
            levelUp = false;
            GameConfig config = new GameConfig();
            config.id = -1;
            config.kind = -1;
            config.level = nextLevel;
            currentGame = pool.GetGame(config);
        }else if ( entry == GameEntry.Special)
        {
            GameConfig config = new GameConfig();
            config.id = GameRandomManager.Instance.NextGame();
            config.kind = GameRandomManager.Instance.NextGame();
            currentGame = pool.GetGame(config);
        }else
        {
            // The normal path looks up a config by the id that GameRandomManager returns.
            currentGame =  useTestGame ? pool.GetGame(testConfig) :  pool.GetGame(GameRandomManager.Instance.NextGame());
        }
        currentGame.gameObject.SetActive(true);
        currentGame.GameStart();
    }

    internal bool IsPlaying()
    {
        return playing;
    }
    void Update()
    {
    }
}
