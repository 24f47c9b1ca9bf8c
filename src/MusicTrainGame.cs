/*
 * Runs a timed round in which the player swipes an earphone off in two steps while the scene's
 * animator plays at a configured speed. ResetGame sets the round length from the current animator
 * clip and shows only the full earphone. Swipe then moves the display from the full earphone to
 * one side (earPhoneLeft or earPhoneRight), and then to earPhoneDown. StepRoadSide and CarComing
 * are public entry points that end the round: StepRoadSide wins only if earPhoneDown is already
 * showing, and CarComing always loses.
 */
using zenveLix.Unity;
using UnityEngine;

public class MusicTrainGame : AbsDieGame
{
    public Transform soundButton;
    public Transform UpPos;
    public Transform DownPos;
    public Transform volGroup;
    public float SpeedUpRatio = 1f;
    public float delayTime = 0.4f;

    public Camera cam;
    public GameObject earPhone;
    public GameObject earPhoneLeft;
    public GameObject earPhoneRight;
    public GameObject earPhoneDown;
    Vector3 initEarPhonePos;

    //开始滑动多长距离后才判定赢
    public float earPhoneMoveHowFarToWin = 0.5f;

    protected override void InitOnce()
    {
        cam = Camera.main;
        // Subscribed once here; Swipe itself drops gestures when the round is not running.
        GesturesManager.Instance.OnHandleSwipe += Swipe;
        initEarPhonePos = earPhone.transform.localPosition;
    }

    protected override void ResetGame()
    {
        SpeedUpRatio = gameConfig.TouchRunSpeed;
        var position = soundButton.position;
        position.y = UpPos.position.y;
        soundButton.position = position;
        soundButton.parent.gameObject.SetActive(true);
        earPhone.SetActive(true);
        earPhoneLeft.SetActive(false);
        earPhoneRight.SetActive(false);
        earPhoneDown.SetActive(false);

        //计算一共能游多久
        var length = animator.GetCurrentAnimatorStateInfo(0).length;
        // Round length example: a 5 s clip with delayTime 0.4 and TouchRunSpeed 2 gives (5 - 0.4)
        // / 2 = 2.3 s of gameTime, which matches the sped-up animator.
        length -= delayTime;
        animator.speed = SpeedUpRatio;

        gameTime = length / SpeedUpRatio;
    }

    public void StepRoadSide()
    {
        // Restores normal animator speed. When earPhoneDown is not active, this call leaves the
        // result open.
        animator.speed = 1;
        if (earPhoneDown.activeSelf)
        {
            GameOver(true);
        }
    }

    public void CarComing()
    {
        GameOver(false);
    }

    void Swipe(Gesture gesture)
    {

        // Once earPhoneDown shows, further swipes are ignored, so the sequence of states never
        // goes backwards.
        if (status != GameStatus.Runing || earPhoneDown.activeSelf || gesture.StartSelection == null) return;


        if (gesture.StartSelection != earPhone && gesture.StartSelection != earPhoneLeft && gesture.StartSelection != earPhoneRight)
        {
            return;
        }

        var swipeGesture = (SwipeGesture)gesture;
        Debug.Log(gesture.StartSelection + "  " + swipeGesture.Direction);
        //距离测试
        var dis = (cam.ScreenToWorldPoint(swipeGesture.Move) - cam.ScreenToWorldPoint(Vector2.zero)).magnitude;
        Debug.Log("Moved " + dis);
        if (dis < earPhoneMoveHowFarToWin) return;

        var handled = false;
        // An upward swipe on the full earphone picks a side from where the gesture is: the right
        // half of the screen shows earPhoneLeft, and the left half shows earPhoneRight.
        if (swipeGesture.Direction == FingerGestures.SwipeDirection.Up && earPhone.activeSelf)
        {
            handled = true;
            if (gesture.Position.x > Screen.width / 2)
            {
                earPhoneLeft.SetActive(true);
            }
            else
            {
                earPhoneRight.SetActive(true);
            }
        }

        if (swipeGesture.Direction == FingerGestures.SwipeDirection.Left || swipeGesture.Direction == FingerGestures.SwipeDirection.UpperLeftDiagonal ||
            swipeGesture.Direction == FingerGestures.SwipeDirection.LowerLeftDiagonal)
        {
            // Side swipes act only on the full earphone, and they never switch to the other side
            // once one side is showing.
            if (earPhone.activeSelf && !earPhoneRight.activeSelf)
            {
                earPhoneLeft.SetActive(true);
                handled = true;
            }
        }
        else if (swipeGesture.Direction == FingerGestures.SwipeDirection.Right || swipeGesture.Direction == FingerGestures.SwipeDirection.LowerRightDiagonal ||
                 swipeGesture.Direction == FingerGestures.SwipeDirection.UpperRightDiagonal)
        {
            if (earPhone.activeSelf && !earPhoneLeft.activeSelf)
            {
                earPhoneRight.SetActive(true);
                handled = true;
            }
        }

        // Second step: with one side showing, any swipe that was not handled above and does not
        // point Down removes both sides and shows earPhoneDown.
        if (!handled && (earPhoneLeft.activeSelf || earPhoneRight.activeSelf))
        {
            if (swipeGesture.Direction != FingerGestures.SwipeDirection.Down)
            {
                earPhoneLeft.SetActive(false);
                earPhoneRight.SetActive(false);
                earPhoneDown.SetActive(true);
            }
        }
        // The full earphone shows only while none of the three later states is active, so at most
        // one of the four objects is visible.
        earPhone.SetActive(!earPhoneRight.activeSelf && !earPhoneLeft.activeSelf && !earPhoneDown.activeSelf);
    }
}
