
/// <summary>
/// Records a role's life state with its ID and hero flag. Its type is LifeState, which _AddRecord
/// does not route to any list.
/// </summary>
public class LifeStateRecord : BaseRecordData
{
    public int RoleId;
    public ELifeState LifeState;
    public bool IsHero;


    public void CreateRecord(bool isHero, int id,ELifeState state)
    {
        RoleId = id;
        IsHero = isHero;
        LifeState = state;
    }

    public override void SetRecordType()
    {
        RecordType = EGameRecordType.LifeState;
    }
}
