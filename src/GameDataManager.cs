using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物品类型
/// </summary>
public enum ItemType
{
    Normal,
}

/// <summary>
/// The saved game: what the game data manager keeps in the "GameData" file.
/// </summary>
[Serializable]
public class GameData
{
    public int m_Gold;
    /// <summary>
    /// 操作进度: 1 once done
    /// </summary>
    public Dictionary<string, int> m_Operations = new Dictionary<string, int>();
    public Dictionary<string, string> m_Settings = new Dictionary<string, string>();
    /// <summary>
    /// 背包物品名称
    /// </summary>
    public List<string> m_BagItems = new List<string>();
    /// <summary>
    /// 看过的对白Id
    /// </summary>
    public List<string> m_SeenChats = new List<string>();
}

/// <summary>
/// The player's progress, saved through FileUtils on every change, and the game's text table.
/// </summary>
public static class GameDataManager
{
    private static GameData m_Data;
    private static Dictionary<string, string> m_Texts;

    /// <summary>
    /// 跳过关卡需要的金币; index 4 is the maze.
    /// </summary>
    public static readonly int[] breakGold = { 10, 20, 30, 40, 50 };

    public static GameData Data
    {
        get
        {
            if (m_Data == null)
            {
                Load();
            }
            return m_Data;
        }
    }

    /// <summary>
    /// Reads the saved game; a missing or damaged save starts afresh.
    /// </summary>
    public static void Load()
    {
        try
        {
            m_Data = JsonUtility.FromJson<GameData>(FileUtils.ReadFile("GameData"));
        }
        catch (Exception e)
        {
            Debug.LogError("存档损坏！" + e.Message);
            m_Data = null;
        }
        if (m_Data == null)
        {
            m_Data = new GameData();
        }
    }

    public static void Save()
    {
        FileUtils.WriteFile("GameData", JsonUtility.ToJson(Data));
    }

    public static int Gold
    {
        get { return Data.m_Gold; }
        set
        {
            Data.m_Gold = value;
            Save();
        }
    }

    public static int GetOperationValue(string name)
    {
        int value;
        return Data.m_Operations.TryGetValue(name, out value) ? value : 0;
    }

    public static void SetOperationValue(string name, int value)
    {
        Data.m_Operations[name] = value;
        Save();
    }

    /// <summary>
    /// 操作是否完成
    /// </summary>
    public static bool GetOperationData(string name)
    {
        return GetOperationValue(name) > 0;
    }

    public static void SaveOperationData(string name)
    {
        SetOperationValue(name, 1);
    }

    public static void SaveSetting(string key, string value)
    {
        Data.m_Settings[key] = value;
        Save();
    }

    /// <summary>
    /// The item of that name; its art is the sprite of the same name.
    /// </summary>
    public static ItemInfo GetItemInfo(string name)
    {
        return new ItemInfo(name, Resources.Load<Sprite>(name));
    }

    /// <summary>
    /// The line of that id from the text table (Resources/Text: one "id=text" a line).
    /// </summary>
    public static string GetText(string id)
    {
        if (m_Texts == null)
        {
            m_Texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Text").text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    m_Texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }
        string text;
        return m_Texts.TryGetValue(id, out text) ? text : id;
    }
}
