/// <summary>
/// A lock in a pop: opening it saves m_OperationName and closes the pop.
/// </summary>
public class LockBase : PopBase
{
    /// <summary>
    /// 锁打开后保存的操作名称
    /// </summary>
    public string m_OperationName;

    public virtual void LockOpen()
    {
        GameDataManager.SaveOperationData(m_OperationName);
        Btn_Close();
    }
}
