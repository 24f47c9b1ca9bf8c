/*
 * Calls overFun for any collider that enters, with no filtering by name or type.
 */
using UnityEngine;

public class PassCactusWinTrigger : MonoBehaviour
{
    public delegate void gameOver();

    public gameOver overFun;
	

//	角色
	private void OnTriggerEnter2D(Collider2D target)
	{
		overFun();
	}
}
