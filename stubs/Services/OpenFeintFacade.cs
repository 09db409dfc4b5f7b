// Plain stand-in for the OpenFeint sign-in, achievement and leaderboard service: never logged in; every request is recorded.
using System.Collections.Generic;
using UnityEngine;

public class OpenFeintFacade {
    // Shared by every instance, as the one service behind them is.
    public static readonly List<int> Achievements = new List<int>();
    public static readonly List<string> Scores = new List<string>();         // "leaderboardId: score"
    public static readonly List<string> Dashboards = new List<string>();     // "achievements", "leaderboards", "dashboard", "leaderboard <id>"
    public static readonly List<string> Notifications = new List<string>();  // "message (imageName)"
    public static bool Initialized { get; private set; }

    public bool isUserLoggedIn() { return false; }
    public bool isInitialized() { return Initialized; }
    public void Init(string appName, string key, string secret, string id, int orientation) { Initialized = true; }

    public void UnlockAchievement(int achievementId) { Achievements.Add(achievementId); }
    public void SubmitScore(string leaderboardId, int score) { Scores.Add(leaderboardId + ": " + score); }
    public void LaunchAchievements() { Dashboards.Add("achievements"); }
    public void LaunchLeaderboards() { Dashboards.Add("leaderboards"); }
    public void OpenDashboard() { Dashboards.Add("dashboard"); }
    public void LaunchDashboardWithLeaderboardID(string leaderboardId) { Dashboards.Add("leaderboard " + leaderboardId); }
    // No player is logged in, so there are no scores to read.
    public AndroidJavaObject GetHighScoresFromLeaderBoardId(string leaderboardId) { return null; }
    public void InGameNotification(string message, string imageName) { Notifications.Add(message + " (" + imageName + ")"); }
}
