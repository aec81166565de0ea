// Stand-in for the GDT ad SDK: loads succeed on a later frame; an interstitial ends on a later
// frame with SendMessage("InterstitialClose") to the "GDTAdsMgr" object.
using System.Collections.Generic;
using UnityEngine;

public static class GDTAD
{
    static readonly HashSet<string> s_Loaded = new HashSet<string>(), s_Shown = new HashSet<string>();
    static GDTAD() { Engine.OnReset += () => { s_Loaded.Clear(); s_Shown.Clear(); }; }

    public static void init(string appId, string bannerId, string cubeId, string interstitialId) { Debug.Log("[GDT] initialised " + appId); }

    static void Load(string ad) { Engine.Later(() => s_Loaded.Add(ad)); }
    /// <summary>Says when an ad appears or goes.</summary>
    static void Set(string ad, bool shown)
    {
        if (shown ? s_Shown.Add(ad) : s_Shown.Remove(ad)) Debug.Log("[GDT] " + ad + (shown ? " shown" : " hidden"));
    }

    public static void LoadBannerAd() { Load("banner"); }
    public static void LoadCubeAd() { Load("cube"); }
    public static void LoadInterteristalAd() { Load("interstitial"); }
    public static bool IsBannerLoadReady() { return s_Loaded.Contains("banner"); }
    public static bool IsCubeAdLoadReady() { return s_Loaded.Contains("cube"); }
    public static bool IsInterstitialLoadReady() { return s_Loaded.Contains("interstitial"); }
    public static void ShowBannerAd() { Set("banner", true); }
    public static void HideBannerAd() { Set("banner", false); }
    public static void ShowCubeAd() { Set("cube", true); }
    public static void HideCubeAd() { Set("cube", false); }

    public static void ShowIntertertalAd()
    {
        s_Loaded.Remove("interstitial");
        Set("interstitial", true);
        Engine.Later(() =>
        {
            Set("interstitial", false);
            GameObject.Find("GDTAdsMgr").SendMessage("InterstitialClose");
        });
    }
}
