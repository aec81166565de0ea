// Stand-in for Unity Ads (UnityEngine.Advertisements): after Initialize every placement is ready
// on a later frame; a shown ad is watched to the end and reports Finished on a later frame.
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
        static bool s_Ready;
        static Advertisement() { Engine.OnReset += () => s_Ready = false; }

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode)
        {
            Engine.Later(() => s_Ready = true);
        }

        public static bool IsReady(string placementId = null) { return s_Ready; }

        public static void Show(ShowOptions showOptions) { Show(null, showOptions); }

        /// <summary>While an ad shows none is ready; the next is ready once it has ended.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            s_Ready = false;
            Debug.Log("[Unity Ads] " + (placementId ?? "video") + " shown");
            Engine.Later(() =>
            {
                s_Ready = true;
                showOptions.resultCallback?.Invoke(ShowResult.Finished);
            });
        }
    }
}
