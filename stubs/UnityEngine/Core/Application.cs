// Stand-ins for Unity's UnityEngine.Application, SystemInfo and their enums, written for this
// project: an Android device on a local network; URLs and Quit are recorded on Host.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        /// <summary>
        /// Fixed to Android in this stub; Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        /// <summary>
        /// Always local network here; Unity reports the device's current connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "UnityStandIn");
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Host.QuitRequested = true;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; internal set; } = "Stand-in";
    }
}
