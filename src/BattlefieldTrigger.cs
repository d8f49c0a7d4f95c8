/*
 * Holds a room's battle scene choice as editor-set data: a default scene name plus an ordered list
 * of overrides, each pairing a scene with branch checks. Each override stores its checks in
 * ConfigChecks and exposes them as IBranchCheck through a cached list that is not saved.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;

[LabelText("房间战场配置")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class BattlefieldTrigger : MOD_ES3Data
{
    [LabelText("默认战场")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.BattleScenes")]
    public string DefaultBattleScene;

    [LabelText("条件触发重载")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<BattleSceneTrigger> OverrideBattleScenes = new List<BattleSceneTrigger>();
}

public class BattleSceneTrigger: MOD_ES3Data
{
    [LabelText("战斗场景")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.BattleScenes")]
    public string OverrideBattleScene;


    /// <summary>
    /// This cache is refilled from ConfigChecks on every read of Checks, and it is
    /// non-serializable, so only ConfigChecks is saved.
    /// </summary>
    [ES3NonSerializable]
    List<IBranchCheck> _cachChecks = new List<IBranchCheck>();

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

    [LabelText("触发条件")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();

}
