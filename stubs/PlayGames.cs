// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): sign-in succeeds as a local player,
// and unlocked achievements and each leaderboard's best score are kept for the run; its "UIs" print them. No Google
// service is reached.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance;
        SortedSet<string> achievements = new SortedSet<string>();
        SortedDictionary<string, long> best = new SortedDictionary<string, long>();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = Instance ?? new PlayGamesPlatform();
        }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("Play Games: signed in as a local player");
            // Sign-in always succeeds and calls back at once, unlike the real client, which signs
            // in through the Play Games service and can report false.
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100)
            {
                achievements.Add(achievementID);
            }
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements: " + string.Join(", ", achievements));
        }

        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("Leaderboard " + board + ": best " + best.GetValueOrDefault(board));
        }
    }
}
