// Stand-in for Unity Ads (UnityEngine.Advertisements), not the ad service: after Initialize an ad is
// ready, and Show keeps it showing until the person ends it with Advertisement.End(result), which
// calls the ShowOptions' resultCallback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        static ShowOptions showing;

        public static bool isShowing { get { return showing != null; } }

        public static void Initialize(string gameId) { initialized = true; }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId, ShowOptions showOptions) { showing = showOptions; }

        /// <summary>Ends the ad that is showing with the person's result.</summary>
        public static void End(ShowResult result)
        {
            ShowOptions options = showing;
            showing = null;
            if (options.resultCallback != null) options.resultCallback(result);
        }
    }
}
