using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A message window; the player's tap closes it.
/// </summary>
public class Window_CW : MonoBehaviour, IPointerClickHandler
{
    public Text m_Text;

    public void ShowGoldNotEnough()
    {
        m_Text.text = GameDataManager.GetText("3001");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
}
