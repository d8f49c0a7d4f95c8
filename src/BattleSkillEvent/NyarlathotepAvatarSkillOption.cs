/*
 * Battle effect that runs its success options when the acting role's buff has more than 3 layers
 * and more layers than a buff on its first target. Both buffs must be present; otherwise nothing
 * runs.
 */
using Game;
using LitJson;
using MOD;
using Newtonsoft.Json.Linq;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("奈亚化身的灾厄黑风技能效果（非通用效果）")]
    public class NyarlathotepAvatarSkillOption : BattleSkillBaseOption
    {
        [LabelText("检查的自身buff id")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int  SourceBuffId;
        [LabelText("检查的目标buff id")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int TargetBuffId;
        [LabelText("检测成功后效果")]
        public List<BattleSkillBaseOption> SuccessOpts = new List<BattleSkillBaseOption>();
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Requires a self role and at least one target; only Targets[0] is examined.
            if (data == null || data.Self == null || data.Targets == null || data.Targets.Count == 0) return;
            //获取自身buff
            BuffData buff = BuffHelper.GetBuff(data.Self, SourceBuffId);
            //获取目标buff
            BuffData buffTarget = BuffHelper.GetBuff(data.Targets[0], TargetBuffId);
            if (buff != null && buffTarget != null)
            {
                //检查流序
                int srcLayer = buff.CurLayer;
                int targetLayer = buffTarget.CurLayer;

                // Both conditions are needed. Self 4 vs target 2 runs the options; self 3 vs
                // target 0 does not (not above 3); self 5 vs target 5 does not.
                if (srcLayer > targetLayer && srcLayer > 3)
                {
                    if (SuccessOpts != null)
                    {
                        for (int i = 0; i < SuccessOpts.Count; i++)
                        {
                            await SuccessOpts[i].Run(data, param);
                        }
                    }
                }
            }
        }
    }
}
