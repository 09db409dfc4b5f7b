using UnityEngine;

public class OpenFeintWrapper {
    public enum ScreenOrientarionType {
        Landscape,
        Portrait
    }

    private OpenFeintFacade _openFeintFacade;
    
	public OpenFeintWrapper (ScreenOrientarionType screenOrientarionType) {
	    _openFeintFacade = new OpenFeintFacade();
        // Init runs only on a device and only when the service is neither logged in nor
        // initialized; if either check is true, construction skips it.
        if (!Application.isEditor && !_openFeintFacade.isUserLoggedIn() && !_openFeintFacade.isInitialized()) {
            // The orientation is passed as its enum value: Landscape is 0, Portrait is 1.
            _openFeintFacade.Init(Defaults.OpenFeintAppName, Defaults.OpenFeintKey, Defaults.OpenFeintSecret, Defaults.OpenFeintId, (int)screenOrientarionType);
        }
	}
    /// <summary>
    /// Call this method when an achievement should be unlocked
    /// </summary>
    /// <param name="achievementID"></param>
    public void UnlockAchievement(int achievementID) {
        _openFeintFacade.UnlockAchievement(achievementID);
    }
    /// <summary>
    /// Call this method to launch the Open Feint dashboard with achievements displayed
    /// </summary>
    public void LaunchAchievements() {
        _openFeintFacade.LaunchAchievements();
    }
    /// <summary>
    /// Call this method to launch the Open Feint dashboard with leaderboards displayed
    /// </summary>
    public void LaunchLeaderboards() {
        _openFeintFacade.LaunchLeaderboards();
    }
    /// <summary>
    /// Call this method to launch the Open Feint dashboard
    /// </summary>
    public void LaunchDashboard() {
        _openFeintFacade.OpenDashboard();
    }
    /// <summary>
    /// Call this method to launch the Open Feint dashboard with a specific leaderboard displayed
    /// </summary>
    /// <param name="leaderboardID"></param>
    public void LaunchDashboardWithLeaderboardID(int leaderboardID) {
        // Leaderboard IDs are passed as decimal strings, so 42 becomes "42".
        _openFeintFacade.LaunchDashboardWithLeaderboardID(leaderboardID.ToString());
    }
    /// <summary>
    /// Call this method to submit a score to a specific leaderboard
    /// </summary>
    /// <param name="leaderboard"></param>
    /// <param name="score"></param>
    public void SubmitScore(int leaderboard, int score) {
        _openFeintFacade.SubmitScore(leaderboard.ToString(), score);
    }

    /// <summary>
    /// Returns the score of entry 0 of the Java list, or 0 when the list is null or empty, so a
    /// real score of 0 looks the same.
    /// </summary>
    public long GetHighScoresFromLeaderBoardId (int id)
    {
        AndroidJavaObject javaObject = _openFeintFacade.GetHighScoresFromLeaderBoardId(id.ToString());
        if (javaObject != null)
        {
            // Java method and field names are looked up by string at run time.
            int count = javaObject.Call<int>("size", new object[0]);
            if (count > 0)
            {
                AndroidJavaObject firstEntry = javaObject.Call<AndroidJavaObject>("get", new object[] { 0 });
                return firstEntry.Get<long>("score");
            }
        }
        return 0;
        
    }
    /// <summary>
    /// This method will draw a notification a the top of the screen
    /// </summary>
    /// <param name="message"></param>
    /// <param name="imageName"></param>
    public void InGameNotification(string message, string imageName) {
        _openFeintFacade.InGameNotification(message, imageName);
    }
}
