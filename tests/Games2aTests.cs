// Mini-games, part 2a: RunningMachine, Scare, HitMosquito, LiftButton, BlowWire, ConnectWire and
// ChoosePoisionousWine, each played through a practice round (GameManager, GamePool, its Die.sql row)
// to its win and to its loss, with the round's record checked after the Win/Lose state ends.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays seven mini-games through a practice round to a win and to a loss, using simulated time,
/// taps, finger events or device sensors. Each Start boots the round first, then fills in the
/// prefab's children and fields, and only then calls GameRound.Start, which returns the running
/// game. Round2a holds the steps the tests share: registering the tutorial prefab that three of the
/// games need, tapping through GesturesManager, and Ended, which checks the final status, ends the
/// round and then checks the win and death counters and the WinOnce_ pref.
/// </summary>
static class Round2a
{
    /// <summary>The tutorial hand the scene's Resources hold.</summary>
    public static void Tutorial()
    {
        // Builds a prefab with an Animator and registers it under the Resources path
        // "Prefabs/Tutorial", so a load of that path finds it; RunningMachine, LiftButton and
        // BlowWire call this before their prefab is set up.
        GameObject tutorial = Host.Prefab("Tutorial");
        tutorial.AddComponent<Animator>();
        Host.Register("Prefabs/Tutorial", tutorial);
    }

    /// <summary>The game ended with this GameStatus; the Win/Lose state's end records it.</summary>
    public static void Ended(AbsDieGame game, int status, string name)
    {
        // The status must be read before End, because ending the Win/Lose state is the step that
        // records the result checked below.
        Assert.Equal(status, GameRound.Status(game));
        GameRound.End(game);
        // Any exception logged while the state ends fails the test, even if the counters come out
        // right.
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
        // WIN gives won = 1, so wincount 1, diecount 0 and WinOnce_ 1; LOSE or LOSE_2 gives won =
        // 0, so wincount 0, diecount 1 and the pref still at its default of 0. These exact counts
        // need a freshly booted round for each game.
        int won = status == AbsDieGame.WIN ? 1 : 0;
        Assert.Equal(won, GameContext.Instance.wincount);
        Assert.Equal(1 - won, GameContext.Instance.diecount);
        Assert.Equal(won, PlayerPrefs.GetInt("WinOnce_" + name, 0));
    }

    public static void Tap(GameObject selection)
    {
        // A null selection is a tap on nothing; RunningMachine is tapped this way.
        GesturesManager.Instance.OnTap(new TapGesture { Selection = selection });
    }
}

public class RunningMachineTests
{
    static RunningMachineGame Start()
    {
        GameRound.Boot();
        Round2a.Tutorial();
        GameObject prefab = GameRound.Prefab<RunningMachineGame>("RunningMachine");
        var game = prefab.GetComponent<RunningMachineGame>();
        // The Left and Right markers sit at local x -3 and 3, and the man's Animator and transform
        // come from Play/Man, so the game has its edges and its runner before it starts.
        game.leftPos = TestHost.Child(prefab, "Play/Left").transform;
        game.rightPos = TestHost.Child(prefab, "Play/Right").transform;
        game.leftPos.localPosition = new Vector3(-3, 0, 0);
        game.rightPos.localPosition = new Vector3(3, 0, 0);
        game.manAnimator = TestHost.Child<Animator>(prefab, "Play/Man");
        game.manTransform = game.manAnimator.transform;
        return GameRound.Start<RunningMachineGame>("RunningMachine");
    }

    [Fact]
    public void TappingNowAndThenKeepsTheManOnUntilTheTimeIsUp()
    {
        var game = Start();
        // Two taps two seconds apart, then 2.2 s more, make 6.2 s of play in all; that is past the
        // 5.8 s in which the man falls off without taps.
        for (int i = 0; i < 2; i++)
        {
            TestHost.Run(2);
            Round2a.Tap(null);
        }
        TestHost.Run(2.2f);
        Round2a.Ended(game, AbsDieGame.WIN, "RunningMachine");
    }

