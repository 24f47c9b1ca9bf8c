/*
 * Logs the name of each collider entering this trigger, as a warning.
 */
using UnityEngine;

public class PassCactusTriggerRoad : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D target)
    {
        Debug.LogWarning(target.name);
    }
}
