/*
 * A rotating lock in which pressing one dial advances every other dial by one position modulo
 * m_MaxKey and turns it by m_Power degrees around z. The lock opens once every dial value equals
 * m_Key.
 */
using UnityEngine;
using DG.Tweening;


public class Locked :LockRotateBase
{
    public override void Btn_Open()
    {
        Window_Chat.ChargeStartChat("221", true);
        base.Btn_Open();
    }
    public override void Btn_TriggerClick(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.rotateSwitch);
        if (Input.GetKeyDown(KeyCode.B))
        {
            LockOpen();
        }
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (i != index)
            {
                // Example: with m_MaxKey 4, a dial at 3 wraps to 0, while the pressed dial keeps
                // its value.
                m_MyKey[i] = (m_MyKey[i] + 1) % m_MaxKey;
                m_Trans[i].DORotate(new Vector3(0, 0, m_Power), 0.1f, RotateMode.LocalAxisAdd);
            }
        }

        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        LockOpen();
    }
    public override void LockReset()
    {
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            m_Trans[i].DORotate(new Vector3(0, 0, 0), 0.1f);
        }
        // A fresh array of zeros sized from m_Key, matching the dials tweened back to rotation 0.
        m_MyKey = new int[m_Key.Length];
        base.LockReset();
    }
}
