/*
 * Relays the dart's flight-finished call to the AvoidShootGame given by Init.
 */
using UnityEngine;

public class Dart : MonoBehaviour
{
    AvoidShootGame game;
    public void Init(AvoidShootGame game)
    {
        this.game = game;
    }
    public void DartFlyOver()
    {
        game.DartFlyOver();
    }
}
