/*
 * Adds or removes one configured buff on every role that GetTargets returns for TargetType. It
 * awaits each change in list order before moving to the next role.
 */
using System;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("修改buff")]
    public class BattleEnhance_BuffChangeOption : BaseBattleEnhanceOption
    {
        [LabelText("目标类型")]
        public EBattleEnhanceTargetType TargetType;
        
        [LabelText("buff id"), ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;

        [LabelText("移除buff")]
        public bool IsRemove;
        public override async Task Run()
        {
            var targets = GetTargets(TargetType);
            for (int i = 0; i < targets.Count; i++)
            {
                var role = targets[i];
                // IsRemove chooses removal for the whole loop; the role is also passed as the
                // source argument when the buff is added.
                if (IsRemove)
                {
                    await BuffHelper.RemoveBuff(role, BuffId);
                }
                else
                {
                    await BuffHelper.AddBuff(role, role, BuffId);
                }
            }
        }
    }
}
