/*
 * Base for timed minigames: Init caches the shared GameManager and the Animator and calls the
 * subclass's InitOnce, SetConfig loads the level's GameConfig and its GameInfo, and GameStart
 * resets the timer, music and animator before handing over to ResetGame. Update then advances the
 * timer while the status is Runing and ends the round with TimeOverGameResult when time runs out.
 * GameOver saves a per-game win flag that ShowTutorial reads to skip the tutorial hint. Init and
 * SetConfig have to run before GameStart, since it uses the animator and gameInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using zenveLix.Excel;
using zenveLix.Unity;
using Object = UnityEngine.Object;

public abstract class AbsDieGame : MonoBehaviour {
    protected GameManager gameManager;
    public GameStatus status;


    public enum GameStatus
    {
        NotInited,
        Inited,
        Runing,
        Over,
        Pause,
        TutorailPause,
    }

    /// <summary>
    /// Values written to the animator's GameStatus integer; GameStart sets it to 0 and GameOver
    /// sets it to one of these.
    /// </summary>
    public const int LOSE = 1;
    public const int WIN = 2;
    public const int LOSE_2 = 3;
    public int levelHard = 1;
    public Color tutorialTextColor;
    public Vector2 tutorialTextPos = new Vector2(540,1800);
    public TextAnchor tutorialTextAlignment;
    public GameInfo gameInfo;
    public GameConfig gameConfig;

    protected Animator animator;
    /// <summary>
    /// Result passed to GameOver when the timer runs out, so a subclass sets it true when surviving
    /// the round counts as a win.
    /// </summary>
    protected bool TimeOverGameResult;
    protected float gameTime;
    protected float timer;
    protected bool gameResult;
    protected bool readyAnimOver;

    protected abstract void InitOnce();
    protected abstract void ResetGame();
    protected AbsDieGame()
    {
    }

    public void Init()
    {
        gameManager = GameManager.Instance;


        animator = GetComponent<Animator>();
        InitOnce();
        status = GameStatus.Inited;
    }

    public void SetConfig(GameConfig gameConfig)
    {
        this.gameConfig = gameConfig;
        this.gameInfo = ConfigManager.Instance.GetGameInfo(gameConfig.kind);
        levelHard = gameConfig.level;
    }

    protected Animator tutorial;

    /// <summary>
    /// Runs after Init and SetConfig; gameTime is taken from the config here, but ResetGame runs
    /// last, so a subclass may recompute it.
    /// </summary>
    public virtual void GameStart()
    {
        status = GameStatus.Runing;
        readyAnimOver = true;
        SoundManager.Instance.StopAllMusic();
        SoundManager.Instance.PlayMusic(this.gameInfo.background_music);
        gameTime = gameConfig.time;
        timer = 0;
        animator.Rebind();
        animator.SetInteger("GameStatus", 0);

        GameUI.Instance.ShowTutorialText(gameInfo.descrption, tutorialTextPos, tutorialTextColor,tutorialTextAlignment);
        ResetGame();
    }

    protected virtual void GameOver(bool win)
    {
        GameOver(win,true,true);
    }
    /// <summary>
    /// With setStatus false only the end animation, the sound, the music stop and the tutorial
    /// hiding happen, so the round keeps its status and result.
    /// </summary>
    protected virtual void GameOver(bool win, bool setStatus=true,bool playAnimation = true,int otherOverAnimation=-1)
    {
        if (setStatus)
        {
            this.status = GameStatus.Over;
            this.gameResult = win;
            if (win)
            {

                // The key is per game name; ShowTutorial reads it and shows no hint once the game
                // has been won.
                PlayerPrefs.SetInt("WinOnce_" + gameInfo.name, 1);
            }
            GameUI.Instance.HideAll();
            GesturesManager.Instance.ClearAll();
        }
        int overAnimation = win ? WIN : LOSE;
        if (otherOverAnimation != -1)
        {
            // A caller may pick another animator value, such as LOSE_2, instead of the win or lose
            // one.
            overAnimation = otherOverAnimation;
        }
        if (playAnimation)
        {
            this.animator.SetInteger("GameStatus", overAnimation);
            SoundManager.Instance.PlayEffect(win ? "win" : "die", false);
        }


        SoundManager.Instance.StopMusic(gameInfo.background_music);
        HideTutorial();


    }

    protected virtual void UpdateGame()
    {
    }

// Update is called once per frame
    public void Update()
    {
        if (status == GameStatus.Runing && readyAnimOver)
        {
            timer += Time.deltaTime;
            if (timer > gameTime)
            {
                // The timer is clamped to gameTime so the progress bar ends at exactly 0; with
                // gameTime 10 and timer 2.5 the bar shows 0.75.
                timer = gameTime;
                GameOver(TimeOverGameResult);
            }
            GameUI.Instance.UpdateTopProgresss(1-timer/gameTime);
        }
        
        UpdateGame();
    }

    public void Pause()
    {
        // This guard keeps a second Pause from saving Pause as the status to return to.
        if (status != GameStatus.Pause)
        {
            this.laststatus = status;
            Time.timeScale = 0;
            this.status = GameStatus.Pause;
            SoundManager.Instance.PauseMusic(gameInfo.background_music);
        }
    }

    GameStatus laststatus;
    public void Resume()
    {
        if (status == GameStatus.Pause)
        {
            this.status = this.laststatus;
            SoundManager.Instance.PlayMusic(gameInfo.background_music);
        }
    }

    /// <summary>
    /// Editor menu action that copies the scene's TutorialText position, colour and alignment into
    /// the fields GameStart passes to ShowTutorialText.
    /// </summary>
    [ContextMenu("记录教程位置")]
    public void StoreTextPos()
    {
        GameObject text = GameObject.Find("TutorialText");
        tutorialTextPos = text.GetComponent<RectTransform>().anchoredPosition;
        tutorialTextColor = text.transform.GetComponent<Text>().color;
        tutorialTextAlignment = text.transform.GetComponent<Text>().alignment;
    }

    public enum TutorialType
    {
        Slide,
        Shake,
        Tap,
        Hold
    }

  
    protected void ShowTutorial(TutorialType type, Vector3 v)
    {
        bool win = PlayerPrefs.GetInt("WinOnce_"+gameInfo.name, 0)== 1;
        if (win)
        {
            return;
        }
        // The hint is placed at z -3, and its prefab is built once under this object and then
        // reused.
        v.z = -3;
        if (tutorial == null)
        {
            GameObject o = Instantiate(Resources.Load<GameObject>("Prefabs/Tutorial"));
            tutorial = o.GetComponent<Animator>();
            tutorial.transform.parent = transform;
        }
        tutorial.gameObject.SetActive(true);
        // Type values are shifted by one, so Slide gives 1 and Hold gives 4.
        tutorial.SetInteger("Type",(int)type+1);
        tutorial.transform.position = v;

    }

    protected void HideTutorial()
    {
        if (tutorial != null)
        {
            tutorial.gameObject.SetActive(false);
        }

    }
}
