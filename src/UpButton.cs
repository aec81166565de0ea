/*
 * Like RightButton but upward: while pressed, each frame moves m_Magnet along its local up axis by
 * m_Speed times the frame time, since Translate uses self space by default.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class UpButton : MoveBase {
    bool IsPointerDown = false;
    
    private void Update()
    {
        if (IsPointerDown&&IsDown)
        {
            m_Magnet.transform.Translate(Vector2.up * m_Speed * Time.deltaTime);
        }
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        IsPointerDown = true;
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        IsPointerDown = false;
        base.OnPointerUp(eventData);
    }
}
