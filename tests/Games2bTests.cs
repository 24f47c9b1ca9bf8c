// Issue 6, part 2b: FlyBird, PassCactus, Trampoline, the level-up bonus game (LevelUpGame, and PickCoin in
// the same slot) and the two special games, each started through the round with its prefab built as the
// scene holds it; the test plays the fingers, the physics callbacks and the animator's end state.
using System.Collections.Generic;
using System.Reflection;
using FlyBird;
using UnityEngine;
using Xunit;
using zenveLix.Excel;

/// <summary>
/// Sets up FlyBird, PassCactus, Trampoline, the bonus slot holding LevelUpGame or PickCoin, and two
/// special games, builds children with sprites and colliders, and writes private fields by
/// reflection. The games are then driven by finger events, gestures, physics messages sent to
/// objects, and time. The win-or-lose games play one round to a win, end it, start the next round
/// with Next, and lose that one, so the counters show one win and then one death. The bonus games
/// come straight from GamePool, and the special games are reached through the UI panels.
/// </summary>
public class Games2bTests
{
    static void Set(object target, string field, object value)
    {
        // Looks up an instance field by name, public or not, and sets it; a wrong name makes
        // GetField return null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>A child showing a sprite, with a collider.</summary>
    static GameObject Shape(GameObject parent, string path)
    {
        GameObject go = TestHost.Child(parent, path);
        // Every shape gets a sprite and a Collider2D, so its collider can be passed to trigger
        // messages.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite();
        go.AddComponent<Collider2D>();
        return go;
    }

    static T Next<T>() where T : AbsDieGame
    {
        // Clicks Play on the achievement panel and takes whatever T FindObjectOfType returns as
        // the next round's game.
        HostUI.Click(TestHost.Child(_AchievementPanel.Instance.gameObject, "Play"));
        return Object.FindObjectOfType<T>();
    }

    /// <summary>The menu's way to a special game: the game panel, the special panel, a choice.</summary>
    static T Special<T>(int id) where T : AbsDieGame
    {
        UIManager.Instance.PushObject(UI_Type._GamePanel);
        UIManager.Instance.PushObject(UI_Type._SpecialGamePanel);
        // The button index is id - 999: 1000 gives Btn1 and 1001 gives Btn2.
        HostUI.Click(TestHost.Child(UIManager.Instance.gameObject, "_SpecialGamePanel/Btn" + (id - 999)));
        return Object.FindObjectOfType<T>();
    }

    static void FlyBirdPrefab()
    {
        GameObject prefab = GameRound.Prefab<FlyBirdGame>("FlyBird");
        GameObject player = TestHost.Child(prefab, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerTrigger>();
        var scene = new FlyBirdSceneGenerate();
        // The scene generator is created directly, and its parent, its single up and down shapes,
        // and four identical levels are written into private fields.
        Set(scene, "parent", TestHost.Child(prefab, "Scene"));
        Set(scene, "up", new List<GameObject> { Shape(prefab, "Up") });
        Set(scene, "down", new List<GameObject> { Shape(prefab, "Down") });
        var levels = new List<MountainParams>();
        for (int i = 0; i < 4; i++)
            levels.Add(new MountainParams { upNum = 2, upOffset = 3, downNum = 2, downOffset = 3, sceneLength = 6, sceneMoveSpeed = 12 });
        Set(scene, "mountParamList", levels);
        Set(prefab.GetComponent<FlyBirdGame>(), "player", player);
        Set(prefab.GetComponent<FlyBirdGame>(), "sceneGenerate", scene);
    }

    /// <summary>The level-up bonus game started as GameManager starts it after five practice wins.</summary>
    static T BonusGame<T>() where T : AbsDieGame
    {
        // Takes the game from the pool for id -1, kind -1, level 0, activates it and calls
        // GameStart directly; the cast throws if the pool returns another type.
        AbsDieGame game = GamePool.Instance.GetGame(new GameConfig { id = -1, kind = -1, level = 0 });
        game.gameObject.SetActive(true);
        game.GameStart();
        return (T)game;
    }

    [Fact]
    public void FlyBirdWinsAtTheSceneEndAndLosesOnAMountain()
    {
        GameRound.Boot();
        FlyBirdPrefab();
        var bird = GameRound.Start<FlyBirdGame>("FlyBird");
        GesturesManager.Instance.OnFingerDown(new FingerEvent());
        // One finger down puts an upward force of 100 on the bird's body.
        Assert.Equal(100, bird.transform.Find("Player").GetComponent<Rigidbody2D>().totalForce.y);
        TestHost.Run(0.6f);
        Assert.Equal(AbsDieGame.WIN, GameRound.Status(bird));
        GameRound.End(bird);
        Assert.Equal(1, GameContext.Instance.wincount);
        Assert.Equal(1, PlayerPrefs.GetInt("WinOnce_FlyBird"));

        bird = Next<FlyBirdGame>();
        // Touching the Up shape in the second round loses, and diecount becomes 1.
        Host.Send(bird.transform.Find("Player").gameObject, "OnTriggerEnter2D", bird.transform.Find("Up").GetComponent<Collider2D>());
        Assert.Equal(AbsDieGame.LOSE, GameRound.Status(bird));
        GameRound.End(bird);
        Assert.Equal(1, GameContext.Instance.diecount);
    }

    [Fact]
    public void PassCactusWinsAtTheRoadEndAndLosesOnACactus()
    {
        GameRound.Boot();
        GameObject prefab = GameRound.Prefab<PassCactusGame>("PassCactus");
        GameObject player = TestHost.Child(prefab, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<PassCactusGameTrigger>();
        GameObject map = TestHost.Child(prefab, "Map");
        TestHost.Child<Collider2D>(map, "side");
        TestHost.Child<Collider2D>(map, "Cactus");
        // The map starts inactive; once the game starts, it is expected to be active.
        map.SetActive(false);
        Set(prefab.GetComponent<PassCactusGame>(), "player", player);
        Set(prefab.GetComponent<PassCactusGame>(), "winTrigger", TestHost.Child<PassCactusWinTrigger>(map, "End"));
        Set(prefab.GetComponent<PassCactusGame>(), "mapList", new List<GameObject> { map });

        var game = GameRound.Start<PassCactusGame>("PassCactus");
        Transform man = game.transform.Find("Player");
        // A finger down at screen (1080, 500), then 0.5 s, moves the man to x > 4 and y < -4.
        GesturesManager.Instance.OnFingerDown(new FingerEvent { Position = new Vector2(1080, 500) });
        TestHost.Run(0.5f);
        Assert.True(game.transform.Find("Map").gameObject.activeSelf);
        Assert.True(man.position.x > 4 && man.position.y < -4);
        // Hitting the side collider leaves the game Runing; only the End trigger receiving the
        // man's collider wins.
        Host.Send(man.gameObject, "OnTriggerEnter2D", game.transform.Find("Map/side").GetComponent<Collider2D>());
        Assert.Equal(AbsDieGame.GameStatus.Runing, game.status);
        Host.Send(game.transform.Find("Map/End").gameObject, "OnTriggerEnter2D", man.GetComponent<Collider2D>());
        Assert.Equal(AbsDieGame.WIN, GameRound.Status(game));
        GameRound.End(game);
        Assert.Equal(1, GameContext.Instance.wincount);

        game = Next<PassCactusGame>();
        // Touching the cactus in the second round loses.
        Host.Send(game.transform.Find("Player").gameObject, "OnTriggerEnter2D", game.transform.Find("Map/Cactus").GetComponent<Collider2D>());
        Assert.Equal(AbsDieGame.LOSE, GameRound.Status(game));
        GameRound.End(game);
        Assert.Equal(1, GameContext.Instance.diecount);
    }

    [Fact]
    public void TrampolineWinsBouncingTillTheTimeAndLosesOnTheGround()
    {
        GameRound.Boot();
        GameObject prefab = GameRound.Prefab<TrampolineGame>("Trampoline");
        GameObject player = TestHost.Child(prefab, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<OnColliderBed>();
        TestHost.Child<Collider2D>(prefab, "Ground");
        Set(prefab.GetComponent<TrampolineGame>(), "player", player);
        Set(prefab.GetComponent<TrampolineGame>(), "bed", TestHost.Child<Collider2D>(prefab, "Bed").gameObject);

        var game = GameRound.Start<TrampolineGame>("Trampoline");
        // A collision with the bed gives an upward force of 1000, and 5.1 s of play then wins.
        Host.Send(game.transform.Find("Player").gameObject, "OnCollisionEnter2D", new Collision2D(game.transform.Find("Bed").gameObject));
        Assert.Equal(1000, game.transform.Find("Player").GetComponent<Rigidbody2D>().totalForce.y);
        TestHost.Run(5.1f);
        Assert.Equal(AbsDieGame.WIN, GameRound.Status(game));
        GameRound.End(game);
        Assert.Equal(1, PlayerPrefs.GetInt("WinOnce_Trampoline"));

        game = Next<TrampolineGame>();
        // With the mouse at screen origin, a finger move puts the bed at x -4.8, checked to 3
        // decimals.
        Host.SetMousePosition(Vector3.zero);
        GesturesManager.Instance.OnFingerMove(new FingerEvent());
        Assert.Equal(-4.8f, game.transform.Find("Bed").position.x, 3);
        // A collision with the ground loses.
        Host.Send(game.transform.Find("Player").gameObject, "OnCollisionEnter2D", new Collision2D(game.transform.Find("Ground").gameObject));
        Assert.Equal(AbsDieGame.LOSE, GameRound.Status(game));
        GameRound.End(game);
        Assert.Equal(1, GameContext.Instance.diecount);
    }

    [Fact]
    public void LevelUpGathersCoinsTillTheTimeIsOver()
    {
        GameRound.Boot();
        GameObject prefab = GameRound.Prefab<LevelUpGame>("LevelUpGame");
        var levelUp = prefab.GetComponent<LevelUpGame>();
        levelUp.coin = Shape(prefab, "Coin");
        levelUp.coinParent = TestHost.Child(prefab, "Coins").transform;
        levelUp.role = TestHost.Child<Collider2D>(prefab, "Role").transform;
        levelUp.coinSprites = new List<Sprite> { new Sprite() };
        // One level speed of 10 and one coin sum of 2 are enough for the bonus game to run.
        levelUp.LevelSpeeds = new float[] { 10 };
        levelUp.coinSums = new float[] { 2 };

        var game = BonusGame<LevelUpGame>();
        // A drag at screen (1080, 960) moves the role to x > 1.
        GesturesManager.Instance.OnDrag(new DragGesture { Position = new Vector2(1080, 960) });
        Assert.True(game.role.position.x > 1);
        Transform coin = game.coinParent.GetChild(0);
        // A coin trigger hides that coin and counts it in Scores.levelUpCoin; 1.4 s later the game
        // has won.
        Host.Send(game.role.gameObject, "OnTriggerEnter2D", coin.GetComponent<Collider2D>());
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal(1, Scores.Instance.levelUpCoin);
        TestHost.Run(1.4f);
        Assert.Equal(AbsDieGame.WIN, GameRound.Status(game));
    }

    [Fact]
    public void PickCoinInTheBonusSlotRunsOnTillABoomBanksItsCoins()
    {
        GameRound.Boot();
        // PickCoin is registered under the LevelUpGame prefab name, so the bonus slot gives a
        // PickCoin.
        GameObject prefab = GameRound.Prefab<PickCoin>("LevelUpGame");
        var pick = prefab.GetComponent<PickCoin>();
        pick.coin = Shape(prefab, "Coin");
        pick.boom = Shape(prefab, "Boom");
        pick.coinParent = TestHost.Child(prefab, "Coins").transform;
        pick.boomParent = TestHost.Child(prefab, "Booms").transform;
        pick.role = TestHost.Child<Collider2D>(prefab, "Role").transform;
        pick.coinSprites = new List<Sprite> { new Sprite() };

        var game = BonusGame<PickCoin>();
        // 20 s pass without the game ending on its own.
        TestHost.Run(20);
        Assert.Equal(AbsDieGame.GameStatus.Runing, game.status);
        Host.Send(game.role.gameObject, "OnTriggerEnter2D", game.coinParent.GetChild(0).GetComponent<Collider2D>());
        Host.Send(game.role.gameObject, "OnTriggerEnter2D", game.coinParent.GetChild(1).GetComponent<Collider2D>());
        Assert.Equal(2, Scores.Instance.levelUpCoin);
        // Records the coin total before the boom, so the check below sees exactly the two gathered
        // coins added when the loss comes.
        int coins = GameContext.Instance.coin;
        Host.Send(game.role.gameObject, "OnTriggerEnter2D", game.boomParent.GetChild(0).GetComponent<Collider2D>());
        Assert.Equal(AbsDieGame.LOSE, GameRound.Status(game));
        Assert.Equal(coins + 2, GameContext.Instance.coin);
    }

    [Fact]
    public void SpecialFlyBirdFliesOnWithoutEnd()
    {
        // Boots with the special game panel added, which Special needs for its button.
        GameRound.Boot(("_SpecialGamePanel", GameRound.SpecialPanel));
        GameRound.SpecialFlyBirdPrefab();

        var game = Special<SpecialFlyBird>(1000);
        GesturesManager.Instance.OnFingerDown(new FingerEvent());
        // A finger down sets the bird's vertical velocity to 3; 10 s later it is still running,
        // with the obstacles past x -20.
        Assert.Equal(3, game.player.velocity.y);
        TestHost.Run(10);
        Assert.Equal(AbsDieGame.GameStatus.Runing, game.status);
        Assert.True(game.obstacleParent.position.x < -20);
    }

    [Fact]
    public void SpecialManholeGathersAndBanksCoinsTillThePausePanelQuits()
    {
        GameRound.Boot(("_SpecialGamePanel", GameRound.SpecialPanel));
        GameObject prefab = GameRound.Prefab<SpeicalAvoidManholeCover>("SpeicalAvoidManholeCover");
        var manhole = prefab.GetComponent<SpeicalAvoidManholeCover>();
        manhole.roadGroup = TestHost.Child(prefab, "Roads");
        manhole.road = TestHost.Child(prefab, "Roads/Road");
        // The road sprite is built from an 800 by 100 texture, centred on its pivot.
        manhole.road.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(800, 100), new Rect(0, 0, 800, 100), new Vector2(0.5f, 0.5f));
        manhole.well = Shape(prefab, "Well");
        manhole.coin = Shape(prefab, "Coin");
        manhole.man = TestHost.Child<Collider2D>(prefab, "Man").gameObject;
        manhole.man.AddComponent<Rigidbody2D>();
        foreach (string lane in new[] { "UpWell", "DownWell", "UpMan", "DownMan" })
            TestHost.Child(prefab, lane).transform.position = new Vector3(0, lane.StartsWith("Up") ? -1.35f : -6.5f, 0);
        manhole.UpWell = prefab.transform.Find("UpWell");
        manhole.DownWell = prefab.transform.Find("DownWell");
        manhole.UpMan = prefab.transform.Find("UpMan");
        manhole.DownMan = prefab.transform.Find("DownMan");

        var game = Special<SpeicalAvoidManholeCover>(1001);
        // A swipe down moves the man onto the down lane at y -6.5.
        GesturesManager.Instance.OnSwipe(new SwipeGesture { Direction = FingerGestures.SwipeDirection.Down });
        Assert.Equal(-6.5f, game.man.transform.position.y, 3);
        // Road_3 is a road copy holding a Coin and a Well.
        Transform road = game.roadGroup.transform.Find("Road_3");
        GameObject coin = road.Find("Coin").gameObject;
        Host.Send(game.man, "OnTriggerEnter2D", coin.GetComponent<Collider2D>());
        Assert.False(coin.activeSelf);
        Assert.Equal(1, Scores.Instance.levelUpCoin);
        int coins = GameContext.Instance.coin;
        // Hitting the well banks the gathered coin into GameContext.coin and resets levelUpCoin to
        // 0.
        Host.Send(game.man, "OnTriggerEnter2D", road.Find("Well").GetComponent<Collider2D>());
        Assert.Equal(coins + 1, GameContext.Instance.coin);
        Assert.Equal(0, Scores.Instance.levelUpCoin);

        // The game runs on for 20 s, and Road_3 stays right of x -16.
        TestHost.Run(20);
        Assert.Equal(AbsDieGame.GameStatus.Runing, game.status);
        Assert.True(road.position.x > -16);
        UIManager.Instance.PauseGame();
        // Quitting from the pause panel, then one frame, destroys the game, stops play and leaves
        // the game panel on top of the UI stack.
        HostUI.Click(TestHost.Child(UIManager.Instance.gameObject, "_QuitPanel/_J_Button_Yes"));
        TestHost.Frames(1);
        Assert.True(game == null);
        Assert.False(GameManager.Instance.IsPlaying());
        Assert.Equal(UI_Type._GamePanel, UIManager.Instance.GetPeek());
    }
}
