/*
 * The speaker popup. With "M9Boltdriver" selected, IWantMagnet consumes it, opens the speaker,
 * enables the magnet button and saves "OpenTheSpeaker". Init restores that view from the saved
 * key. Once "GetMagnet" is saved, Init shows the empty speaker with the magnet button off; this
 * class only reads that second key.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeakersPop : BagPopBase {
    private Window_Bag m_Bag;
    public Image SpeakersBack;
    public Image SpeakersBackOpen;
    public Image OpenBut;
    public Image GetMagnetBut;
    public Image SpeakerNull;
    void Awake()
    {
        // Cached in Awake, so IWantMagnet relies on Awake having run.
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
    }
    public override void Init(params string[] paramter)
    {
        base.Init(paramter);
        if (GameDataManager.GetOperationData("OpenTheSpeaker")==true)
        {
            SpeakersBackOpen.gameObject.SetActive(true);
            SpeakersBack.Hide();
            OpenBut.raycastTarget = false;
            GetMagnetBut.raycastTarget = true;
        }
        // Checked after the open state so that an emptied speaker overrides it, turning off the
        // open image the first block turned on.
        if (GameDataManager.GetOperationData("GetMagnet")==true)
        {
            SpeakersBackOpen.gameObject.SetActive(false);
            GetMagnetBut.raycastTarget = false;
            SpeakerNull.gameObject.SetActive(true);
        }
    }
    public override void Btn_Open()
    {
        UIRoot.Instance.ShowTop("2901");
        base.Btn_Open();
    }
    public void IWantMagnet()
    {
        if (m_Bag.IsSelect("M9Boltdriver"))
        {
            SpeakersBackOpen.gameObject.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.TurnSwithch);
            SpeakersBack.Hide();
            m_Bag.DeleteItem("M9Boltdriver");
            OpenBut.raycastTarget = false;
            GetMagnetBut.raycastTarget = true;
            GameDataManager.SaveOperationData("OpenTheSpeaker");
        }
        else
        {
            // Without the tool only chat "225" runs, and nothing is saved.
            Window_Chat.ChargeStartChat("225", false);
        }
    }
}
