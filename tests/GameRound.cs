// A round as the program runs it: the start's scene booted, a game prefab registered where GamePool
// looks (Games/_<name>), a practice round started as the interface panel starts it, and the animator's part:
// leaving the Win/Lose state that the game's GameStatus chose. Also the panels and prefabs that several
// tests build the way the scene holds them.
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class GameRound
{
    /// <summary>
    /// A fresh data folder and the start's scene, booted by UIManager; each named panel's plain UIModel
    /// is first replaced by what its builder puts there.
    /// </summary>
    public static GameObject Boot(params (string panel, Action<GameObject> build)[] panels)
    {
        TestHost.Fresh();
        return Build(panels);
    }

    /// <summary>The program started again on the same data folder, its panels built as in Boot.</summary>
    public static GameObject Restart(params (string panel, Action<GameObject> build)[] panels)
    {
        TestHost.Restart(Application.persistentDataPath);
        return Build(panels);
    }

    static GameObject Build((string panel, Action<GameObject> build)[] panels)
    {
        GameObject ui = SceneBuilder.Build();
        foreach (var panel in panels)
        {
            GameObject go = TestHost.Child(ui, panel.panel);
            Object.DestroyImmediate(go.GetComponent<UIModel>());
            panel.build(go);
        }
        TestHost.Run(1);
        return ui;
    }

    /// <summary>The map (_GamePanel) with the children and components UI_GamePanelButton looks up.</summary>
    public static void Map(GameObject go)
    {
        foreach (string path in new[] { "_House", "House2", "_O_button_PlayGame", "_O_button_Exit", "_O_button_trophy", "_O_button_store",
            "_O_button_diary", "_O_button_Set", "_J_button_last", "_J_button_next", "_VideoBtn", "GameLock" })
            TestHost.Child<Button>(go, path);
        TestHost.Child<Animator>(go, "_Cloundd");
        TestHost.Child<Text>(go, "_T_Gold_Money");
        TestHost.Child<Text>(go, "_T_Gold_HP");
        TestHost.Child<Image>(go, "Tutorial_Finger_0");
        TestHost.Child<Image>(go, "Tutorial_Finger_1");
        foreach (string head in new[] { "BG/GameHead1", "BG/GameHead2", "BG/GameHead3" })
            TestHost.Child<Animator>(go, head).gameObject.AddComponent<Image>();
        TestHost.Child<GameHeadLock>(go, "BG/GameHead2");
        // Island 2's cables, which the map restarts when it turns to that island.
        CableText cables = TestHost.Child<CableText>(go, "BG/GameHead2/Cables");
        cables.parent = cables.transform;
        for (int i = 1; i < 9; i++)
            TestHost.Child(cables.gameObject, "Cable_" + i);
        cables.cable = TestHost.Child(cables.gameObject, "Cable").transform;
        go.AddComponent<UI_GamePanelButton>();
    }

    /// <summary>The special games' panel: its hint and three buttons (background, game 1000, game 1001).</summary>
    public static void SpecialPanel(GameObject go)
    {
        var panel = go.AddComponent<SpecialGamePanel>();
        panel.finger = TestHost.Child<Image>(go, "Finger");
        panel.bg = TestHost.Child<Button>(go, "Bg");
        panel.btn1 = TestHost.Child<Button>(go, "Btn1");
        panel.btn2 = TestHost.Child<Button>(go, "Btn2");
    }

    /// <summary>Registers SpecialFlyBird's prefab: the bird, the obstacles' parent and its three obstacles.</summary>
    public static SpecialFlyBird SpecialFlyBirdPrefab()
    {
        var bird = Prefab<SpecialFlyBird>("SpecialFlyBird").GetComponent<SpecialFlyBird>();
        bird.player = TestHost.Child<Rigidbody2D>(bird.gameObject, "Player");
        bird.obstacleParent = TestHost.Child(bird.gameObject, "Obstacles").transform;
        bird.obstacles = new[] { TestHost.Child(bird.gameObject, "Pipe0"), TestHost.Child(bird.gameObject, "Pipe1"), TestHost.Child(bird.gameObject, "Pipe2") };
        return bird;
    }

    /// <summary>Registers the game's prefab: a root with an Animator and the game component.</summary>
    public static GameObject Prefab<T>(string name) where T : AbsDieGame
    {
        GameObject prefab = Host.Prefab("_" + name);
        prefab.AddComponent<Animator>();
        prefab.AddComponent<T>();
        Host.Register("Games/_" + name, prefab);
        return prefab;
    }

    /// <summary>Starts a practice round of the game and returns the running game.</summary>
    public static T Start<T>(string name) where T : AbsDieGame
    {
        _AchievementPanel.Instance.Init(GameManager.GameEntry.Note, ConfigManager.Instance.GetKindFromName(name));
        return Object.FindObjectOfType<T>();
    }

    public static int Status(AbsDieGame game)
    {
        return game.GetComponent<Animator>().GetInteger("GameStatus");
    }

    /// <summary>The animator leaves the state the game's GameStatus leads to, as its GameOverBehaviour would.</summary>
    public static void End(AbsDieGame game)
    {
        Animator animator = game.GetComponent<Animator>();
        int status = animator.GetInteger("GameStatus");
        string state = status == AbsDieGame.WIN ? GameManager.WinAnimationState
            : status == AbsDieGame.LOSE_2 ? GameManager.LoseAnimationState2 : GameManager.LoseAnimationState;
        Host.SetState(animator, state, 1);
        new GameOverBehaviour().OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        TestHost.Frames(2);
    }
}
