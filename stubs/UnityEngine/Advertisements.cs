// Stand-in for the ad service, which is not rebuilt: it is not supported, shows nothing and is never
// ready. Only a test's own call to ReadyForTest makes one ad ready, with the result Show then reports.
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
        static ShowResult? readyResult;

        public static bool isSupported => false;
        public static void Initialize(string gameId) { }
        public static bool IsReady() => readyResult != null;
        public static bool IsReady(string placementId) => readyResult != null;
        public static void Show() => readyResult = null;

        public static void Show(string placementId, ShowOptions options)
        {
            if (readyResult is not ShowResult result) return;
            readyResult = null;
            options?.resultCallback?.Invoke(result);
        }

        /// <summary>For tests only: makes one ad ready, which Show then ends with this result.</summary>
        public static void ReadyForTest(ShowResult result) => readyResult = result;
        internal static void Reset() => readyResult = null;
    }
}
