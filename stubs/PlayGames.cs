// Stand-in for Play Games sign-in and achievements (GooglePlayGames, and Unity's Social API that it serves). There is
// no account on this machine: Authenticate, after Activate, answers true only when the environment variable
// PLAYGAMES_USER names a player. Signed in, ReportProgress(id, 100) completes that achievement, and LoadAchievements
// gives those plus the completed ids listed in PLAYGAMES_ACHIEVEMENTS (comma-separated). The UIs print what they
// would show. Authenticate answers later in the frame, as sign-in is asynchronous; the other callbacks answer at once.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; }
        bool completed { get; }
    }

    public class LocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName { get; private set; } = "";
        public string id => userName;
        public bool underage => false;

        public void Authenticate(Action<bool> callback) => Engine.answers.Add(() =>
        {
            string player = Environment.GetEnvironmentVariable("PLAYGAMES_USER");
            authenticated = PlayGamesPlatform.activated && !string.IsNullOrEmpty(player);
            userName = authenticated ? player : "";
            callback(authenticated);
        });
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class Achievement : IAchievement
        {
            public string id { get; set; }
            public bool completed => true;
        }

        internal static readonly HashSet<string> reported = new HashSet<string>();
        public static LocalUser localUser { get; } = new LocalUser();

        static IEnumerable<string> Completed() => reported.Union((Environment.GetEnvironmentVariable("PLAYGAMES_ACHIEVEMENTS") ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));

        public static void ShowAchievementsUI() => Console.WriteLine("Achievements of " + localUser.userName + ": " + string.Join(", ", Completed()));
        public static void ShowLeaderboardUI() => Console.WriteLine("Leaderboards of " + localUser.userName);

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated && progress >= 100) reported.Add(achievementID);
            callback(localUser.authenticated);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback) => callback(!localUser.authenticated ? new IAchievement[0] :
            Completed().Select(i => (IAchievement)new Achievement { id = i }).ToArray());
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        internal static bool activated;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>Makes Social sign in through Play Games.</summary>
        public static void Activate() => activated = true;

        public void ShowLeaderboardUI(string leaderboardId) => Console.WriteLine("Leaderboard " + leaderboardId + " of " + Social.localUser.userName);

        /// <summary>Host side: signs out and forgets reported progress and sign-ins still under way.</summary>
        public static void SignOut()
        {
            Engine.answers.Clear();
            activated = false;
            Social.localUser.authenticated = false;
            Social.reported.Clear();
        }
    }
}
