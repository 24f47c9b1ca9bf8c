// Issue 7, the second half of the menus: captions, the practice list, the interface, achievements,
// the pause/quit, exit, video, game-over note and special-games panels, the Escape key, the paused panel.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using zenveLix.Excel;
using Object = UnityEngine.Object;

public class MenusBTests
{
    /// <summary>
    /// Set by Boot, so that a test can restart on the same data folder later; tests that call
    /// GameRound.Boot directly leave it unset.
    /// </summary>
    string dir;

    /// <summary>The start's scene with one panel built as the scene holds it (its plain UIModel replaced), then booted.</summary>
    GameObject Boot(string panel, Action<GameObject> build)
    {
        GameObject ui = GameRound.Boot((panel, build));
        dir = Application.persistentDataPath;
        return ui;
    }

    static Button Button(GameObject panel, string path)
    {
        return TestHost.Child<Button>(panel, path);
    }

    static void Escape()
    {
        // The key press is only read in an update, so one frame has to run before the stack is
        // checked.
        Host.PressKey(KeyCode.Escape);
        TestHost.Frames(1);
    }

    static UI_Type Peek()
    {
        return UIManager.Instance.GetPeek();
    }

    [Fact]
    public void CaptionsAreFilledFromTheLanguageTableAndRefilledOnSwitch()
    {
        // The captions are made after the scene is booted and are still expected to be filled, so
        // filling does not rely on the Text existing at boot.
        GameObject ui = GameRound.Boot();
        Text quit = TestHost.Child<Text>(ui, "_QuitPanel/_T_Text_Quit");
        Text title = TestHost.Child<Text>(ui, "_SettingPanel/Text4");
        Text stay = TestHost.Child<Text>(ui, "_ExitPanel/On_Text_Exit");
        // The exit panel's caption is compared with the table lookup rather than a literal, and
        // the comparison is done again after the switch.
        Assert.Equal(new[] { "Quit", "Settings", ConfigManager.Instance.GetLanguageText("exit_retain") }, new[] { quit.text, title.text, stay.text });

        TextUtils.ChangeLanguage("chinese");
        Assert.Equal("退出", quit.text);
        Assert.Equal("设置", title.text);
        Assert.Equal(ConfigManager.Instance.GetLanguageText("exit_retain"), stay.text);
    }

    [Fact]
    public void PracticeListSellsAGameForCoinsOrSendsToTheShopAndTheNoteUnlocksAll()
    {
        GameObject ui = Boot("_DieNotePanel", panel =>
        {
            Button(panel, "_J_Button_Exit");
            TestHost.Child<Scrollbar>(panel, "Scrollbar_vertical");
            TestHost.Child(panel, "Content");
            GameObject icon = TestHost.Child(panel, "_J_Button_Icon");
            icon.AddComponent<Image>();
            icon.AddComponent<Button>();
            Button(icon, "_Gold");
            TestHost.Child<Text>(icon, "_Gold/Text");
            for (int i = 1; i <= 4; i++)
                TestHost.Child<Image>(icon, "_Star/_Star (" + i + ")");
            panel.AddComponent<UI_DiePanel>()._J_Button_Icon = icon;
        });
        // A saved best level of 1 for Scare decides the star colours: the test expects the first
        // two stars white and the last two gray.
        PlayerPrefs.SetInt("MaxLevel_Scare", 1);
        UIManager.Instance.PushObject(UI_Type._DieNotePanel);
        Transform content = ui.transform.Find("_DieNotePanel/Content");
        // The list holds one icon per game info, each named after its game; each icon has a child
        // named after the game too, which holds the price text.
        Assert.Equal(ConfigManager.Instance.GetGameInfoList().Count, content.childCount);
        Transform scare = content.Find("Scare");
        Assert.Equal("200", scare.Find("Scare/Text").GetComponent<Text>().text);
        Assert.Equal(new[] { Color.white, Color.white, Color.gray, Color.gray },
            scare.Find("_Star").Cast<Transform>().Select(s => s.GetComponent<Image>().color));

        GameContext.Instance.coin = 250;
        // Scare costs 200, so 250 leaves 50. The game is marked as bought, its stars stay shown,
        // and the interface panel opens to play it.
        HostUI.Click(scare.gameObject);
        Assert.Equal(50, GameContext.Instance.coin);
        Assert.True(ConfigManager.Instance.GetGameInfoList().First(g => g.name == "Scare").buyPractice);
        Assert.True(scare.Find("_Star").gameObject.activeSelf);
        Assert.Equal(UI_Type._InterfacePanel, Peek());
        UIManager.Instance.PopObject();

        // WC costs more than the 50 coins that are left, so clicking it opens the shop instead.
        HostUI.Click(content.Find("WC").gameObject);
        Assert.Equal(UI_Type._ShoppingPanel, Peek());
        UIManager.Instance.PopObject();
        // The second pop removes the practice list as well, so the push below enters it again and
        // redraws the icons.
        UIManager.Instance.PopObject();

        ConfigManager.Instance.AddItem("item_5", 1);
        UIManager.Instance.PushObject(UI_Type._DieNotePanel);
        // After item_5 is added, no icon's own named child, the price button, is active, so every
        // game is shown as already unlocked.
        Assert.DoesNotContain(content.Cast<Transform>(), icon => icon.Find(icon.name).gameObject.activeSelf);
        HostUI.Click(content.Find("WC").gameObject);
        Assert.Equal(UI_Type._InterfacePanel, Peek());
        // WC now opens the interface without charging, so the balance stays at 50.
        Assert.Equal(50, GameContext.Instance.coin);
    }

