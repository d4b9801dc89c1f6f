/*
 * A lazily created singleton that forwards scores and cleared stages to Unity's Social API and
 * opens its built-in leaderboard and achievement screens; the outcome of each report is only
 * logged.
 */
using UnityEngine;

/// <summary>
/// Leaderboard and achievements through the platform's Social service: the score at game over and
/// one achievement per stage boss cleared.
/// </summary>
public class SocialPlatformManager : MonoBehaviour
{
    private static SocialPlatformManager sInstance;

    public const string LeaderBoardId = "leaderboard_best_score";
    // Achievement for clearing the boss of stage 1, 2, ... 6.
    public static readonly string[] StageClearAchievementIds = { "achievement_stage_1", "achievement_stage_2", "achievement_stage_3", "achievement_stage_4", "achievement_stage_5", "achievement_stage_6" };

    public static SocialPlatformManager Instance
    {
        get
        {
            // Built on first access as a new GameObject that is kept across scene loads.
            if (sInstance == null)
            {
                sInstance = new GameObject("@SocialPlatformManager").AddComponent<SocialPlatformManager>();
                DontDestroyOnLoad(sInstance.gameObject);
            }
            return sInstance;
        }
    }

    public void ScoreReport(int score)
    {
        // The leaderboard gets the raw score; success or failure is only logged.
        Social.ReportScore(score, LeaderBoardId, success => Debug.Log("ScoreReport " + score + " : " + success));
    }

    public void WaveClearAchievementCheck(int stage)
    {
        // stage counts from 1: stage 3 reports StageClearAchievementIds[2], and 0 or anything past
        // 6 is ignored.
        if (stage < 1 || stage > StageClearAchievementIds.Length) return;
        string id = StageClearAchievementIds[stage - 1];
        // 100.0 is percent progress, which marks the achievement fully unlocked.
        Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement " + id + " : " + success));
    }

    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
