/*
 * Plays the hand's strike animation on Hit. HitOnce reports contact to HitFishGame and clears
 * DoHit so the next tap can start a new strike.
 */
using UnityEngine;

public class HitFishHand : MonoBehaviour {
	private HitFishGame game;
	private Animator animator;
	public void Init(HitFishGame game)
    {
		this.game = game;
		animator = GetComponent<Animator> ();
    }

    public void Hit ()
    {
		animator.SetBool ("DoHit", true);
        Debug.Log("do hit");
	}

	public void HitOnce ()
	{
		game.FishHited ();
		animator.SetBool ("DoHit", false);
        Debug.Log("Hand hit over");
    }
}