    [Fact]
    public void WithoutTapsTheManFallsOffTheBack()
    {
        // The loss is played at 60 and at 30 frames per second, each on a freshly booted round, so
        // it cannot hinge on one frame rate.
        foreach (float dt in new[] { 1f / 60, 1f / 30 })
        {
            var game = Start();
            TestHost.Run(5.8f, dt);
            Round2a.Ended(game, AbsDieGame.LOSE, "RunningMachine");
        }
    }

    [Fact]
    public void TappingAllTheTimeRunsHimOffTheFront()
    {
        var game = Start();
        TestHost.Run(0.5f);
        // Taps every 0.1 s, up to 30 taps (3 s), and stops once the status is nonzero so no tap
        // lands after the end; the expected result is LOSE_2, the second loss code.
        for (int i = 0; i < 30 && GameRound.Status(game) == 0; i++)
        {
            Round2a.Tap(null);
            TestHost.Run(0.1f);
        }
        Round2a.Ended(game, AbsDieGame.LOSE_2, "RunningMachine");
    }
}

public class ScareTests
{
    static ScareGame Start()
    {
        GameRound.Boot();
        GameRound.Prefab<ScareGame>("Scare");
        return GameRound.Start<ScareGame>("Scare");
    }

    [Fact]
    public void KeepingTheFingersOffWins()
    {
        var game = Start();
        // 3.2 s with no input at all ends in a win.
        TestHost.Run(3.2f);
        Round2a.Ended(game, AbsDieGame.WIN, "Scare");
    }

    [Fact]
    public void AFingerDownLoses()
    {
        var game = Start();
        TestHost.Run(0.5f);
        // A finger down with no selection, after 0.5 s of play, is enough to lose.
        GesturesManager.Instance.OnFingerDown(new FingerEvent());
        Round2a.Ended(game, AbsDieGame.LOSE, "Scare");
    }
}

public class HitMosquitoTests
{
    static _HitMosquitoGame Start()
    {
        GameRound.Boot();
        GameObject prefab = GameRound.Prefab<_HitMosquitoGame>("HitMosquito");
        prefab.GetComponent<_HitMosquitoGame>().speed = 0.05f;
        TestHost.Child(prefab, "Play/HitMosquito_22");
        for (int i = 0; i < 4; i++)
            TestHost.Child(prefab, "Play/Point" + i).transform.position = new Vector3(i * 2 - 3, i * 3 - 4, 0);
        // Tags the two Ready insects Bee and Mosquito; Spawned later tells the spawned copies
        // apart by these tags.
        TestHost.Child<_HitMosquitoMove>(prefab, "Ready/HitMosquito_1").gameObject.tag = "Bee";
        TestHost.Child<_HitMosquitoMove>(prefab, "Ready/HitMosquito_2").gameObject.tag = "Mosquito";
        var game = GameRound.Start<_HitMosquitoGame>("HitMosquito");
        // Half a second lets the insects appear under Play before any test looks for them.
        TestHost.Run(0.5f);
        return game;
    }

    static GameObject[] Spawned(AbsDieGame game, string tag)
    {
        // Searches only the direct children of Play and keeps those whose tag matches.
        return game.transform.Find("Play").Cast<Transform>().Select(t => t.gameObject).Where(g => g.tag == tag).ToArray();
    }

    [Fact]
    public void SwattingEveryMosquitoWins()
    {
        var game = Start();
        GameObject[] mosquitoes = Spawned(game, "Mosquito");
        // Exactly three mosquitoes must be spawned, and each is pressed once.
        Assert.Equal(3, mosquitoes.Length);
        foreach (GameObject mosquito in mosquitoes)
            GesturesManager.Instance.OnFingerDown(new FingerEvent { Selection = mosquito });
        // After the last swat, 0.3 s more is run before the win is checked.
        TestHost.Run(0.3f);
        Round2a.Ended(game, AbsDieGame.WIN, "HitMosquito");
    }

    [Fact]
    public void SwattingABeeLoses()
    {
        var game = Start();
        // Pressing the first bee loses at once with LOSE_2.
        GesturesManager.Instance.OnFingerDown(new FingerEvent { Selection = Spawned(game, "Bee")[0] });
        Round2a.Ended(game, AbsDieGame.LOSE_2, "HitMosquito");
    }
}

