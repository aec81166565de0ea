using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh scene, with its own save folder, and reads what the game says.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter m_Said = new StringWriter();
    readonly TextWriter m_Console = Console.Out;
    readonly CultureInfo m_Culture = CultureInfo.CurrentUICulture;

    protected GameTest()
    {
        Engine.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "room-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        Console.SetOut(m_Said);
    }

    public void Dispose()
    {
        Console.SetOut(m_Console);
        CultureInfo.CurrentUICulture = m_Culture;
    }

    /// <summary>What the game has said since the last call.</summary>
    protected string Said()
    {
        string text = m_Said.ToString();
        m_Said.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Builds an object as a scene holds it: wired before it wakes.</summary>
    protected static T Make<T>(string name, Action<T> wire = null, bool active = true) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        wire?.Invoke(component);
        go.SetActive(active);
        return component;
    }

    protected static PointerEventData Pointer { get { return new PointerEventData(); } }
}
