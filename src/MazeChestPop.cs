/*
 * The maze chest popup. Clicking it with "M9Magnet" selected consumes the magnet, shows the maze
 * controls and saves "PCM9UseKMagnet". Init rebuilds the view from the saved keys, and NextLevel
 * hands the gold payment to the Magnet instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MazeChestPop : MissionPanelBase
{
    Window_Bag m_Bag;
    public GameObject m_ShowCtrol;
    public GameObject NextBut;
    public GameObject ResetBut;
    public Image m_Key;
    public Image m_ReallyKey;
    public Image OpenBut;
    public Image m_MyMagnet;
    public override void Open()
    {
        base.Open();
    }
    public override void Init()
    {
        // The bag is cached here, so IClickMaze must not run before Init.
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (GameDataManager.GetOperationData("PCM9UseKMagnet"))
        {
            m_ShowCtrol.SetActive(true);
            m_Key.gameObject.SetActive(false);
            OpenBut.raycastTarget = false;
            NextBut.SetActive(true);
            ResetBut.SetActive(true);
        }
        // Order matters: when both keys are saved, this block turns off the controls the first
        // block turned on, leaving the solved view with the real key clickable.
        if (GameDataManager.GetOperationData("M9KeyOut") || GameDataManager.GetOperationData("M9CostGold"))
        {
            m_MyMagnet.Hide();
            m_ReallyKey.Show();
            NextBut.SetActive(false);
            ResetBut.SetActive(false);
            m_ReallyKey.raycastTarget = true;
            m_ShowCtrol.SetActive(false);
        }
        base.Init();
    }

    public void IClickMaze()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        if (m_Bag.IsSelect("M9Magnet"))
        {
            m_Bag.DeleteItem("M9Magnet");
            m_ShowCtrol.SetActive(true);
            m_Key.gameObject.SetActive(false);
            OpenBut.raycastTarget = false;
            NextBut.SetActive(true);
            ResetBut.SetActive(true);
            GameDataManager.SaveOperationData("PCM9UseKMagnet");
        }
        else
        {
            // Without the magnet selected, both chat "222" and floating text "2903" show, and
            // nothing is saved.
            Window_Chat.ChargeStartChat("222", false);
            UIRoot.Instance.ShowTop("2903");
        }       
    }
    public void ResetGame()
    {
        // Only the position is reset; no saved key changes.
        m_MyMagnet.rectTransform.anchoredPosition = new Vector2(-253.8558f, -154);
    }

    public void NextLevel()
    {
        // Needs a Magnet to have woken, since Magnet.Instance is set in its Awake.
        Magnet.Instance.ICostGold();
    }
}
