// Stand-in for the Vungle SDK: init reports on a later frame, each loaded placement is available
// on a later frame, and a played ad finishes, watched to the end, on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs
{
    public bool IsCompletedView;
    public double TimeWatched;
    public bool WasCallToActionClicked;
}

public static class Vungle
{
    static readonly HashSet<string> s_Available = new HashSet<string>();
    public static event Action onInitializeEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    static Vungle()
    {
        Engine.OnReset += () =>
        {
            s_Available.Clear();
            onInitializeEvent = null;
            onAdFinishedEvent = null;
        };
    }

    public static void init(string appId, string[] placements) { Engine.Later(() => onInitializeEvent?.Invoke()); }

    public static void loadAd(string placementId) { Engine.Later(() => s_Available.Add(placementId)); }

    public static bool isAdvertAvailable(string placementId) { return s_Available.Contains(placementId); }

    public static void playAd(string placementId)
    {
        s_Available.Remove(placementId);
        Debug.Log("[Vungle] " + placementId + " shown");
        Engine.Later(() => onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs { IsCompletedView = true, TimeWatched = 15 }));
    }
}
