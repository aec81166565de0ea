/*
 * Tests AdUtil's choice among ad networks, its cooldowns, time stopping and rewarded callbacks by
 * starting the SDK object and stepping engine time. They check the log the networks write; Said
 * returns what was logged since its previous call, which the exact-match asserts rely on. Chinese
 * switches the UI culture, which moves banners and interstitials to GDT.
 */
using System.Globalization;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : GameTest
{
    /// <summary>Builds the SDK object and runs the frame in which it starts.</summary>
    static AdUtil StartSdk()
    {
        Canvas canvas = Make<Canvas>("Canvas");
        Make<NorvarioSDK>("NorvarioSDK", sdk => sdk.m_RootCanvas = canvas);
        // One short frame runs the SDK object's start, which initialises every network.
        Engine.Frame(0.02f);
        return AdUtil.Instance;
    }

    static void Chinese() { CultureInfo.CurrentUICulture = new CultureInfo("zh-CN"); }

    [Fact]
    public void StartingTheSdkInitialisesEveryNetworkAndLoadsItsAds()
    {
        AdUtil ads = StartSdk();
        string said = Said();
        Assert.Contains("UnityAd 初始化\n", said);
        Assert.Contains("[AdMob] initialised " + AppConst.AdMobAppId, said);
        Assert.Contains("[GDT] initialised " + AppConst.GDT_AppId, said);
        // After 0.1 s the Unity Ads, AdMob and Vungle loads are done but GDT's are not; after 2
        // more seconds GDT's are ready too.
        Engine.Run(0.1f);
        Assert.True(ads.IsBottomBannerInitOk && ads.IsCenterBannerInitOk && ads.IsRewardAdOk());
        Assert.True(Advertisement.IsReady() && RewardBasedVideoAd.Instance.IsLoaded());
        Assert.True(Vungle.isAdvertAvailable(AppConst.VungleAdIds[0]) && Vungle.isAdvertAvailable(AppConst.VungleAdIds[1]));
        Assert.False(GDTAdsMgr.Instance.IsBannerLoadReady() || GDTAdsMgr.Instance.IsCubeAdLoadReady() || GDTAdsMgr.Instance.IsInterstitialLoadReady());
        Engine.Run(2);
        Assert.True(GDTAdsMgr.Instance.IsBannerLoadReady() && GDTAdsMgr.Instance.IsCubeAdLoadReady() && GDTAdsMgr.Instance.IsInterstitialLoadReady());
    }

    [Fact]
    public void BannersShowAndHideTheLoadedOnesInTheOrderOfTheLanguage()
    {
        AdUtil ads = StartSdk();
        // Show requests made before anything is loaded are dropped, not queued: no " shown" line
        // appears once the loads finish.
        Assert.False(ads.IsBannerAdReady() || ads.IsCubeAdReady());
        ads.ShowBannerAd();
        ads.ShowCubeAd();
        Engine.Run(2.1f);
        Assert.DoesNotContain(" shown", Said());
        Assert.True(ads.IsBannerAdReady() && ads.IsCubeAdReady());

        ads.ShowBannerAd();
        // Outside Chinese, banners go to AdMob; showing the rect banner first hides the bottom
        // one, and HiddenCenterBanner hides the rect banner.
        Assert.Equal("[AdMob] banner YOUR_ADMOB_BANNER_ID shown\n", Said());
        ads.ShowRectBanner();
        Assert.Equal("[AdMob] banner YOUR_ADMOB_BANNER_ID hidden\n[AdMob] banner YOUR_ADMOB_RECT_BANNER_ID shown\n", Said());
        ads.HiddenCenterBanner();
        Assert.Equal("[AdMob] banner YOUR_ADMOB_RECT_BANNER_ID hidden\n", Said());

        // Under zh-CN the same calls show and hide GDT's banner and cube instead.
        Chinese();
        ads.ShowBannerAd();
        ads.ShowCubeAd();
        Assert.Equal("[GDT] banner shown\n[GDT] cube shown\n", Said());
        ads.HiddenBottomBanner();
        ads.HiddenCenterBanner();
        Assert.Equal("[GDT] banner hidden\n[GDT] cube hidden\n", Said());
    }

    [Fact]
    public void InterstitialsWaitTheirTimeAndStopTheGameWhileTheyShow()
    {
        AdUtil ads = StartSdk();
        Engine.Run(1);
        // The first wait-time interstitial falls inside the cooldown and shows nothing; after
        // NormalAdCd one-second frames it shows.
        ads.ShowInterstitialAd_WaitTime();
        Assert.DoesNotContain(" shown", Said());
        for (int i = 0; i < AppConst.NormalAdCd; i++) Engine.Frame(1);
        ads.ShowInterstitialAd_WaitTime();
        Assert.Contains("[AdMob] interstitial YOUR_ADMOB_INTERSTITIAL_ID shown", Said());
        // Time stops while the interstitial is up and resumes on the next frame, when it closes;
        // the third call right after is back in cooldown.
        Assert.Equal(0, Time.timeScale);
        Engine.Frame(0.02f);
        Assert.Equal(1, Time.timeScale);
        ads.ShowInterstitialAd_WaitTime();
        Assert.DoesNotContain(" shown", Said());

        // ShowInterstitialAd skips the cooldown and plays a Unity Ads video; time resumes after it
        // whether it completes or fails.
        ads.ShowInterstitialAd();
        Assert.Contains("[Unity Ads] video shown", Said());
        Assert.Equal(0, Time.timeScale);
        Engine.Frame(0.02f);
        Assert.Equal(1, Time.timeScale);
        // Sets the result the next Unity Ads show reports.
        Advertisement.NextResult = ShowResult.Failed;
        ads.ShowInterstitialAd();
        Assert.Contains("[Unity Ads] video shown", Said());
        Engine.Frame(0.02f);
        Assert.Equal(1, Time.timeScale);

        // With ads bought, the cooldown stays at NormalAdCd and interstitialOK stays false however
        // long time runs.
        AdUtil.IsBuyAd = true;
        for (int i = 0; i < AppConst.NormalAdCd + 10; i++) Engine.Frame(1);
        Assert.False(ads.interstitialOK);
        Assert.Equal(AppConst.NormalAdCd, ads.interstitialCooldown);
    }

    [Fact]
    public void GdtInterstitialComesFirstInSimplifiedChineseAndResumesTheGameWhenClosed()
    {
        Chinese();
        AdUtil ads = StartSdk();
        // 2.1 s lets the GDT interstitial load; the Said call discards the startup log.
        Engine.Run(2.1f);
        Said();
        ads.ShowInterstitialAd();
        string said = Said();
        Assert.Contains("[GDT] interstitial shown", said);
        Assert.DoesNotContain("[AdMob] interstitial", said);
        Assert.Equal(0, Time.timeScale);
        Engine.Frame(0.02f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RewardedVideoCallsBackTrueWhenWatchedAndFalseWhenSkippedOrNoneIsReady()
    {
        AdUtil ads = StartSdk();
        // With nothing loaded, ShowRewardAd calls back false at once; xUnit's Assert.False on a
        // bool? fails on null, so the call must have happened.
        Assert.False(ads.IsRewardAdOk());
        bool? watched = null;
        ads.ShowRewardAd(ok => watched = ok);
        Assert.False(watched);

        Engine.Run(0.1f);
        Assert.True(ads.IsRewardAdOk());
        watched = null;
        // With a video ready, the callback waits until the ad closes on the next frame, and time
        // is stopped meanwhile.
        ads.ShowRewardAd(ok => watched = ok);
        Assert.Null(watched);
        Assert.Equal(0, Time.timeScale);
        Engine.Frame(0.02f);
        Assert.True(watched);
        Assert.Equal(1, Time.timeScale);
        // A skipped video calls back false and still resumes time.
        Advertisement.NextResult = ShowResult.Skipped;
        watched = null;
        ads.ShowRewardAd(ok => watched = ok);
        Assert.Contains("[Unity Ads] " + AppConst.UnityRewardPlaceId + " shown", Said());
        Engine.Frame(0.02f);
        Assert.False(watched);
        Assert.Equal(1, Time.timeScale);

        // After these two calls without a callback, the second going to Vungle's second placement,
        // no rewarded video is ready; ShowRewardAd2 then shows the rect banner instead.
        ads.ShowRewardAd();
        ads.ShowRewardAd();
        Assert.Contains("[Vungle] " + AppConst.VungleAdIds[1] + " shown", Said());
        Assert.False(ads.IsRewardAdOk());
        ads.ShowRewardAd2();
        Assert.Contains("[AdMob] banner YOUR_ADMOB_RECT_BANNER_ID shown", Said());

        // After 10.1 s the video shown is AdMob's; NextSkipped makes it end unwatched, and 10.1 s
        // later the callback has given false.
        Engine.Run(10.1f);
        RewardBasedVideoAd.Instance.NextSkipped = true;
        watched = null;
        ads.ShowRewardAd(ok => watched = ok);
        Assert.Contains("[AdMob] rewarded video shown", Said());
        Engine.Run(10.1f);
        Assert.False(watched);
    }

    [Fact]
    public void BoughtAdsAreSavedAndReadBackByTheNextStart()
    {
        // An unreadable AdSetting file is reported as damaged and leaves IsBuyAd false.
        FileUtils.WriteFile("AdSetting", "not json");
        StartSdk();
        Assert.Contains("存档损坏", Said());
        Assert.False(AdUtil.IsBuyAd);

        // Setting IsBuyAd writes the file at once, in the JSON checked below.
        AdUtil.IsBuyAd = true;
        Assert.Equal("{\"BuyAd\":\"True\"}", FileUtils.ReadFile("AdSetting"));
        // After Reset, a fresh start must read the flag back from the file, in both directions.
        Engine.Reset();
        StartSdk();
        Assert.True(AdUtil.IsBuyAd);

        AdUtil.IsBuyAd = false;
        Engine.Reset();
        StartSdk();
        Assert.False(AdUtil.IsBuyAd);
    }
}
