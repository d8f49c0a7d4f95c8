/*
 * Clue log entry holding a config key, name and description localization keys, and an achievement
 * flag. GameRecordManager builds these for achievement clues.
 */
using UnityEngine;

public class GetClueRecord : BaseRecordData
{
    public string ConfigKey;
    /// <summary>
    /// The getter always returns an empty string. The setter fills ClueKeyData only while it is
    /// null, so later sets are ignored.
    /// </summary>
    public string ClueKey { get { return ""; } set
    {
        if (ClueKeyData == null)
        {
            ClueKeyData = new LocalizationKeyData()
            {
                TarKey = value,
                InputText = value
            };
        }
    }
    }
    public LocalizationKeyData ClueKeyData;
    public bool IsAchievement;

    public string DesKey { get { return ""; } set
    {
        if (DesKeyData == null)
        {
            DesKeyData = new LocalizationKeyData()
            {
                TargetKey = value,
                InputText = value
            };
        }
    }
    }
    public LocalizationKeyData DesKeyData;

    /// <summary>
    /// Assigns the key objects directly, bypassing the setters' null check.
    /// </summary>
    public void CreateRecord(string configKey, LocalizationKeyData key,bool isAchievement,LocalizationKeyData desKey)
    {
        ConfigKey = configKey;
        ClueKeyData = key;
        IsAchievement = isAchievement;
        DesKeyData = desKey;
    }

    public override void SetRecordType()
    {
        RecordType = EGameRecordType.GetClue;
    }
}
