/*
 * Forwards every 2D collision on this object to the overFun callback.
 */
using UnityEngine;

public class OnColliderBed : MonoBehaviour
{
	public delegate void gameOver(Collision2D  target);

	public gameOver overFun;
	private void OnCollisionEnter2D(Collision2D target)
	{
		overFun(target);
	}
}
