/// <summary>
/// A pop whose Init shows its saved state each time it opens.
/// </summary>
public class BagPopBase : PopBase
{
    public override void Btn_Open()
    {
        base.Btn_Open();
        Init();
    }

    public virtual void Init(params string[] paramter)
    {
    }
}
