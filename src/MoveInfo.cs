using UnityEngine;

/// <summary>
/// One tween step: move m_Trans to m_TargetPos after m_Delay seconds over m_Time seconds.
/// </summary>
[System.Serializable]
public class MoveInfo
{
    /// <summary>
    /// 移动的物体
    /// </summary>
    public RectTransform m_Trans;
    /// <summary>
    /// 目标位置
    /// </summary>
    public Vector2 m_TargetPos;
    /// <summary>
    /// 延迟时间
    /// </summary>
    public float m_Delay;   
    /// <summary>
    /// 移动时间
    /// </summary>
    public float m_Time = 1;

}
