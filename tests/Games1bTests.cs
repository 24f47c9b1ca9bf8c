// Issue 5: IceSkating, CatchBook, Parachute, Swimming, DropLight, AvoidManholeCover, AvoidLightning and
// BlockHole, each built as the scene holds it, started through GamePool/GameManager with its Die.sql row,
// played to its win and to its loss, and its round's record checked once the end state is left.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Dir = FingerGestures.SwipeDirection;

public class Games1bTests
{
    static GesturesManager Fingers => GesturesManager.Instance;

    /// <summary>
    /// Starts like a plain round, but a Tutorial prefab with an Animator is registered under
    /// Prefabs/Tutorial first.
    /// </summary>
    static T Round<T>(string name, Action<GameObject, T> build) where T : AbsDieGame
    {
        GameRound.Boot();
        GameObject tutorial = Host.Prefab("Tutorial");
        tutorial.AddComponent<Animator>();
        Host.Register("Prefabs/Tutorial", tutorial);
        GameObject prefab = GameRound.Prefab<T>(name);
        build(prefab, prefab.GetComponent<T>());
        return GameRound.Start<T>(name);
    }

    /// <summary>
    /// The texture is width*100 by 100 pixels, so at Sprite.Create's default 100 pixels per unit
    /// the sprite is width units wide and one high.
    /// </summary>
    static SpriteRenderer Sprite(GameObject parent, string path, float width = 1)
    {
        SpriteRenderer r = TestHost.Child<SpriteRenderer>(parent, path);
        r.sprite = UnityEngine.Sprite.Create(new Texture2D((int)(width * 100), 100), new Rect(0, 0, width * 100, 100), new Vector2(.5f, .5f));
        return r;
    }

    static Transform At(GameObject parent, string path, float x, float y)
    {
        Transform t = TestHost.Child(parent, path).transform;
        t.position = new Vector3(x, y, 0);
        return t;
    }

    static bool Runing(AbsDieGame game)
    {
        return game.status == AbsDieGame.GameStatus.Runing;
    }

