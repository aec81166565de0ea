/*
 * Lets one item move back and forth between the scene and the bag. m_Value records the current
 * side and picks the branch on each click. One direction requires the needed item to be selected
 * and uses it; the other puts m_ItemName into the bag. m_FirsetGet swaps which value, 0 or 1, is
 * the pick-up side. Reaching 1 runs SmoothHandle and reaching 0 runs SmoothFlip, and each then
 * calls an optional mission method named m_OperationName followed by that digit.
 */
using UnityEngine;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GetSetItem : OperationBase,IPointerClickHandler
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
    public string m_ItemName;

    /// <summary>
    /// 首次触发
    /// </summary>
    public bool m_FirsetGet;

    /// <summary>
    /// Assigned only in Init, so Init must run before the first click.
    /// </summary>
    Window_Bag m_Bag;
    

    public override void Init()
    {
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Only m_Value 1 is restored on load. For 0 nothing changes, so the scene's own layout
        // stands for that state.
        if (m_Value == 1)
        {
            Handle();
        }
    }


    /// <summary>
    /// Trace with m_FirsetGet false: at value 1 the item is granted, the value becomes 0 and
    /// SmoothFlip runs. On the next click, with the needed item selected, the item is used, the
    /// value becomes 1 and SmoothHandle runs. With m_FirsetGet true the two branches swap values.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_FirsetGet)
        {
            if (m_Value == 1)
            {
                // Without the needed item selected, the optional hint shows and the click returns
                // with m_Value unchanged.
                if (m_Bag.IsSelect(m_NeedItemName))
                {
                    m_Bag.UseItem(true);
                }
                else
                {
                    if (!string.IsNullOrEmpty(m_FloatingTextId))
                    {
                        UIRoot.Instance.ShowTop(m_FloatingTextId);
                    }
                    return;
                }
                // m_Value is switched only after a successful use, and then the matching
                // transition runs.
                m_Value = 0;
                SmoothFlip();
            }
            else
            {
               
                m_Bag.GetItem(GameDataManager.GetItemInfo(m_ItemName), true, true);
                m_Value = 1;
                SmoothHandle();
            }
        }
        else
        {          
            if (m_Value == 1)
            {
                m_Bag.GetItem(GameDataManager.GetItemInfo(m_ItemName), true, true);
                m_Value = 0;
                SmoothFlip();
            }
            else
            {
                if (m_Bag.IsSelect(m_NeedItemName))
                {
                    m_Bag.UseItem(true);
                }
                else
                {
                    if (!string.IsNullOrEmpty(m_FloatingTextId))
                    {
                        UIRoot.Instance.ShowTop(m_FloatingTextId);
                    }
                    return;
                }
                m_Value = 1;
                SmoothHandle();
            }
        }

    }

    public void SmoothHandle()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].Hide();
        }
        for (int j = 0; j < m_ShowImages.Length; j++)
        {
            m_ShowImages[j].Show();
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

        // A string plus an int concatenates, so an operation named X looks up the public method
        // X1. If no such method exists, nothing is called.
        MethodInfo method = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName + 1);
        if (method != null)
        {
            method.Invoke(MissionManager.Instance.m_MissionNow, null);
        }

    }

    /// <summary>
    /// The exact reverse of SmoothHandle: hidden and shown images swap roles, visibility and
    /// raycast flags invert, and then X0 is looked up.
    /// </summary>
    public void SmoothFlip()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].Show();
        }
        for (int j = 0; j < m_ShowImages.Length; j++)
        {
            m_ShowImages[j].Hide();
        }


        for (int l = 0; l < m_VisiableImages.Length; l++)
        {
            m_VisiableImages[l].InVisiable();
        }
        for (int m = 0; m < m_InVisiableImages.Length; m++)
        {
            m_InVisiableImages[m].Visiable();
        }

        for (int n = 0; n < m_RayCastTrueImages.Length; n++)
        {
            m_RayCastTrueImages[n].raycastTarget = false;
        }

        for (int n = 0; n < m_RayCastFalseImages.Length; n++)
        {
            m_RayCastFalseImages[n].raycastTarget = true;
        }

        MethodInfo method = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName + 0);
        if (method != null)
        {
            method.Invoke(MissionManager.Instance.m_MissionNow, null);
        }
    }

    /// <summary>
    /// Sets the value-1 layout at once with Visiable/InVisiable and makes no mission call.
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
    }        
}
