// The objects the game's scene and prefabs would hold, built by hand: Unity's part of the start.
// The main camera, the canvas with UIManager and one child per panel (the round's panels with their own components,
// a plain panel elsewhere) carrying the captions Changementdelangue looks up, the _SDK and
// _LoadGameScene prefabs, and the ad status label.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder
{
    /// <summary>
    /// Each panel name maps to the captions made under it as Text children; an empty array only
    /// creates the panel, which later gets a plain UIModel.
    /// </summary>
    static readonly Dictionary<string, string[]> captions = new Dictionary<string, string[]>
    {
        { "_PlayPanel", new[] { "_T_Text_Play1", "_T_Text_Privacy1" } },
        { "_GamePanel", new[] { "_T_Text_PlayGame" } },
        { "_InterfacePanel", new[] { "_T_Text_Best" } },
        { "_AchievementPanel", new[] { "_T_Text_Best" } },
        { "_BagPanel", new[] { "_T_Text_BG", "_T_Text_Count" } },
        { "_EverydayLoginPanel", new[] { "_T_Text_BG", "_T_Text_RECE" } },
        { "_ExitPanel", new[] { "Off_Text_Exit", "On_Text_Exit", "_Exit_Text_Quit" } },
        { "_GameOverPanel", new[] { "_T_Text_Describe", "_T_Text_Name" } },
        { "_QuitPanel", new[] { "_Q_Text_Paused", "_T_Text_Continue", "_T_Text_Quit" } },
        { "_RatePanel", new[] { "_B_Text_Rate", "_B_Text_Res" } },
        { "_SettingPanel", new[] { "Text4", "_F_Text_FIX", "_T_Text_Not", "_T_Text_Sou" } },
        { "_ShoppingPanel", new[] { "_Shopping_Text1", "_Shopping_Text2", "_Shopping_Text3", "_Shopping_Text4", "_Shopping_Text5", "_Shopping_Text6",
            "_T_Text_Icon1", "_T_Text_Icon2", "_T_Text_Icon3", "_T_Text_Icon4", "_T_Text_Icon5", "_T_Text_Icon6" } },
        { "_SuccessJJPanel", new[] { "_T_Text_Achievement", "_T_Text_BG", "_T_Text_Brief" } },
        { "_VideoPanel", new[] { "_B_Text_Video", "_T_Text_Gain" } },
        { "_DieNotePanel", new string[0] }, { "_DrawPanel", new string[0] }, { "_UnlockPanel", new string[0] },
        { "_SpecialGamePanel", new string[0] },
    };

    /// <summary>Builds the scene; returns the UIManager object, whose Start boots the menu.</summary>
    public static GameObject Build()
    {
        var camera = new GameObject("Main Camera");
        // Unity's Camera.main finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        new GameObject("HwAdStatus").AddComponent<Text>();
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<GraphicRaycaster>();
        var ui = new GameObject("UIManager");
        ui.transform.SetParent(canvas.transform);
        ui.AddComponent<UIManager>();
        // Panel<T> and the _GameOverPanel lookup below use Transform.Find, which yields null for a
        // panel this loop did not create, so the loop must run first.
        foreach (var panel in captions)
        {
            var go = Child(ui, panel.Key);
            foreach (string caption in panel.Value)
                Child(go, caption).AddComponent<Text>();
        }
        // Panel adds the button children before it attaches the component, so they already exist
        // when the component is added.
        var interfacePanel = Panel<UIInterfacePanel>(ui, "_InterfacePanel", "_J_Button_Exit", "_B_Button_Play");
        Child(interfacePanel.gameObject, "_T_Text_Best2").AddComponent<Text>();
        interfacePanel.item1 = Booster(interfacePanel.gameObject, "Item1");
        interfacePanel.item2 = Booster(interfacePanel.gameObject, "Item2");
        interfacePanel.item3 = Booster(interfacePanel.gameObject, "Item3");
        var achievement = Panel<_AchievementPanel>(ui, "_AchievementPanel", "Play", "Exit");
        Child(achievement.gameObject, "_T_Text_Score").AddComponent<Text>();
        Child(achievement.gameObject, "_T_Text_Best2").AddComponent<Text>();
        Child(achievement.gameObject, "Play/gameover_play_txt").AddComponent<Text>();
        Child(achievement.gameObject, "Exit/gameover_exit_txt").AddComponent<Text>();
        Panel<UIQuitPanel>(ui, "_QuitPanel", "_J_Button_Yes", "_J_Button_Exit");
        // _GameOverPanel exists from the captions table; its Button sits on the panel itself, not
        // on a child.
        var gameOver = ui.transform.Find("_GameOverPanel").gameObject;
        gameOver.AddComponent<Button>();
        var gameOverPanel = gameOver.AddComponent<GameOverPanel>();
        gameOverPanel.title = Child(gameOver, "Title").AddComponent<Text>();
        gameOverPanel.desc = Child(gameOver, "Desc").AddComponent<Text>();
        // Panels whose component derives from UIBasePanel, such as _AchievementPanel, are skipped;
        // every other child of UIManager gets a UIModel.
        foreach (Transform panel in ui.transform)
            if (panel.GetComponent<UIBasePanel>() == null)
                panel.gameObject.AddComponent<UIModel>();

        // Registered by name as prefabs, the same way Program registers Games/_Scare.
        var sdk = Host.Prefab("_SDK");
        sdk.AddComponent<SDKManager>();
        Host.Register("_SDK", sdk);
        Host.Register("_LoadGameScene", GameLayer());
        return ui;
    }

    /// <summary>The _LoadGameScene prefab: the game layer of a round.</summary>
    static GameObject GameLayer()
    {
        var layer = Host.Prefab("_LoadGameScene");
        layer.AddComponent<GameManager>();
        layer.AddComponent<GesturesManager>();
        var hud = Child(layer, "GameUI");
        // GameUI.Awake finds TutorialText with transform.Find on its own object, so this must be a
        // direct child of GameUI.
        Child(hud, "TutorialText").AddComponent<Text>();
        var gameUI = hud.AddComponent<GameUI>();
        // GameUI.Awake subscribes to getBtn and doubleBtn, so these fields must be filled by the
        // time it runs.
        gameUI.topProgress = Child(hud, "TopProgress").AddComponent<Image>();
        gameUI.leftProgress = Child(hud, "LeftProgress").AddComponent<Image>();
        gameUI.levelUp = Child(hud, "LevelUp");
        // Coin, Get and Double are children of LevelUp, so GameUI hides them all when it
        // deactivates levelUp.
        gameUI.levelUpCoinTxt = Child(gameUI.levelUp, "Coin").AddComponent<Text>();
        gameUI.getBtn = Child(gameUI.levelUp, "Get").AddComponent<Button>();
        gameUI.doubleBtn = Child(gameUI.levelUp, "Double").AddComponent<Button>();
        return layer;
    }

    /// <summary>
    /// Finds the existing panel, adds a child with a Button for each name, then attaches T and
    /// returns it; a panel name missing from the captions table makes Find return null and
    /// .gameObject throw.
    /// </summary>
    static T Panel<T>(GameObject ui, string name, params string[] buttons) where T : Component
    {
        var go = ui.transform.Find(name).gameObject;
        foreach (string button in buttons)
            Child(go, button).AddComponent<Button>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A child that takes clicks through its Button and returns its Image for the panel's item
    /// field.
    /// </summary>
    static Image Booster(GameObject panel, string name)
    {
        var go = Child(panel, name);
        go.AddComponent<Button>();
        return go.AddComponent<Image>();
    }

    /// <summary>
    /// Walks a slash-separated path, reusing each child that exists and creating the missing ones,
    /// so repeated calls return the same object. For example, "Play/gameover_play_txt" under
    /// _AchievementPanel reuses Play, made by Panel, and adds gameover_play_txt beneath it.
    /// </summary>
    public static GameObject Child(GameObject parent, string path)
    {
        Transform t = parent.transform;
        foreach (string name in path.Split('/'))
        {
            // Find with a single name looks only at direct children, so each step goes down one
            // level.
            Transform next = t.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.SetParent(t);
            }
            t = next;
        }
        return t.gameObject;
    }
}