    [Fact]
    public void InterfaceShowsTheBestScoreTakesBoostersInStockOrOpensTheShopAndPlays()
    {
        GameObject ui = Boot("_ShoppingPanel", panel =>
        {
            Button(panel, "_J_Button_Exit");
            TestHost.Child(panel, "_Grid");
            for (int i = 1; i <= 2; i++)
            {
                Button(panel, "_Tab/_J_Button_Tab" + i);
                TestHost.Child(panel, "_Tab/_J_Button_Tab" + i + "/_J_Button_Tab");
            }
            panel.AddComponent<UIShoppingPanelButton>();
        });
        // The Scare prefab must exist before Play is clicked, so that the game object can be
        // created.
        GameRound.Prefab<ScareGame>("Scare");
        GameContext.Instance.tophighscore = 1234;
        ConfigManager.Instance.AddItem("item_0", 1);
        // Init is given a game kind looked up by name and the Note entry, before the panel is
        // pushed, so that its best score and item slots are set when it is shown.
        UIInterfacePanel.Instance.Init(GameManager.GameEntry.Note, ConfigManager.Instance.GetKindFromName("Scare"));
        UIManager.Instance.PushObject(UI_Type._InterfacePanel);
        GameObject panel = ui.transform.Find("_InterfacePanel").gameObject;
        Assert.Equal("1234", TestHost.Child<Text>(panel, "_T_Text_Best2").text);

        // Item2 has no stock, so clicking it opens the shop on the booster tab: tab 2 is marked
        // and tab 1 is not.
        HostUI.Click(panel.transform.Find("Item2").gameObject);
        Assert.Equal(UI_Type._ShoppingPanel, Peek());
        Assert.True(ui.transform.Find("_ShoppingPanel/_Tab/_J_Button_Tab2/_J_Button_Tab").gameObject.activeSelf);
        Assert.False(ui.transform.Find("_ShoppingPanel/_Tab/_J_Button_Tab1/_J_Button_Tab").gameObject.activeSelf);
        UIManager.Instance.PopObject();

        ConfigManager.Instance.AddItem("item_2", 1);
        // Once item_2 is in stock, Item1 and Item3 are chosen; the test then expects item1 to be
        // drawn white and item2 gray.
        HostUI.Click(panel.transform.Find("Item1").gameObject);
        HostUI.Click(panel.transform.Find("Item3").gameObject);
        Assert.Equal(Color.white, UIInterfacePanel.Instance.item1.color);
        Assert.Equal(Color.gray, UIInterfacePanel.Instance.item2.color);
        // Play starts Scare and closes the interface. The test expects the chosen items to be used
        // up (entries 0 and 2 go back to zero) and the lives to be set to 6.
        HostUI.Click(panel.transform.Find("_B_Button_Play").gameObject);
        TestHost.Frames(1);
        Assert.Equal(AbsDieGame.GameStatus.Runing, Object.FindObjectOfType<ScareGame>().status);
        Assert.Equal(0, ConfigManager.Instance.GetItemList()[0].count);
        Assert.Equal(0, ConfigManager.Instance.GetItemList()[2].count);
        Assert.Equal(0, ConfigManager.Instance.GetItemList()[3].count);
        Assert.Equal(6, GameContext.Instance.lives);
        Assert.False(panel.activeSelf);
    }

