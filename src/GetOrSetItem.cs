/*
 * Runs a one-time scene interaction on click. It checks that a prerequisite operation is saved and
 * that the required bag item is selected, grants the listed items, saves this operation's name,
 * and then updates images and objects. SmoothHandle makes the change with Show/Hide calls, calls a
 * public parameterless method on the current mission named exactly m_OperationName, shows texts
 * and closes a popup. Handle sets a matching layout with Visiable/InVisiable and runs no
 * callbacks; Init uses it when m_Value is 1. A positive m_DelayStart runs a "Pre"-prefixed mission
 * method at once and postpones SmoothHandle by that delay.
 */
using UnityEngine;
using System;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GetOrSetItem : OperationBase,IPointerClickHandler
{
    /// <summary>
    /// 执行完毕后隐藏的多个物体
    /// </summary>
    public Image[] m_HideImages;

    /// <summary>
    /// 改射线false的按钮
    /// </summary>
    public Image[] m_RayCastFalseImages;

    /// <summary>
    /// 显示的多个物体
    /// </summary>
    public Image[] m_ShowImages;
    /// <summary>
    /// 缓缓显示的多个物体
    /// </summary>
    public Image[] m_ShowImagesTime;

    /// <summary>
    /// 激活射线检测
    /// </summary>
    public Image[] m_RayCastTrueImages;

    /// <summary>
    /// 不见的图片
    /// </summary>
    public Image[] m_InVisiableImages;

    /// <summary>
    /// 见到的图片
    /// </summary>
    public Image[] m_VisiableImages;

    /// <summary>
    /// 获得的物品名称
    /// </summary>
    public string[] m_GetItemName;
    /// <summary>
    ///由于某种原因引起的延迟执行
    /// </summary>
    public float m_DelayStart;
    /// <summary>
    ///进度完成后需要弹出的提示的Id
    /// </summary>
    public string m_finishTextId;
    /// <summary>
    ///进度完成后对白Id
    /// </summary>
    public string m_DramaTextId;
    /// <summary>
    ///进度完成后播放的音效
    /// </summary>
    public SoundName m_soundName;
    /// <summary>
    /// Both SmoothHandle and Handle deactivate these objects after all the image changes.
    /// </summary>
    public GameObject[] m_hideObject;
    public GameObject[] m_showObject;

    /// <summary>
    /// 操作需要的东西的名字
    /// </summary>
    public string m_NeedOperationName;

    /// <summary>
    /// 操作需要的东西的没获得的提示
    /// </summary>
    public string m_NeedOperatioTextId;

    /// <summary>
    /// Handed to the chat window only when m_DramaTextId starts a dialogue, and registered after
    /// that chat has started.
    /// </summary>
    public System.Action m_DramaFinishedCallBack;

    /// <summary>
    /// When assigned, this popup is closed as the last step of SmoothHandle; Handle leaves it open.
    /// </summary>
    public PopBase m_closePop;
    
    /// <summary>
    /// With m_Value equal to 1, only the visual end state is restored: no sound, items, save,
    /// mission method or text.
    /// </summary>
    public override void Init()
    {
        if (m_Value == 1)
        {
            Handle();
        }
    }


    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // Looked up on every click rather than cached.
        Window_Bag m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The prerequisite check comes first. If it fails, the optional hint shows and the method
        // returns before any item is used or anything is saved.
        if (!string.IsNullOrEmpty(m_NeedOperationName) && !GameDataManager.GetOperationData(m_NeedOperationName))
        {
            if (!string.IsNullOrEmpty(m_NeedOperatioTextId))
            {
                UIRoot.Instance.ShowTop(m_NeedOperatioTextId);
            }
            return;
        }
        if (!string.IsNullOrEmpty(m_NeedItemName))
        {
            if (m_Bag.IsSelect(m_NeedItemName))
            {
                // With m_NeedItemName set and that item selected, the item is consumed only when
                // m_ItemDestroy tests true. Otherwise selection alone passes the check and the
                // item stays in the bag.
                if (m_ItemDestroy)
                {
                    m_Bag.UseItem(m_ItemDestroy);
                }
            }
            else
            {
                // The floating text and the chat line can both show on the same failed click, each
                // only if its id is set.
                if (!string.IsNullOrEmpty(m_FloatingTextId))
                {
                    UIRoot.Instance.ShowTop(m_FloatingTextId);
                }
                if (!string.IsNullOrEmpty(m_FloatingChatTextId))
                {
                    Window_Chat.ChargeStartChat(m_FloatingChatTextId, true);
                }
                return;
            }
        }
        // A sound value of 0 or below plays nothing.
        if (m_soundName > 0)
        {
            SoundManager.Instance.PlayEffect(m_soundName);
        }

        for (int i = 0; i < m_GetItemName.Length; i++)
        {
            m_Bag.GetItem(GameDataManager.GetItemInfo(m_GetItemName[i]), true, true);
        }

        // Saved before the possibly delayed visuals, so the save does not wait for m_DelayStart.
        GameDataManager.SaveOperationData(m_OperationName);
        if (m_DelayStart > 0)
        {
            CoroutineManager.Instance.DelayStart(m_DelayStart, SmoothHandle);
            // GetMethod matches only a public method with this exact name; for an operation named
            // X it looks up PreX. If no such method exists, nothing is called, and an overloaded
            // name would throw.
            MethodInfo m = MissionManager.Instance.m_MissionNow.GetType().GetMethod("Pre" + m_OperationName);
            if (m != null)
            {  
                m.Invoke(MissionManager.Instance.m_MissionNow, null);
            }
                        
        }
        else
        {
            SmoothHandle();
        }
    }

    public virtual void SmoothHandle()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].Hide();
        }
        for (int j = 0; j < m_ShowImages.Length; j++)
        {
            m_ShowImages[j].Show();
        }
        for (int k = 0; k < m_ShowImagesTime.Length; k++)
        {
            // Each image gets its own argument, 1 plus its index: the first gets 1 and the third
            // gets 3.
            m_ShowImagesTime[k].Show(1+k);
        }
        for (int l = 0; l < m_VisiableImages.Length; l++)
        {
            m_VisiableImages[l].Visiable();
        }
        for (int m = 0; m < m_InVisiableImages.Length; m++)
        {
            m_InVisiableImages[m].InVisiable();
        }

        for (int n = 0; n < m_RayCastTrueImages.Length; n++)
        {
            m_RayCastTrueImages[n].raycastTarget = true;
        }

        for (int n = 0; n < m_RayCastFalseImages.Length; n++)
        {
            m_RayCastFalseImages[n].raycastTarget = false;
        }
        for (int m = 0; m < m_hideObject.Length; m++)
        {
            m_hideObject[m].gameObject.SetActive(false);
        }
        for (int m = 0; m < m_showObject.Length; m++)
        {
            m_showObject[m].gameObject.SetActive(true);
        }
        // Runs after the layout calls above and uses the bare operation name, unlike the Pre call.
        MethodInfo method = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName);
        if (method != null)
        {
            method.Invoke(MissionManager.Instance.m_MissionNow, null);
        }        
        if (!string.IsNullOrEmpty(m_finishTextId))
        {
            UIRoot.Instance.ShowTop(m_finishTextId);
        }      
        if (!string.IsNullOrEmpty(m_DramaTextId))
        {
            Window_Chat.ChargeStartChat(m_DramaTextId, true);
            // Registered right after starting the chat so that it belongs to this dialogue.
            Window_Chat.SetFinishCallBack(m_DramaFinishedCallBack);
        }
        if (m_closePop)
        {
            m_closePop.Btn_Close();
        }
    }

    /// <summary>
    /// Sets the end layout directly with Visiable/InVisiable, including m_ShowImagesTime without
    /// any per-index argument, and touches no save, bag or mission state.
    /// </summary>
    public void Handle()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].InVisiable();
        }
        for (int j = 0; j < m_ShowImages.Length; j++)
        {
            m_ShowImages[j].Visiable();
        }
        for (int k = 0; k < m_ShowImagesTime.Length; k++)
        {
            m_ShowImagesTime[k].Visiable();
        }
        for (int l = 0; l < m_VisiableImages.Length; l++)
        {
            m_VisiableImages[l].Visiable();
        }
        for (int m = 0; m < m_InVisiableImages.Length; m++)
        {
            m_InVisiableImages[m].InVisiable();
        }

        for (int n = 0; n < m_RayCastTrueImages.Length; n++)
        {
            m_RayCastTrueImages[n].raycastTarget = true;
        }

        for (int n = 0; n < m_RayCastFalseImages.Length; n++)
        {
            m_RayCastFalseImages[n].raycastTarget = false;
        }
        for (int m = 0; m < m_hideObject.Length; m++)
        {
            m_hideObject[m].gameObject.SetActive(false);
        }
        for (int m = 0; m < m_showObject.Length; m++)
        {
            m_showObject[m].gameObject.SetActive(true);
        }
    }
}
