// Stand-in for Unity Ads (UnityEngine.Advertisements): every ad is ready and is watched to its end.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show()
        {
            Show("video", null);
        }

        /// <summary>
        /// Calls back before returning; Unity Ads does so after the ad closes.
        /// </summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult { Failed, Skipped, Finished }
}
