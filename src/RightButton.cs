/*
 * While held, moves m_Magnet along its own right axis by m_Speed times deltaTime each frame. Its
 * own flag is set before the base call, so both flags are true together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class  RightButton: MoveBase{
    bool IsPointDown = false;
    private void Update()
    {
        if (IsPointDown&&IsDown)
        {
            m_Magnet.transform.Translate(Vector2.right * m_Speed * Time.deltaTime);
        }
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        IsPointDown = true;
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        IsPointDown = false;
        base.OnPointerUp(eventData);
    }
}
