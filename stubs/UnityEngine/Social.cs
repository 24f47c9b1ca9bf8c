// Stand-in for Unity's Social API (plain stand-in, no game service): signing in always succeeds with a
// local user; reported scores are kept in memory (Social.scores, per board); showing a board logs it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        private static LocalUser s_LocalUser = new LocalUser();

        // Every score reported while signed in, by board id.
        public static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

        static Social()
        {
            Host.Resetting += () => { s_LocalUser = new LocalUser(); scores.Clear(); };
        }

        public static ILocalUser localUser { get { return s_LocalUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (s_LocalUser.authenticated)
            {
                if (!scores.ContainsKey(board)) scores[board] = new List<long>();
                scores[board].Add(score);
            }
            callback(s_LocalUser.authenticated);
        }

        public static void ShowLeaderboardUI() { Debug.Log("Social: showing all leaderboards"); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }

    public interface IUserProfile { }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