public class LiftButtonTests
{
    static LiftButtonGame Start()
    {
        GameRound.Boot();
        Round2a.Tutorial();
        GameObject prefab = GameRound.Prefab<LiftButtonGame>("LiftButton");
        var game = prefab.GetComponent<LiftButtonGame>();
        // Each NumButtons child n shows lift_n, and its pressed sprite lift_pressed_n goes into
        // the list at index n - 1.
        game.pinkPressedList = new System.Collections.Generic.List<Sprite>();
        for (int n = 1; n <= 6; n++)
        {
            TestHost.Child<SpriteRenderer>(prefab, "Play/NumButtons/" + n).sprite = Resources.Load<Sprite>("lift_" + n);
            game.pinkPressedList.Add(Resources.Load<Sprite>("lift_pressed_" + n));
        }
        game = GameRound.Start<LiftButtonGame>("LiftButton");
        TestHost.Run(0.5f);
        return game;
    }

    static void Press(AbsDieGame game, int n)
    {
        // Taps a button found by its digit name, 1 to 6, under Play/NumButtons.
        Round2a.Tap(game.transform.Find("Play/NumButtons/" + n).gameObject);
    }

    [Fact]
    public void PressingSixDownToOneWins()
    {
        var game = Start();
        for (int n = 6; n >= 1; n--)
            Press(game, n);
        Round2a.Ended(game, AbsDieGame.WIN, "LiftButton");
    }

    [Fact]
    public void PressingOutOfOrderLoses()
    {
        var game = Start();
        Press(game, 6);
        // Pressing 4 after 6 skips 5, and that loses at once.
        Press(game, 4);
        Round2a.Ended(game, AbsDieGame.LOSE, "LiftButton");
    }
}

public class BlowWireTests
{
    static BlowWireGame Start()
    {
        GameRound.Boot();
        Round2a.Tutorial();
        GameObject prefab = GameRound.Prefab<BlowWireGame>("BlowWire");
        // Creates the yao_light SpriteRenderer under Play/lightBar before start.
        TestHost.Child<SpriteRenderer>(prefab, "Play/lightBar/yao_light");
        return GameRound.Start<BlowWireGame>("BlowWire");
    }

    [Fact]
    public void ShakingTheWireLeftThenRightWins()
    {
        var game = Start();
        TestHost.Run(0.5f);
        // Each sensor change is followed by exactly one frame: a weak push left and then a strong
        // push right with the attitude at 300 degrees about z, then a strong push left after the
        // attitude turns to 100 degrees.
        Host.SetGyroAttitude(Quaternion.Euler(0, 0, 300));
        Host.SetAcceleration(new Vector3(-0.5f, 0, 0));
        TestHost.Frames(1);
        Host.SetAcceleration(new Vector3(3, 0, 0));
        TestHost.Frames(1);
        Host.SetGyroAttitude(Quaternion.Euler(0, 0, 100));
        Host.SetAcceleration(new Vector3(-3, 0, 0));
        TestHost.Frames(1);
        Round2a.Ended(game, AbsDieGame.WIN, "BlowWire");
    }

    [Fact]
    public void HoldingThePhoneStillLosesAtTheTimeout()
    {
        var game = Start();
        // 10.2 s with the sensors left alone ends in a loss.
        TestHost.Run(10.2f);
        Round2a.Ended(game, AbsDieGame.LOSE, "BlowWire");
    }
}

public class ConnectWireTests
{
    static ConnectWireGame Start()
    {
        GameRound.Boot();
        // A camera tagged MainCamera at z = -10 makes Camera.main available for WorldToScreenPoint
        // in the tests.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject prefab = GameRound.Prefab<ConnectWireGame>("ConnectWire");
        var target = TestHost.Child<DrawWireLine>(prefab, "TargetLine1");
        // Twenty target points at x 0 and z -1, with y = 0.9i - 8.5: i = 0 gives -8.5, i = 19
        // gives 8.6.
        target.m_Points = Enumerable.Range(0, 20).Select(i => new Vector3(0, i * 0.9f - 8.5f, -1)).ToList();
        prefab.GetComponent<ConnectWireGame>().targetLine1 = target;
        var game = GameRound.Start<ConnectWireGame>("ConnectWire");
        // Sends ChooseGame to the running game before any tracing starts.
        Host.Send(game.gameObject, "ChooseGame");
        return game;
    }

