/*
 * Runs an endless side-scrolling road in which a swipe moves the man between two heights while
 * road segments carrying coins and wells scroll past. ResetGame clones the road template into a
 * chain of segments placed end to end, with ten of them carrying a well at a randomly chosen
 * height. It then hides the templates and attaches AvoidHoleMan to the man. Each UpdateGame raises
 * the speed toward maxSpeed and moves the whole road group left. Any segment that has passed x =
 * -15 gets its coin and well re-rolled and is moved to the far end. InitOnce must run before
 * ResetGame, because it creates the lists and subscribes the gesture handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpeicalAvoidManholeCover : AbsDieGame, CoinsCollectInterface
{
    public GameObject roadGroup;
    public GameObject road;

    public float HitWellDistance = 0.3f;
    public GameObject well;
    public GameObject man;

    public GameObject coin;
    /// <summary>
    /// Only the world y of these two markers is read; they give the two possible well heights.
    /// </summary>
    public Transform UpWell;
    public Transform DownWell;

    /// <summary>
    /// Only the world y of these markers is read; a swipe snaps the man to one of them.
    /// </summary>
    public Transform UpMan;
    public Transform DownMan;

    /// <summary>
    /// Scroll speed in world units per second: it starts at minSpeed and rises by one per second of
    /// play, so going from 10 to 18 takes 8 seconds.
    /// </summary>
    public float minSpeed = 10f;
    public float maxSpeed = 18f;

    public bool debug; //是否调试模式

    private List<GameObject> roadList;
    private List<GameObject> wellList;
    private List<GameObject> coinList;

    /// <summary>
    /// First the number of well segments to build, then the slot index, in road lengths, where the
    /// next recycled segment goes; it grows by one per recycle.
    /// </summary>
    private int holeCount;

    /// <summary>
    /// Threshold out of 20 for putting a well at the lower height; it moves by 4 after each pick,
    /// so repeated picks of one height become less likely.
    /// </summary>
    private int rationIdx = 10;

    private  float runSpeed;

    /// <summary>
    /// World width of one road sprite, used as the spacing between consecutive segments.
    /// </summary>
    private float roadLength;


    /// <summary>
    /// Only in debug mode does the component initialise and reset itself on start.
    /// </summary>
    void Start()
    {
        if (debug)
        {
            InitOnce();
            ResetGame();
        }
    }


    protected override void InitOnce()
    {
        roadList = new List<GameObject>();
        wellList = new List<GameObject>();
        coinList = new List<GameObject>();
        TimeOverGameResult = true;
        GesturesManager.Instance.OnHandleSwipe += Swipe;
        GesturesManager.Instance.OnHandleDrag += Drag;
    }

    protected override void ResetGame()
    {
        // Templates are re-enabled so the clones made below start active; they are hidden again at
        // the end.
        well.SetActive(true);
        road.SetActive(true);


        // Coins and wells are children of the road clones, so destroying a road also removes its
        // children.
        foreach (var go in roadList)
        {
            Destroy(go);
        }

        foreach (var go in wellList)
        {
            Destroy(go);
        }

        roadList.Clear();
        wellList.Clear();
        // With the group back at zero, each segment's local x again equals its slot index times
        // roadLength.
        roadGroup.transform.position = Vector3.zero;
        holeCount = 10;
        roadLength = road.GetComponent<SpriteRenderer>().bounds.size.x;
        Debug.Log(roadLength);

        // Layout: two plain segments, then holeCount segments with a well, then two more plain
        // ones; with 10 wells this gives 14 segments at x = 0, L, ..., 13L.
        var startX = 0f;
        var roadGo = AddRoad(startX);

        startX = roadGo.transform.localPosition.x + roadLength;
        roadGo = AddRoad(startX);
        startX = roadGo.transform.localPosition.x + roadLength;

        for (int i = 0; i < holeCount; i++)
        {
            roadGo = AddRoad(startX);
            var wellGo = GameObject.Instantiate(well);
            wellGo.name = "Well";
            wellList.Add(wellGo);
            wellGo.transform.parent = roadGo.transform;
            // A roll below rationIdx picks the lower height and lowers the threshold; example:
            // from 10, a roll of 3 picks low and drops it to 6, so the next low pick needs a roll
            // under 6.
            var idx = Random.Range(0, 20);
            var y = UpWell.transform.position.y;
            if (idx < rationIdx)
            {
                y = DownWell.transform.position.y;
                rationIdx -= 4;
            }
            else
            {
                rationIdx += 4;
            }

            wellGo.transform.localPosition = new Vector3(well.transform.localPosition.x, y, -1);

            startX = roadGo.transform.localPosition.x + roadLength;
        }

        roadGo = AddRoad(startX);
        startX = roadGo.transform.localPosition.x + roadLength;
        roadGo = AddRoad(startX);
        // From here holeCount is the next free slot: with 14 segments, the first recycled one goes
        // to x = 14 * roadLength.
        holeCount = roadList.Count;

        runSpeed = minSpeed;
        // Effectively removes the time limit; UpdateGame sets it again every frame.
        gameTime = int.MaxValue;
        well.SetActive(false);
        road.SetActive(false);
        coin.SetActive(false);
        man.AddComponent<AvoidHoleMan>().Init(this);
    }

    /// <summary>
    /// Clones the road as a sibling of the template at local (startx, 0, 0), names it by its
    /// 1-based count in roadList, and gives it an active coin at local y -1.35 or -6.5 with equal
    /// chance; callers read the returned segment's x to place the next one.
    /// </summary>
    private GameObject AddRoad(float startx)
    {
        var roadGo = GameObject.Instantiate(road);
        roadList.Add(roadGo);
        roadGo.transform.parent = road.transform.parent;
        roadGo.transform.localPosition = new Vector3(startx, 0, 0);
        roadGo.name = "Road_" + roadList.Count;
        var coinGo = GameObject.Instantiate(coin);
        coinGo.SetActive(true);
        coinGo.name = "Coin";
        coinGo.transform.parent = roadGo.transform;
        var y = -1.35f;
        if (Random.Range(0, 2) == 1)
        {
            y = -6.5f;
        }

        coinGo.transform.localPosition = new Vector3(0, y, -1);
        return roadGo;
    }

    /// <summary>
    /// Only logs the screen length of a finished drag; the man's height is changed by Swipe.
    /// </summary>
    private void Drag(Gesture g)
    {
        if (status != GameStatus.Runing)
        {
            return;
        }

        var dragG = g as DragGesture;

        if (dragG.Phase == ContinuousGesturePhase.Ended)
        {
            //结束向量
            Debug.Log("Drag  " + (dragG.StartPosition - dragG.Position).magnitude);
        }
    }

    /// <summary>
    /// Any upward swipe, diagonals included, snaps the man to UpMan's height, and any downward one
    /// to DownMan's; a purely sideways swipe keeps his position but still plays the sound.
    /// </summary>
    private void Swipe(Gesture g)
    {
        if (status != GameStatus.Runing)
        {
            return;
        }

        var swipeG = g as SwipeGesture;
        Vector3 poi = man.transform.position;
        if (swipeG.Direction == FingerGestures.SwipeDirection.Up ||
            swipeG.Direction == FingerGestures.SwipeDirection.UpperLeftDiagonal ||
            swipeG.Direction == FingerGestures.SwipeDirection.UpperRightDiagonal)
        {
            poi.y = UpMan.transform.position.y;
        }
        else if (swipeG.Direction == FingerGestures.SwipeDirection.Down ||
                 swipeG.Direction == FingerGestures.SwipeDirection.LowerLeftDiagonal ||
                 swipeG.Direction == FingerGestures.SwipeDirection.LowerRightDiagonal)
        {
            poi.y = DownMan.transform.position.y;
        }

        man.transform.position = poi;
        zenveLix.Unity.SingletonScript<SoundManager>.Instance.PlayEffect("ui_prompt", false);
    }

    protected override void UpdateGame()
    {
        base.UpdateGame();
        if (status != GameStatus.Runing)
        {
            return;
        }

        // Re-set every frame so the countdown never runs out in this game.
        gameTime = int.MaxValue;
        runSpeed += Time.deltaTime;
        if (runSpeed>maxSpeed)
        {
            runSpeed = maxSpeed;
        }


        // A segment whose world x is below -15 is rebuilt and moved to the next free slot at the
        // end of the chain.
        foreach (var go in roadList)
        {
            if (go.transform.position.x < -15)
            {
                //随机添加金币
                var coin = go.transform.Find("Coin").gameObject;
                coin.SetActive(true);
                var y = -1.35f;
                if (Random.Range(0, 2) == 1)
                {
                    y = -6.5f;
                }

                coin.transform.localPosition = new Vector3(0, y, -1);
                // Only segments built with a well have a child named Well; its height is re-rolled
                // with the same biased rule used in ResetGame.
                var wellTf = go.transform.Find("Well");
                if (wellTf != null)
                {
                    var wellGo = wellTf.gameObject;
                    var idx = Random.Range(0, 20);
                    y = UpWell.transform.position.y;
                    if (idx < rationIdx)
                    {
                        y = DownWell.transform.position.y;
                        rationIdx -= 4;
                    }
                    else
                    {
                        rationIdx += 4;
                    }

                    wellGo.transform.localPosition = new Vector3(wellGo.transform.localPosition.x, y, -1);
                }

                // Example with 14 segments and a road length of 20: the first recycled segment
                // goes to local x 280, the next to 300.
                var v = go.transform.localPosition;
                v.x = roadLength * holeCount;
                go.transform.localPosition = v;
                holeCount++;
            }
        }

        // Only the parent moves; segments keep their local x, so the recycled slots stay
        // contiguous.
        roadGroup.transform.Translate(-runSpeed * Time.deltaTime, 0, 0);
    }


    //用于获得金币
    public void GotCoin(bool isCoin = true)
    {
        if (isCoin) //直接获得金币
        {
            Scores.Instance.GetLevelUpCoin();
        }
        else //存储一个金币等玩家重新开始游戏后再获得
        {
            Scores.Instance.StoreLevelUpCoin(1);
        }
    }
}
