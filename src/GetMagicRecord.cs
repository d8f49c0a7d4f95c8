/// <summary>
/// Record of a gained magic ID, which _AddRecord routes to the player's MagicRecords.
/// </summary>
public class GetMagicRecord : BaseRecordData
{
    public int MagicId;

    public void CreateRecord(int id)
    {
        MagicId = id;
    }

    public override void SetRecordType()
    {
        RecordType = EGameRecordType.AddMagic;
    }
}
