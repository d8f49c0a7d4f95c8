/*
 * Condition on whether an enemy with the configured config id is in the current fight, optionally
 * counting dead ones, with Not inverting the answer.
 */
using Game;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    /// <summary>
    /// 检测目标角色是否存在
    /// </summary>
    [LabelText("检测目标角色是否存在")]
    [HelpLink("https://docs.example/battle-skill#KvYG6")]
    public class TargetRoleCheck : BattleSkillBaseCheck
    {
        [LabelText("可选择死亡角色")] public bool CanSelectDeath;

        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [LabelText("目标ID")] 
        public int Target;

        [LabelText("取反")] public bool Not;

        public override bool IsReach(Game.BattleRole source)
        {
            if (BattleHelper.FightContent == null)
            {
                return false;
            }
            // The first eligible match decides; a dead match is skipped unless CanSelectDeath is
            // set, so a later living enemy with the same id can still count.
            for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
            {
                var enemy = BattleHelper.FightContent.AllEnemies[i];
                if (enemy.Data.ConfigId == Target)
                {
                    if (enemy.IsDeath && !CanSelectDeath)
                    {
                        continue;
                    }

                    if (Not)
                    {
                        return false;
                    }
                    
                    return true;
                }
            }

            // With no eligible match the check fails normally and passes with Not.
            if (Not)
            {
                return true;
            }
            return false;
        }
    }
}