    /// <summary>The achievements panel (the diary): its buttons, the cell template and the reward popup.</summary>
    static void Achievements(GameObject panel)
    {
        Button(panel, "_J_Button_Exit");
        Button(panel, "_AtPass");
        TestHost.Child<Text>(panel, "_T_Text_Sid");
        // One template cell, with the texts, image and nested child that each achievement cell
        // reads. The component is added after the template and is then given its progress text and
        // next-game icons.
        GameObject cell = TestHost.Child(panel, "List/_ReceiveOne");
        foreach (string text in new[] { "_Award_MText1", "_Award_Text", "_Gold_Text" })
            TestHost.Child<Text>(cell, text);
        TestHost.Child<Image>(cell, "_Li");
        TestHost.Child(cell, "_Sid1/_Sid12");
        UISuccessPanel success = panel.AddComponent<UISuccessPanel>();
        success.progressText = TestHost.Child<Text>(panel, "Progress");
        success.nextGameIcon = TestHost.Child<Image>(panel, "Next");
        success.nextGameIconBg = TestHost.Child<Image>(panel, "NextBg");
        GameObject draw = panel.transform.parent.Find("_DrawPanel").gameObject;
        TestHost.Child<Image>(draw, "_Icon");
        TestHost.Child(draw, "_A_Award");
        TestHost.Child(draw, "_B_Ling");
    }

    [Fact]
    public void AchievementsListEveryTaskPayAnUnlockedRewardOnceAndShowTheNextGame()
    {
        GameObject ui = Boot("_SuccessJJPanel", panel =>
        {
            Achievements(panel);
            // Task 1 is unlocked inside the build action, so that it is already unlocked when the
            // list is built at boot.
            ConfigManager.Instance.GetTaskList()[1].unlocked = true;
        });
        UISuccessPanel success = ui.transform.Find("_SuccessJJPanel").GetComponent<UISuccessPanel>();
        Transform list = ui.transform.Find("_SuccessJJPanel/List");
        Assert.Equal(ConfigManager.Instance.GetTaskList().Count, list.childCount);
        UIManager.Instance.PushObject(UI_Type._SuccessJJPanel);
        string next = ConfigManager.Instance.GetGameInfo(GameRandomManager.Instance.GetNextUnlockGame()).name;
        // The next-game icon's sprite is expected to carry the name of the game that
        // GameRandomManager reports as the next unlock.
        Assert.Equal(next, success.nextGameIcon.sprite.name);

        // The unlocked, unclaimed task is task 1, yet it is found in the first cell, so such tasks
        // are put at the top of the list.
        AchievementCell cell = list.GetChild(0).GetComponent<AchievementCell>();
        Assert.True(cell.UnlockedAndNotGot());
        int coins = GameContext.Instance.coin;
        HostUI.Click(cell.gameObject);
        // Two clicks pay the 30-coin reward only once.
        HostUI.Click(cell.gameObject);
        Assert.Equal(coins + 30, GameContext.Instance.coin);
        Assert.Equal(UI_Type._DrawPanel, Peek());
        TestHost.Run(0.6f);
        Assert.Equal(UI_Type._SuccessJJPanel, Peek());

        // Setting island 1's next-unlock index to the row's length puts it past the last game.
        // Show then hides both the progress text and the next-game icon.
        GameRandomManager.Instance.nextUnlock[1] = GameRandomManager.games.GetLength(1);
        success.Show();
        Assert.False(success.progressText.enabled || success.nextGameIcon.enabled);

        // After a restart on the same folder, the task is still marked as got and the paid coins
        // are kept, so the claim was saved.
        TestHost.Restart(dir);
        Assert.True(ConfigManager.Instance.GetTaskList()[1].got);
        Assert.Equal(coins + 30, GameContext.Instance.coin);
    }

