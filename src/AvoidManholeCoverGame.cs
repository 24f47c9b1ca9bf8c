/*
 * Lays out a horizontal strip of road tiles, some with a manhole in an upper or lower lane, and
 * scrolls the strip left while the player swipes the runner between lanes. ResetGame destroys the
 * previous clones and lays two plain tiles, one tile per hole, then two more plain tiles. It also
 * sets the round time so the strip scrolls all but one tile width. UpdateGame moves the strip and
 * ends the round as a loss when the runner is close to a manhole that is still ahead of it.
 * Running out of time counts as a win.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using zW.Unity;

public class AvoidManholeCoverGame : AbsDieGame
{
    public GameObject roadGroup;
    public GameObject road;
    public GameObject well;
    public GameObject man;
    public Transform UpWell;
    public Transform DownWell;
    public Transform UpMan;
    public Transform DownMan;
    List<GameObject> roadList;
    List<GameObject> wellList;
    int holeCount;
    /// <summary>
    /// Lane bias. A roll in 0..19 below this value puts the manhole in the lower lane. Each lower
    /// pick lowers it by 4 and each upper pick raises it by 4, so repeated picks of one lane grow
    /// less likely. ResetGame does not restore it.
    /// </summary>
    int rationIdx = 10;
    float runSpeed;
    public float HitWellDistance = 0.3f;
    /// <summary>
    /// The lists are created and the gesture handlers subscribed once for the life of the object.
    /// </summary>
    protected override void InitOnce()
    {
        roadList = new List<GameObject>();
        wellList = new List<GameObject>();
        TimeOverGameResult = true;
        GesturesManager.Instance.OnHandleSwipe += Swipe;
        GesturesManager.Instance.OnHandleDrag += Drag;
    }
    protected override void ResetGame()
    {
        // The templates are switched on so their clones start active; they are switched off again
        // at the end of the reset.
        well.SetActive(true);
        road.SetActive(true);
        foreach (var item in roadList)
        {
            Destroy(item);
        }
        foreach (var item in wellList)
        {
            Destroy(item);
        }
        roadList.Clear();
        wellList.Clear();
        roadGroup.transform.position = Vector3.zero;
        holeCount = (int)gameConfig.DoorNumber;
        // Tile width in world units sets both the tile spacing and the round length.
        var baseWidth = road.GetComponent<SpriteRenderer>().bounds.size.x;
        Debug.Log(baseWidth);
        var x = 0f;
        var go = AddRoad(x);
        x = go.transform.localPosition.x + baseWidth;
        go = AddRoad(x);
        x = go.transform.localPosition.x + baseWidth;
        // For example, DoorNumber 3 gives 2 plain tiles, 3 tiles with holes and 2 more plain
        // tiles, 7 tiles in all.
        for (int i = 0; i < holeCount; i++)
        {
            var r = AddRoad(x);
            var wellGo = Instantiate(well);
            wellList.Add(wellGo);
            wellGo.transform.parent = r.transform;
            var wellRandRn = UnityEngine.Random.Range(0, 20);
            var wellY = UpWell.transform.position.y;
            if (wellRandRn < rationIdx)
            {
                wellY = DownWell.transform.position.y;
                rationIdx -= 4;
            } else {
                rationIdx += 4;
            }
            // Keeps the template's local x and uses the lane marker's world y directly as the
            // local y under the tile.
            wellGo.transform.localPosition = new Vector3(well.transform.localPosition.x, wellY, -1);
            x = r.transform.localPosition.x + baseWidth;
        }
        go = AddRoad(x);
        x = go.transform.localPosition.x + baseWidth;
        go = AddRoad(x);
        runSpeed = gameConfig.TouchRunSpeed;
        // With 7 tiles of width 2 and speed 4, gameTime = 2 * 6 / 4 = 3 seconds.
        gameTime = baseWidth * (roadList.Count - 1) / runSpeed;
        well.SetActive(false);
        road.SetActive(false); // never show
        this.ShowTutorial(AbsDieGame.TutorialType.Slide, Vector3.zero); 
    }
    private GameObject AddRoad(float startx)
    {
        // Clones sit under the template's parent at local x startx and are named in creation order
        // from 1.
        GameObject newRoad = GameObject.Instantiate(road);
        roadList.Add(newRoad);
        newRoad.transform.parent = road.transform.parent;
        newRoad.transform.localPosition = new Vector3(startx, 0, 0);
        newRoad.name = "Road_" + roadList.Count;
        return newRoad;
    }

    void Drag(Gesture g) { // use to  calc how hard user swipe,  not use now.
        if (status != AbsDieGame.GameStatus.Runing)
            return;
        var dg = (DragGesture)g;
        if (dg.Phase == ContinuousGesturePhase.Ended) {
            Debug.Log("Drag  "+ (dg.StartPosition - dg.Position).magnitude);
        }
    }
    void Swipe(Gesture g)
    {
        if (status != AbsDieGame.GameStatus.Runing)
            return;
        var s = (SwipeGesture)g;
        HideTutorial();
        // Only y changes. Diagonal swipes count as up or down. Left and right swipes leave the
        // runner in place but still play the sound.
        Vector3 target = man.transform.position;
        if (s.Direction == FingerGestures.SwipeDirection.Up
                   || s.Direction == FingerGestures.SwipeDirection.UpperLeftDiagonal
                   || s.Direction == FingerGestures.SwipeDirection.UpperRightDiagonal)
        {
            target.y = UpMan.transform.position.y;
        } else if (s.Direction == FingerGestures.SwipeDirection.Down
                  || s.Direction == FingerGestures.SwipeDirection.LowerLeftDiagonal
                  || s.Direction == FingerGestures.SwipeDirection.LowerRightDiagonal)
        {
            target.y = DownMan.transform.position.y;
        }
        man.transform.position = target;
        SoundManager.Instance.PlayEffect("ui_prompt");
    }
    protected override void UpdateGame()
    {
        base.UpdateGame();
        if (status != AbsDieGame.GameStatus.Runing)
            return;
        // The strip moves left by runSpeed world units per second while the runner stays in place.
        roadGroup.transform.Translate(-runSpeed * Time.deltaTime, 0, 0);
        Vector2 playerPos = man.transform.position;
        for (int i = 0; i < wellList.Count; i++)
        {
            var holePos = (Vector2)wellList[i].transform.position;
            // A hit needs the runner to be close and the manhole's x to be greater than the
            // runner's, so a manhole already passed cannot end the round. The loop stops at the
            // first hit.
            if ((playerPos - holePos).magnitude < HitWellDistance && playerPos.x < holePos.x)
            {
                GameOver(false);
                Debug.Log(holePos + "  " + wellList[i].name + "  " +wellList[i].transform.parent.name);
                break;
            }
        }
    }
}
