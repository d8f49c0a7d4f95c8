/*
 * Pairs a priority and a condition with an alternate skill name. IsReach fails for a null role,
 * passes when no condition is set, and otherwise defers to the condition.
 */
using Sirenix.OdinInspector;

namespace MOD
{
/// <summary>
/// 覆写技能名配置
/// </summary>
[OnStateUpdate("@$property.State.Expanded = true")]
public class OverrideBattleSkillNameData : MOD_ES3Data
{
    /// <summary>
    /// GetNameKeyData tries higher values first.
    /// </summary>
    [LabelText("检查优先级")]
    public int Priority;
    [LabelText("条件配置")]
    public BattleSkillEvent.BattleSkillBaseCheck Check = new BattleSkillEvent.BattleSkillBaseCheck(); 
    [LabelText("覆写技能名")]
    public LocalizationBattleSkillKeyData OverrideName = new LocalizationBattleSkillKeyData(); 
    
    public bool IsReach(Game.BattleRole source)
    {
        if (source == null)
        {
            return false;
        }

        if (Check == null)
        {
            return true;
        }

        return Check.IsReach(source);
    }
}
}
