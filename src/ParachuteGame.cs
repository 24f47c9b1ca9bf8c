/*
 * Runs a tilt-balance round. A disturbance that flips direction at fixed intervals spins the
 * parachute about its z axis, and the player counters it by tilting the device. Leaning past
 * failedAngle for longer than failedTime loses, and surviving until the timer ends wins.
 */
using UnityEngine;
using zenveLix.Unity;

public class ParachuteGame : AbsDieGame
{
    public Transform parachuteTransform;

    float acSpeed;//加速度
    float systemSpeed;//系统速度
    float failedTime;
    float failedAngle = 30f;
    float waitTime;
    float dangerTime;
    float passTime;
    float aSpeed;
    float speed;
    float maxRotation = 45;

    protected override void InitOnce()
    {
        // Time running out counts as a win.
        this.TimeOverGameResult = true;
    }

    protected override void ResetGame()
    {
        ShowTutorial(TutorialType.Shake, Vector3.down);
        failedTime = 1.5f;
        waitTime = 4f;
        systemSpeed = 15f;
        acSpeed = 30f;
        dangerTime = 0;
        // passTime starts at 3 of the 4 s waitTime, so the first push comes after about 1 s.
        passTime = 3;
        speed = 0;
        // The initial sign is random. It is flipped before each push, so successive pushes
        // alternate between +15 and -15 deg/s.
        aSpeed = ((Random.Range(0, 2) == 0 ? 1 : -1)) * systemSpeed;
        parachuteTransform.eulerAngles = Vector3.zero;
    }

    protected override void UpdateGame()
    {
        base.UpdateGame();

        if (status != GameStatus.Runing) return;

        var t = Time.deltaTime;
        passTime += t;
        if (passTime > waitTime)
        {
            passTime = passTime - waitTime;
            aSpeed *= -1;
            speed += aSpeed;
        }


        var acceleration = Input.acceleration;

        //帮助小部分玩家
        if (Mathf.Abs(acceleration.x) > 0.3f)
        {
            HideTutorial();
        }

        // Device tilt accelerates rotation against its own sign: an acceleration.x of 0.5 gives
        // -15 deg/s².
        var gSpeed = (-acceleration.x * acSpeed);
        speed += gSpeed * t;
        var deltaSpeed = speed * t;
        parachuteTransform.Rotate(Vector3.forward, deltaSpeed);
        var euler = parachuteTransform.eulerAngles;

        var z = parachuteTransform.eulerAngles.z;
        // Folds the 0–360 euler angle into distance from upright, so 350 becomes 10.
        if (z > 180) z = 360 - parachuteTransform.eulerAngles.z;
        Debug.Log(z + "  " + failedAngle);
        // Only continuous time beyond failedAngle counts; coming back inside the limit resets
        // dangerTime.
        if (z > failedAngle)
        {
            dangerTime += t;
            if (dangerTime > failedTime)
            {
                GameOver(false);
                return;
            }
        }
        else
        {
            dangerTime = 0;
        }
        // Clamps the lean to ±maxRotation (44.9 or 315 degrees) and stops the spin. The loss timer
        // therefore runs only in the 30–45 degree band.
        if (euler.z > maxRotation && euler.z < 180)
        {
            euler.z = maxRotation - 0.1f;
            parachuteTransform.eulerAngles = euler;
            speed = 0;
        }
        else if (euler.z > 180 && euler.z < 360 - maxRotation)
        {
            euler.z = 360 - maxRotation;
            parachuteTransform.eulerAngles = euler;
            speed = 0;
        }
    }
}
