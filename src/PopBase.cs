using UnityEngine;

/// <summary>
/// A close-up view: a tap opens it, its close button closes it.
/// </summary>
public class PopBase : MonoBehaviour
{
    public virtual void Btn_Open()
    {
        gameObject.SetActive(true);
        MissionManager.Instance.m_PopNow = this;
    }

    public virtual void Btn_Close()
    {
        gameObject.SetActive(false);
    }
}
