/*
 * Counts shakes of a tilted device. A shake detected while the device is rolled to one side adds
 * to that side's count, and the round is won once both sides reach the configured number. A shake
 * is the difference between raw acceleration and a low-pass filtered copy, and the gyroscope
 * attitude's z angle picks the side. After a counted shake, stopRotation blocks more counting
 * until the sideways acceleration changes sign, so one swing counts once. Each counted shake
 * raises the light sprite's alpha by a fixed step. Running out of time counts as a loss.
 */
using UnityEngine;
using zW.Unity;

public class BlowWireGame : AbsDieGame
{
    private SpriteRenderer lightSprite;
    private Transform barTransform;

    /// <summary>
    /// Shakes needed on each side; ResetGame sets both from DoorNumber.
    /// </summary>
    private int checkPointLeft;
    private int checkPointRight;
    private int shakeLeftCount = 0;
    private int shakeRightCount = 0;

    private int lightAlphaValue = 0;
    private int totoalAlphaValue = 255;
    private int lightStepValue = 20;
    private int totoalLightScores = 10;
    private int totoalShakScores = 0;

    public float maxRotationAngle = 350f;
    public float minRotationAngle = 10f;
    public float rotationSpeed = 20f;

    private Gyroscope gyro;
    private bool stopRotation = false;
    /// <summary>
    /// Which latch is active: -1 after a left shake, 1 after a right shake, 0 when resting level.
    /// </summary>
    private int stopDir = 0;
    /// <summary>
    /// Per-frame smoothing weight, interval / kernel width = 1/60, so the filtered value follows
    /// the raw value over about a second.
    /// </summary>
    private float lowPassFilterFactor = 0;
    private Vector3 lowPassValue;
    private float accelerometerUpdateInterval = 1f / 60f;
    private float lowPassKernelWidthInSeconds = 1f;
    /// <summary>
    /// It is compared with a squared magnitude, so InitOnce squares it once, turning 2 into 4.
    /// </summary>
    private float shakeDetectionThreshold = 2f;

    //Light shake
    private int currentTime = 0;
    private float shakeGap;
    private float delta;
    private Color currentColor;
    private Color shakeColor;
    private bool isStarted = false;
    private int shakeTime = 5;

    protected override void InitOnce()
    {
        lightSprite = base.transform.Find("Play/lightBar/yao_light").GetComponent<SpriteRenderer>();
        barTransform = base.transform.Find("Play/lightBar");
        GesturesManager.Instance.OnHandleFingerDown += Touch;
        TimeOverGameResult = false;
        // Squaring here happens only once because InitOnce runs once; ResetGame does not touch the
        // value.
        shakeDetectionThreshold *= shakeDetectionThreshold;
    }

    protected override void ResetGame()
    {
        this.ShowTutorial(AbsDieGame.TutorialType.Shake, Vector3.down);
        Debug.Log("----jordan, gameconfig: " + gameConfig.kind + "time: " + gameConfig.time + "id: " + gameConfig.id);
        checkPointLeft = checkPointRight = (int)gameConfig.DoorNumber;
        Debug.Log("-----door number: " + checkPointLeft);
        // For example, 5 shakes per side gives 255 / 10 = 25 per shake in integer division,
        // reaching 250 after all ten.
        lightStepValue = totoalAlphaValue / (checkPointLeft*2);
        shakeLeftCount = shakeRightCount = lightAlphaValue = 0;
        lightSprite.color = new Color(255f, 255f, 255f, lightAlphaValue / 255); 
        // Seeding the filter with the current acceleration keeps the first frame from registering
        // as a shake.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        lowPassValue = Input.acceleration;

        barTransform.eulerAngles = Vector3.zero;
        gyro = Input.gyro;
        // The gyroscope must be running because its attitude is read every frame.
        if (!gyro.enabled)
        {
            gyro.enabled = true;
        }
    }

    private float updateFrequent = 1f/60f;
    protected override void UpdateGame()
    {
        if (status != AbsDieGame.GameStatus.Runing)
            return;
        UpdateRotate();
        // The win needs both counts at their targets. Shakes beyond a target still count but do
        // not brighten the light.
        if (checkPointLeft <= shakeLeftCount && checkPointRight <= shakeRightCount)
        {
            GameOver(true);
        }
    }

