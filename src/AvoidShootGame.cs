/*
 * Launches a configured number of darts one at a time from random spawn points while the player
 * steers a board with a finger; each dart must land within the board's radius. ResetGame clones
 * the darts and starts CoreLoop, which activates the dart at index, replays its animator and waits
 * for its flight plus a gap before advancing. When a dart's animation ends, Dart forwards the call
 * to DartFlyOver, which reads the same index, pins the dart to the board and fails the round on a
 * miss. UpdateGame eases the board toward the finger, clamps it to a rectangle and turns both arms
 * toward it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using zW.Unity;
using System;

public class AvoidShootGame : AbsDieGame
{
    public Transform positions;
    public Transform letArm;
    public Transform rightArm;
    public Transform downLeft;
    public Transform upright;
    public GameObject dart;
    public Transform board;
    public List<GameObject> dartList;
    public List<Transform> targetList;
    /// <summary>
    /// Length in seconds of the dart's animator state. At animator speed s, one flight takes
    /// dartFlyTime / s.
    /// </summary>
    float dartFlyTime;
    int index;
    int dartNum = 5;
    public float dartSpeed = 1;
    public float timeGap = 1f;
    /// <summary>
    /// Half the board sprite's width. It is the hit radius and also the upward offset between the
    /// finger and the board.
    /// </summary>
    float R;
    Vector3 boardPos;
    Camera cam;
    protected override void InitOnce()
    {
        cam = Camera.main;
        GesturesManager.Instance.OnHandleFingerMove += this.FingerMove;
        TimeOverGameResult = true;
        dartList = new List<GameObject>();
        targetList = new List<Transform>();
        foreach (Transform pos in positions)
        {
            targetList.Add(pos);
        }
        dartFlyTime = dart.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
        R = board.GetComponent<SpriteRenderer>().size.x / 2;
    }
    protected override void ResetGame()
    {
        dartNum = (int)gameConfig.DoorNumber;
        dartSpeed = gameConfig.MoveBackSpeed ;
        dart.SetActive(true);
        foreach (var item in dartList)
        {
            Destroy(item);
        }
        dartList.Clear();
        for (int i = 0; i < dartNum; i++)
        {
            var newDart = Instantiate(dart);
            newDart.transform.parent = dart.transform.parent;
            newDart.SetActive(false);
            // Each clone gets a back reference so its animation callback can reach DartFlyOver.
            newDart.GetComponent<Dart>().Init(this);
            newDart.GetComponent<Animator>().speed = dartSpeed;
            dartList.Add(newDart);
        }
        // A leading gap, then for each dart its flight time plus a gap. For example, 5 darts, a
        // flight of 1 s, speed 2 and a gap of 1 give 1 + 5 * (0.5 + 1) = 8.5 s. Running out of
        // time counts as a win.
        gameTime = timeGap + dartNum * (dartFlyTime / dartSpeed + timeGap);
        Debug.Log(gameTime);
        dart.SetActive(false);
        index = 0;
        StartCoroutine(CoreLoop());
        dart.SetActive(false);
        boardPos = board.transform.position;
        // Starting the target at the board keeps the board still until the first finger move.
        targetPos = boardPos;
    }

    IEnumerator CoreLoop()
    {
        // Stops early once the round is no longer running. Because index advances only after the
        // wait, it names the dart in flight when DartFlyOver runs.
        while (index < dartList.Count && status == GameStatus.Runing)
        {
            var cur = dartList[index];
            cur.SetActive(true);
            cur.transform.position = targetList[UnityEngine.Random.Range(0, targetList.Count)].position;
            cur.GetComponent<Animator>().Rebind();
            yield return new WaitForSeconds(dartFlyTime / dartSpeed + timeGap);
            index++;
        }
    }

    public void DartFlyOver()
    {

        SoundManager.Instance.PlayEffect("dart_chi");
        // The distance is measured in 2D from the board's centre; anything farther than R is a
        // miss.
        Vector2 darPos = dartList[index].transform.position;
        Vector2 boardPos = board.position;
        dartList[index].transform.parent = board;
        animator.SetBool("Hit", true);
        if ((boardPos  - darPos).magnitude > R)
        {
            // The loss is reported in two steps: this call with extra arguments, then DelayLose
            // reports it again after one second and destroys every dart.
            GameOver(false, true, false, -1);
            StartCoroutine(DelayLose());
        }
    }
    IEnumerator DelayLose()
    {
        yield return new WaitForSeconds(1f);
        GameOver(false);
        foreach (var item in dartList)
        {
            Destroy(item);
        }
        dartList.Clear();
    }

    void OnHandleDrag(Gesture g)
    {
        if (status != GameStatus.Runing)
            return;
        Vector3 pos = cam.ScreenToWorldPoint(g.Position);
        pos.z = board.position.z;
        pos.y += R;
        board.position = Vector3.Lerp(board.position, pos, 0.9f);
    }
    Vector3 targetPos;
    void FingerMove(FingerEvent e)
    {
        if (status != GameStatus.Runing)
            return;
        // Only the target is stored here; UpdateGame moves the board each frame.
        targetPos = cam.ScreenToWorldPoint(e.Position);
        targetPos.z = board.position.z;
        targetPos.y += R;
    }
    protected override void UpdateGame()
    {
        base.UpdateGame();
        if (status != AbsDieGame.GameStatus.Runing)
            return;
        // Covers 90% of the remaining distance each frame, so the board trails the finger only
        // slightly.
        Vector3 targetPosTmp = Vector3.Lerp(board.position, targetPos, 0.9f);
        // downLeft and upright mark the lower-left and upper-right corners of the allowed area.
        if (targetPosTmp.x < downLeft.position.x)
        {
            targetPosTmp.x = downLeft.position.x;
        }
        if (targetPosTmp.y < downLeft.position.y)
        {
            targetPosTmp.y = downLeft.position.y;
        }
        if (targetPosTmp.x > upright.position.x)
        {
            targetPosTmp.x = upright.position.x;
        }
        if (targetPosTmp.y > upright.position.y)
        {
            targetPosTmp.y = upright.position.y;
        }
        board.position = targetPosTmp;

        var dir = (Vector2)(board.position - letArm.position);
        // Vector2.Angle returns 0..180 degrees from straight up with no sign. For targets to the
        // right it becomes 360 - angle so the arm turns clockwise; a target straight to the right
        // gives 90, which becomes 270.
        float angle = Vector2.Angle(Vector2.up, dir);
        if (dir.x > 0)
        {
            angle =  360 - angle;
        }
        var curRot = letArm.eulerAngles;
        curRot.z = angle;
        letArm.eulerAngles = curRot;

        dir = (Vector2)(board.position - rightArm.position);
        angle = Vector2.Angle(Vector2.up, dir);
        if (dir.x > 0)
        {
            angle = 360 - angle;
        }
        curRot = rightArm.eulerAngles;
        curRot.z = angle;
        rightArm.eulerAngles = curRot;
    }

    /// <summary>
    /// Clears the Hit flag that DartFlyOver sets on the animator.
    /// </summary>
    public void ScareOver()
    {
        animator.SetBool("Hit", false);
    }
}
