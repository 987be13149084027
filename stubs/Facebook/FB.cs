// Stands in for the Facebook SDK (Facebook.Unity), an analytics service that is not rebuilt: it logs each app event.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(System.Action onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp() => Debug.Log("Facebook: app activated");

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) =>
            Debug.Log($"Facebook event: {logEvent} {valueToSum} " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
