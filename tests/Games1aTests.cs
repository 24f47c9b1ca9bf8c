// Island 0 mini-games, part a: each game's prefab built as the scene holds it, a practice round started
// through GamePool/GameManager with its Die.sql row, played with input to its win and to its loss.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Games1aTests
{
    /// <summary>
    /// A sprite loaded from Resources under Blank, used wherever a prefab part needs a
    /// SpriteRenderer with a sprite.
    /// </summary>
    static Sprite Blank { get { return Resources.Load<Sprite>("Blank"); } }

    /// <summary>
    /// Boots a fresh scene, registers the game's prefab and lets build fill its children and fields
    /// on the prefab before the round starts; the running game is then found with FindObjectOfType
    /// and returned, rather than the prefab itself.
    /// </summary>
    static T Round<T>(string name, Action<GameObject, T> build) where T : AbsDieGame
    {
        GameRound.Boot();
        GameObject prefab = GameRound.Prefab<T>(name);
        build(prefab, prefab.GetComponent<T>());
        return GameRound.Start<T>(name);
    }

    /// <summary>
    /// Every round starts on a fresh data folder, so a win leaves exactly one win, no deaths and
    /// WinOnce_ set for the game, and a loss the reverse; the counts are read only after End has
    /// left the end state.
    /// </summary>
    static void Ends(AbsDieGame game, int status)
    {
        Assert.False(TestHost.Logged("Exception:"));
        Assert.Equal(status, GameRound.Status(game));
        GameRound.End(game);
        bool win = status == AbsDieGame.WIN;
        Assert.Equal(win ? 1 : 0, GameContext.Instance.wincount);
        Assert.Equal(win ? 0 : 1, GameContext.Instance.diecount);
        Assert.Equal(win ? 1 : 0, PlayerPrefs.GetInt("WinOnce_" + game.gameInfo.name, 0));
    }

    /// <summary>
    /// Adds a child by path at a world position with z 0 and sets whether it starts active.
    /// </summary>
    static GameObject Child(GameObject parent, string path, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = TestHost.Child(parent, path);
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Gestures carry screen positions, so world points go through the main camera first.
    /// </summary>
    static Vector2 At(float x, float y)
    {
        return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
    }

    /// <summary>
    /// Lists the instantiated copies under parent: names holding both name and (Clone), so the
    /// template child itself is left out.
    /// </summary>
    static List<GameObject> Clones(AbsDieGame game, string parent, string name)
    {
        return game.transform.Find(parent).Cast<Transform>().Select(t => t.gameObject)
            .Where(go => go.name.Contains(name) && go.name.Contains("(Clone)")).ToList();
    }

    // MusicTrain: swipe the earphones off before the road side; the root clip calls StepRoadSide, then CarComing.
    static void MusicTrain(GameObject p, MusicTrainGame g)
    {
        // The root animator is put in its Walk state before the round starts.
        Host.SetState(p.GetComponent<Animator>(), "Walk", 5);
        g.soundButton = Child(p, "Volume/SoundButton").transform;
        g.UpPos = Child(p, "UpPos", 0, 3).transform;
        g.earPhone = Child(p, "EarPhone");
        g.earPhoneLeft = Child(p, "EarPhoneLeft", active: false);
        g.earPhoneRight = Child(p, "EarPhoneRight", active: false);
        g.earPhoneDown = Child(p, "EarPhoneDown", active: false);
    }

    static void Swipe(GameObject from)
    {
        // A leftward swipe of 300 pixels that starts on the given object.
        GesturesManager.Instance.OnSwipe(new SwipeGesture { StartSelection = from, Direction = FingerGestures.SwipeDirection.Left, Move = new Vector2(-300, 0) });
    }

    [Fact]
    public void MusicTrainWinsWithTheEarphonesOffAtTheRoadSide()
    {
        var game = Round<MusicTrainGame>("MusicTrain", MusicTrain);
        // Two swipes, first on the earphone and then on its left piece, before the road side is
        // reached.
        Swipe(game.earPhone);
        Swipe(game.earPhoneLeft);
        TestHost.Run(1);
        // StepRoadSide is sent by hand, standing in for the root clip's event.
        Host.Send(game.gameObject, "StepRoadSide");
        Ends(game, AbsDieGame.WIN);
    }

    [Fact]
    public void MusicTrainLosesWhenTheCarComes()
    {
        var game = Round<MusicTrainGame>("MusicTrain", MusicTrain);
        // With no swipe at all the round reaches the road side and then the car, which ends in a
        // loss.
        TestHost.Run(1);
        Host.Send(game.gameObject, "StepRoadSide");
        Host.Send(game.gameObject, "CarComing");
        Ends(game, AbsDieGame.LOSE);
    }

    // SunShine: its clip calls ReadyToErase; a stroke over the checkpoints wipes the ink.
    static void SunShine(GameObject p, SunShineGame g)
    {
        g.inkPic = Child(p, "Ink");
        g.inkPic.AddComponent<SpriteRenderer>().sprite = Blank;
        g.inkpic2 = Child(p, "Ink2");
        g.checkPoints = Child(p, "CheckPoints").transform;
        // Ten checkpoints on the x axis from -4.5 to 4.5, one unit apart.
        for (int i = 0; i < 10; i++)
            Child(p, "CheckPoints/" + i, i - 4.5f);
    }

    [Fact]
    public void SunShineWinsByWipingTheCheckpoints()
    {
        var game = Round<SunShineGame>("SunShine", SunShine);
        Host.Send(game.gameObject, "ReadyToErase");
        // One stroke through every checkpoint: the first move starts the finger's motion and the
        // other nine update it, each at a checkpoint's screen position.
        for (int i = 0; i < 10; i++)
            GesturesManager.Instance.OnFingerMove(new FingerMotionEvent { Finger = new FingerGestures.Finger(),
                Phase = i == 0 ? FingerMotionPhase.Started : FingerMotionPhase.Updated, Position = At(i - 4.5f, 0) });
        Ends(game, AbsDieGame.WIN);
    }

    [Fact]
    public void SunShineLosesWhenTimeRunsOut()
    {
        var game = Round<SunShineGame>("SunShine", SunShine);
        Host.Send(game.gameObject, "ReadyToErase");
        // Nine seconds pass after ReadyToErase with no stroke.
        TestHost.Run(9);
        Ends(game, AbsDieGame.LOSE);
    }

    // HitFish: a tap swings the hand, whose clip calls HitOnce; the fish's death clip calls DieOver.
    static void HitFish(GameObject p, HitFishGame g)
    {
        TestHost.Child<Animator>(p, "Play/Hand_St");
        TestHost.Child<HitFishHand>(p, "Play/Hand_St");
        TestHost.Child<Animator>(p, "Play/Fish");
        TestHost.Child<HitFishFish>(p, "Play/Fish");
    }

    /// <summary>
    /// Waits before, taps, waits swing, then sends the hand's HitOnce clip event; DieOver is sent
    /// to the fish only once its animator has Dead set.
    /// </summary>
    static void Hit(HitFishGame game, float before, float swing)
    {
        TestHost.Run(before);
        GesturesManager.Instance.OnFingerDown(new FingerEvent());
        TestHost.Run(swing);
        Host.Send(game.hand.gameObject, "HitOnce");
        if (game.fish.GetComponent<Animator>().GetBool("Dead"))
            Host.Send(game.fish.gameObject, "DieOver");
    }

    [Fact]
    public void HitFishWinsAfterEnoughHits()
    {
        var game = Round<HitFishGame>("HitFish", HitFish);
        // Ten hits of 0.2 seconds each, two seconds in all.
        for (int i = 0; i < 10; i++)
            Hit(game, 0.1f, 0.1f);
        Ends(game, AbsDieGame.WIN);
    }

    [Fact]
    public void HitFishLosesWhenTimeRunsOutEvenIfASwingLandsAfter()
    {
        var game = Round<HitFishGame>("HitFish", HitFish);
        // The first hit lands at 1.1 seconds; the second tap comes at 4.9 and its HitOnce at 5.1,
        // past the round's time, and the round still counts as lost.
        Hit(game, 1, 0.1f);
        Hit(game, 3.8f, 0.2f);
        Ends(game, AbsDieGame.LOSE);
    }

    // TapWaterRush: turn the handle clockwise DoorNumber times.
    static void TapWaterRush(GameObject p, TapWaterRushGame g)
    {
        g.handBar = Child(p, "Play/HandBar").transform;
        g.handBar.gameObject.AddComponent<SpriteRenderer>().sprite = Blank;
        TestHost.Child<SpriteRenderer>(p, "Play/Shut_right/Shut_4");
        TestHost.Child<SpriteRenderer>(p, "Play/Shut_22");
        g.waterPool = Child(p, "Play/Pool").transform;
        g.waterFlow = Child(p, "Play/Flow").transform;
        g.loseBg = Child(p, "LoseBg").transform;
    }

    [Fact]
    public void TapWaterRushWinsByTurningTheHandleClockwise()
    {
        var game = Round<TapWaterRushGame>("TapWaterRush", TapWaterRush);
        Vector2 c = At(0, 0);
        // The drag starts 200 pixels to the right of the world origin's screen point, where the
        // handle sits.
        GesturesManager.Instance.OnDrag(new DragGesture { Phase = ContinuousGesturePhase.Started, StartPosition = c + new Vector2(200, 0) });
        for (int i = 1; i <= 13; i++)
        {
            // Each step moves the point 30 degrees clockwise on screen, a negative angle with y
            // up; 13 steps cover 390 degrees, just over one full turn.
            float a = -i * MathF.PI / 6;
            GesturesManager.Instance.OnDrag(new DragGesture { Phase = ContinuousGesturePhase.Updated, Position = c + 200 * new Vector2(MathF.Cos(a), MathF.Sin(a)) });
            // A frame passes between updates, so the game sees each step on its own.
            TestHost.Frames(1);
        }
        Ends(game, AbsDieGame.WIN);
    }

    [Fact]
    public void TapWaterRushLosesWhenTimeRunsOut()
    {
        var game = Round<TapWaterRushGame>("TapWaterRush", TapWaterRush);
        // Nine seconds with no turning.
        TestHost.Run(9);
        Ends(game, AbsDieGame.LOSE);
    }

    // AvoidShoot: move the board under the darts; each dart's clip calls DartFlyOver where it lands.
    static void AvoidShoot(GameObject p, AvoidShootGame g)
    {
        g.positions = Child(p, "Positions").transform;
        // A single landing point at (2, 1).
        Child(p, "Positions/P", 2, 1);
        g.letArm = Child(p, "LeftArm", -3, -4).transform;
        g.rightArm = Child(p, "RightArm", 3, -4).transform;
        g.downLeft = Child(p, "DownLeft", -4, -4).transform;
        g.upright = Child(p, "UpRight", 4, 4).transform;
        g.board = Child(p, "Board").transform;
        g.board.gameObject.AddComponent<SpriteRenderer>().sprite = Blank;
        g.dart = Child(p, "Darts/Dart");
        // The dart's animator is put in its Fly state.
        Host.SetState(g.dart.AddComponent<Animator>(), "Fly", 0.5f);
        g.dart.AddComponent<Dart>();
    }

    [Fact]
    public void AvoidShootWinsWhenTheBoardCatchesEveryDart()
    {
        var game = Round<AvoidShootGame>("AvoidShoot", AvoidShoot);
        // The finger moves to (2, 0.5), just under the landing point at (2, 1), before any dart
        // arrives.
        GesturesManager.Instance.OnFingerMove(new FingerEvent { Position = At(2, 0.5f) });
        // The loop walks a copy of dartList taken now; each dart gets half a second, its
        // DartFlyOver event, then one more second.
        foreach (GameObject dart in game.dartList.ToArray())
        {
            TestHost.Run(0.5f);
            Host.Send(dart, "DartFlyOver");
            TestHost.Run(1);
        }
        TestHost.Run(1);
        Ends(game, AbsDieGame.WIN);
    }

    [Fact]
    public void AvoidShootLosesWhenADartMissesTheBoard()
    {
        var game = Round<AvoidShootGame>("AvoidShoot", AvoidShoot);
        // The board stays where it started, so the first dart flies over without it and the loss
        // shows within 1.2 seconds.
        TestHost.Run(0.5f);
        Host.Send(game.dartList[0], "DartFlyOver");
        TestHost.Run(1.2f);
        Ends(game, AbsDieGame.LOSE);
    }

    // PickBanana: drag every fruit into the bin, whose trigger recycles it.
    static void PickBanana(GameObject p, PickBananaGame g)
    {
        g.positions = Child(p, "Positions").transform;
        // Two spawn points at (-2, 2) and (2, 2); the bin sits at (0, -5) with its lid one unit
        // above.
        Child(p, "Positions/1", -2, 2);
        Child(p, "Positions/2", 2, 2);
        GameObject fruit = Child(p, "Fruits/Pickwatermelon");
        fruit.AddComponent<SpriteRenderer>().sprite = Blank;
        fruit.AddComponent<Collider2D>();
        g.bananas = new List<GameObject> { fruit };
        var bin = TestHost.Child<BananaTong>(p, "Bin");
        bin.transform.position = new Vector3(0, -5, 0);
        bin.gai = Child(p, "Bin/Lid", 0, -4);
        bin.game = g;
        bin.speed = 5;
    }

    [Fact]
    public void PickBananaWinsWhenEveryFruitIsInTheBin()
    {
        var game = Round<PickBananaGame>("PickBanana", PickBanana);
        GameObject bin = game.transform.Find("Bin").gameObject;
        // Only the spawned clones are dragged, not the template fruit.
        foreach (GameObject fruit in Clones(game, "Fruits", "Pickwatermelon"))
        {
            // The drag starts on the fruit with its position already at the bin.
            GesturesManager.Instance.OnDrag(new DragGesture { Phase = ContinuousGesturePhase.Started, StartSelection = fruit, Position = At(0, -5) });
            TestHost.Frames(1);
            // The bin's trigger is sent by hand with the fruit's collider, a frame after the drag.
            Host.Send(bin, "OnTriggerEnter2D", fruit.GetComponent<Collider2D>());
            TestHost.Frames(1);
        }
        TestHost.Run(1);
        Ends(game, AbsDieGame.WIN);
    }

    [Fact]
    public void PickBananaLosesWhenTimeRunsOut()
    {
        var game = Round<PickBananaGame>("PickBanana", PickBanana);
        // Nine seconds with nothing dragged.
        TestHost.Run(9);
        Ends(game, AbsDieGame.LOSE);
    }

    // CodedLock: read the code shown, then press it on the board.
    static void CodedLock(GameObject p, CodeLockGame g)
    {
        var board = TestHost.Child<InputBoard>(p, "Playing");
        board.btn_top_left = Child(p, "Playing/Btn", -1, 1.5f);
        board.btn_top_left.AddComponent<SpriteRenderer>();
        TestHost.Child<SpriteRenderer>(board.btn_top_left, "Number");
        board.btn_right_bottom = Child(p, "Playing/BtnEnd", 1, -1.5f);
        // Twelve number sprites for the board, all the same blank one.
        board.numberSprites = Enumerable.Repeat(Blank, 12).ToList();
        board.leftLine = Child(p, "Playing/Lines/Left", -1, 3).transform;
        board.rightLine = Child(p, "Playing/Lines/Right", 1, 3).transform;
        board.targetNum = TestHost.Child<SpirteNumber>(p, "Playing/Target");
        board.inputNum = TestHost.Child<SpirteNumber>(p, "Playing/Input");
        // Target and input digits both draw from the sprites Digits/0 to Digits/9.
        board.targetNum.picList = board.inputNum.picList = Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("Digits/" + i)).ToList();
    }

    static void Press(AbsDieGame game, string digit)
    {
        // The button named Btn_Num_ plus the digit gets a finger down and a finger up with the
        // same event.
        var e = new FingerEvent { Selection = game.transform.Find("Playing/Btn_Num_" + digit).gameObject };
        GesturesManager.Instance.OnFingerDown(e);
        GesturesManager.Instance.OnFingerUp(e);
    }

    [Fact]
    public void CodedLockWinsWithTheCodeShown()
    {
        var game = Round<CodeLockGame>("CodedLock", CodedLock);
        Transform target = game.transform.Find("Playing/Target");
        // The enabled renderers among Num_0 to Num_9 are the code shown, read in Num order, and
        // each sprite's name is taken as the digit to press.
        var shown = Enumerable.Range(0, 10).Select(i => target.Find("Num_" + i).GetComponent<SpriteRenderer>())
            .Where(r => r.enabled).Select(r => r.sprite.name).ToList();
        Assert.Equal(3, shown.Count);
        foreach (string digit in shown)
            Press(game, digit);
        Ends(game, AbsDieGame.WIN);
    }

    [Fact]
    public void CodedLockLosesWithAWrongCode()
    {
        var game = Round<CodeLockGame>("CodedLock", CodedLock);
        // Three presses of 0, then 1.3 seconds before the result is read.
        for (int i = 0; i < 3; i++)
            Press(game, "0");
        TestHost.Run(1.3f);
        Ends(game, AbsDieGame.LOSE);
    }

    // Fishing: tap every red fish, none of the others.
    static void Fishing(GameObject p, FinshingGame g)
    {
        g.hongyu = Fish(p, "hongyu");
        g.dianman = Fish(p, "dianman");
        g.zhangyu = Fish(p, "zhangyu");
        // Eight places for hongyu, four for zhangyu and seven for dianman.
        g.hongyuPos = Points(p, "HongyuPos", 8);
        g.ZhangyuPos = Points(p, "ZhangyuPos", 4);
        g.dianmanPos = Points(p, "DianmanPos", 7);
    }

    static GameObject Fish(GameObject p, string name)
    {
        GameObject fish = Child(p, "Sea/" + name);
        fish.AddComponent<SpriteRenderer>().sprite = Blank;
        fish.AddComponent<Collider2D>();
        return fish;
    }

    static Transform Points(GameObject p, string name, int count)
    {
        for (int i = 1; i <= count; i++)
            Child(p, name + "/pos (" + i + ")", i % 2 == 0 ? 5 : -5, i - 6);
        return p.transform.Find(name);
    }

    static void Tap(GameObject fish)
    {
        GesturesManager.Instance.OnTap(new TapGesture { Selection = fish });
    }

    [Fact]
    public void FishingWinsByHookingEveryRedFish()
    {
        var game = Round<FinshingGame>("Fishing", Fishing);
        // Six seconds pass before every hongyu clone is tapped once.
        TestHost.Run(6);
        foreach (GameObject fish in Clones(game, "Sea", "hongyu"))
            Tap(fish);
        TestHost.Run(1);
        Ends(game, AbsDieGame.WIN);
    }

    [Fact]
    public void FishingLosesByHookingTheOctopus()
    {
        var game = Round<FinshingGame>("Fishing", Fishing);
        TestHost.Run(7);
        // Exactly one zhangyu clone must be there; tapping it loses.
        Tap(Clones(game, "Sea", "zhangyu").Single());
        TestHost.Run(1);
        Ends(game, AbsDieGame.LOSE);
    }
}
