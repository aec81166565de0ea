using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI's root, which shows tips at the top of the screen.
/// </summary>
public class UIRoot : Singleton<UIRoot>
{
    public Text m_TopText;

    /// <summary>
    /// 显示提示: the text of that id, for a few seconds.
    /// </summary>
    public void ShowTop(string textId)
    {
        m_TopText.text = GameDataManager.GetText(textId);
        m_TopText.gameObject.SetActive(true);
        CancelInvoke("HideTop");
        Invoke("HideTop", 2.5f);
    }

    void HideTop()
    {
        m_TopText.gameObject.SetActive(false);
    }
}
