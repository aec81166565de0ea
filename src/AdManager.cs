/// <summary>
/// The game's ad state.
/// </summary>
public class AdManager : Singleton<AdManager>
{
    /// <summary>
    /// 激励视频广告正在播放
    /// </summary>
    public bool m_IsRewardRing;
}
