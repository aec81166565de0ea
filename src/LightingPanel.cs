/*
 * Runs a two-line lighting puzzle. Each button raises its line one step through five fixed
 * heights, and the fifth step snaps the line back to its rest position with its count back at 0.
 * IsFixed checks the setting. If both counts are 3, it turns off the dark room, saves
 * "PCM9LightingPanel" and closes the panel. Otherwise both lines and counts reset and the
 * switch-on image shows for 0.4s. LockOpen runs the same success path without the check.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LightingPanel : LockBase {
    private int leftStep = 0;
    private int rightStep = 0;
    public GameObject m_LeftLine;
    public Image m_MyLeftBut;
    public GameObject m_RightLine;
    public Image m_MyRightBut;
    public GameObject m_MyDarkRoom;
    public Image m_SwitchOn;
    public Image m_SwitchOff;
    public void IClickLeftBut()
    {
        SoundManager.Instance.PlayEffect(SoundName.rotateSwitch);
        // The button stays unclickable for 0.5s, longer than the 0.4s tween, so a new step cannot
        // start while the line moves.
        m_MyLeftBut.raycastTarget = false;
        Invoke("ShowLeft", 0.5f);

        // leftStep counts steps from 0; step 5 moves to the top and then ResetLeft snaps back to 0
        // after the tween ends.
        leftStep++;
        switch (leftStep)
        {
            case 1:
                m_LeftLine.transform.DOLocalMoveY(19.6f, 0.4f);
                break;

            case 2:
                m_LeftLine.transform.DOLocalMoveY(37.5f, 0.4f);
                break;

            case 3:
                m_LeftLine.transform.DOLocalMoveY(58.5f, 0.4f);
                break;

            case 4:
                m_LeftLine.transform.DOLocalMoveY(74.13f, 0.4f);
                break;

            case 5:
                m_LeftLine.transform.DOLocalMoveY(89.98f, 0.4f);
                // ResetLeft fires when the 0.4s tween ends and snaps the line to the origin.
                // Because the button is blocked for 0.5s, no sixth click can arrive before the
                // count is 0.
                Invoke("ResetLeft", 0.4f);
                break;
        }
    }
    public void IClickRightBut()
    {
        SoundManager.Instance.PlayEffect(SoundName.rotateSwitch);
        m_MyRightBut.raycastTarget = false;
        Invoke("ShowRight", 0.5f);

        // The same five-step cycle as the left side, with its own heights.
        rightStep++;
        switch (rightStep)
        {
            case 1:
                m_RightLine.transform.DOLocalMoveY(20.77f, 0.4f);
                break;

            case 2:
                m_RightLine.transform.DOLocalMoveY(38.4f, 0.4f);
                break;          

            case 3:
                m_RightLine.transform.DOLocalMoveY(54.07f, 0.4f);
                break;

            case 4:
                m_RightLine.transform.DOLocalMoveY(72.55f, 0.4f);
                break;
            case 5:
                m_RightLine.transform.DOLocalMoveY(88.7f, 0.4f);
                Invoke("ResetRight", 0.4f);
                break;
        }
    }
    private void ResetLeft()
    {
        m_LeftLine.transform.localPosition = new Vector3(0, 0, 0);
        leftStep = 0;
    }

    private void ResetRight()
    {
        // The right line's rest x is this offset rather than 0, and the snap keeps it.
        m_RightLine.transform.localPosition = new Vector3(-4.059982f, 0, 0);
        rightStep = 0;
    }
    public void ShowLeft()
    {
        m_MyLeftBut.raycastTarget = true;
    }
    public void ShowRight()
    {
        m_MyRightBut.raycastTarget = true;
    }
    public void IsFixed()
    {//线修理好
        m_SwitchOff.gameObject.SetActive(false);
        m_SwitchOn.gameObject.SetActive(true);
        // Example: three clicks on each side give 3 and 3 and pass; 3 and 4 fall through to the
        // reset branch.
        if (leftStep==3 && rightStep==3)
        {//找到目标闪烁频率
            //关闭黑色空当 任务完成结束任务
            m_MyDarkRoom.GetComponent<FixLighting>().CancelInvokeFunction();
            m_MyDarkRoom.gameObject.SetActive(false);
            // Mission9 reads this saved key on Awake and keeps its panel hidden once it is set.
            GameDataManager.SaveOperationData("PCM9LightingPanel");
            MissionManager.Instance.ClosePop();
            UIRoot.Instance.ShowTop("2902");
            gameObject.SetActive(false);
        }
        else
        {
            // Only y is tweened back, while the counts are zeroed at once, so clicks during the
            // tween start again from step 1.
            m_LeftLine.transform.DOLocalMoveY(0, 0.4f);
            m_RightLine.transform.DOLocalMoveY(0, 0.4f);
            rightStep = 0;
            leftStep = 0;
            Invoke("ControlSwitch",0.4f);
        }
    }
    public override void LockOpen()
    {
        base.LockOpen();
        m_MyDarkRoom.GetComponent<FixLighting>().CancelInvokeFunction();
        m_MyDarkRoom.gameObject.SetActive(false);
        GameDataManager.SaveOperationData("PCM9LightingPanel");
        MissionManager.Instance.ClosePop();
        UIRoot.Instance.ShowTop("2902");
        gameObject.SetActive(false);
    }
    void ControlSwitch()
    {
        m_SwitchOn.gameObject.SetActive(false);
        m_SwitchOff.gameObject.SetActive(true);
    }
}
