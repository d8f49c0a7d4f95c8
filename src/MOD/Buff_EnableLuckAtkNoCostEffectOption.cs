/*
 * Buff option that sets the LuckAtkNoCost flag on each role resolved from TargetType and
 * TargetAddData to the value of EnableNoCost.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("幸运强化无消耗开关")]
    public class Buff_EnableLuckAtkNoCostEffectOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("激活无消耗")]
        public bool EnableNoCost;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();

        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {

            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                targets[i].LuckAtkNoCost = EnableNoCost;
            }
            
        }
        
        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                var role = targets[i];
                // Removal clears the flag only when this option enabled it. An option that set the
                // flag false leaves roles untouched on removal. Targets are resolved again here,
                // so they may differ from those the flag was set on.
                if (EnableNoCost)
                {
                    role.LuckAtkNoCost = false;
                }
            }
        }
    }
}
