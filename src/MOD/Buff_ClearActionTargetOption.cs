/*
 * Runs this option's nested Opts through BattleHelper.TriggerOpts against the role passed as the
 * single trigger argument, not against the buff's own target, using trigger type None and
 * forwarding the same arguments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("敌人行动清理后的效果（只能与技能或效果成功清理敌人行动触发节点搭配）")]
    public class Buff_ClearActionTargetOption : BaseBuffOption
    {
        [LabelText("对目标的效果")] 
        public List<BaseBuffOption> Opts = new();
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            // Null arguments, an empty array, more than one argument or a non-role first argument
            // all make the call do nothing.
            if (paramArgs != null && paramArgs.Length == 1 && paramArgs[0] is Game.BattleRole)
            {
                Game.BattleRole role = paramArgs[0] as Game.BattleRole;
                if (Opts != null)
                    await BattleHelper.TriggerOpts(Opts, buff, role, EBuffTriggerType.None, paramArgs);
            }
        }
    }
}
