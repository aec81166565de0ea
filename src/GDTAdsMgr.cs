/*
 * Wraps the GDTAD ad calls behind one persistent singleton component, which the static constructor
 * creates. Init starts the SDK with the ids from AdConst, then schedules the first loads. Every
 * load, show, hide and ready method forwards straight to GDTAD, with no state of its own. The
 * close of an interstitial reaches game code through the OnInterstitialClose delegate.
 */
using UnityEngine;

public class GDTAdsMgr : MonoBehaviour
{
    # region 单例模式
    /// <summary>
    /// Set by the static constructor and cleared in OnDestroy; nothing sets it again afterwards.
    /// </summary>
    private static GDTAdsMgr m_Instance;
    /// <summary>
    /// Handlers run from InterstitialClose; add with += so handlers already subscribed are kept.
    /// </summary>
    public System.Action OnInterstitialClose;
    /// <summary>
    /// Runs before the first use of any static member and builds a GameObject that survives scene
    /// loads. A UnityException is logged as a warning and not rethrown, so m_Instance can stay null
    /// if AddComponent fails.
    /// </summary>
    static GDTAdsMgr()
    {
        try
        {
            GameObject gameObject = new GameObject("GDTAdsMgr");
            m_Instance = gameObject.AddComponent<GDTAdsMgr>();
            DontDestroyOnLoad(gameObject);
        }
        catch (UnityException)
        {
            Debug.LogWarning("It looks like you have the GDTAdsMgr on a GameObject in your scene. Please remove the script from your scene.");
        }
    }

    /// <summary>
    /// Never creates a new instance, so after OnDestroy callers get null with a warning logged.
    /// </summary>
    public static GDTAdsMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                Debug.LogWarning(" GDTAdsMgr is NUll");
            }

            return m_Instance;
        }
    }

    private void OnDestroy()
    {
        m_Instance = null;
    }
    #endregion

    void Start()
    {
     
    }
    /// <summary>
    /// GDTAD.init receives all four AdConst ids before any load is scheduled.
    /// </summary>
    public void Init()
    {
        #region 广点通
        GDTAD.init(AdConst.GDT_AppId, AdConst.GDT_BannerAdId, AdConst.GDT_CubeAdId, AdConst.GDT_InterstitialId);
        // The banner, interstitial and cube loads wait 2 seconds of game time after GDTAD.init,
        // so calls made right after Init may find no ad loaded.
        CoroutineManager.Instance.DelayStart(2, () => 
        {
            Debug.Log("广点通 加载广告");
            LoadInterstitialAd();
            LoadCubeAd();
            LoadBannerAd();
        });
        #endregion
    }
    /// <summary>
    /// 加载Banner广告
    /// </summary>
    public void LoadBannerAd()
    {
        #region 广点通
        GDTAD.LoadBannerAd();
        #endregion
    }
    public void ShowBannerAd()
    {
        #region 广点通
        GDTAD.ShowBannerAd();
        #endregion
    }
    /// <summary>
    /// 隐藏Banner广告
    /// </summary>
    public void HideBannerAd()
    {
        #region 广点通
        GDTAD.HideBannerAd();
        #endregion
    }

    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public void ShowInterstitialAd()
    {
        #region 广点通
        GDTAD.ShowIntertertalAd();
        #endregion
    }
    public void LoadInterstitialAd() 
    {
        #region 广点通
        GDTAD.LoadInterteristalAd();
        #endregion
    }
    /// <summary>
    /// 展示Cube广告
    /// </summary>
    public void ShowCubeAd()
    {
        #region 广点通
        GDTAD.ShowCubeAd();
        #endregion
    }
    /// <summary>
    /// 隐藏Cube广告
    /// </summary>
    public void HideCubeAd()
    {
        #region 广点通
        GDTAD.HideCubeAd();
        #endregion
    }
    //广点通
    public void LoadCubeAd()
    {
        #region 广点通
        GDTAD.LoadCubeAd();
        #endregion
    }

    #region 检测广告是否准备
    /// <summary>
    /// 检测广告是否准备
    /// </summary>
    /// <returns></returns>
    public bool IsBannerLoadReady()
    {
        #region 广点通
        return GDTAD.IsBannerLoadReady();
        #endregion
    }
    public bool IsInterstitialLoadReady()
    {   
        #region 广点通
        return GDTAD.IsInterstitialLoadReady();
        #endregion
    }
    public bool IsCubeAdLoadReady()
    {   
        #region 广点通
        return GDTAD.IsCubeAdLoadReady();
        #endregion
    }
    #endregion


    /// <summary>
    /// A null delegate is skipped, so the close is ignored when no handler is subscribed.
    /// </summary>
    void InterstitialClose()
    {
        if (OnInterstitialClose != null)
        {
            OnInterstitialClose();
        }
    }
}