    [Fact]
    public void AchievementsOpenedAgainShowATaskUnlockedInARoundAtTheTop()
    {
        GameObject ui = Boot("_SuccessJJPanel", Achievements);
        GameRound.Prefab<ScareGame>("Scare");
        Transform list = ui.transform.Find("_SuccessJJPanel/List");
        UIManager.Instance.PushObject(UI_Type._SuccessJJPanel);
        HostUI.Click(ui.transform.Find("_SuccessJJPanel/_J_Button_Exit").gameObject);

        ScareGame game = GameRound.Start<ScareGame>("Scare");
        // One finger down in Scare, followed by ending the round, must unlock a diecount task.
        GesturesManager.Instance.OnFingerDown(new FingerEvent());
        GameRound.End(game);
        TaskConfig died = ConfigManager.Instance.GetTaskList().First(t => t.task == "diecount" && t.unlocked);

        UIManager.Instance.PushObject(UI_Type._SuccessJJPanel);
        // When the panel is opened again, the newly unlocked task sits in the top cell, with its
        // _Li image white and its title filled in from the table.
        AchievementCell first = list.GetChild(0).GetComponent<AchievementCell>();
        Assert.True(first.UnlockedAndNotGot());
        Assert.Equal(Color.white, first.transform.Find("_Li").GetComponent<Image>().color);
        Assert.Equal(ConfigManager.Instance.GetLanguageText(died.title), first.transform.Find("_Award_MText1").GetComponent<Text>().text);
    }

    [Fact]
    public void EscapePausesTheRoundAndThePausePanelContinuesOrQuitsToThePracticeList()
    {
        GameObject ui = GameRound.Boot();
        GameRound.Prefab<ScareGame>("Scare");
        // The stack is filled the way a practice game is reached (map, practice list, interface).
        // Quitting later has to return to the practice list.
        foreach (UI_Type type in new[] { UI_Type._GamePanel, UI_Type._DieNotePanel, UI_Type._InterfacePanel })
            UIManager.Instance.PushObject(type);
        ScareGame game = GameRound.Start<ScareGame>("Scare");
        // All UI is hidden for play, and a frame is run so the round is running on its own before
        // Escape.
        UIManager.Instance.DestoryAllUI();
        TestHost.Frames(1);
        GameObject quit = ui.transform.Find("_QuitPanel").gameObject;

        Escape();
        Assert.True(quit.activeSelf);
        Assert.Equal(AbsDieGame.GameStatus.Pause, game.status);
        // The pause panel's exit resumes the round and puts time scale back to 1.
        HostUI.Click(quit.transform.Find("_J_Button_Exit").gameObject);
        Assert.False(quit.activeSelf);
        Assert.Equal(AbsDieGame.GameStatus.Runing, game.status);
        Assert.Equal(1, Time.timeScale);

        Escape();
        HostUI.Click(quit.transform.Find("_J_Button_Yes").gameObject);
        TestHost.Frames(1);
        // A destroyed Unity object converts to false, so this checks that quitting destroyed the
        // game.
        Assert.False(game);
        Assert.False(GameManager.Instance.IsPlaying());
        Assert.Equal(UI_Type._DieNotePanel, Peek());
        Assert.False(quit.activeSelf);
    }

