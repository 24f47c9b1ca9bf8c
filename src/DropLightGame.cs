using UnityEngine;

public class DropLightGame : AbsDieGame
{

    public Rigidbody2D ladderRigid;
    public Transform man;
    public GameObject rightWall;
    private float okTimer;
    private float power = 7.0f;
    private float failedAngle = 6;
    private float OkTime = 2;
    protected override void InitOnce()
    {

    }

    protected override void ResetGame()
    {
        ShowTutorial(TutorialType.Shake, Vector3.down);
        power = gameConfig.DoorNumber;
    }

    protected override void UpdateGame()
    {
        if (status != GameStatus.Runing)
        {
            return;
        }

        float tilt = Input.acceleration.x;
        if (tilt < -0.3f)
        {
            HideTutorial();
        }
        ladderRigid.AddForce(tilt * power * Vector3.right);
        if (tilt < -0.3f)
        {
            rightWall.SetActive(false);
        }
        float angle = ladderRigid.transform.eulerAngles.z;

        TimeOverGameResult = angle < failedAngle || angle > 360 - failedAngle;
        if (TimeOverGameResult)
        {
            okTimer += Time.deltaTime;
            if (okTimer > OkTime)
            {
                GameOver(true);
            }
        }
        else
        {
            okTimer = 0;
        }


        if (angle > 45 && angle < 180 || angle < 315 && angle > 180)
        {
            GameOver(false);
        }
    }



}
