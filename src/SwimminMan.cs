/*
 * Reports any trigger or collision contact on this object to its SwimmingGame, which then ends as
 * a win.
 */
using UnityEngine;

public class SwimminMan : MonoBehaviour
{
    private SwimmingGame game;
    public void Init(SwimmingGame game)
    {
        this.game = game;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        game.HitQuan();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        game.HitQuan();
    }
}
