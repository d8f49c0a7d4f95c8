/*
 * Holds a room's localized text choice: a default key plus branch entries, each pairing branch
 * checks with its own localization key.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;

public class LocalizationTrigger : MOD_ES3Data
{
    [LabelText("默认多语言")]
    public LocalizationKeyData DefaultLoc = new LocalizationKeyData();

    [LabelText("分支配置")]
    public List<RoomLocalizationTriggerData> LocTriggers = new List<RoomLocalizationTriggerData>();

}

public class RoomLocalizationTriggerData : MOD_ES3Data
{
    [ES3NonSerializable]
    List<IBranchCheck> _cachChecks = new List<IBranchCheck>();
    /// <summary>
    /// Each read refills the cache from ConfigChecks, and each write replaces ConfigChecks with the
    /// helper's result for the current list and the given checks.
    /// </summary>
    [ObsoleteRead]
    public List<IBranchCheck> Checks
    {
        get
        {
            GameHelper.BranchCheckToList(ref _cachChecks, ConfigChecks);
            return _cachChecks;
        }
        set
        {
            ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
        }
    }
    public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();

    public LocalizationKeyData Loc = new LocalizationKeyData();
}
