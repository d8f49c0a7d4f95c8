/*
 * Fires buffs on each role chosen by TargetType and TargetAddData for the configured trigger type,
 * forwarding this action's paramArgs unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("触发特定buff效果")]
    public class Buff_TriggerSpecificBuffsOption : BaseBuffOption
    {
        [LabelText("触发类型")]
        public EBuffTriggerType BuffTrigger;

        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("指定buff id")]
        public List<int> BuffIds = new List<int>();

        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;

        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();


        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            var targets = GetTargets(buff, target, TargetType, TargetAddData);

            for (int i = 0; i < targets.Count; i++)
            {
                var t = targets[i];

                // With BuffIds set, only those ids are triggered through TriggerSpecificBuffs; a
                // null or empty list falls back to TriggerBuffs with the trigger type alone.
                if (BuffIds != null && BuffIds.Count > 0)
                {
                    await t.TriggerSpecificBuffs(BuffTrigger, BuffIds,paramArgs);
                }
                else
                {
                    await t.TriggerBuffs(BuffTrigger, paramArgs);
                }
            }
        }
    }
}
