/*
 * Runs a treadmill round. The man is pushed back toward leftPos every frame, and each tap gives
 * FasterTime seconds of forward running toward rightPos. Going past either end loses, with a
 * separate outcome for the far end, and lasting until the timer ends wins.
 */
using zenveLix.Unity;
using UnityEngine;

public class RunningMachineGame : AbsDieGame
{
    public float tapFasterSpeed = 10f;
    public float moveBackSpeed;
    public float initPositionPercent = 0.5f;
    public float animationSpeedUp = 3;
    public float FasterTime = 0.12f;

    public Animator manAnimator;

    public Transform leftPos;
    public Transform rightPos;

    Vector3 direction;
    public Transform manTransform;
    //点击后会跑的时间
    private float tapRunFasterTime;

    private float backSpeed;


    protected override void InitOnce()
    {
        GesturesManager.Instance.OnHandleTap += Tap;
        TimeOverGameResult = true;
        // This is the axis of motion; both forward and backward moves run along it.
        direction = (rightPos.position - leftPos.position).normalized;

        //适配
        float scale = (((float)Screen.width) / ((float)Screen.height));
        // Screens narrower than 9:16 shrink the whole game; at 1080×2340 (aspect 0.46) the scale
        // is about 0.82.
        if (scale < 0.5625f)
        {
            var ss = Vector3.one;
            ss *= (scale / 0.5625f);
            transform.localScale = ss;
            transform.localScale = ss;
        }
    }


    protected override void ResetGame()
    {
        manAnimator.Rebind();
        backSpeed = 0;
        moveBackSpeed = gameConfig.MoveBackSpeed;
        // With initPositionPercent at 0.5, this is the midpoint between the two ends' local
        // positions.
        manTransform.localPosition = (rightPos.localPosition + leftPos.localPosition) * initPositionPercent;
        ShowTutorial(TutorialType.Tap, Vector3.down);
    }

    void Tap(Gesture g)
    {
        // Taps during the first half second of the round are ignored.
        if (status != GameStatus.Runing || timer < 0.5f) return;
        HideTutorial();
        // A tap resets the boost time rather than adding to it.
        tapRunFasterTime = FasterTime;
    }

    void DelayResetTap()
    {
        manAnimator.SetBool("Taped", false);
    }

    protected override void GameOver(bool win)
    {
        base.GameOver(win);
    }

    protected override void UpdateGame()
    {
        base.UpdateGame();
        if (status != GameStatus.Runing) return;

        //点击加速行走
        if (tapRunFasterTime>0)
        {
            manAnimator.speed = animationSpeedUp;
            tapRunFasterTime -= Time.deltaTime;
            manTransform.transform.Translate(tapFasterSpeed * direction * Time.deltaTime);
        }
        else
        {
            manAnimator.speed = 1;
        }

        //后退
        backSpeed += Time.deltaTime * moveBackSpeed;
        if (backSpeed > moveBackSpeed) backSpeed = moveBackSpeed;
        manTransform.transform.Translate(backSpeed * 60 * -direction * Time.deltaTime);
        var pos = manTransform.position;
        //走到了起始端
        if (pos.x < leftPos.position.x) GameOver(false);
        //走到了末端
        if (pos.x > rightPos.position.x) GameOver(false,true,true,LOSE_2);
    }
}
