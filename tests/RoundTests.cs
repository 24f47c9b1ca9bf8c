/*
 * Drives whole game rounds the way the program does: a scene is booted through GameRound,
 * ScareGame prefabs are registered under game names, and then buttons are clicked, taps are sent
 * and frames are stepped through TestHost. The checks cover scores, lives, saved tasks and the UI
 * stack. The static ui holds the booted root, and every helper that looks up a panel reads it, so
 * Boot, Map or a direct GameRound.Boot must come first in each test. Win and Lose each find the
 * one active AbsDieGame, settle it by waiting or by a tap, and end it with GameRound.End.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using zenveLix.Excel;

// The round: _AchievementPanel, GameManager, GamePool and GameRandomManager with the HUD, the sound
// and the input hub, driven as the program drives them.
public class RoundTests
{
    /// <summary>
    /// Each test overwrites this with its own booted root. PlayOn, PlayFrom and QuitToTheMap
    /// resolve their panel paths under it.
    /// </summary>
    static GameObject ui;

    /// <summary>The scene booted, with a game that a tap loses and waiting wins (Scare's rule) registered under the names given.</summary>
    static void Boot(params string[] names)
    {
        // ui is set before the prefabs are registered, so later lookups under it find this scene's
        // panels.
        ui = GameRound.Boot();
        foreach (string name in names)
            GameRound.Prefab<ScareGame>(name);
    }

    /// <summary>The names in the island's row of GameRandomManager.games, once each.</summary>
    static string[] Names(int island)
    {
        // games is a two-dimensional table. GetLength(1) is its column count, and each cell is
        // cast to GameManager.GameName so its enum name can serve as a prefab name. Distinct keeps
        // a game that fills several columns from being registered twice.
        return Enumerable.Range(0, GameRandomManager.games.GetLength(1)).Select(i => ((GameManager.GameName)GameRandomManager.games[island, i]).ToString()).Distinct().ToArray();
    }

    /// <summary>The scene booted with the map showing, turned to the island by its next button.</summary>
    static GameObject Map(int island)
    {
        // The scene is booted with its _GamePanel child built by GameRound.Map, so the map's
        // buttons exist before they are clicked.
        ui = GameRound.Boot(("_GamePanel", GameRound.Map));
        foreach (string name in Names(island))
            GameRound.Prefab<ScareGame>(name);
        GameObject map = TestHost.Child(ui, "_GamePanel");
        GameContext.Instance.island2locked = false;
        UIManager.Instance.PushObject(UI_Type._GamePanel);
        // island is the number of next-button clicks. Map(0) clicks none, and Map(1) clicks once,
        // which the island-2 test uses.
        for (int i = 0; i < island; i++)
            HostUI.Click(TestHost.Child(map, "_J_button_next"));
        return map;
    }

    /// <summary>A Normal round begun by the map's Play and the interface panel's Play.</summary>
    static void PlayFrom(GameObject map)
    {
        HostUI.Click(TestHost.Child(map, "_O_button_PlayGame"));
        // The interface panel is looked up under the root ui, not under the map, because
        // _InterfacePanel is a sibling of _GamePanel.
        HostUI.Click(TestHost.Child(ui, "_InterfacePanel/_B_Button_Play"));
    }

    /// <summary>Escape and the quit panel's Yes, which must bring the player back to the map.</summary>
    static void QuitToTheMap(GameObject map)
    {
        Host.PressKey(KeyCode.Escape);
        // One frame lets the Escape press be handled, so the quit panel is up before its Yes is
        // clicked.
        TestHost.Frames(1);
        HostUI.Click(TestHost.Child(ui, "_QuitPanel/_J_Button_Yes"));
        Assert.Equal(UI_Type._GamePanel, UIManager.Instance.GetPeek());
        Assert.True(map.activeSelf);
    }

    static AbsDieGame Current()
    {
        // Single throws when no game is active or more than one is. Win, Lose and the tests
        // therefore rely on exactly one active AbsDieGame at a time.
        return ((AbsDieGame[])Object.FindObjectsOfType(typeof(AbsDieGame))).Single(g => g.gameObject.activeSelf);
    }

    static void Win()
    {
        AbsDieGame game = Current();
        // Under Scare's rule, waiting out the configured time wins. Run turns seconds into 1/60 s
        // frames with Ceiling, so a time of 5 becomes 5.2 seconds, about 312 frames.
        TestHost.Run(game.gameConfig.time + 0.2f);
        Assert.Equal(AbsDieGame.WIN, GameRound.Status(game));
        // The status is checked before GameRound.End, so the assertion sees the outcome of the
        // game itself and not of the end step.
        GameRound.End(game);
    }

    static void Lose()
    {
        AbsDieGame game = Current();
        // A single finger-down through the gesture hub is the tap that loses under Scare's rule.
        GesturesManager.Instance.OnFingerDown(new FingerEvent());
        Assert.Equal(AbsDieGame.LOSE, GameRound.Status(game));
        GameRound.End(game);
    }

    /// <summary>Play on the between-games screen, once a task note over it has closed itself.</summary>
    static void PlayOn()
    {
        // Two seconds is 120 frames, which is long enough for the task note to close itself.
        TestHost.Run(2);
        HostUI.Click(TestHost.Child(ui, "_AchievementPanel/Play"));
        // Two frames after Play let the next game come up before Current looks for it.
        TestHost.Frames(2);
    }

    [Fact]
    public void NormalRoundOnIsland0ScoresWinsAndTakesALifeForALoss()
    {
        Boot(Names(0));
        // Init starts the Normal round directly, without the map or the interface panel.
        _AchievementPanel.Instance.Init(GameManager.GameEntry.Normal, 0);
        Win();
        int first = Scores.Instance.currentScore;
        Assert.True(first > 0);
        PlayOn();
        Win();
        PlayOn();
        Lose();

        Assert.True(Scores.Instance.currentScore > first);
        // After the loss the best score equals the round's score, so the total was carried into
        // tophighscore.
        Assert.Equal(Scores.Instance.currentScore, GameContext.Instance.tophighscore);
        Assert.Equal(Scores.Instance.currentScore + "", TestHost.Child<Text>(ui, "_AchievementPanel/_T_Text_Score").text);
        // Five losses bring the lives to 0 in the last-life test, so one loss leaves 4.
        Assert.Equal(4, GameContext.Instance.lives);
        Assert.Equal(2, GameContext.Instance.wincount);
        Assert.Equal(1, GameContext.Instance.diecount);
        // Play stays available while lives remain. Compare the last-life test, where it is hidden
        // at 0.
        Assert.True(TestHost.Child(ui, "_AchievementPanel/Play").activeSelf);
    }

    [Fact]
    public void LeavingARoundOnIsland2GoesBackToTheMapWithItsCablesReset()
    {
        // One next click turns the map to the island that shows the cables.
        GameObject map = Map(1);
        GameObject cables = TestHost.Child(map, "BG/GameHead2/Cables");
        Host.Send(cables, "CreateCable"); // the cables' animation event
        Assert.True(TestHost.Child(cables, "Cable_2").activeSelf);
        PlayFrom(map);
        Win();
        // Exit from the between-games screen has to return to the map and hide the cables the
        // animation event showed.
        HostUI.Click(TestHost.Child(ui, "_AchievementPanel/Exit"));
        Assert.Equal(UI_Type._GamePanel, UIManager.Instance.GetPeek());
        Assert.False(TestHost.Child(cables, "Cable_2").activeSelf);

        PlayFrom(map);
        Win();
        PlayOn();
        QuitToTheMap(map);
        // The second round is left by Escape instead of Exit, and no exception may be logged along
        // the way.
        Assert.False(TestHost.Logged("Exception"));
    }

    [Fact]
    public void PlayOnTakesTheBetweenGamesPanelOffTheUIStackAndEscapeLeavesTheRound()
    {
        GameObject map = Map(0);
        PlayFrom(map);
        // The stack is captured once the round is running, so each PlayOn can be checked for
        // leaving it as it was.
        UI_Type[] before = UIManager.Instance.uiStack.ToArray();
        for (int i = 0; i < 3; i++)
        {
            Win();
            PlayOn();
        }
        // Three rounds of win and Play-on leave the stack unchanged, so each PlayOn pops the
        // between-games panel it pushed.
        Assert.Equal(before, UIManager.Instance.uiStack.ToArray());
        // During play every direct child of the root is hidden, including all panels.
        Assert.DoesNotContain(ui.transform.Cast<Transform>(), panel => panel.gameObject.activeSelf);

        Win();
        QuitToTheMap(map);
    }

    [Fact]
    public void LosingTheLastLifeEndsTheRoundAndExitGoesBackToThePracticeList()
    {
        Boot("Scare");
        // The stack is built by hand as the practice list would leave it. Exit must fall back to
        // _DieNotePanel beneath the interface panel.
        UIManager.Instance.PushObject(UI_Type._GamePanel);
        UIManager.Instance.PushObject(UI_Type._DieNotePanel);
        UIManager.Instance.PushObject(UI_Type._InterfacePanel);
        _AchievementPanel.Instance.Init(GameManager.GameEntry.Note, ConfigManager.Instance.GetKindFromName("Scare"));
        for (int i = 0; i < 5; i++)
        {
            Lose();
            // Play-on is skipped after the fifth loss, because at 0 lives the Play button is
            // hidden.
            if (i < 4) PlayOn();
        }
        Assert.Equal(0, GameContext.Instance.lives);
        Assert.False(TestHost.Child(ui, "_AchievementPanel/Play").activeSelf);

        HostUI.Click(TestHost.Child(ui, "_AchievementPanel/Exit"));
        Assert.False(GameManager.Instance.IsPlaying());
        Assert.Equal(UI_Type._DieNotePanel, UIManager.Instance.GetPeek());
        Assert.False(TestHost.Child(ui, "_AchievementPanel").activeSelf);
    }

    [Fact]
    public void PracticeRoundLevelsUpAndTheBonusGamePaysItsCoinsTwiceAfterAVideo()
    {
        // LevelUpGame is registered so the bonus game that follows the fifth win has a prefab.
        Boot("Scare", "LevelUpGame");
        int kind = ConfigManager.Instance.GetKindFromName("Scare");
        UIManager.Instance.PushObject(UI_Type._InterfacePanel);
        UIInterfacePanel.Instance.Init(GameManager.GameEntry.Note, kind);
        HostUI.Click(TestHost.Child(ui, "_InterfacePanel/_B_Button_Play"));
        for (int level = 0; level < 5; level++)
        {
            // The level caps at 3: the five games run at levels 0, 1, 2, 3 and 3, and the saved
            // MaxLevel_Scare follows them.
            Assert.Equal(System.Math.Min(level, 3), Current().gameConfig.level);
            Win();
            Assert.Equal(System.Math.Min(level, 3), PlayerPrefs.GetInt("MaxLevel_Scare"));
            PlayOn();
        }
        AbsDieGame bonus = Current();
        // After the fifth win, Play-on brings the bonus game, whose config id is -1.
        Assert.Equal(-1, bonus.gameConfig.id);
        Scores.Instance.GetLevelUpCoin();
        // Two level-up coins give the shown total of "2". The doubled payout after the video adds
        // 2 × 2 = 4 to the coins counted before it.
        Scores.Instance.GetLevelUpCoin();
        int coins = GameContext.Instance.coin;
        TestHost.Run(bonus.gameConfig.time + 0.2f);
        GameRound.End(bonus);

        Assert.Equal("2", TestHost.Child<Text>(GameUI.Instance.gameObject, "LevelUp/Coin").text);
        // The ad config server's answer (none here) comes over the network before the video loads.
        TestHost.Until(() => AdMgr.Instance.IsRewardVideoAdLoaded);
        HostUI.Click(GameUI.Instance.doubleBtn.gameObject);
        TestHost.Frames(3);
        Assert.Equal(coins + 4, GameContext.Instance.coin);
        Assert.False(GameUI.Instance.levelUp.activeSelf);
        // After the bonus, the next game is the practised kind again.
        Assert.Equal(kind, Current().gameConfig.kind);
    }

    [Fact]
    public void PauseStopsTheTimerAndResumeGoesOn()
    {
        Boot("Scare");
        AbsDieGame game = GameRound.Start<ScareGame>("Scare");
        GameManager.Instance.Pause();
        // Pause sets timeScale to 0, so stepping past the game's time leaves it paused.
        Assert.Equal(0, Time.timeScale);
        TestHost.Run(game.gameConfig.time + 1);
        Assert.Equal(AbsDieGame.GameStatus.Pause, game.status);

        GameManager.Instance.Resume();
        Assert.Equal(1, Time.timeScale);
        // After Resume, a further time plus 0.2 seconds reaches the win.
        TestHost.Run(game.gameConfig.time + 0.2f);
        Assert.Equal(AbsDieGame.WIN, GameRound.Status(game));
    }

    [Fact]
    public void ATaskThatReachesItsTargetIsUnlockedSavedAndShownForItsTime()
    {
        Boot("Scare");
        GameRound.Start<ScareGame>("Scare");
        Win();

        var tasks = ConfigManager.Instance.GetTaskList();
        // One win meets a wincount target of 1 but no higher target, so only the first task
        // unlocks.
        TaskConfig reached = tasks.First(t => t.task == "wincount" && t.target_times == 1);
        TaskConfig below = tasks.First(t => t.task == "wincount" && t.target_times > 1);
        Assert.True(reached.unlocked);
        Assert.False(below.unlocked);
        Assert.True(GameOverPanel.Instance.gameObject.activeSelf);
        Assert.Equal(ConfigManager.Instance.GetLanguageText(reached.title), GameOverPanel.Instance.title.text);
        TestHost.Run(2);
        Assert.False(GameOverPanel.Instance.gameObject.activeSelf);
        Assert.Equal(UI_Type._AchievementPanel, UIManager.Instance.GetPeek());

        // The restart reads the same persistent folder, so a task that is still unlocked was
        // saved, not only held in memory.
        TestHost.Restart(Application.persistentDataPath);
        Assert.True(ConfigManager.Instance.GetTaskList().First(t => t.id == reached.id).unlocked);
    }

    [Fact]
    public void SpecialGameFromTheHouseRunsUntilThePausePanelQuitsIt()
    {
        ui = GameRound.Boot(("_GamePanel", GameRound.Map), ("_SpecialGamePanel", GameRound.SpecialPanel));
        GameObject map = TestHost.Child(ui, "_GamePanel");
        var panel = TestHost.Child<SpecialGamePanel>(ui, "_SpecialGamePanel");
        GameRound.SpecialFlyBirdPrefab();

        UIManager.Instance.PushObject(UI_Type._GamePanel);
        HostUI.Click(TestHost.Child(map, "_House"));
        Assert.Equal(UI_Type._SpecialGamePanel, UIManager.Instance.GetPeek());
        HostUI.Click(panel.btn1.gameObject);
        // After 100 seconds the special game is still running, so it does not end on its own.
        TestHost.Run(100);
        AbsDieGame game = Current();
        Assert.Equal(AbsDieGame.GameStatus.Runing, game.status);

        Host.PressKey(KeyCode.Escape);
        TestHost.Frames(1);
        Assert.Equal(AbsDieGame.GameStatus.Pause, game.status);
        // The quit panel's Exit resumes the game instead of leaving it.
        HostUI.Click(TestHost.Child(ui, "_QuitPanel/_J_Button_Exit"));
        Assert.Equal(AbsDieGame.GameStatus.Runing, game.status);
        Host.PressKey(KeyCode.Escape);
        TestHost.Frames(1);
        HostUI.Click(TestHost.Child(ui, "_QuitPanel/_J_Button_Yes"));
        TestHost.Frames(1);
        // Unity's overloaded == reports a destroyed object as null, which is how the ended game is
        // detected.
        Assert.True(game == null);
        Assert.False(GameManager.Instance.IsPlaying());
        Assert.Equal(UI_Type._GamePanel, UIManager.Instance.GetPeek());
    }

    [Fact]
    public void TheUnlockPanelUnlocksIsland2OnceTheBestScoreReachesItsScore()
    {
        _UnlockPanel panel = null;
        // The unlock panel's component and its Score and Exit children are built in the boot
        // callback, so the lock click finds them wired.
        ui = GameRound.Boot(("_GamePanel", GameRound.Map), ("_UnlockPanel", unlock =>
        {
            panel = unlock.AddComponent<_UnlockPanel>();
            panel.scoreTxt = TestHost.Child<Text>(unlock, "Score");
            panel.exitBtn = TestHost.Child<Button>(unlock, "Exit");
        }));
        GameObject map = TestHost.Child(ui, "_GamePanel");
        UIManager.Instance.PushObject(UI_Type._GamePanel);

        GameContext.Instance.tophighscore = GameContext.unlocklevelscores - 1;
        HostUI.Click(TestHost.Child(map, "GameLock"));
        // One point short, the text reads the best score, a slash and the needed score, and the
        // island stays locked.
        Assert.Equal((GameContext.unlocklevelscores - 1) + "/" + GameContext.unlocklevelscores, panel.scoreTxt.text);
        Assert.True(GameContext.Instance.island2locked);
        HostUI.Click(panel.exitBtn.gameObject);

        GameContext.Instance.tophighscore = GameContext.unlocklevelscores;
        HostUI.Click(TestHost.Child(map, "GameLock"));
        Assert.False(GameContext.Instance.island2locked);
        Assert.False(TestHost.Child(map, "GameLock").activeSelf);
        // Reaching the score unlocks the island, hides the lock and shows the island's header in
        // white.
        Assert.Equal(Color.white, TestHost.Child<Image>(map, "BG/GameHead2").color);
    }

    [Fact]
    public void NoMusicPlaysWhileTheSoundIsOff()
    {
        TestHost.Fresh();
        GameContext.Instance.soundon = false;
        SoundManager.Instance.PlayMusic("m_main2");
        // With sound off, PlayMusic leaves every AudioSource silent. Turning it on makes at least
        // one play.
        Assert.DoesNotContain((AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)), s => s.isPlaying);
        GameContext.Instance.soundon = true;
        SoundManager.Instance.PlayMusic("m_main2");
        Assert.Contains((AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)), s => s.isPlaying);
    }
}
