using UnityEngine;

/// <summary>
/// The _SDK prefab's root: kept across scenes, it starts the ads (AdMgr) and the
/// interstitial-to-video pacing.
/// </summary>
public class SDKManager : MonoBehaviour
{
    public static SDKManager Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        gameObject.AddComponent<AdMgr>();
        InterChangeToVideoCtrl.Instance.Init();
    }
}
