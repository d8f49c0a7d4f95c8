/// <summary>
/// Plain data that pairs a config ID with an advanced-effect flag.
/// </summary>
public class BattleEnhanceRecordData
{
    public int ConfigId;
    public bool IsAdvanceEffect;
}
