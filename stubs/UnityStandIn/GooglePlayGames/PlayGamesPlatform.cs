// Stand-in for the Google Play Games plugin (no Google services here): a local player signs in;
// achievements, increments and scores are kept in memory and every call answers its callback.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string id { get { return authenticated ? "local_player" : string.Empty; } }
        public string userName { get { return authenticated ? "Player" : string.Empty; } }
    }

    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public readonly PlayGamesLocalUser localUser = new PlayGamesLocalUser();

        // What the player has earned, kept in memory.
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, int> Increments = new Dictionary<string, int>();
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        // The configuration (saved games) changes nothing here.
        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public bool IsAuthenticated()
        {
            return localUser.authenticated;
        }

        /// <summary>
        /// Sign-in always succeeds here, with no prompt or network, unlike the plugin, where it can
        /// fail and the callback gets false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            localUser.authenticated = true;
            Log("signed in as " + localUser.userName);
            if (callback != null) callback(true);
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (IsAuthenticated())
            {
                double old;
                Achievements.TryGetValue(achievementId, out old);
                Achievements[achievementId] = Math.Max(old, progress);
                Log("achievement " + achievementId + " " + Achievements[achievementId] + "%");
            }
            if (callback != null) callback(IsAuthenticated());
        }

        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
        {
            if (IsAuthenticated())
            {
                int old;
                Increments.TryGetValue(achievementId, out old);
                Increments[achievementId] = old + steps;
                Log("achievement " + achievementId + " +" + steps + " = " + Increments[achievementId]);
            }
            if (callback != null) callback(IsAuthenticated());
        }

        public void ReportScore(long score, string leaderboardId, Action<bool> callback)
        {
            if (IsAuthenticated())
            {
                long best;
                if (!Scores.TryGetValue(leaderboardId, out best) || score > best)
                    Scores[leaderboardId] = score;
                Log("score " + score + " on " + leaderboardId);
            }
            if (callback != null) callback(IsAuthenticated());
        }

        /// <summary>
        /// Only logs the stored progress, and only when debug logging is on; the plugin opens
        /// Google's achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            foreach (var a in Achievements) Log("achievement " + a.Key + ": " + a.Value + "%");
            foreach (var a in Increments) Log("achievement " + a.Key + ": " + a.Value + " steps");
        }

        /// <summary>
        /// Logs stored scores instead of opening the plugin's leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            foreach (var s in Scores) Log("leaderboard " + s.Key + ": " + s.Value);
        }

        static void Log(string msg)
        {
            if (DebugLogEnabled) Debug.Log("[Play Games] " + msg);
        }
    }
}
