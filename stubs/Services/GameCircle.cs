// Stands in for the Amazon GameCircle plugin (sign-in, achievements, leaderboards): prints what the
// service would do; sign-in answers on a later frame.
using System;
using UnityEngine;

public static class AGSClient
{
    public static event Action ServiceReadyEvent;
    // Init always succeeds here, so this is never raised.
    public static event Action<string> ServiceNotReadyEvent { add { } remove { } }

    static bool ready;

    public static bool IsServiceReady()
    {
        return ready;
    }

    public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync)
    {
        Engine.Print("GameCircle: signing in");
        Engine.Later(() =>
        {
            ready = true;
            Engine.Print("GameCircle: signed in");
            if (ServiceReadyEvent != null)
                ServiceReadyEvent();
        });
    }
}

public static class AGSAchievementsClient
{
    public static event Action<string> UpdateAchievementSucceededEvent;
    public static event Action<string, string> UpdateAchievementFailedEvent;

    public static void ShowAchievementsOverlay()
    {
        Engine.Print("GameCircle: showing achievements");
    }

    /// <summary>
    /// Progress is neither stored nor sent; success or failure is raised at once, depending only on
    /// whether sign-in has finished, where the real client sends it to the GameCircle service.
    /// </summary>
    public static void UpdateAchievementProgress(string achievementId, float progress, int userData)
    {
        if (AGSClient.IsServiceReady())
        {
            Engine.Print("GameCircle: achievement " + achievementId + " progress " + progress);
            if (UpdateAchievementSucceededEvent != null)
                UpdateAchievementSucceededEvent(achievementId);
        }
        else if (UpdateAchievementFailedEvent != null)
        {
            UpdateAchievementFailedEvent(achievementId, "service not ready");
        }
    }
}

public static class AGSLeaderboardsClient
{
    public static event Action<string> SubmitScoreSucceededEvent;
    public static event Action<string, string> SubmitScoreFailedEvent;

    public static void ShowLeaderboardsOverlay()
    {
        Engine.Print("GameCircle: showing leaderboards");
    }

    public static void SubmitScore(string leaderboardId, long score, int userData)
    {
        if (AGSClient.IsServiceReady())
        {
            Engine.Print("GameCircle: score " + score + " posted to " + leaderboardId);
            if (SubmitScoreSucceededEvent != null)
                SubmitScoreSucceededEvent(leaderboardId);
        }
        else if (SubmitScoreFailedEvent != null)
        {
            SubmitScoreFailedEvent(leaderboardId, "service not ready");
        }
    }
}
