/*
 * Serializable bag entry holding an item's name, type and two sprites; both constructors default
 * the type to Normal.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class ItemInfo
{
    /// <summary>
    /// 获得物品的名称
    /// </summary>
    public string m_ItemName;

    /// <summary>
    /// 获得物品的类型
    /// </summary>
    public ItemType m_ItemType;
   
    public Sprite m_Sprite;

    public Sprite m_BigSprite;
   

    /// <summary>
    /// 背包类
    /// </summary>
    public ItemInfo(string name, ItemType type = ItemType.Normal)
    {
        m_ItemName = name;
        m_ItemType = type;
    }

    /// <summary>
    /// Besides the name and type, it takes a sprite and an optional large sprite that stays null
    /// when omitted. The other constructor leaves both sprites null.
    /// </summary>
    public ItemInfo(string name,Sprite sprite, ItemType type = ItemType.Normal, Sprite bigSprite = null)
    {
        m_ItemName = name;
        m_Sprite = sprite;
        m_ItemType = type;
        m_BigSprite = bigSprite;
    }
}
