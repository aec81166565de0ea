// Stand-in for Unity Ads (UnityEngine.Advertisements): after Initialize every placement is ready
// on a later frame; a shown ad reports Finished on a later frame, unless a test sets NextResult.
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

        /// <summary>What the next shown ad reports; it returns to Finished once used.</summary>
        public static ShowResult NextResult = ShowResult.Finished;
        static Advertisement() { Engine.OnReset += () => { s_Ready = false; NextResult = ShowResult.Finished; }; }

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
            ShowResult result = NextResult;
            NextResult = ShowResult.Finished;
            Debug.Log("[Unity Ads] " + (placementId ?? "video") + " shown");
            Engine.Later(() =>
            {
                s_Ready = true;
                showOptions.resultCallback?.Invoke(result);
            });
        }
    }
}
