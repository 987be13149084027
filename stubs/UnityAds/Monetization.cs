// Stands in for Unity Ads (UnityEngine.Monetization), an ad service that is not rebuilt: an ad is ready once the
// service is initialized, and showing it logs it.
namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static PlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent { placementId = placementId };
    }

    public class PlacementContent
    {
        public string placementId;
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show() => Debug.Log("Unity ad shown: " + placementId);
    }
}
