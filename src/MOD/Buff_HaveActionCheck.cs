/*
 * Buff condition that holds when the buff's holder has a current behaviour with skill or magic
 * data and at least one target; a null buff, holder or behaviour fails.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("当前行动存在检测")]
    public class Buff_HaveActionCheck : BaseBuffCheck
    {
        [HideInInspector]
        public int Id;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (buff != null && buff.TargetRole != null)
            {
                return buff.TargetRole.CurrentBehaviourData != null 
                       && (buff.TargetRole.CurrentBehaviourData.BattleSkillData != null || buff.TargetRole.CurrentBehaviourData.MagicData != null)
                       && buff.TargetRole.CurrentBehaviourData.TargetCount > 0;
            }

            return false;
        }
    }
}
