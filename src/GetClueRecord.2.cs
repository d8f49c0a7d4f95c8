/*
 * Record with a config key, two localization keys and an achievement flag, plus overridden
 * RecordType and Key.
 */
using UnityEngine.Rendering;

public class GetClueRecord : GamePlayEvent.Record.GameRecordBase
{
    public string ConfigKey;
    public LocalizationKeyData ClueKeyData;
    public bool IsAchievement;
    public LocalizationKeyData DesKeyData { get; set; }

    /// <summary>
    /// Not among the properties the Easy Save converter writes.
    /// </summary>
    public string ClueDesDesc { get; set; }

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
