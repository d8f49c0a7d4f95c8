/*
 * During the fight's result stage, compares the source's allegiance with that of its first
 * behaviour target. IsEnemy asks for opposite sides and otherwise the same side is required; later
 * targets are ignored.
 */
using BattleSkillEvent;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("检查目标角色阵营")]
    [HelpLink("https://wiki.example/battle-checks#aBsbm")]
    public class TargetRoleSideCheck : BattleSkillBaseCheck
    {
        [LabelText("是否为敌方")]
        public bool IsEnemy;
        
        public override bool IsReach(Game.BattleRole source)
        {
            //暂定只考虑战斗中
            if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == Game.EFightPhase.ResultStage &&
                source.CurrentBehaviourData != null)
            {
                // With no targets, or outside battle or the result stage, the check returns false
                // whichever way IsEnemy is set.
                if (source.CurrentBehaviourData.Targets != null && source.CurrentBehaviourData.Targets.Count > 0)
                {
                    Game.BattleRole target = source.CurrentBehaviourData.Targets[0];
                    if (IsEnemy)
                    {
                        return source.IsAlly != target.IsAlly;
                    }
                    else
                    {
                        return source.IsAlly == target.IsAlly;
                    }
                }
            }
            return false;
        }
    }
}
