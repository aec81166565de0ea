/// <summary>
/// A puzzle panel: Open shows it and runs Init, which shows its saved state.
/// </summary>
public class MissionPanelBase : PopBase
{
    public virtual void Open()
    {
        Btn_Open();
        Init();
    }

    public virtual void Init()
    {
    }
}