    [Fact]
    public void EscapePopsAPanelAndOnTheLastTheExitPanelStaysOrQuits()
    {
        Boot("_ExitPanel", panel =>
        {
            Button(panel, "Off_Button_Exit");
            Button(panel, "On_Button_Exit");
            panel.AddComponent<_ExitPanel>();
        });
        GameObject exit = UIManager.Instance.transform.Find("_ExitPanel").gameObject;
        UIManager.Instance.PushObject(UI_Type._GamePanel);
        // Escape over a pushed panel pops it. On the last panel, the main screen, Escape pushes
        // the exit panel instead.
        Escape();
        Assert.Equal(UI_Type._PlayPanel, Peek());
        Escape();
        Assert.Equal(UI_Type._ExitPanel, Peek());

        // The stay button closes the exit panel without asking the host to quit; pressing Escape
        // again and choosing quit does ask it.
        HostUI.Click(exit.transform.Find("Off_Button_Exit").gameObject);
        Assert.Equal(UI_Type._PlayPanel, Peek());
        Assert.False(exit.activeSelf);
        Assert.False(Host.QuitRequested);

        Escape();
        HostUI.Click(exit.transform.Find("On_Button_Exit").gameObject);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void VideoPanelClosesOnOk()
    {
        GameObject ui = Boot("_VideoPanel", panel =>
        {
            Button(panel, "_B_Button_OK");
            panel.AddComponent<UIVideoPanel>();
        });
        UIManager.Instance.PushObject(UI_Type._VideoPanel);
        HostUI.Click(ui.transform.Find("_VideoPanel/_B_Button_OK").gameObject);
        Assert.Equal(UI_Type._PlayPanel, Peek());
        Assert.False(ui.transform.Find("_VideoPanel").gameObject.activeSelf);
    }

    [Fact]
    public void GameOverNoteClosesItselfAfterItsTimeOrOnATap()
    {
        GameObject ui = GameRound.Boot();
        GameObject note = ui.transform.Find("_GameOverPanel").gameObject;
        UIManager.Instance.PushObject(UI_Type._GameOverPanel);
        // The note is still open after 1.7 seconds and closed by 1.9, so it closes itself
        // somewhere between the two.
        TestHost.Run(1.7f);
        Assert.Equal(UI_Type._GameOverPanel, Peek());
        TestHost.Run(0.2f);
        Assert.Equal(UI_Type._PlayPanel, Peek());
        Assert.False(note.activeSelf);

        TaskConfig task = ConfigManager.Instance.GetTaskList()[0];
        // Init with a task before the push fills the title from that task's language entry; a tap
        // on the note then closes it early.
        GameOverPanel.Instance.Init(task);
        UIManager.Instance.PushObject(UI_Type._GameOverPanel);
        Assert.True(note.activeSelf);
        Assert.Equal(ConfigManager.Instance.GetLanguageText(task.title), GameOverPanel.Instance.title.text);
        HostUI.Click(note);
        Assert.False(note.activeSelf);
        Assert.Equal(UI_Type._PlayPanel, Peek());
    }

    [Fact]
    public void SpecialGamesPanelStartsTheChosenGameAndDropsItsHintAfterwards()
    {
        GameObject ui = Boot("_SpecialGamePanel", GameRound.SpecialPanel);
        SpecialGamePanel special = TestHost.Child<SpecialGamePanel>(ui, "_SpecialGamePanel");
        GameRound.SpecialFlyBirdPrefab();

        UIManager.Instance.PushObject(UI_Type._SpecialGamePanel);
        // The finger hint is shown before any special game has been played, and clicking the
        // background closes the panel.
        Assert.True(special.finger.enabled);
        HostUI.Click(special.bg.gameObject);
        Assert.Equal(UI_Type._PlayPanel, Peek());

        UIManager.Instance.PushObject(UI_Type._SpecialGamePanel);
        // The first button starts the special game with id 1000 and hides the panel.
        HostUI.Click(special.btn1.gameObject);
        TestHost.Frames(1);
        SpecialFlyBird game = Object.FindObjectOfType<SpecialFlyBird>();
        Assert.Equal(1000, game.gameInfo.id);
        Assert.Equal(AbsDieGame.GameStatus.Runing, game.status);
        Assert.False(special.gameObject.activeSelf);

        // After one game has been played and quit, the panel is opened again and its finger hint
        // is expected to be disabled.
        GameManager.Instance.StopAndQuit();
        UIManager.Instance.PushObject(UI_Type._SpecialGamePanel);
        Assert.False(special.finger.enabled);
    }

    [Fact]
    public void PausedPanelExitPopsThePanelUnderIt()
    {
        GameObject ui = Boot("_PausedPanel", panel =>
        {
            Button(panel, "_J_Button_Exit");
            panel.AddComponent<UIPausedPanel>();
        });
        UIManager.Instance.PushObject(UI_Type._GamePanel);
        GameObject paused = ui.transform.Find("_PausedPanel").gameObject;
        // The paused panel is shown directly rather than pushed, so its exit pops the map under it
        // and leaves the main screen on top.
        paused.SetActive(true);
        HostUI.Click(paused.transform.Find("_J_Button_Exit").gameObject);
        Assert.Equal(UI_Type._PlayPanel, Peek());
    }
}
