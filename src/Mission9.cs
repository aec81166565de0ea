using UnityEngine;

public class Mission9 : MissionBase {
    public GameObject m_MyPanel;

    private void Awake()
    {
        // The panel is shown only while the light-fixed state is not saved.
        if (GameDataManager.GetOperationData("PCM9LightingPanel")==false)
        {
            m_MyPanel.gameObject.SetActive(true);
        }
    }
    public override void Init(MissionName Name)
    {
        base.Init(Name);
    }


    public void Btn_Next()
    {
        // Saves completion flags after requesting the scene change.
        GameManager.Instance.GoTo(9,true);
        GameDataManager.SaveOperationData("M9Finish");
        GameDataManager.SaveSetting("Mission1Finish", "9");
    }
}
