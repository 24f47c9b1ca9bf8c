/*
 * Tap-count minigame. Each finger-down starts the hand's strike, and the hand reports contact
 * through FishHited. After DoorNumber hits the game ends as a win, and the fish plays its death
 * animation, whose end calls FishDiePlayOver.
 */
using UnityEngine;
using zenveLix.Unity;

public class HitFishGame : AbsDieGame {
    public HitFishHand hand;
    public HitFishFish fish;
    private int touchCount;
    private int totalTouchCount;
    protected override void InitOnce()
    {
        hand = transform.Find("Play/Hand_St").GetComponent<HitFishHand>();
        fish = transform.Find("Play/Fish").GetComponent<HitFishFish>();
        hand.Init(this);
        fish.Init(this);
        GesturesManager.Instance.OnHandleFingerDown += HitFish;
    }

    protected override void ResetGame()
    {
        // DoorNumber from the config is used as the number of hits needed to win.
        totalTouchCount = (int)gameConfig.DoorNumber;
        touchCount = 0;
        GameUI.Instance.UpdateLeftProgress(1);
    }

    protected override void UpdateGame()
    {
       
    }

    public void HitFish (FingerEvent e)
    {
        if (status != GameStatus.Runing)
            return;
        hand.Hit();
    }

    public void FishHited ()
    {
        if (status != GameStatus.Runing)
            return;
        SoundManager.Instance.PlayEffect("kickfish_kick");
        touchCount++;
        // The progress bar shows the remaining share; 3 of 10 hits gives 0.7.
        GameUI.Instance.UpdateLeftProgress((1- (touchCount*1f) / totalTouchCount));
        if ( touchCount >= totalTouchCount)
        {
            GameOver(true, true, false);
          
        }
        // fish.Hited gets true only when status has become Over, so the death animation plays only
        // on the winning hit.
        fish.Hited( status == GameStatus.Over );

    }

    public void FishDiePlayOver ()
    {
        GameOver(true, false);
    }
}
