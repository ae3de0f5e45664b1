/*
 * Posts a score to a Google Play Games leaderboard and then shows that leaderboard. Awake starts a
 * sign-in. AttemptToPostScore stores the score and the Android leaderboard id, then reports the
 * score; if the user is not signed in, it signs in and retries after success. A successful report
 * opens the leaderboard UI, with the same sign-in step first. The score and id live in properties,
 * so a second call made before the first finishes reports the newer values.
 */
using System;
using GooglePlayGames;
using Sakura;
using UnityEngine;

public class LeaderboardsManager : Singleton<LeaderboardsManager>, ILeaderboardsManager
{
    private string LeaderBoardToShow { get; set; }
    private long ScoreToPost { get; set; }

    private void Awake()
    {
        LeaderBoardToShow = "YOUR_LEADERBOARD_ID";
        SocialLogin();
    }

    public void AttemptToPostScore(long score, string androidLeaderboard, string iOsLeaderboard)
    {
        SetLeaderBoard(score, androidLeaderboard, iOsLeaderboard);
        PostLeaderBoardScore();
    }

    private void SetLeaderBoard(long score, string androidLeaderboard, string iOsLeaderboard)
    {
        ScoreToPost = score;

        LeaderBoardToShow = androidLeaderboard;
    }

    private bool IsSocialLoggedIn()
    {
        return GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated;
    }

    private void ReportLeaderboardScore()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(ScoreToPost, LeaderBoardToShow, PostLeaderboardCallback);
    }

    private void PostLeaderBoardScore()
    {
        if (!IsSocialLoggedIn())
        {
            // If sign-in fails, the callback never runs, so this score is not posted and nothing
            // retries.
            SocialLogin(PostLeaderBoardScore);
            return;
        }
        
        ReportScore();
    }

    private void ReportScore()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(ScoreToPost, LeaderBoardToShow, PostLeaderboardCallback);
    }

    private void PostLeaderboardCallback(bool success)
    {
        if (success)
        {
            AttemptToShowLeaderboard();
        }
    }

    private void AttemptToShowLeaderboard()
    {
        if (!IsSocialLoggedIn())
        {
            SocialLogin(AttemptToShowLeaderboard);
            return;
        }
        
        ShowLeaderboard();
    }

    private void ShowLeaderboard()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderBoardToShow);
    }

    private void SocialLogin(Action OnSuccess = null)
    {
        // The callback runs only on success and only when OnSuccess was given; Awake passes none,
        // so it only signs in.
        GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) =>
        {
            if (success && OnSuccess != null)
            {
                OnSuccess();
            }
        });
    }
}
