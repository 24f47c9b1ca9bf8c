/*
 * On each 2D trigger, checks whether the other object's name contains Coin, hides that object if
 * so, plays the collection sound and reports the result to the game through GotCoin.
 */
using UnityEngine;
using UnityEngine.UI;
using zenveLix.Unity;

public class AvoidHoleMan : MonoBehaviour {
    CoinsCollectInterface game;
    public void Init(CoinsCollectInterface game)
    {
        this.game = game;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {     
        bool isCoin = collision.gameObject.name.Contains("Coin");
        if (isCoin)
        {
            collision.gameObject.SetActive(false);
            SoundManager.Instance.PlayEffect("Gold_collection", false);
        }
        else
        {
            SoundManager.Instance.PlayEffect("Gold_collection", false);
        }
        this.game.GotCoin(isCoin);
    }


}
