// Plain stand-in for the Unity Ads service, written from the game's calls (not the vendor's code). The ad service is not
// rebuilt: no ad is shown; the host chooses how ads end from then on (host-only API: NextResult, kept until the host
// changes it; null = no ad ready).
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
        public static ShowResult? NextResult = ShowResult.Finished;

        public static bool IsReady(string placementId) => NextResult != null;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = NextResult ?? ShowResult.Failed;
            Console.WriteLine("Ad " + placementId + ": " + result);
            // The result arrives once the ad has closed: on the next frame, not during Show.
            pending += () => showOptions?.resultCallback?.Invoke(result);
        }

        static Action pending;

        // Called by FrameLoop at the start of each frame (and with clear on Reset).
        internal static void Deliver(bool clear = false)
        {
            Action llamadas = pending;
            pending = null;
            if (!clear) llamadas?.Invoke();
        }
    }
}
