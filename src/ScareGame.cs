/*
 * Any touch during the round plays a shock sound and loses; if the player never touches, the timer
 * ending counts as a win.
 */
using zenveLix.Unity;
using UnityEngine;

public class ScareGame : AbsDieGame
{
    protected override void InitOnce()
    {
        GesturesManager.Instance.OnHandleFingerDown += Touch;
		TimeOverGameResult = true;
    }


    protected override void ResetGame()
    {
    }

    void Touch(FingerEvent e)
    {
        if (status != GameStatus.Runing) return;
		SingletonScript<SoundManager>.Instance.PlayEffect("shock_a", false);
        GameOver(false);
    }
}
