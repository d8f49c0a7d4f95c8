/*
 * Pairs serialized branch conditions with a localization key and exposes the conditions as a
 * cached IBranchCheck list. Info is a LocalizationKeyData field, so EditorBuildTool's field walk
 * collects or syncs it whenever it reaches this object.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine;

public class NarrativeTriggerData : MOD_ES3Data
{
    [ObsoleteRead] 
    public List<IBranchCheck> Checks
    {
        get
        {
            GameHelper.BranchCheckToList(ref _cachChecks, ConfigChecks);
            return _cachChecks;
        }
        set { ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value); }
    }

    public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();
    public LocalizationKeyData Info = new LocalizationKeyData();

    /// <summary>
    /// Cache filled by the Checks getter and kept out of ES3 saves; only ConfigChecks is persisted.
    /// </summary>
    [ES3NonSerializable] private List<IBranchCheck> _cachChecks = new List<IBranchCheck>();
}
