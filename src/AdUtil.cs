/*
 * Chooses and shows ads from AdMob, Unity Ads, Vungle and GDTAdsMgr: bottom banners, a centered
 * square banner, interstitials and reward videos. The order in which networks are tried depends on
 * whether the device language is Simplified Chinese. Init must run first, because it loads the
 * saved ad-purchase setting, starts each SDK and begins loading every AdMob format. Showing a
 * full-screen ad sets Time.timeScale to 0, and the matching close, finish or failure handler sets
 * it back to 1. SDK event handlers push follow-up work onto callbackQueue, which Update drains
 * each frame, and reloads after closes or failures are scheduled from there. The reward result
 * callback lives in handleFinished, which all reward paths share, and most handlers clear it after
 * answering.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Singleton that places itself on the NorvarioSDK GameObject the first time it is requested, so it
/// shares that object's lifetime.
/// </summary>
public class AdUtil : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; the getter adds a new component whenever this reads as null, so
    /// later calls return the same one.
    /// </summary>
    private static AdUtil m_Instance;

    public static AdUtil Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = NorvarioSDK.Instance.gameObject.AddComponent<AdUtil>();
            }

            return m_Instance;
        }
    }
    /// <summary>
    /// Holds the caller's result callback for the current reward ad, invoked by HandleShowResult,
    /// RewardUnityFailed, the AdMob reward handlers and the Vungle finish handler. Interstitial
    /// entry points set it to null so a finished interstitial answers no caller.
    /// </summary>
    private System.Action<bool> handleFinished;     //视频广告回调
    /// <summary>
    /// Set only when a Unity reward ad is shown; HandleShowResult calls it on ShowResult.Failed so
    /// Vungle gets a chance before the caller hears false.
    /// </summary>
    private System.Action handleFailed;             //视频广告播放失败回调

    //队列回调
    private ConcurrentQueue<System.Action> callbackQueue = new ConcurrentQueue<Action>();

    /// <summary>
    /// Static settings map filled by InitAdBuyData from the "AdSetting" file; it stays null until
    /// Init runs, and the IsBuyAd setter needs it to be non-null.
    /// </summary>
    private static Dictionary<string, string> m_AdSettingDic { get; set; }
    /// <summary>
    /// True when either source has a bottom banner ready: the AdMob load flag or GDTAdsMgr. Both
    /// checks run on every call, so the GDTAdsMgr query is always made.
    /// </summary>
    public bool IsBannerAdReady()
    {
        bool isReady = false;
        if (IsBottomBannerInitOk)
        {
            isReady = true;
        }
        if (GDTAdsMgr.Instance.IsBannerLoadReady())
        {
            isReady = true;
        }
        return isReady;
    }

    /// <summary>
    /// 方形banner广告 方形banner加载 是否不存在
    /// </summary>
    /// <returns></returns>
    public bool IsCubeAdReady()
    {
        // Same rule as IsBannerAdReady, applied to the square slot: the AdMob center banner flag
        // or the GDTAdsMgr cube ad.
        bool isReady = false;
        if (IsCenterBannerInitOk)
        {
            isReady = true;
        }
        if (GDTAdsMgr.Instance.IsCubeAdLoadReady())
        {
            isReady = true;
        }
        return isReady;


    }
    /// <summary>
    /// Replaced on every reload by LoadAdmobInter; ShowInterAd calls IsLoaded on it directly.
    /// </summary>
    private InterstitialAd m_MobInterstitial;

    internal BannerView m_MobRectBanner;
    internal BannerView m_MobBannerView;
    AdSize m_MobRectSize;
    /// <summary>
    /// Set to false when a square banner load starts and to true when that load succeeds.
    /// </summary>
    internal bool m_MobRectLoaded;
    /// <summary>
    /// 激励视频广告
    /// </summary>
    private RewardBasedVideoAd m_AdmobRewardAd;
    /// <summary>
    /// True from a successful AdMob reward load until the ad closes, grants its reward or fails to
    /// load; every AdMob readiness check requires it in addition to IsLoaded.
    /// </summary>
    private bool isLoadAdmobVideoAd;


    void Start()
    {
    }

    /// <summary>
    /// Seconds left before ShowInterstitialAd_WaitTime may show again; because it starts at
    /// AdConst.NormalAdCd, the first interstitial also waits a full cooldown.
    /// </summary>
    public float interstitialCooldown = AdConst.NormalAdCd;

    /// <summary>
    /// False at start. Update sets it to true when the countdown passes zero, and ShowInterAd sets
    /// it back to false after an interstitial is shown.
    /// </summary>
    public bool interstitialOK;
    public bool IsBottomBannerInitOk;//admob 底部普通banner
    public bool IsCenterBannerInitOk;//admob 中心方形banner
    public bool IsAdmobRewardAdInitOk;//admob视频 广告

    void Update()
    {
        // Drains the whole queue each frame. Actions enqueued while draining also run this frame,
        // because the queue is tried again.
        Action action;
        while (callbackQueue.TryDequeue(out action))
        {
            action();
        }

        // After an ad-free purchase the cooldown stops counting, but the queued callbacks above
        // still run every frame.
        if (IsBuyAd) return;
        //广告间隔检测
        if (interstitialCooldown > 0)
        {
            // Time.deltaTime is scaled by Time.timeScale, so the countdown halts while an ad has
            // paused time; for example, a 30 second cooldown at 60 fps takes about 1800 unpaused
            // frames.
            interstitialCooldown -= Time.deltaTime;
        }
        // Only a value below zero releases the gate, and the overshoot is clamped to 0.
        if (interstitialCooldown < 0)
        {
            interstitialCooldown = 0;
            interstitialOK = true;
        }
    }

    /// <summary>
    /// 广告初始化
    /// </summary>
    public void Init()
    {
        //检查是否记录已购买广告数据
        InitAdBuyData();

        //UnityAd初始化
        if (Advertisement.isSupported && !AdConst.UnityAdId.IsNull())
        {
            // The second argument is Unity Ads test mode, which is off here.
            Advertisement.Initialize(AdConst.UnityAdId, false);
            Debug.Log("UnityAd 初始化");
        }
        else
        {
            Debug.Log("UnityAd 初始化失败");
        }

        //AdMob初始化
        MobileAds.Initialize(AdConst.AdMobAppId);

        m_MobRectSize = AdSize.MediumRectangle;
        // Ratio of the screen density to 160 dpi, the baseline density.
        float dpiScale = Screen.dpi / 160f;
        // Converts a 600x500 canvas-space size into density-independent units. With scaleFactor 1
        // and 320 dpi, dpiScale is 2 and the size comes out as 300x250.
        m_MobRectSize = new AdSize((int)(600f * NorvarioSDK.Instance.m_RootCanvas.scaleFactor / dpiScale), (int)(500f * NorvarioSDK.Instance.m_RootCanvas.scaleFactor / dpiScale));

        // All four AdMob formats start loading here; each Load method returns early when its id is
        // null, which leaves that field null.
        LoadAdmobRectBanner();//加载方形广告
        LoadAdmobInter();
        LoadAdmobBanner();
        LoadAdmobRewardAd();
        //Vungle
        Vungle.onAdFinishedEvent += onVungleInterFinishedEvent;
        Vungle.onInitializeEvent += onVungleInitializeEvent;

        Vungle.init(AdConst.VungleId, AdConst.VungleAdIds);

        //初始化广点通广告
        GDTAdsMgr.Instance.Init();
        // GDTAdsMgr interstitials resume the game through this delegate, because ShowInterAd
        // pauses time for them too.
        GDTAdsMgr.Instance.OnInterstitialClose = OnGDTInterstitialClose;
    }

    /// <summary>
    /// Any read or parse exception is logged and treated like a missing file: the map becomes an
    /// empty dictionary, so IsBuyAd reads false.
    /// </summary>
    private void InitAdBuyData()
    {
        Dictionary<string, string> dic = null;
        try
        {
            dic = JsonUtility.FromJson<Dictionary<string, string>>(FileUtils.ReadFile("AdSetting"));
        }
        catch (Exception e)
        {
            Debug.LogError("存档损坏！" + e.ToString());
        }
        if (dic == null)
        {
            m_AdSettingDic = new Dictionary<string, string>();
        }
        else
        {
            m_AdSettingDic = dic;
        }
    }

    /// <summary>
    /// Static, so it can be read without an instance; it reads false until Init has loaded the
    /// settings.
    /// </summary>
    public static bool IsBuyAd
    {
        get
        {
            string buyAd;
            if (m_AdSettingDic != null && m_AdSettingDic.TryGetValue("BuyAd", out buyAd))
            {
                // A purchase is stored as a non-empty value, so an empty string counts as not
                // bought.
                return !string.IsNullOrEmpty(buyAd);
            }
            return false;
        }

        set
        {
            // True is stored as bool.ToString(), which is "True", and false as an empty string,
            // which the getter reads as not bought.
            if (m_AdSettingDic.ContainsKey("BuyAd"))
            {
                m_AdSettingDic["BuyAd"] = value ? value.ToString() : string.Empty;
            }
            else
            {
                m_AdSettingDic.Add("BuyAd", value ? value.ToString() : string.Empty);
            }

            // On every set, the whole map is serialized from a copy and written back to the
            // "AdSetting" file.
            string content = JsonUtility.ToJson(new Dictionary<string, string>(m_AdSettingDic));

            FileUtils.WriteFile("AdSetting", content);
        }
    }

    #region Banner相关

    /// <summary>
    /// 显示方形banner
    /// </summary>
    public void ShowRectBanner()
    {
        // Shows only the AdMob center banner, without the GDTAdsMgr fallback that ShowCubeAd uses.
        ShowCenterRectBanner();
    }

    private AdRequest CreateAdRequest()
    {
        // Every load builds a fresh request that registers the listed test devices, so those
        // devices receive test ads.
        return new AdRequest.Builder()
          .AddTestDevice("SIMULATOR")
          .AddTestDevice("f27f153c5d53624c5ca55907e6422fec")
          .AddTestDevice("03EAB0D870C9694377727AD6BACA2C56")
          .AddTestDevice("D19F9824023383198F1304944F1F7E1C")
          .Build();
    }

    /// <summary>
    /// 方形banner广告加载
    /// </summary>
    public void LoadAdmobRectBanner()
    {
        //方形banner 加载
        if (AdConst.MobRectBannerId.IsNull())
        {
            Debug.Log("AdMob 方形banner ID 为空 跳过初始化");
            return;
        }
        Debug.Log("AdMob 方形banner 初始化加载");
        // Cleared first so the flag reports only on the view created below.
        m_MobRectLoaded = false;
        if (m_MobRectBanner != null)
        {
            // The previous view is destroyed before it is replaced, so repeated calls don't leave
            // an old native banner behind.
            m_MobRectBanner.Destroy();
        }
        m_MobRectBanner = new BannerView(AdConst.MobRectBannerId, AdSize.MediumRectangle, AdPosition.Center);
        m_MobRectBanner.OnAdLoaded += OnMobRectBannerLoaded;
        m_MobRectBanner.OnAdFailedToLoad += OnMobRectBannerFailedToLoad;
        m_MobRectBanner.LoadAd(CreateAdRequest());
        // Hidden right away: ShowCenterRectBanner decides when it appears, and
        // OnMobRectBannerLoaded hides it again once it has loaded.
        m_MobRectBanner.Hide();
    }



    /// <summary>
    /// 谷歌插页广告
    /// </summary>
    private void LoadAdmobInter()
    {
        //插页加载
        if (AdConst.MobInterstitialId.IsNull())
        {
            Debug.Log("AdMob 插页 ID 为空 跳过初始化");
            return;
        }
        Debug.Log("AdMob 插页 初始化加载");

        // The interstitial is destroyed and rebuilt on every reload. The close and failure
        // handlers call this method again after 10 seconds, so each object serves at most one
        // show.
        if (m_MobInterstitial != null)
        {
            m_MobInterstitial.Destroy();
        }
        m_MobInterstitial = new InterstitialAd(AdConst.MobInterstitialId);
        // Called when the ad is closed.
        m_MobInterstitial.OnAdClosed += OnMobInterClosed;
        m_MobInterstitial.OnAdFailedToLoad += OnMobInterFailed;
        m_MobInterstitial.OnAdLoaded += OnMobInterLoaded;

        m_MobInterstitial.LoadAd(CreateAdRequest());
    }

    /// <summary>
    /// 底部Banner广告加载
    /// </summary>
    private void LoadAdmobBanner()
    {
        //普通banner 底部
        if (AdConst.MobBannerId.IsNull())
        {
            Debug.Log("AdMob 普通banner ID 为空 跳过初始化");
            return;
        }
        Debug.Log("AdMob 普通banner 初始化加载");
        // Created without destroying an earlier view; retries after a failed load reuse this view
        // through OnMobBannerFailedToLoad.
        m_MobBannerView = new BannerView(AdConst.MobBannerId, AdSize.Banner, AdPosition.Bottom);
        m_MobBannerView.OnAdLoaded += OnMobBannerLoaded;
        m_MobBannerView.OnAdFailedToLoad += OnMobBannerFailedToLoad;
        m_MobBannerView.LoadAd(CreateAdRequest());
        m_MobBannerView.Hide();
    }


    /// <summary>
    /// admob 激励广告加载
    /// </summary>
    private void LoadAdmobRewardAd()
    {
        //激励广告
        if (AdConst.MobRewardAdId.IsNull())
        {
            Debug.Log("AdMob 激励广告 ID 为空 跳过初始化");
            return;
        }
        Debug.Log("AdMob 激励广告 初始化加载");

        // RewardBasedVideoAd.Instance is shared, so the handlers added here persist; later reloads
        // go through RequestRewardBasedVideo and add no handlers.
        m_AdmobRewardAd = RewardBasedVideoAd.Instance;
        m_AdmobRewardAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        m_AdmobRewardAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        m_AdmobRewardAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        m_AdmobRewardAd.OnAdClosed += HandleMobRewardClosed;
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// 请求激励广告视频
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        AdRequest request = CreateAdRequest();
        m_AdmobRewardAd.LoadAd(request, AdConst.MobRewardAdId);
    }



    /// <summary>
    /// 显示普通Banner 并隐藏方形
    /// </summary>
    private void ShowBottomBanner()
    {
        // Does nothing until the bottom banner has loaded; hiding the square banner keeps the two
        // from showing at once.
        if (IsBottomBannerInitOk)
        {
            m_MobBannerView.Show();
            m_MobRectBanner.Hide();
        }
    }
    /// <summary>
    /// 显示普通banner
    /// </summary>
    public void ShowBannerAd()
    {
        // Simplified Chinese devices try GDTAdsMgr first and AdMob second, and all other devices
        // reverse the order. If neither is ready, nothing is shown.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            if (GDTAdsMgr.Instance.IsBannerLoadReady())
            {
                GDTAdsMgr.Instance.ShowBannerAd();
            }
            else if(Instance.IsBottomBannerInitOk)
            {
                Instance.ShowBottomBanner();
            }
        }
        else
        {
            if (Instance.IsBottomBannerInitOk)
            {
                Instance.ShowBottomBanner();
            }
            else if (GDTAdsMgr.Instance.IsBannerLoadReady())
            {
                GDTAdsMgr.Instance.ShowBannerAd();
            }
        }
    }

    /// <summary>
    /// 隐藏普通Banner
    /// </summary>
    public void HiddenBottomBanner()
    {
        // Hides both sources whichever one is showing; the null check covers an AdMob banner that
        // was never created because its id was empty.
        if (m_MobBannerView != null)
        {
            m_MobBannerView.Hide();
        }
        GDTAdsMgr.Instance.HideBannerAd();
    }

    /// <summary>
    /// 显示中心Banner方形 并隐藏普通Banner
    /// </summary>
    private void ShowCenterRectBanner()
    {
        // A square banner that has not loaded is hidden rather than shown.
        if (IsCenterBannerInitOk)
        {
            m_MobBannerView.Hide();
            m_MobRectBanner.Show();
        }
        else
        {
            m_MobRectBanner.Hide();
        }
        
    }

    /// <summary>
    /// 显示方形Banner
    /// </summary>
    public void ShowCubeAd()
    {
        // Same language rule as ShowBannerAd, applied to the square slot.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            if (GDTAdsMgr.Instance.IsCubeAdLoadReady())
            {
                GDTAdsMgr.Instance.ShowCubeAd();
            }
            else if (Instance.IsCenterBannerInitOk)
            {
                Instance.ShowCenterRectBanner();
            }
        }
        else
        {
            if (Instance.IsCenterBannerInitOk)
            {
                Instance.ShowCenterRectBanner();
            }
            else if (GDTAdsMgr.Instance.IsCubeAdLoadReady())
            {
                GDTAdsMgr.Instance.ShowCubeAd();
            }
        }
    }

    /// <summary>
    /// 隐藏方形banner
    /// </summary>
    public void HiddenCenterBanner()
    {
        if (m_MobRectBanner != null)
        {
            m_MobRectBanner.Hide();
        }
        GDTAdsMgr.Instance.HideCubeAd();
    }
    #endregion

    #region 插页相关
    /// <summary>
    /// 插页广告显示 间隔时间内不显示广告
    /// </summary>
    public void ShowInterstitialAd_WaitTime()
    {

        //广告检测
        if (!interstitialOK)
        {
            Debug.Log("插页显示的时间未到->" + interstitialCooldown);
            return;
        }

        // Clearing both callbacks means a finished Unity interstitial, which reports through
        // HandleShowResult, answers no pending reward caller.
        handleFinished = null;
        handleFailed = null;
        ShowInterAd();
    }

    /// <summary>
    /// 插页广告显示
    /// </summary>
    public void ShowInterstitialAd()
    {
        // Skips the cooldown check, but a shown ad still restarts the cooldown inside ShowInterAd.
        handleFinished = null;
        handleFailed = null;
        ShowInterAd();
    }



    /// <summary>
    /// 显示插页广告
    /// </summary>
    private void ShowInterAd()
    {
        Debug.Log("-----------显示插页广告-------------");
        // Simplified Chinese order is GDTAdsMgr, AdMob, the Unity default placement, then Vungle
        // placement 0. Each shown ad calls PauseTime rather than PauseGame, so the AdManager
        // reward flag is left alone, and the matching close handler resumes time.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            if (GDTAdsMgr.Instance.IsInterstitialLoadReady())
            {
              
                GDTAdsMgr.Instance.ShowInterstitialAd();

                PauseTime();
            }else if (m_MobInterstitial.IsLoaded())
            {
               
                m_MobInterstitial.Show();
                PauseTime();
            }
            else  if (Advertisement.IsReady())
            {
                Advertisement.Show(new ShowOptions
                {
                    resultCallback = HandleShowResult
                });
                PauseTime();
            }
            else if (Vungle.isAdvertAvailable(AdConst.VungleAdIds[0]))
            {
                Vungle.playAd(AdConst.VungleAdIds[0]);
                PauseTime();
            }
            else
            {
                // With nothing shown, returning here leaves the cooldown state unchanged.
                Debug.Log("插页全部未准备好");
                return;
            }

            // Reached only after an ad was shown; it restarts the countdown that Update runs.
            interstitialOK = false;
            interstitialCooldown = AdConst.NormalAdCd;
        }
        else
        {
            // Other languages try AdMob, then Unity, then Vungle, and GDTAdsMgr last.
            if (m_MobInterstitial.IsLoaded())
            {
                m_MobInterstitial.Show();
                PauseTime();
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show(new ShowOptions
                {
                    resultCallback = HandleShowResult
                });
                PauseTime();
            }
            else if (Vungle.isAdvertAvailable(AdConst.VungleAdIds[0]))
            {
                Vungle.playAd(AdConst.VungleAdIds[0]);
                PauseTime();
            }
            else if (GDTAdsMgr.Instance.IsInterstitialLoadReady())
            {
                GDTAdsMgr.Instance.ShowInterstitialAd();

                PauseTime();
                Debug.Log("插页全部未准备好 -- 显示广点通广告");
                // This branch returns before the cooldown reset below, so interstitialOK stays
                // true after a GDTAdsMgr interstitial.
                return;
            }
            else
            {
                Debug.Log("插页全部未准备好");
                return;
            }

            interstitialOK = false;
            interstitialCooldown = AdConst.NormalAdCd;

        }
    }
    #endregion


    #region 视频广告相关
    /// <summary>
    /// 视频广告是否准备好了 
    /// </summary>
    /// <returns></returns>
    public bool IsRewardAdOk()
    {
        // Checks run in a fixed order whatever the language, and one ready network is enough; the
        // AdMob check needs both the load flag and IsLoaded.
        if (Advertisement.IsReady(AdConst.UnityRewardPlaceId))
        {
            return true;
        }
        if (Vungle.isAdvertAvailable(AdConst.VungleAdIds[1]))
        {
            return true;
        }

        if (isLoadAdmobVideoAd && m_AdmobRewardAd != null &&  m_AdmobRewardAd.IsLoaded())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 显示奖励广告
    /// </summary>
    /// <param name="Finished">广告观看结束后回调， 不管是否正确结束，都会回调  true 看广告  false 看广告异常</param>
    public void ShowRewardAd(System.Action<bool> Finished = null)
    {
        //回调赋值
        handleFinished = Finished;
        // Cleared so a Unity fallback left from an earlier show can't run; only the Unity branches
        // set it again.
        handleFailed = null;
        // Simplified Chinese order is the Unity reward placement, Vungle placement 1, then AdMob;
        // other languages try AdMob, then Unity, then Vungle.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            if (Advertisement.IsReady(AdConst.UnityRewardPlaceId))
            {
                ShowOptions option = new ShowOptions();

                option.resultCallback = HandleShowResult;
                //播放失败回调
                handleFailed = () => RewardUnityFailed();
                //这个播放得有异常就走else if 不走admob广告
                Advertisement.Show(AdConst.UnityRewardPlaceId, option);
                PauseGame();
            }
            else if (Vungle.isAdvertAvailable(AdConst.VungleAdIds[1]))
            {
                Vungle.playAd(AdConst.VungleAdIds[1]);
                PauseGame();
            }
            else if (isLoadAdmobVideoAd  && m_AdmobRewardAd != null &&  m_AdmobRewardAd.IsLoaded())
            {
                // The AdMob result comes later. HandleRewardBasedVideoRewarded answers true and
                // clears the callback, so when HandleMobRewardClosed's 10 second delay runs it
                // finds null; a close without a reward answers false instead.
                m_AdmobRewardAd.Show();
                PauseGame();
            }
            else
            {
                // When no network is ready, the caller gets false at once, synchronously, and the
                // game is never paused.
                if (handleFinished != null)
                {
                    handleFinished(false);
                }
            }
        }
        else
        {
            if (isLoadAdmobVideoAd  && m_AdmobRewardAd != null && m_AdmobRewardAd.IsLoaded())
            {
                m_AdmobRewardAd.Show();
                PauseGame();
            }
            else if (Advertisement.IsReady(AdConst.UnityRewardPlaceId))
            {
                ShowOptions option = new ShowOptions();

                option.resultCallback = HandleShowResult;
                //播放失败回调
                handleFailed = () => RewardUnityFailed();
                //这个播放得有异常就走else if 不走admob广告
                Advertisement.Show(AdConst.UnityRewardPlaceId, option);
                PauseGame();
            }
            else if (Vungle.isAdvertAvailable(AdConst.VungleAdIds[1]))
            {
                Vungle.playAd(AdConst.VungleAdIds[1]);
                PauseGame();
            }
            else
            {
                if (handleFinished != null)
                {
                    handleFinished(false);
                }
            }
        }


    }

    /// <summary>
    /// Tries the same networks in the same orders as ShowRewardAd but never assigns handleFinished,
    /// so the result goes to whatever callback an earlier call left. With no video ready, it shows
    /// the square banner instead.
    /// </summary>
    public void ShowRewardAd2()
    {
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            if (Advertisement.IsReady(AdConst.UnityRewardPlaceId))
            {
                ShowOptions option = new ShowOptions();

                option.resultCallback = HandleShowResult;
                //播放失败回调
                handleFailed = () => RewardUnityFailed();
                //这个播放得有异常就走else if 不走admob广告
                Advertisement.Show(AdConst.UnityRewardPlaceId, option);
                PauseGame();
            }
            else if (Vungle.isAdvertAvailable(AdConst.VungleAdIds[1]))
            {
                Vungle.playAd(AdConst.VungleAdIds[1]);
                PauseGame();
            }
            else if (isLoadAdmobVideoAd && m_AdmobRewardAd != null && m_AdmobRewardAd.IsLoaded())
            {
                m_AdmobRewardAd.Show();
                PauseGame();
            }
            else
            {
               
                ShowCubeAd();

            }
        }
        else
        {
           if (isLoadAdmobVideoAd && m_AdmobRewardAd != null && m_AdmobRewardAd.IsLoaded())
            {
                m_AdmobRewardAd.Show();
                PauseGame();
            }
            else if (Advertisement.IsReady(AdConst.UnityRewardPlaceId))
            {
                ShowOptions option = new ShowOptions();

                option.resultCallback = HandleShowResult;
                //播放失败回调
                handleFailed = () => RewardUnityFailed();
                //这个播放得有异常就走else if 不走admob广告
                Advertisement.Show(AdConst.UnityRewardPlaceId, option);
                PauseGame();
            }
            else if (Vungle.isAdvertAvailable(AdConst.VungleAdIds[1]))
            {
                Vungle.playAd(AdConst.VungleAdIds[1]);
                PauseGame();
            }
            else
            {

                ShowCubeAd();

            }
        }
    }



    /// <summary>
    /// Unity广告播放失败 切换播放Vungle广告
    /// </summary>
    private bool RewardUnityFailed()
    {
        // Runs after a Unity reward failure. If Vungle placement 1 is ready it takes over and its
        // finish event answers the caller; otherwise the game resumes and the caller gets false.
        // The handleFailed lambda discards the return value.
        if (Vungle.isAdvertAvailable(AdConst.VungleAdIds[1]))
        {
            Vungle.playAd(AdConst.VungleAdIds[1]);
            PauseGame();
            return true;
        }
        else
        {
            ResumeGame();
            if (handleFinished != null)
            {
                handleFinished(false);
            }
            return false;
        }
    }

    /// <summary>
    /// Uunity 视频广告结束后返回的检测
    /// </summary>
    /// <param name="result"></param>
    private void HandleShowResult(ShowResult result)
    {
        // Serves both Unity interstitials, where both callbacks are null, and Unity reward ads.
        switch (result)
        {
            // Only a finished Unity ad grants the reward. A skip answers false and resumes the game.
            case ShowResult.Finished:
                //"The ad was successfully shown.";
                if (handleFinished != null)
                {
                    handleFinished(true);
                }
                handleFinished = null;
                ResumeGame();
                break;
            case ShowResult.Skipped:
                //"The ad was skipped before reaching the end.";
                if (handleFinished != null)
                {
                    handleFinished(false);
                }
                handleFinished = null;
                ResumeGame();
                break;
            // A reward ad's failure fallback either starts Vungle, which keeps the pause, or
            // resumes the game itself. An interstitial has no fallback, so it resumes here.
            case ShowResult.Failed:
                if (handleFailed != null)
                {
                    handleFailed();
                }
                else
                {
                    ResumeGame();
                }
                handleFailed = null;
                //"The ad failed to be shown.";
                break;
        }
    }
    #region admob 插页广告回调
    public void OnMobInterLoaded(object sender, EventArgs args)
    {
        Debug.Log("admob插页加载成功");
    }

    public void OnMobInterClosed(object sender, EventArgs args)
    {
        Debug.Log("admob插页关闭");
        // Work is queued for Update so that the delayed reload and the timeScale change run from
        // the frame loop rather than inside the SDK event. Time resumes when the action runs, and
        // the reload starts 10 seconds later.
        callbackQueue.Enqueue(() =>
        {
            
            CoroutineManager.Instance.DelayStart(10f, () =>
            {
                LoadAdmobInter();
            });

            ResumeGame();
        });
    }

    public void OnMobInterFailed(object sender, EventArgs args)
    {
        Debug.Log("admob插页加载失败");
        // 重新加载广告
        callbackQueue.Enqueue(() =>
        {

            CoroutineManager.Instance.DelayStart(10f, () =>
            {
                LoadAdmobInter();
            });
            ResumeGame();
        });
    }

    #endregion

    #region admob banner广告回调
    /// <summary>
    /// 方形广告加载成功事件处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnMobRectBannerLoaded(object sender, EventArgs args)
    {
        Debug.Log("admob方形banner加载成功");
        m_MobRectLoaded = true;
        IsCenterBannerInitOk = true;//方形admob广告可以展示
        // Keeps the loaded banner hidden until a show call asks for it.
        m_MobRectBanner.Hide();
    }

    /// <summary>
    /// 方形广告加载失败事件处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnMobRectBannerFailedToLoad(object sender, EventArgs args)
    {
        m_MobRectBanner.Hide();
        // Retries after 15 seconds on the same view; the flag below is cleared immediately so show
        // calls stop choosing this banner in the meantime.
        callbackQueue.Enqueue(() =>
        {
            // 重新加载广告
            CoroutineManager.Instance.DelayStart(15f, () =>
            {
                m_MobRectBanner.LoadAd(CreateAdRequest());
            });

        });

        IsCenterBannerInitOk = false;
        Debug.Log("admob方形banner加载失败");
    }


    /// <summary>
    /// 底部普通banner加载成功
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnMobBannerLoaded(object sender, EventArgs args)
    {
        IsBottomBannerInitOk = true;
        m_MobBannerView.Hide();
        Debug.Log("admob  普通banner加载成功");
    }

    public void OnMobBannerFailedToLoad(object sender, EventArgs args)
    {
        m_MobBannerView.Hide();
        IsBottomBannerInitOk = false;
        // The retry waits 20 seconds and reuses the same view.
        callbackQueue.Enqueue(() =>
        {
            CoroutineManager.Instance.DelayStart(20f, () =>
            {
                // 重新加载广告
                m_MobBannerView.LoadAd(CreateAdRequest());
            });
        });
        Debug.Log("admob 普通banner加载失败");
    }
    #endregion
    /// <summary>
    /// admob激励广告加载成功
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        // This is the flag that IsRewardAdOk and the show paths require besides IsLoaded; the
        // close, reward and failure handlers clear it.
        isLoadAdmobVideoAd = true;
    }
    /// <summary>
    /// admob激励广告 关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleMobRewardClosed(object sender, EventArgs args)
    {
        Debug.Log("=============admob 激励 关闭=================");
        // Cleared at once so no readiness check picks this ad while the queued work waits. The
        // game resumes when the action runs, but the answer and the next load wait 10 seconds.
        isLoadAdmobVideoAd = false;
        callbackQueue.Enqueue(() =>
        {
            CoroutineManager.Instance.DelayStart(10f, () =>
            {
                // A video closed without a reward answers false here, 10 seconds after close.
                if (handleFinished != null)
                {
                    handleFinished(false);
                }
                //赋空 
                handleFinished = null;
                RequestRewardBasedVideo();
            });

            ResumeGame();
        });
    }

    /// <summary>
    /// admob激励广告加载失败
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("=============admob 激励 加载失败=================");
        isLoadAdmobVideoAd = false;
        callbackQueue.Enqueue(() =>
        {
            CoroutineManager.Instance.DelayStart(10f, () =>
            {
                // A failed load drops any pending callback without invoking it, then retries the
                // load.
                handleFinished = null;
                RequestRewardBasedVideo();
            });
        });

    }
    /// <summary>
    /// admob 激励成功
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Debug.Log("=============admob 激励 奖励=================");
        // Answers true from Update and clears the callback so the later close handler finds
        // nothing to answer; it then resumes time and reloads after 10 seconds.
        callbackQueue.Enqueue(() =>
        {
            Debug.Log("rewarded");
            //admob广告发放完奖励，就关闭
            isLoadAdmobVideoAd = false;
            if (handleFinished != null)
            {
                handleFinished(true);
            }
            handleFinished = null;


            CoroutineManager.Instance.DelayStart(10f, () =>
            {
                RequestRewardBasedVideo();
            });

            ResumeGame();
        });
    }
    #endregion

    #region Vungle相关


    //初始化
    public void onVungleInitializeEvent()
    {
        // Throughout this class, placement 0 serves interstitials and placement 1 serves reward
        // videos; both are preloaded once Vungle reports it is ready.
        Vungle.loadAd(AdConst.VungleAdIds[0]);
        Vungle.loadAd(AdConst.VungleAdIds[1]);
        Debug.Log("----------------Vungle 广告初始化成功!");
    }
    public void onVungleInterFinishedEvent(string placeId, AdFinishedEventArgs arg)
    {
        Debug.Log(placeId + " onVungleInterFinishedEvent event received." + "IsCompletedView:" + arg.IsCompletedView + "TimeWatched:" + arg.TimeWatched + "WasCallToActionClicked:" + arg.WasCallToActionClicked);
        // Placement 0 only resumes the game. Any other placement answers the reward callback with
        // true whether or not IsCompletedView is set.
        if (placeId == AdConst.VungleAdIds[0])
        {
            ResumeGame();
        }
        else
        {
            if (handleFinished != null)
            {
                handleFinished(true);
            }
            ResumeGame();
        }

        //重新加载Vungle
        callbackQueue.Enqueue(() =>
        {
            Vungle.loadAd(placeId);
        });

        //赋空
        handleFinished = null;
    }
    #endregion

    private void OnGDTInterstitialClose()
    {
        ResumeGame();
    }


    private void PauseGame()
    {
        Debug.Log("---------------------播放视频广告----暂停游戏-------------");
        // Sets AdManager's flag before stopping time; ResumeGame resets only the time scale, not
        // this flag.
        AdManager.Instance.m_IsRewardRing = true;
        PauseTime();
    }

    private void PauseTime()
    {
        Debug.Log("-------------------------PauseGame1-------------Timescale=1");
        // A timeScale of 0 halts scaled time, including the interstitial countdown in Update.
        Time.timeScale = 0;
    }

    private void ResumeGame()
    {
        Debug.Log("-------------------------恢复游戏暂停-------------Timescale=0");
        // Always sets the scale to 1 rather than a saved value, so any earlier custom timeScale is
        // replaced.
        Time.timeScale = 1;
    }
}
