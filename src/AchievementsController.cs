/*
 * Counts the achievements reported since the counter was last reset and reports each one to Social
 * at full progress. The result of each report is only logged.
 */
using UnityEngine;

public static class AchievementsController
{
    /// <summary>
    /// The achievements reported since the current game began.
    /// </summary>
    public static int AchievementsInGameCounter { get; private set; }

    public static void ReportAchievement(string achievementId)
    {
        // The count rises before the report is made, whether or not the report succeeds.
        AchievementsInGameCounter++;
        Social.ReportProgress(achievementId, 100.0, success => {
            Debug.Log(success ? "Achievement reported: " + achievementId : "Failed to report achievement: " + achievementId);
        });
    }

    public static void ResetAchievementsInGameCounter()
    {
        AchievementsInGameCounter = 0;
    }
}
