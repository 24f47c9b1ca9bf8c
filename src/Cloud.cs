/*
 * When LightningHit runs, the cloud clears the animator's Lightning flag, reports its object name
 * to the game set by Init, and plays the lightning sound.
 */
using UnityEngine;
using zenveLix.Unity;

public class Cloud : MonoBehaviour
{

    public AvoidLightningGame game;
    private Animator animator;

    public void Init(AvoidLightningGame game)
    {
        this.game = game;
	}

	private void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public void LightningHit()
    {
		animator.SetBool("Lightning", false);
		game.LightingHit(name);
		SoundManager.Instance.PlayEffect("lighting_kacha", false);
    }
}
