/*
 * The movable magnet in the maze. Awake publishes it through the static Instance, collisions with
 * tagged walls set the horizontal and vertical contact flags, and touching the exit finishes the
 * maze. Finishing runs IClickNextBut, which hides the reset and next buttons, starts chat "223"
 * and shows the key; ICostGold reaches the same point by paying gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class Magnet : MonoBehaviour
{
    public GameObject m_MyMove;
    public GameObject ResetBtn;
    public GameObject NextBtn;
    public Image m_Key;
    public Image StarKey;
    public static Magnet instance;
    private bool isCollisionHor=false;
    private bool isCollisionVer=false;
    public static Magnet Instance { get { return instance; } }
    private void Awake()
    {
        // The last Magnet to wake replaces any earlier one, and Instance is null until one has
        // woken.
        instance = this;
    }
    public bool IsCollisionHor { get { return isCollisionHor; } set { isCollisionHor = value; } }
    public bool IsCollisionVer { get { return isCollisionVer; } set { isCollisionVer = value; } }
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag=="ColliderHor")
        {
            isCollisionHor = true;
            Debug.Log("碰到水平的了");
        }
        if (collision.transform.tag == "ColliderVer")
        {
            isCollisionVer = true;
            Debug.Log("碰到竖直的了");
        }
        // The exit matches either by tag "E" or by object name "Exit". "M9KeyOut" is saved after
        // the chat starts, and MazeChestPop.Init reads it to show the solved state.
        if (collision.gameObject.tag=="E" || collision.gameObject.name=="Exit")
        {
            IClickNextBut();
            GameDataManager.SaveOperationData("M9KeyOut");
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "ColliderHor")
        {
            isCollisionHor = false;
        }
        if (collision.transform.tag == "ColliderVer")
        {
            isCollisionVer = false;
        }
    }
    public void IClickNextBut()
    {
        ResetBtn.SetActive(false);
        NextBtn.SetActive(false);
        Window_Chat.ChargeStartChat("223",true);
        // Only after chat "223" finishes does the key become clickable and the moving object get
        // deactivated.
        Window_Chat.SetFinishCallBack(() => {m_Key.raycastTarget = true;
          m_MyMove.gameObject.SetActive(false);
        });
        m_Key.Show();
    }
    public void ICostGold()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // The price is breakGold[4]. With too little gold only the notice window opens, and
        // nothing is spent or saved.
        if (GameDataManager.Gold < GameDataManager.breakGold[4])
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowGoldNotEnough();
        }
        else
        {
            GameDataManager.Gold -= GameDataManager.breakGold[4];
            StarKey.Hide();
            IClickNextBut();
            // MazeChestPop.Init treats this key like "M9KeyOut", so paying and reaching the exit
            // restore the same state.
            GameDataManager.SaveOperationData("M9CostGold");
        }
    }
}
