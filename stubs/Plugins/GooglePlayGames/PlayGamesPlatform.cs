// Stand-in for the Google Play Games plug-in: the platform the game signs in to and posts
// leaderboard scores to. Sign-in signs in a local player; each leaderboard keeps the best score
// reported to it; showing a leaderboard prints it to standard output.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;

        private readonly PlayGamesLocalUser _localUser = new PlayGamesLocalUser();
        private readonly Dictionary<string, long> _bestScores = new Dictionary<string, long>();

        /// <summary>One platform per process, as the player's account outlives a game session.</summary>
        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PlayGamesPlatform();
                }

                return _instance;
            }
        }

        public ILocalUser localUser => _localUser;

        /// <summary>Signs in the local player and reports success at once.</summary>
        public void Authenticate(Action<bool> callback)
        {
            _localUser.authenticated = true;
            callback?.Invoke(true);
        }

        /// <summary>
        /// Keeps the score when it beats the board's best; fails only when nobody is signed in.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_localUser.authenticated)
            {
                callback?.Invoke(false);
                return;
            }

            long best;
            if (!_bestScores.TryGetValue(board, out best) || score > best)
            {
                _bestScores[board] = score;
            }

            callback?.Invoke(true);
        }

        /// <summary>Prints "[leaderboard ID] 1. PLAYER SCORE", or "[leaderboard ID] no scores".</summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            long best;
            if (_bestScores.TryGetValue(leaderboardId, out best))
            {
                Console.WriteLine("[leaderboard " + leaderboardId + "] 1. " + _localUser.userName + " " + best);
            }
            else
            {
                Console.WriteLine("[leaderboard " + leaderboardId + "] no scores");
            }
        }
    }

    /// <summary>The one local player of this device.</summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        public string userName => "Player";
    }
}
