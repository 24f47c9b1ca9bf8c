/*
 * Holding a finger lowers the PaoLine's gravity each frame, reshaping its arc. Lifting the finger
 * wins if any sample point of the arc lies within one unit of the target, and loses otherwise.
 * ResetGame leaves the status at Inited, so input is ignored until Ready runs.
 */
using UnityEngine;
using System.Collections;

public class CatchBookGame : AbsDieGame
{
    float Speed = 0.06f;
    public PaoLine line;
    public Transform ping;
    SpriteRenderer pingPic;
    public Color greyColor;
    // Use this for initialization
    protected override void InitOnce()
    {
        // Stationary and moving fingers feed the same handler, so any kind of holding keeps
        // bending the line.
        GesturesManager.Instance.OnHandleFingerStationary += this.FingerDown;
        GesturesManager.Instance.OnHandleFingerMove += this.FingerDown;
        GesturesManager.Instance.OnHandleFingerUp += this.FingerUp;
        pingPic = ping.GetComponent<SpriteRenderer>();
    }

    protected override void ResetGame()
    {
        Speed = gameConfig.TouchRunSpeed;
        status = GameStatus.Inited;
        line.gameObject.SetActive(false);
        this.pingPic.color = greyColor;
        this.ShowTutorial(AbsDieGame.TutorialType.Hold, Vector3.down);
    }
    void FingerDown(FingerEvent fingerEvent)
    {
        if (status != GameStatus.Runing)
            return;
        // The amount scales with frame time. For example, Speed 0.06 at 60 fps removes 0.001 per
        // frame.
        line.SetG(Speed* Time.deltaTime);
        HideTutorial();
    }

    void FingerUp(FingerEvent fingerEvent)
    {
        if (status != GameStatus.Runing)
            return;
        // Releases are ignored while timer is below half a second.
        if (timer < 0.5f)
            return;
        line.gameObject.SetActive(false);
        foreach (var point in line.points)
        {
            if ((point.position - ping.position).magnitude < 1)
            {
                // The result is reported at once with an extra flag, then again after 0.5 s by
                // DelayOver.
                GameOver(true, true);
                StartCoroutine(DelayOver(true));
                return;
            }
        }
        SoundManager.Instance.PlayEffect("skating_drop");
        GameOver(false, true);
        StartCoroutine(DelayOver(false));
    }

    IEnumerator DelayOver(bool win)
    {
        line.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        GameOver(win);
    }
    protected override void UpdateGame()
    {
        base.UpdateGame();
        bool colorPing = false;
        foreach (var point in line.points)
        {
            if ((point.position - ping.position).magnitude < 1)
            {
                colorPing = true;
                break;
            }
        }
        // The target shows white while the arc passes within one unit of it, as a preview of a
        // hit.
        pingPic.color = colorPing ? Color.white : greyColor;
    }

    public void Ready()
    {
        status = GameStatus.Runing;
        line.gameObject.SetActive(true);
    }
}
