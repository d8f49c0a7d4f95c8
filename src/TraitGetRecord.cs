
/// <summary>
/// Record of a gained trait ID; RemoveTraitRecord and GenerateClearData read its Id.
/// </summary>
public class TraitGetRecord : BaseRecordData
{
    public int Id;

    public void CreateRecord(int id)
    {
        Id = id;
    }

    public override void SetRecordType()
    {
        RecordType = EGameRecordType.GetTrait;
    }
}
