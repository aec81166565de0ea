/*
 * Keeps app-wide ad timing, ad network identifiers and store links as static fields, so any script
 * reads them through the class name without an instance of this MonoBehaviour. AdConst derives
 * from it and adds no members, so the same statics can also be read as AdConst members.
 */
using UnityEngine;

public class AppConst : MonoBehaviour {


	public static readonly int NormalAdCd = 240;        /* 普通广告展示间隔 */
	public static readonly bool AdTestMode = false;     /* 广告测试标志 */

	public static readonly string AdUrlCN = "http://api.games-cn.example/littlegame.php?gameid=78";     /* 中国广告URL */
	public static readonly string AdUrl = "http://api.games.example/littlegame.php?gameid=78";   /* 其他国家广告URL */

	public static readonly string LikeUrl = "https://play.google.com/store/apps/details?id=com.example.planc.ggplay";
	/// <summary>
	/// Unlike its neighbours this link is not readonly, so code can replace it at runtime, and
	/// every later read sees the new value.
	/// </summary>
	public static string MoreGameUrl = "https://play.google.com/store/apps/developer?id=ExampleStudio";       /* 更多游戏URL */

	public static readonly string UnityAdId = "YOUR_UNITY_ADS_GAME_ID";
	public static readonly string MobBannerId = "YOUR_ADMOB_BANNER_ID";
	public static readonly string MobRectBannerId = "YOUR_ADMOB_RECT_BANNER_ID";
	public static readonly string MobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static readonly string VungleId = "YOUR_VUNGLE_APP_ID";
	/// <summary>
	/// Index 0 holds the default placement id and index 1 the reward placement id, so callers pick
	/// by position.
	/// </summary>
	public static readonly string[] VungleAdIds = { "YOUR_VUNGLE_DEFAULT_PLACEMENT_ID", "YOUR_VUNGLE_REWARD_PLACEMENT_ID" };
	public static readonly string UnityRewardPlaceId = "YOUR_ADMOB_REWARD_ID";
	public static readonly string AdMobAppId = "YOUR_ADMOB_APP_ID";
	public static readonly string MobRewardAdId = "YOUR_ADMOB_REWARD_VIDEO_ID";
	public static readonly string GDT_AppId = "YOUR_GDT_APP_ID";
	public static readonly string GDT_BannerAdId = "YOUR_GDT_BANNER_ID";
	public static readonly string GDT_CubeAdId = "YOUR_GDT_CUBE_ID";
	public static readonly string GDT_InterstitialId = "YOUR_GDT_INTERSTITIAL_ID";

    /// <summary>
    /// A mutable shared flag, unlike the readonly settings above, so every reader sees the same
    /// single value.
    /// </summary>
    public static bool isPlayAd = false;
}

/// <summary>
/// The ad scripts' name for AppConst.
/// </summary>
public class AdConst : AppConst { }
