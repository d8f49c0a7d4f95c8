/*
 * Passes when any target of the source's current behaviour is in the configured life state, and
 * Not inverts the answer. Targets are examined only in battle during the result stage. At other
 * times result stays false, so with Not set the check passes.
 */
using Game;

namespace BattleSkillEvent
{
    using Sirenix.OdinInspector;
    [LabelText("目标生命状态检查")]
    [HelpLink("https://wiki.example/battle-checks#efaKC")]
    public class TargetLifeStateCheck : BattleSkillBaseCheck
    {
        [LabelText("生命状态")]
        public ELifeState State;
        
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            bool result = false;
            //暂定只考虑战斗中
            if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage &&
                source.CurrentBehaviourData != null)
            {
                for (int i = 0; i < source.CurrentBehaviourData.Targets.Count; i++)
                {
                    BattleRole target = source.CurrentBehaviourData.Targets[i];
                    // The first matching target ends the scan.
                    if (target.Data.LifeState == State)
                    {
                        result = true;
                        break;
                    }
                }
            }

            if (Not)
            {
                return !result;
            }

            return result;
        }
    }
}
