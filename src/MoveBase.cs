/*
 * Base for the hold-to-move buttons. Pointer down and up play the button sound, tint m_MyButton
 * black or white and set IsDown, which the subclasses' Update loops read to move m_Magnet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MoveBase : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {
    /// <summary>
    /// Distance per second; for example, holding for 2s moves the magnet 0.4 units.
    /// </summary>
    protected float m_Speed = 0.2f;
    public GameObject m_Magnet;
    public Image m_MyButton;
    protected bool IsDown=false;
    public virtual void OnPointerDown(PointerEventData eventData)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MyButton.color = Color.black;
        IsDown = true;
    }   
    public virtual void OnPointerUp(PointerEventData eventData)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MyButton.color = Color.white;
        IsDown = false;
    }
}
