// Stand-in for Google Play Games (a sign-in and games service, not rebuilt): signing in always succeeds, and the
// platform keeps each achievement's progress and each leaderboard's best score, which its UI calls log.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public class PlayerStats
    {
        public int NumberOfSessions;
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled;
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        string defaultLeaderboard;

        public ILocalUser localUser => user;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId) => defaultLeaderboard = leaderboardId;

        public void SignOut() => user.authenticated = false;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
            {
                achievements[achievementID] = Math.Max(progress, achievements.GetValueOrDefault(achievementID));
                Debug.Log("Play Games achievement " + achievementID + " at " + progress + "%");
            }
            callback(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                bestScores[board] = Math.Max(score, bestScores.GetValueOrDefault(board));
                Debug.Log("Play Games score " + score + " sent to " + board);
            }
            callback(user.authenticated);
        }

        public void ShowAchievementsUI() =>
            Debug.Log("Play Games achievements UI: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));

        public void ShowLeaderboardUI() =>
            Debug.Log("Play Games leaderboard UI: " + defaultLeaderboard + " best " + bestScores.GetValueOrDefault(defaultLeaderboard ?? ""));
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        int sessions;
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds here. In the real Play Games it can fail or be cancelled and
            // report false.
            authenticated = true;
            sessions++;
            Debug.Log("Play Games signed in");
            callback(true);
        }

        /// <summary>
        /// The status is always 0 here, and the session count only counts this stub's sign-ins,
        /// whereas the real call fetches the stats from the server.
        /// </summary>
        public void GetStats(Action<int, PlayerStats> callback) => callback(0, new PlayerStats { NumberOfSessions = sessions });
    }
}
