using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An island's head on the map, greyed while the island is locked.
/// </summary>
public class GameHeadLock : MonoBehaviour
{
    public void Lock(bool locked)
    {
        GetComponent<Image>().color = locked ? Color.gray : Color.white;
    }
}
