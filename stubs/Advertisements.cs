// Stand-in for Unity Ads (UnityEngine.Advertisements): a phone whose ads are ready once initialized;
// Show prints the ad and reports its result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized;
        /// <summary>
        /// What the next ad reports: Finished, unless a test sets another.
        /// </summary>
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported => true;

        public static void Initialize(string gameId) { isInitialized = true; Engine.Say("ads initialized: " + gameId); }

        public static bool IsReady() { return isInitialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Say("ad " + placementId + ": " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
