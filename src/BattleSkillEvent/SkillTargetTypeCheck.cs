/*
 * Compares the target selection type of the source's current behaviour with TargetType, and tests
 * inequality instead when Not is set.
 */
using Game;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("检查战斗技能的目标类型")]
    public class SkillTargetTypeCheck : BattleSkillBaseCheck
    {
        [LabelText("目标类型")]
        public ETargetSelect TargetType;
        
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            // Outside battle, without behaviour data, or with selection type None, the check fails
            // even when Not is set.
            if (BattleHelper.IsInBattle && source.CurrentBehaviourData != null &&
                source.CurrentBehaviourData.TargetSelectType != ETargetSelect.None)
            {
                if (Not)
                {
                    return source.CurrentBehaviourData.TargetSelectType != TargetType;
                }
                
                return source.CurrentBehaviourData.TargetSelectType == TargetType;
            }

            return false;
        }
    }
}
