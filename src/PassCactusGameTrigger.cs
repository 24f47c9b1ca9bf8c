/*
 * Calls overFun when the player enters any trigger that is neither a win trigger nor named "side",
 * and again when it leaves the "side" trigger. Both hitting obstacles and leaving that area are
 * reported the same way.
 */
using UnityEngine;

public class PassCactusGameTrigger : MonoBehaviour
{
    public delegate void gameOver();

    public gameOver overFun;

    //	角色
    private void OnTriggerEnter2D(Collider2D target)
    {
        Debug.Log("OnTriggerEnter2D  " + target.name);
        if (target.GetComponent<PassCactusWinTrigger>() == null && !target.name.Equals("side"))
        {
            Debug.Log(target.name);
            overFun();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("OnTriggerExit2D  " + other.name);
        if (other.name.Equals("side"))
        {
            overFun();
        }
    }
}
