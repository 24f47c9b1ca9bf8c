// Stand-in for the Google Play Games plugin's PlayGamesPlatform (plain stand-in): activation does
// nothing more (Social's local user serves); showing a board logs it.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate() { return Instance; }

        public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("Social: showing leaderboard " + leaderboardId); }
    }
}
