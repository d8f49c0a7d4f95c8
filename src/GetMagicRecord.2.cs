/// <summary>
/// Record holding a magic id, with auto-implemented RecordType and Key overrides.
/// </summary>
public class GetMagicRecord : GamePlayEvent.Record.GameRecordBase
{
    public int MagicId;

    public override EGameRecordType RecordType
    {
        get;
        set;
    }

    public override string Key
    {
        get;
        set;
    }
}
