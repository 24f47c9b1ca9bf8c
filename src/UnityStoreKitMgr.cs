using UnityEngine;

/// <summary>
/// Opens the game's store page, where the player rates it.
/// </summary>
public class UnityStoreKitMgr : MonoBehaviour
{
    public const string StoreUrl = "market://details?id=com.die.minigames";
    private static UnityStoreKitMgr instance;

    public static UnityStoreKitMgr Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("_UnityStoreKitMgr").AddComponent<UnityStoreKitMgr>();
            return instance;
        }
    }

    public void GoToCommnet()
    {
        Application.OpenURL(StoreUrl);
    }
}
