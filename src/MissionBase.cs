using UnityEngine;

/// <summary>
/// 关卡名称
/// </summary>
public enum MissionName
{
    Mission9 = 9,
}

/// <summary>
/// A room. Its start makes it the mission now and runs Init, which restores every operation.
/// </summary>
public class MissionBase : MonoBehaviour
{
    public MissionName m_MissionName;

    void Start()
    {
        MissionManager.Instance.m_MissionNow = this;
        Init(m_MissionName);
    }

    public virtual void Init(MissionName Name)
    {
        m_MissionName = Name;
        foreach (OperationBase operation in FindObjectsOfType<OperationBase>(true))
        {
            operation.Init();
        }
    }
}
