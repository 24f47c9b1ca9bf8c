/*
 * Ends the game as a loss by calling overFun whenever any 2D trigger enters, so overFun must be
 * assigned before contact.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour {

    public gameOver overFun;
    void Start () {
		
	}
	
	void Update () {
		
	}

    public delegate void gameOver (bool win);

    void OnTriggerEnter2D(Collider2D target)
    {
        overFun(false);
    }


}
