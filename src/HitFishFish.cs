/*
 * Passes hit results to the fish's Animator and reports back to HitFishGame when the death
 * animation ends. Init must run first because it caches both references.
 */
using UnityEngine;

public class HitFishFish : MonoBehaviour {

	private HitFishGame game;
    private Animator animator;
	public void Init(HitFishGame game)
    {
		animator = GetComponent<Animator> ();
		this.game = game;
	}

    /// <summary>
    /// The final hit sets Dead; any other hit sets Hited, which HitOver clears again.
    /// </summary>
    public void Hited(bool finalHit)
    {
        if (finalHit)
        {
            animator.SetBool("Dead", true);
        }
        else
        {
            animator.SetBool("Hited", true);
        }
    }

    public void HitOver ()
    {
        animator.SetBool("Hited", false);
    }

    public void DieOver()
    {
        game.FishDiePlayOver();
    }
}
