/*
 * Submits scores and shows leaderboards through Unity's Social API, with Google Play Games
 * activated in Awake. The instance property creates one persistent RankList object on first use.
 * Scores are sent only after sign-in succeeds; asking for a leaderboard while signed out starts
 * sign-in instead, so a second call is needed to see the board.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class RankList : MonoBehaviour
{
    static RankList _instance;
    /// <summary>
    /// Set only by the SignIn callback; both this and Social.localUser.authenticated must be true
    /// before scores are sent or boards shown.
    /// </summary>
    protected bool isLogged = false;
    private Action<bool> mAuthCallback;

    public RankList()
    {

    }

    public static RankList instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed instance as null, so a new
            // object is created.
            if (_instance == null)
            {
                var go = new GameObject();
                go.name = "RankList";
                _instance = go.AddComponent<RankList>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    private void Awake()
    {
        Debug.Log("RankList android init");

        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// 登陆
    /// </summary>
    void SignIn()
    {

        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                Debug.Log("GameCenter login Success");
                isLogged = true;
            }
            else
            {
                Debug.Log("GameCenter login Failed");
                isLogged = false;
            }
        });
    }

    /***压入数据*/
    public void Android_SubmitScore(long scores, string googlePlayLeaderboardID)
    {
        Debug.Log("GameCenter reportScore State:" + isLogged + "   " + Social.localUser.authenticated);
        if (!isLogged || ! Social.localUser.authenticated)
        {
            // Scores reported while signed out are dropped, not queued.
            return;
        }
        Social.ReportScore(scores, googlePlayLeaderboardID, success => {
            Debug.Log("post score : " + success);
        });
    }

    /***显示排行榜主界面*/
    public void Android_ShowLeadBoard(string lbid = "")
    {
        Debug.Log("googlePlay:" + Social.localUser.authenticated);

        if (! isLogged || ! Social.localUser.authenticated)
        {
            SignIn();
            return;
        }
        // An empty id shows every leaderboard; any other id opens that single board.
        if (lbid == string.Empty)
        {

            Social.ShowLeaderboardUI();
        }
        else
        {

            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(lbid);
        }

    }
}
