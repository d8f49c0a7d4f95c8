/*
 * Tests whether a role's current battle behaviour has finished. The role comes from args[0] when
 * that is a BattleRole, otherwise it is the buff's target. For a behaviour that carries skill or
 * magic data, the result is true when the Completed setting equals its IsCompleted flag. When
 * there is no such behaviour, only the not-completed setting passes.
 */
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("角色战斗行为完成检测")]
    public class Buff_RoleBattleBehaviorCompleteCheck : BaseBuffCheck
    {
        [LabelText("已完成")]
        public bool Completed = false;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            // The buff's target is required even when args supply the role to inspect.
            if(null == buff || null == buff.TargetRole)
            {
                return false;
            }
            BattleRole roleTarget = null;
            if (null != args && args.Length > 0 && args[0] is BattleRole)
            {
                roleTarget = (BattleRole)args[0];
            }
            else
            {
                roleTarget = buff.TargetRole;
            }
            if (null != roleTarget)
            {
                // A missing behaviour, or one without skill or magic data, drops to the fallback
                // below and counts as not completed.
                if(null != roleTarget.CurrentBehaviourData)
                {
                    if(null != roleTarget.CurrentBehaviourData.BattleSkillData || null != roleTarget.CurrentBehaviourData.MagicData)
                    {
                        if(!Completed)
                        {
                            if (!roleTarget.CurrentBehaviourData.IsCompleted)
                            {
                                return true;
                            }
                            return false;
                        }
                        else
                        {
                            if (!roleTarget.CurrentBehaviourData.IsCompleted)
                            {
                                return false;
                            }
                            return true;
                        }
                    }
                }
                // So Completed false passes whenever no skill or magic behaviour is running, and
                // Completed true fails.
                if (!Completed)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}
