// Stand-in for the Unity engine's Social API: a local user that signs in at once, scores kept per
// leaderboard and achievement progress kept in memory; the platform's own screens only log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        bool underage { get; }
        void Authenticate(Action<bool> callback);
    }

    /// <summary>
    /// Only the board and the value are declared here, unlike Unity's IScore, which also has rank,
    /// date, user and a ReportScore method.
    /// </summary>
    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
    }

    /// <summary>
    /// Only id is declared here, while Unity's ILeaderboard also carries scores, range, scope and
    /// its own LoadScores method.
    /// </summary>
    public interface ILeaderboard
    {
        string id { get; set; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string userName { get { return "Local user"; } }
            public string id { get { return "local"; } }
            public bool underage { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        sealed class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }

            public override string ToString()
            {
                return leaderboardID + ": " + value;
            }
        }

        sealed class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
        }

        static readonly LocalUser user = new LocalUser();
        static readonly List<Score> scores = new List<Score>();
        static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add(new Score { leaderboardID = board, value = score });
            callback(true);
        }

        public static void LoadScores(string board, Action<IScore[]> callback)
        {
            callback(scores.Where(s => s.leaderboardID == board).ToArray<IScore>());
        }

        public static void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            progress[achievementID] = percent;
            callback(true);
        }

        public static ILeaderboard CreateLeaderboard()
        {
            return new Leaderboard();
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard shown");
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: achievements shown");
        }
    }
}
