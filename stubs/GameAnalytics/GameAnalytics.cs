// Stands in for the GameAnalytics SDK (GameAnalyticsSDK), an analytics service that is not rebuilt: it logs each event.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() => Debug.Log("GameAnalytics: initialized");

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01) =>
            Debug.Log($"GameAnalytics progression: {progressionStatus} {progression01}");

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score) =>
            Debug.Log($"GameAnalytics progression: {progressionStatus} {progression01} score {score}");
    }
}
