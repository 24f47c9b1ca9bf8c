/*
 * Three-lane dodge game: the girl stands on one of three shadows, each scaled per lane, and moves
 * between them by tapping a shadow; Swipe maps swipe directions to neighbouring lanes.
 * CloudLightning picks a lane, darkens its shadow as a warning and then plays that cloud's strike
 * animation. LightingHit ends the round as a loss when the girl is under the striking cloud.
 * Surviving until the timer ends is a win, since InitOnce sets TimeOverGameResult true. ResetGame
 * derives the round length from the strike count and timings, overriding the config time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using zenveLix.Excel;
using Object = UnityEngine.Object;

public class AvoidLightningGame : AbsDieGame
{
    public Animator girlAnimator;
    public List<Animator> cloudAnimators;
    public List<SpriteRenderer> shadows;

    private int LightingCount = 5;
    public float MoveTime = 0.5f;
    public float ReadyTime = 1f;
    public float HitDistanceThreshold = 0.2f;
    public float TimeGap = 0.5f;
    public float ShadowHintTime = 1f;
    public AnimationCurve curve;

    /// <summary>
    /// Per-lane scale factors, indexed by lane 0 to 2; the shadows and the girl use the same factor
    /// for a lane.
    /// </summary>
    private float[] scaleArray = {1f,0.9f,0.8f};

    protected override void InitOnce()
    {
        foreach (Animator ani in cloudAnimators)
        {
            ani.gameObject.AddComponent<Cloud>().Init(this);
        }

        GesturesManager.Instance.OnHandleFingerDown += FingerDown;
        TimeOverGameResult = true;
        for (int i = 0; i < shadows.Count; i++)
        {
            shadows[i].transform.localScale *= scaleArray[i];
        }
    }

    bool moving;
    int currentPos;
    protected override void ResetGame()
    {
        moving = false;
        currentPos = Random.Range(0, 3);
        girlAnimator.transform.parent.position = shadows[currentPos].transform.position;
        girlAnimator.transform.parent.localScale = Vector3.one*scaleArray[currentPos];
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }
        if (cloudCoroutine != null)
        {
            StopCoroutine(cloudCoroutine);
        }
        cloudCoroutine = StartCoroutine(CloudLightning());
        girlAnimator.Rebind();
        foreach (Animator ani in cloudAnimators)
        {
            ani.gameObject.SetActive(true);
            ani.Rebind();
        }

        LightingCount =(int) gameConfig.DoorNumber;
        TimeGap = gameConfig.MoveBackSpeed;
        // The clouds were activated and rebound above only so this can read the strike clip
        // length; they are hidden again below until CloudLightning shows them.
        float thunderTime = cloudAnimators[0].GetCurrentAnimatorStateInfo(0).length;
        Debug.Log("FFFF" + thunderTime);
        // Example: ReadyTime 1, five strikes, ShadowHintTime 1, a 0.8 s clip and TimeGap 0.5 give
        // 1 + 5 × 2.3 + 1 = 13.5 seconds.
        gameTime = ReadyTime + LightingCount*(ShadowHintTime + thunderTime + TimeGap)+ReadyTime;
        Debug.Log(" game time "+gameTime);
        foreach (Animator ani in cloudAnimators)
        {
            ani.gameObject.SetActive(false);
        }
    }

    void Swipe(Gesture gesture)
    {
		var swipe = gesture as SwipeGesture;
        if (status != GameStatus.Runing)
        {
            return;
        }
        int moveNext = 0;
        switch (currentPos)
        {
            case 0:
                if (swipe.Direction == FingerGestures.SwipeDirection.Up || swipe.Direction == FingerGestures.SwipeDirection.UpperLeftDiagonal)
                {
                    moveNext = 1;
                }
                break;
            case 1:
                if (swipe.Direction == FingerGestures.SwipeDirection.Up || swipe.Direction == FingerGestures.SwipeDirection.UpperRightDiagonal)
                {
                    moveNext = 1;
                }
                else if (swipe.Direction == FingerGestures.SwipeDirection.Down || swipe.Direction == FingerGestures.SwipeDirection.LowerRightDiagonal)
                {
                    moveNext = -1;
                }
                break;
            case 2:
                if (swipe.Direction == FingerGestures.SwipeDirection.Down || swipe.Direction == FingerGestures.SwipeDirection.LowerLeftDiagonal)
                {
                    moveNext = -1;
                }
                break;
        }
        if (moveNext!=0 && !moving)
        {
            // Adding 3 keeps the sum positive before the modulo; from lane 2 with moveNext -1 the
            // target is 4 % 3 = 1.
            int target = (currentPos + moveNext+3) % 3;
            moveCoroutine = StartCoroutine(MoveNextPos(target));
        }
    }

    void FingerDown(FingerEvent gesture)
    {
        if (status != GameStatus.Runing)
        {
            return;
        }
        if (gesture.Selection == null)
            return;
        if (!gesture.Selection.name.Contains("Shadow_"))
            return;
        if (moving)
            return;
        // Shadow names are read as Shadow_ plus a digit; the eighth character minus 49, the code
        // of '1', maps Shadow_1 to lane 0 and Shadow_3 to lane 2.
        int pos = gesture.Selection.name.ToCharArray()[7] - 49;
        if (pos == currentPos)
            return;
        moveCoroutine = StartCoroutine(MoveNextPos(pos));
    }

    IEnumerator MoveNextPos(int nextPos)
    {
        moving = true;
        // The lane changes at the start of the move, so new strikes aim at the destination lane
        // while taps are ignored until moving clears.
        currentPos = nextPos;
        Vector3 nowPos = girlAnimator.transform.parent.position;
        Vector3 nowScale = girlAnimator.transform.parent.localScale;
        Vector3 distance = shadows[nextPos].transform.position-nowPos;
        Vector3 disScale = Vector3.one*scaleArray[currentPos] - nowScale;
        float time = MoveTime;
        while (time > 0f)
        {
            time -= Time.deltaTime;
            // Linear progress clamped to 1; with MoveTime 0.5 and 0.2 s elapsed, percent is 0.4.
            float percent = 1f - time / MoveTime;
            if (percent > 1f)
                percent = 1f;
            girlAnimator.transform.parent.position = nowPos + percent*distance;
            girlAnimator.transform.parent.localScale = nowScale+ percent*disScale;
            yield return null;
        }
        moving = false;
    }

    Coroutine moveCoroutine;
    Coroutine cloudCoroutine;
    internal void LightingHit(string name)
    {
        int pos = name.ToCharArray()[7] - 49;
        // The hit test compares only x positions, so the girl is caught mid-move if she is
        // horizontally within HitDistanceThreshold of the cloud.
        if (Mathf.Abs(cloudAnimators[pos].transform.position.x - girlAnimator.transform.position.x) < HitDistanceThreshold)
        {
            GameOver(false);
            girlAnimator.SetInteger("GameStatus", LOSE);
        }
    }

    IEnumerator CloudLightning()
    {
        int count = 0;
        yield return new WaitForSeconds(ReadyTime);
        while (status == GameStatus.Runing)
        {
            int index = currentPos;
            // Range(0, 3) returns 0, 1 or 2, so two times in three the strike targets the girl's
            // current lane; otherwise it hits a random lane, which may be the same one.
            if (Random.Range(0, 3) > 1)
            {
                index = Random.Range(0, 3);
            }
            float timer = 0;
            Color c = Color.white;
            while (timer < ShadowHintTime)
            {
                timer += Time.deltaTime;
                float p = timer/ShadowHintTime;
                c = Color.Lerp(Color.white, Color.gray, curve.Evaluate(p));
                shadows[index].color = c;
                yield return null;
            }
            Animator ani = cloudAnimators[index];
            ani.gameObject.SetActive(true);
            ani.Rebind();

            count++;
            // One frame is waited after Rebind so the state info reports the strike clip's length.
            yield return null;
            float duration = ani.GetCurrentAnimatorStateInfo(0).length;
            yield return new WaitForSeconds(duration);
            ani.gameObject.SetActive(false);
            yield return new WaitForSeconds(TimeGap);
            // Strikes stop after LightingCount, or when the last clip's length exceeds the time
            // left on the round timer.
            if (duration > gameTime - this.timer || count >= LightingCount)
            {
                yield break;
            }
        }
    }
    protected override void GameOver(bool win, bool setStatus = true, bool playAnimation = true, int otherOverAnimation = -1)
    {
        base.GameOver(win, setStatus, playAnimation, otherOverAnimation);
        if (win)
        {
            // The girl's own animator gets the win pose here; a loss sets it in LightingHit.
            girlAnimator.SetInteger("GameStatus", WIN);
        }
    }
}
