using UnityEngine;

/// <summary>
/// A lock of rings that turn in steps; it opens when every ring shows its key.
/// </summary>
public class LockRotateBase : LockBase
{
    /// <summary>
    /// 正确的位置
    /// </summary>
    public int[] m_Key;

    /// <summary>
    /// 当前的位置
    /// </summary>
    public int[] m_MyKey;

    /// <summary>
    /// 每个环的位置数
    /// </summary>
    public int m_MaxKey;

    /// <summary>
    /// 环
    /// </summary>
    public Transform[] m_Trans;

    /// <summary>
    /// 每步旋转的角度
    /// </summary>
    public float m_Power;

    public virtual void Btn_TriggerClick(int index)
    {
    }

    public virtual void LockReset()
    {
    }
}
