// Stand-in for the AdMob SDK (GoogleMobileAds.Api): every load succeeds on a later frame through
// its event, and a shown ad ends on a later frame through its reward and close events (a test may
// set NextSkipped to have a video closed unrewarded).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { Debug.Log("[AdMob] initialised " + appId); }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public AdSize(int width, int height) { }
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);
    }

    public enum AdPosition { Bottom, Center }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class BannerView
    {
        readonly string m_Id;
        bool m_Shown;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_Id = adUnitId; }
        public void LoadAd(AdRequest request) { Engine.Later(() => OnAdLoaded?.Invoke(this, EventArgs.Empty)); }
        public void Show() { Set(true); }
        public void Hide() { Set(false); }
        public void Destroy() { Set(false); }
        /// <summary>Says when the banner appears or goes.</summary>
        void Set(bool shown)
        {
            if (shown != m_Shown) Debug.Log("[AdMob] banner " + m_Id + (shown ? " shown" : " hidden"));
            m_Shown = shown;
        }
    }

    public class InterstitialAd
    {
        readonly string m_Id;
        bool m_Loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public InterstitialAd(string adUnitId) { m_Id = adUnitId; }
        public void LoadAd(AdRequest request) { Engine.Later(() => { m_Loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }); }
        public bool IsLoaded() { return m_Loaded; }
        public void Show()
        {
            m_Loaded = false;
            Debug.Log("[AdMob] interstitial " + m_Id + " shown");
            Engine.Later(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
        public void Destroy() { m_Loaded = false; }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd s_Instance;
        public static RewardBasedVideoAd Instance { get { return s_Instance ?? (s_Instance = new RewardBasedVideoAd()); } }
        static RewardBasedVideoAd() { Engine.OnReset += () => s_Instance = null; }

        bool m_Loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public void LoadAd(AdRequest request, string adUnitId) { Engine.Later(() => { m_Loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }); }
        public bool IsLoaded() { return m_Loaded; }
        /// <summary>Closes the next shown video unrewarded, as a skip does; it returns to false once used.</summary>
        public bool NextSkipped;

        /// <summary>The video is watched to the end, rewarded, then closed; a skipped one is only closed.</summary>
        public void Show()
        {
            m_Loaded = false;
            bool skipped = NextSkipped;
            NextSkipped = false;
            Debug.Log("[AdMob] rewarded video shown");
            Engine.Later(() =>
            {
                if (!skipped) OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
