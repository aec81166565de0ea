/// <summary>
/// The room being played and its open pop.
/// </summary>
public class MissionManager : Singleton<MissionManager>
{
    /// <summary>
    /// 当前关卡: operations call its methods by name
    /// </summary>
    public MissionBase m_MissionNow;

    /// <summary>
    /// 当前打开的弹窗
    /// </summary>
    public PopBase m_PopNow;

    public void ClosePop()
    {
        if (m_PopNow)
        {
            m_PopNow.Btn_Close();
        }
        m_PopNow = null;
    }
}
