using UnityEngine;

/// <summary>
/// Something in the room the player can do once or toggle; its state is saved under
/// m_OperationName.
/// </summary>
public class OperationBase : MonoBehaviour
{
    /// <summary>
    /// 操作名称
    /// </summary>
    public string m_OperationName;

    /// <summary>
    /// 需要选中的物品名称
    /// </summary>
    public string m_NeedItemName;

    /// <summary>
    /// 使用后物品消失
    /// </summary>
    public bool m_ItemDestroy;

    /// <summary>
    /// 没有物品时的提示Id
    /// </summary>
    public string m_FloatingTextId;

    /// <summary>
    /// 没有物品时的对白Id
    /// </summary>
    public string m_FloatingChatTextId;

    /// <summary>
    /// The saved state: 1 once done.
    /// </summary>
    public int m_Value
    {
        get { return GameDataManager.GetOperationValue(m_OperationName); }
        set { GameDataManager.SetOperationValue(m_OperationName, value); }
    }

    /// <summary>
    /// Runs when the room starts, to show the saved state.
    /// </summary>
    public virtual void Init()
    {
    }
}
