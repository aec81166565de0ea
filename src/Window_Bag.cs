using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包: the items the player holds, shown in its slots; the player selects one by tapping its
/// slot. The contents are saved with the game data.
/// </summary>
public class Window_Bag : MonoBehaviour
{
    public Image[] m_Slots;
    private readonly List<ItemInfo> m_Items = new List<ItemInfo>();
    private int m_SelectIndex = -1;

    void Awake()
    {
        foreach (string name in GameDataManager.Data.m_BagItems)
        {
            m_Items.Add(GameDataManager.GetItemInfo(name));
        }
        Refresh();
    }

    /// <summary>
    /// 获得物品: saved when isSave, the slots redrawn when isShow.
    /// </summary>
    public void GetItem(ItemInfo item, bool isSave, bool isShow)
    {
        m_Items.Add(item);
        if (isSave)
        {
            Save();
        }
        if (isShow)
        {
            Refresh();
        }
    }

    public bool IsSelect(string name)
    {
        return m_SelectIndex >= 0 && m_Items[m_SelectIndex].m_ItemName == name;
    }

    /// <summary>
    /// 使用选中的物品, removing it when isDestroy.
    /// </summary>
    public void UseItem(bool isDestroy)
    {
        if (isDestroy && m_SelectIndex >= 0)
        {
            m_Items.RemoveAt(m_SelectIndex);
            Save();
        }
        m_SelectIndex = -1;
        Refresh();
    }

    public void DeleteItem(string name)
    {
        int index = m_Items.FindIndex(i => i.m_ItemName == name);
        if (index < 0)
        {
            return;
        }
        m_Items.RemoveAt(index);
        m_SelectIndex = -1;
        Save();
        Refresh();
    }

    /// <summary>
    /// The slot's button: selects the item in it, or nothing for an empty slot.
    /// </summary>
    public void Btn_SelectItem(int index)
    {
        m_SelectIndex = index < m_Items.Count ? index : -1;
        Refresh();
    }

    private void Save()
    {
        GameDataManager.Data.m_BagItems = m_Items.ConvertAll(i => i.m_ItemName);
        GameDataManager.Save();
    }

    /// <summary>
    /// Each slot shows its item, the selected one darkened.
    /// </summary>
    private void Refresh()
    {
        for (int i = 0; i < m_Slots.Length; i++)
        {
            bool full = i < m_Items.Count;
            float shade = i == m_SelectIndex ? 0.6f : 1;
            m_Slots[i].sprite = full ? m_Items[i].m_Sprite : null;
            m_Slots[i].color = new Color(shade, shade, shade, full ? 1 : 0);
        }
    }
}
