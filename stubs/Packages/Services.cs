// Stand-ins for outside services that are not rebuilt: Unity Ads (an ad is always ready and is watched to
// its end unless a test says otherwise), the app store (a purchase answers unpaid; only a test's own call
// may make it pay), Firebase Analytics (events are recorded), and the MiniJSON namespace (used by `using`).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback { get; set; } }
    public static class Advertisement
    {
        /// <summary>How the next ads end (a test may set another result).</summary>
        public static ShowResult result = ShowResult.Finished;
        public static bool IsReady() => true;
        public static void Show(string placementId, ShowOptions options) => options?.resultCallback?.Invoke(result);
    }
}

namespace UnityEngine.Purchasing
{
    public static class AppStore
    {
        /// <summary>The product ids asked for, in order.</summary>
        public static readonly List<string> requests = new List<string>();
        static bool pays;
        /// <summary>Only for a test: makes the following purchases pay.</summary>
        public static void PayForTest(bool pay) => pays = pay;
        public static void Buy(string productId, Action<string> onPurchased, Action<string> onFailed)
        {
            requests.Add(productId);
            if (pays) onPurchased?.Invoke(productId); else onFailed?.Invoke(productId);
        }
    }
}

namespace UnityEngine.Purchasing.MiniJSON
{
    /// <summary>Only the namespace is used (by a `using`).</summary>
    public static class Json { }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>The events logged, in order.</summary>
        public static readonly List<string> events = new List<string>();
        public static void LogEvent(string name) => events.Add(name);
    }
}
