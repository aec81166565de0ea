using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions later, on game time.
/// </summary>
public class CoroutineManager : Singleton<CoroutineManager>
{
    private class DelayCall
    {
        public float m_Time;
        public Action m_Action;
    }

    private readonly List<DelayCall> m_Calls = new List<DelayCall>();

    /// <summary>
    /// Runs the action once, after that many seconds of game time.
    /// </summary>
    public void DelayStart(float seconds, Action action)
    {
        m_Calls.Add(new DelayCall { m_Time = seconds, m_Action = action });
    }

    void Update()
    {
        foreach (DelayCall call in m_Calls.ToArray())
        {
            call.m_Time -= Time.deltaTime;
            if (call.m_Time <= 0)
            {
                m_Calls.Remove(call);
                call.m_Action();
            }
        }
    }
}
