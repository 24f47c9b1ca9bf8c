/*
 * The screen between the games of a round. Init starts the round; GameOver scores a win or takes a
 * life for a loss, unlocks the tasks that reached their target (the note goes on the UI stack), and
 * then lets the player go on, taking this panel off the stack and hiding the panels, or, with no
 * lives left, ends the round. The exit button leaves the round the way the pause panel's quit does.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using zenveLix.Excel;

public class _AchievementPanel : UIBasePanel
{
    public static _AchievementPanel Instance;

    public GameManager.GameEntry type;

    private Text scoreTxt;
    private Text bestTxt;
    private Button playBtn;
    private Button exitBtn;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        scoreTxt = UIManager.Instance.FindGetChild(gameObject, "_T_Text_Score").GetComponent<Text>();
        bestTxt = UIManager.Instance.FindGetChild(gameObject, "_T_Text_Best2").GetComponent<Text>();
        playBtn = UIManager.Instance.FindGetChild(gameObject, "gameover_play_txt").parent.GetComponent<Button>();
        playBtn.onClick.AddListener(() =>
        {
            UIManager.Instance.uiStack.Pop();
            UIManager.Instance.DestoryAllUI();
            GameManager.Instance.PlayNextGame();
        });
        exitBtn = UIManager.Instance.FindGetChild(gameObject, "gameover_exit_txt").parent.GetComponent<Button>();
        exitBtn.onClick.AddListener(() =>
        {
            UIManager.Instance.FindGetChild(UI_Type._QuitPanel, "_J_Button_Yes").GetComponent<Button>().onClick.Invoke();
        });
    }

    public void Init(GameManager.GameEntry type, int extra)
    {
        this.type = type;
        GameContext.Instance.ClearMems();
        Scores.Instance.NewGameRound();
        GameManager.Instance.NewGameRound(type, extra);
        GameManager.Instance.PlayNextGame();
    }

    public void GameOver(bool win, GameConfig config)
    {
        if (win)
        {
            Scores.Instance.LevelOver(config);
        }
        else
        {
            GameContext.Instance.lives -= 1;
        }
        scoreTxt.text = Scores.Instance.currentScore + "";
        bestTxt.text = GameContext.Instance.tophighscore + "";

        bool note = false;
        foreach (TaskConfig task in ConfigManager.Instance.GetTaskList())
        {
            if (!task.unlocked && Convert.ToInt32(GameContext.Instance.GetValue(task.task)) >= task.target_times)
            {
                task.unlocked = true;
                ConfigManager.Instance.UpdateTask(task);
                GameOverPanel.Instance.Init(task);
                note = true;
            }
        }
        if (note)
        {
            UIManager.Instance.PushObject(UI_Type._GameOverPanel);
        }
        AdMgr.Instance.setGameCount();

        bool alive = GameContext.Instance.lives > 0;
        playBtn.gameObject.SetActive(alive);
        if (!alive)
        {
            AdMgr.Instance.ShowInterstitial();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
