/*
 * Condition on whether a buff is present, tested either on the role itself or on the targets of
 * its current action. IsExit true means the buff must be present, and false means it must be
 * missing.
 */
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    /// <summary>
    /// 检测角色Buff状态
    /// </summary>
    [LabelText("检测角色Buff状态")]
    [HelpLink("https://docs.example/battle-skill#fPW9W")]
    public class BuffCheck : BattleSkillBaseCheck
    {
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")] 
        public int Id;

        [LabelText("是否存在")] public bool IsExit;

        [LabelText("检查当前行动选定目标的buff(仅在技能生效过程中使用)")] public bool IsTarget;
        
        public override bool IsReach(Game.BattleRole source)
        {
            if (!IsTarget)
            {
                if (BuffHelper.HaveBuff(source, Id))
                {
                    if (IsExit)
                    {
                        return true;
                    }
                }
                else
                {
                    if (!IsExit)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Target mode is gated on being in battle; outside a fight it fails without
                // touching the targets.
                if (!BattleHelper.IsInBattle)
                {
                    return false;
                }

                // Any single matching target is enough: with target A holding the buff, target B
                // lacking it and IsExit false, B makes the check pass; with no targets it falls
                // through to false.
                for (int i = 0; i < source.CurrentBehaviourData.Targets.Count; i++)
                {
                    if (BuffHelper.HaveBuff(source.CurrentBehaviourData.Targets[i], Id))
                    {
                        if (IsExit)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (!IsExit)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