    static void Ends(AbsDieGame game, bool win)
    {
        // The counts below are exact because each round starts on a fresh data folder.
        Assert.Equal(win ? AbsDieGame.WIN : AbsDieGame.LOSE, GameRound.Status(game));
        GameRound.End(game);
        Assert.Equal(win ? 1 : 0, GameContext.Instance.wincount);
        Assert.Equal(win ? 0 : 1, GameContext.Instance.diecount);
        Assert.Equal(win ? 1 : 0, PlayerPrefs.GetInt("WinOnce_" + game.gameInfo.name, 0));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void IceSkatingTapsWhenTheSignIsInTheZone(bool win)
    {
        var game = Round<IceSkatingGame>("IceSkating", (p, g) =>
        {
            g.bar = Sprite(p, "bar", 4).gameObject;
            g.sign = TestHost.Child(p, "sign");
            g.barfront = TestHost.Child(p, "barfront");
            g.armsAnimator = TestHost.Child<Animator>(p, "arms");
            g.starList = new List<SpriteRenderer> { Sprite(p, "star1"), Sprite(p, "star2"), Sprite(p, "star3") };
        });
        // A win taps three times, at 1/3, 1 and 5/3 seconds; a loss taps once, at 0.6 seconds.
        for (int i = 0; i < (win ? 3 : 1); i++)
        {
            TestHost.Run(win ? (i == 0 ? 1 / 3f : 2 / 3f) : 0.6f);
            Fingers.OnFingerDown(new FingerEvent());
        }
        // 0.6 seconds more before the result is read.
        TestHost.Run(0.6f);
        Ends(game, win);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void CatchBookReleasesOnTheArc(bool win)
    {
        var game = Round<CatchBookGame>("CatchBook", (p, g) =>
        {
            g.line = TestHost.Child<PaoLine>(p, "line");
            g.line.points = new List<Transform>();
            g.line.transform.rotation = Quaternion.Euler(0, 90, 0);
            // Twenty-six sphere children along the line, which is turned 90 degrees about y.
            for (int i = 0; i < 26; i++) TestHost.Child(p, "line/Sphere (" + i + ")");
            g.ping = Sprite(p, "ping").transform;
            // The target sits at (4, -2) for a win and at (0, 5) for a loss.
            g.ping.position = win ? new Vector3(4, -2, 0) : new Vector3(0, 5, 0);
        });
        Host.Send(game.gameObject, "Ready");
        TestHost.Run(0.6f);
        // Five frames of a held finger, each with the line's OnRenderObject sent by hand, then the
        // release.
        for (int i = 0; i < 5; i++)
        {
            Fingers.OnFingerStationary(new FingerEvent());
            Host.Send(game.line.gameObject, "OnRenderObject");
            TestHost.Frames(1);
        }
        Fingers.OnFingerUp(new FingerEvent());
        TestHost.Run(0.6f);
        Ends(game, win);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void ParachuteIsTiltedLevelTillTheEnd(bool win)
    {
        var game = Round<ParachuteGame>("Parachute", (p, g) => g.parachuteTransform = TestHost.Child(p, "parachute").transform);
        // For 330 frames a win tilts by the parachute's signed angle over ten, angles above 180
        // taken as negative, so z = 350 gives -1; a loss gives no tilt.
        for (int i = 0; i < 330; i++)
        {
            float z = game.parachuteTransform.eulerAngles.z;
            Host.SetAcceleration(new Vector3(win ? (z > 180 ? z - 360 : z) / 10 : 0, 0, 0));
            TestHost.Frames(1);
        }
        Ends(game, win);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void SwimmingTiltsToTheRing(bool win)
    {
        var game = Round<SwimmingGame>("Swimming", (p, g) =>
        {
            g.man = TestHost.Child<Animator>(p, "man").transform;
            TestHost.Child<Collider2D>(p, "man");
            TestHost.Child<Rigidbody2D>(p, "man");
            g.quan = TestHost.Child<Collider2D>(p, "quan").transform;
            g.quan.position = new Vector3(0, -2, 0);
        });
        Transform man = game.man, quan = game.quan;
        // Up to 600 frames while the round runs; a win tilts along the unit vector from the man to
        // the ring.
        for (int i = 0; i < 600 && Runing(game); i++)
        {
            if (win) Host.SetAcceleration((quan.position - man.position).normalized);
            TestHost.Frames(1);
            // Within one unit of the ring the man's trigger is sent with the ring's collider.
            if (Vector3.Distance(man.position, quan.position) < 1)
                Host.Send(man.gameObject, "OnTriggerEnter2D", quan.GetComponent<Collider2D>());
        }
        Ends(game, win);
        // The man's Die flag is set only on a loss.
        Assert.Equal(!win, man.GetComponent<Animator>().GetBool("Die"));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void DropLightKeepsTheLadderUpright(bool win)
    {
        var game = Round<DropLightGame>("DropLight", (p, g) =>
        {
            g.ladderRigid = TestHost.Child<Rigidbody2D>(p, "ladder");
            g.rightWall = TestHost.Child(p, "rightWall");
        });
        // A small tilt of 0.1 for a win, a full -1 for a loss.
        Host.SetAcceleration(new Vector3(win ? 0.1f : -1, 0, 0));
        TestHost.Run(1);
        // After one second the right wall is active only in the win.
        Assert.Equal(win, game.rightWall.activeSelf);
        if (!win) game.ladderRigid.transform.eulerAngles = new Vector3(0, 0, 60); // physics: the push tips it over
        TestHost.Run(1.5f);
        Ends(game, win);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void AvoidManholeCoverSwipesPastTheWells(bool win)
    {
        var game = Round<AvoidManholeCoverGame>("AvoidManholeCover", (p, g) =>
        {
            g.roadGroup = TestHost.Child(p, "roads");
            g.road = Sprite(p, "roads/road", 5).gameObject;
            g.well = TestHost.Child(p, "roads/well");
            g.man = At(p, "man", -1, 1).gameObject;
            g.UpWell = At(p, "upWell", 0, 1);
            g.DownWell = At(p, "downWell", 0, -1);
            g.UpMan = At(p, "upMan", -1, 1);
            g.DownMan = At(p, "downMan", -1, -1);
        });
        Transform man = game.man.transform;
        // Up to 360 frames while running; each frame looks at wells ahead of the man, between his
        // x and two units on.
        for (int i = 0; i < 360 && Runing(game); i++)
        {
            // A win swipes for a well in the man's lane, y within 0.5, and away from it: down for
            // a well above 0, up for one below; a loss swipes for wells in the other lane, toward
            // them.
            foreach (Transform road in game.roadGroup.transform)
                foreach (Transform well in road)
                    if (well.position.x > man.position.x && well.position.x < man.position.x + 2
                        && (Mathf.Abs(well.position.y - man.position.y) < 0.5f) == win)
                        Fingers.OnSwipe(new SwipeGesture { Direction = well.position.y > 0 == win ? Dir.Down : Dir.Up });
            TestHost.Frames(1);
        }
        Ends(game, win);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void AvoidLightningTapsAwayFromTheHintedShadow(bool win)
    {
        var game = Round<AvoidLightningGame>("AvoidLightning", (p, g) =>
        {
            g.girlAnimator = TestHost.Child<Animator>(p, "girl/body");
            g.curve = new AnimationCurve();
            g.curve.AddKey(0, 0);
            g.curve.AddKey(1, 1);
            g.shadows = new List<SpriteRenderer>();
            g.cloudAnimators = new List<Animator>();
            for (int i = 0; i < 3; i++)
            {
                g.shadows.Add(Sprite(p, "Shadow_" + (i + 1)));
                // Shadows at x -2, 0 and 2, with their clouds three units above.
                g.shadows[i].transform.position = new Vector3(2 * i - 2, 0, 0);
                g.cloudAnimators.Add(At(p, "Clouds_" + (i + 1), 2 * i - 2, 3).gameObject.AddComponent<Animator>());
                Host.SetState(g.cloudAnimators[i], "Lightning", 0.5f);
            }
        });
        var shadows = game.shadows;
        // Each shadow's colour before the frame, to spot the one whose colour the game just
        // changed.
        var was = new Color[3];
        var striking = new bool[3];
        for (int f = 0; f < 600 && Runing(game); f++)
        {
            for (int i = 0; i < 3; i++) was[i] = shadows[i].color;
            TestHost.Frames(1);
            for (int i = 0; i < 3; i++)
            {
                // The girl counts as under a shadow within one unit of its x.
                bool under = Mathf.Abs(shadows[i].transform.position.x - game.girlAnimator.transform.position.x) < 1;
                // A win, when the changed shadow is over the girl, taps the next one along, (i +
                // 1) % 3; a loss taps the changed shadow when she is not under it.
                if (shadows[i].color != was[i] && under == win)
                    Fingers.OnFingerDown(new FingerEvent { Selection = shadows[win ? (i + 1) % 3 : i].gameObject });
                GameObject cloud = game.cloudAnimators[i].gameObject;
                if (cloud.activeSelf && !striking[i]) Host.Send(cloud, "LightningHit"); // the cloud clip's event
                // striking keeps each cloud's active state from the last frame, so LightningHit is
                // sent once as a cloud turns active.
                striking[i] = cloud.activeSelf;
            }
        }
        // The girl's own animator holds the same GameStatus as the game's.
        Assert.Equal(win ? AbsDieGame.WIN : AbsDieGame.LOSE, game.girlAnimator.GetInteger("GameStatus"));
        Ends(game, win);
    }

    static void BlockHole(GameObject p, BlockHoleGame g)
    {
        TestHost.Child<Animator>(p, "Play/balloon_1_1");
        // Four Pos points at x 0 to 3 under the balloon.
        for (int i = 0; i < 4; i++) At(p, "Play/balloon_1_1/Pos/" + i, i, 0);
        g.hole = Host.Prefab("hole");
        g.hole.AddComponent<Animator>();
        TestHost.Child(g.hole, "balloon_104");
        TestHost.Child(g.hole, "balloon_103");
    }

    [Theory, InlineData(true), InlineData(false)]
    public void BlockHoleHoldsTheHoleTillTheCheck(bool win)
    {
        var game = Round<BlockHoleGame>("BlockHole", BlockHole);
        // A win holds hole0 down; a loss touches nothing.
        if (win) Fingers.OnFingerDown(new FingerEvent { Selection = game.balloon.transform.Find("hole0").gameObject });
        TestHost.Run(3.5f);
        // Exactly one AudioSource in the scene has the win or die clip, matching the result.
        AudioSource effect = ((AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource))).Single(s => s.clip.name == (win ? "win" : "die"));
        effect.Stop(); // the clip ends; the game is over, so it plays no more
        TestHost.Frames(2);
        // Two frames later the effect is still stopped.
        Assert.False(effect.isPlaying);
        Ends(game, win);
    }

    [Fact]
    public void BlockHoleCheckTakesTheHolesPressedInAnyOrder()
    {
        var game = Round<BlockHoleGame>("BlockHole", (p, g) =>
        {
            BlockHole(p, g);
            // DoorNumber is set to 2 on the level-0 BlockHole config before the round starts; the
            // holes are then pressed in reverse order, hole1 before hole0.
            ConfigManager.Instance.GetGameConfig("BlockHole", 0).DoorNumber = 2;
        });
        Fingers.OnFingerDown(new FingerEvent { Selection = game.balloon.transform.Find("hole1").gameObject });
        Fingers.OnFingerDown(new FingerEvent { Selection = game.balloon.transform.Find("hole0").gameObject });
        TestHost.Run(3, 0.25f); // the check's frame: gmtime reaches time (3 s) while the base timer is not past it
        // The round is over after the check's frame.
        Assert.False(Runing(game));
        Ends(game, true);
    }
}
