/*
 * Dialog group data: a key, configured branch checks and dialogue entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class GroupDialogData : ActiveCheckList
{
    public string Key;

    public List<BaseBranchCheck> ConfigActiveChecks;
    public List<DialogueData> DialogueConfigDatas;

}
