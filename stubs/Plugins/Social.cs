// Stands in for Unity's UnityEngine.Social, the platform's sign-in, leaderboard and achievement
// service. No player is signed in here: each call prints what it is asked, and reports fail.
namespace UnityEngine
{
    public static class Social
    {
        public static void ReportScore(long score, string board, System.Action<bool> callback)
        {
            Debug.Log("Social.ReportScore " + score + " " + board + ": no signed-in player");
            callback?.Invoke(false);
        }

        public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
        {
            Debug.Log("Social.ReportProgress " + achievementID + " " + progress + ": no signed-in player");
            callback?.Invoke(false);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social.ShowLeaderboardUI: no signed-in player");
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social.ShowAchievementsUI: no signed-in player");
        }
    }
}