    void Touch(FingerEvent gesture)
    {
        if (status != AbsDieGame.GameStatus.Runing)
            return;
    }

    void UpdateRotate()
    {
        var curDir = 0;
        var rotateDir = Input.acceleration.x;
        if (Mathf.Abs(rotateDir) > 0.3f)
        {
            HideTutorial();
        }
        var curAngle = this.transform.eulerAngles.z;
        // The side comes from the attitude's z angle in 0..360: 270 to maxRotationAngle counts as
        // left, and minRotationAngle to 270 counts as right.
        curAngle = gyro.attitude.eulerAngles.z;
        if (rotateDir > 0)
        {
            curDir = 1;
        }
        else if (rotateDir < 0)
        {
            curDir = -1;
        }

        var acceleration = Input.acceleration;
        //low pass filtering
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        var deltaAcceleration = acceleration - lowPassValue;

        // A left shake needs the angle in the left band and a squared jolt at or above the
        // threshold. It then latches with stopDir -1 until released below.
        if (!stopRotation && (curAngle < maxRotationAngle && curAngle > 270)
            && (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold))
        {
            shakeLeftCount++;
            stopRotation = true;
            stopDir = -1;

            if (shakeLeftCount <= checkPointLeft)
            {
                UpdateLightBar();
                SoundManager.Instance.PlayEffect("shock_pa");
            }
        }

        if (!stopRotation && (curAngle > minRotationAngle && curAngle < 270)
            && (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold))
        {
            shakeRightCount++;
            stopRotation = true;
            stopDir = 1;

            if (shakeRightCount <= checkPointRight)
            {
                UpdateLightBar();
                SoundManager.Instance.PlayEffect("shock_pa");
            }
        }

        // Latches release when the sideways acceleration flips sign: a left latch needs x > 0 and
        // a right latch needs x < 0.
        if (stopRotation && stopDir < 0) {
            if (Input.acceleration.x > 0) {
                stopRotation = false;
            }
        }
        if (stopRotation && stopDir > 0) {
            if (Input.acceleration.x < 0) {
                stopRotation = false;
            }
        }


        // Near level (within 0.2 degrees of 0 or 360) with little sideways acceleration (|x| <
        // 0.1), the code latches with stopDir 0. That latch releases as soon as |x| exceeds 0.1.
        if (!stopRotation && (curAngle < 0.2 || (curAngle >359.8 && curAngle < 360))) {
            if (rotateDir > -0.1 && rotateDir < 0.1) {
                stopRotation = true;
                stopDir = 0;
            }
        }

        if (stopRotation && stopDir == 0) {
            if (rotateDir < -0.1 || rotateDir > 0.1) {
                stopRotation = false;
            }
        }
    }

    /// <summary>
    /// Each call lowers shakeTime by one. At zero, ResetShake restores the colour saved by
    /// StartShake and ends the effect.
    /// </summary>
    void ShakeTheLight()
    {
        if (!isStarted)
            return;
        if (shakeTime == 0)
        {
            ResetShake();
            return;
        }
        if (shakeTime % 2 == 0)
        {
            shakeColor = lightSprite.color;
        }
        else
        {
            shakeColor.a = totoalAlphaValue / 255;
        }
        lightSprite.color = shakeColor;
        shakeTime--;
    }

    /// <summary>
    /// Does nothing while an effect is already in progress, so the saved colour is not overwritten.
    /// </summary>
    void StartShake()
    {
        if (!isStarted)
        {
            shakeTime = 5;
            currentColor = lightSprite.color;
            isStarted = true;
        }
    }

    void ResetShake()
    {
        shakeTime = 0;
        lightSprite.color = currentColor;
        isStarted = false;
    }

    void UpdateLightBar()
    {
        // Clamped at 255 so extra steps cannot push the alpha past full.
        lightAlphaValue += lightStepValue;
        if (lightAlphaValue > totoalAlphaValue)
            lightAlphaValue = totoalAlphaValue;
        Color curColor = lightSprite.color;
        curColor.a = lightAlphaValue / 255f;
        lightSprite.color = curColor;
    }
}
