using System;
using UnityEngine;

/// <summary>
/// 窗口名称: each window's object bears its name.
/// </summary>
public enum WindowName
{
    Window_Bag,
    Window_Chat,
    Window_CW,
}

/// <summary>
/// Finds and opens the game's windows.
/// </summary>
public class WindowManager : Singleton<WindowManager>
{
    public MonoBehaviour[] m_Windows;

    public T GetWindow<T>(WindowName name) where T : MonoBehaviour
    {
        return (T)Array.Find(m_Windows, w => w.name == name.ToString());
    }

    public T OpenWindow<T>(WindowName name) where T : MonoBehaviour
    {
        T window = GetWindow<T>(name);
        window.gameObject.SetActive(true);
        return window;
    }
}
