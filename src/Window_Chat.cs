using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The dialogue window: it shows a line from the text table until the player taps it.
/// </summary>
public class Window_Chat : MonoBehaviour, IPointerClickHandler
{
    public Text m_Text;
    private Action m_FinishCallBack;

    private static Window_Chat Window
    {
        get { return WindowManager.Instance.GetWindow<Window_Chat>(WindowName.Window_Chat); }
    }

    /// <summary>
    /// 开始对白. With isOnce the line shows only the first time; the ids seen are saved.
    /// </summary>
    public static void ChargeStartChat(string id, bool isOnce)
    {
        if (isOnce)
        {
            if (GameDataManager.Data.m_SeenChats.Contains(id))
            {
                return;
            }
            GameDataManager.Data.m_SeenChats.Add(id);
            GameDataManager.Save();
        }
        Window_Chat window = Window;
        window.m_FinishCallBack = null;
        window.m_Text.text = GameDataManager.GetText(id);
        window.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs once the dialogue closes, or at once when none shows.
    /// </summary>
    public static void SetFinishCallBack(Action callBack)
    {
        Window_Chat window = Window;
        if (window.gameObject.activeSelf)
        {
            window.m_FinishCallBack = callBack;
        }
        else if (callBack != null)
        {
            callBack();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.SetActive(false);
        Action callBack = m_FinishCallBack;
        m_FinishCallBack = null;
        if (callBack != null)
        {
            callBack();
        }
    }
}