    [Fact]
    public void TracingTheWireWins()
    {
        var game = Start();
        // Traces the first six target points (y -8.5 up to -4.0) in screen coordinates, with the
        // first move marked Started and one frame after each move.
        for (int i = 0; i < 6; i++)
        {
            Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(0, i * 0.9f - 8.5f, -1));
            GesturesManager.Instance.OnFingerMove(new FingerMotionEvent
                { Phase = i == 0 ? FingerMotionPhase.Started : FingerMotionPhase.Updated, Position = p });
            TestHost.Frames(1);
        }
        Round2a.Ended(game, AbsDieGame.WIN, "ConnectWire");
    }

    [Fact]
    public void TracingWithAFingerDownSinceTheReadyAnimationWins()
    {
        var game = Start();
        for (int i = 0; i < 6; i++)
        {
            Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(0, i * 0.9f - 8.5f, -1));
            // Every move is Updated with no Started, as if the finger had been down since before
            // play, and this trace still wins.
            GesturesManager.Instance.OnFingerMove(new FingerMotionEvent { Phase = FingerMotionPhase.Updated, Position = p });
            TestHost.Frames(1);
        }
        Round2a.Ended(game, AbsDieGame.WIN, "ConnectWire");
    }

    [Fact]
    public void DrawingNothingLosesAtTheTimeout()
    {
        var game = Start();
        // 10.2 s without drawing ends in a loss.
        TestHost.Run(10.2f);
        Round2a.Ended(game, AbsDieGame.LOSE, "ConnectWire");
    }
}

public class ChoosePoisionousWineTests
{
    // Plays the pills dropping and the cups switching, and returns the cup that got no pill.
    static ChoosePoisionousWineGame Start(out GameObject safe)
    {
        GameRound.Boot();
        GameObject prefab = GameRound.Prefab<ChoosePoisionousWineGame>("ChoosePoisionousWine");
        var game = prefab.GetComponent<ChoosePoisionousWineGame>();
        // The curve goes from 0 up to 1 at 0.5 and back to 0 at 1.
        game.curve = new AnimationCurve();
        game.curve.AddKey(0, 0);
        game.curve.AddKey(0.5f, 1);
        game.curve.AddKey(1, 0);
        game.cups = new System.Collections.Generic.List<Transform>();
        game.pill = new System.Collections.Generic.List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            game.cups.Add(TestHost.Child(prefab, "Play/Cup_" + i).transform);
            // The cups stand at x -3, 0 and 3, at y -2, each with a Red_36 child.
            game.cups[i].position = new Vector3(i * 3 - 3, -2, 0);
            TestHost.Child(prefab, "Play/Cup_" + i + "/Red_36");
        }
        for (int i = 0; i < 2; i++)
            game.pill.Add(TestHost.Child(prefab, "Play/Pill_" + i).transform);
        game = GameRound.Start<ChoosePoisionousWineGame>("ChoosePoisionousWine");
        // Runs at most 300 frames until some cup's Red_36 is active.
        for (int f = 0; f < 300 && !game.cups.Any(c => c.Find("Red_36").gameObject.activeSelf); f++)
            TestHost.Frames(1);
        // Single throws unless exactly one cup lacks an active Red_36, so with two pills and three
        // cups the one left unmarked is the safe cup.
        safe = game.cups.Single(c => !c.Find("Red_36").gameObject.activeSelf).gameObject;
        // Runs at most 600 frames more until the status is Runing, so the tap below falls during
        // play.
        for (int f = 0; f < 600 && game.status != AbsDieGame.GameStatus.Runing; f++)
            TestHost.Frames(1);
        return game;
    }

    [Fact]
    public void PickingTheCupWithoutPoisonWins()
    {
        var game = Start(out GameObject safe);
        Round2a.Tap(safe);
        Round2a.Ended(game, AbsDieGame.WIN, "ChoosePoisionousWine");
    }

    [Fact]
    public void PickingAPoisonedCupLoses()
    {
        var game = Start(out GameObject safe);
        // Taps the first cup that is not the safe one.
        Round2a.Tap(game.cups.First(c => c.gameObject != safe).gameObject);
        Round2a.Ended(game, AbsDieGame.LOSE, "ChoosePoisionousWine");
    }
}
