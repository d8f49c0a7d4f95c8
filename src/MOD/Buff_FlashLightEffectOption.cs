/*
 * Buff option that adjusts dice on the target's skills by comparing each skill's value with
 * TargetValue, keyed by the buff's SourceKey. Every call first clears this buff's dice from all
 * skills through OnRemove, so a repeated action starts from a cleared state. With
 * TriggerRemoveEffect set, clearing is all it does.
 */
using Game;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("手电筒效果（非通用效果）")]
    public class Buff_FlashLightEffectOption : BaseBuffOption
    {
        [LabelText("标定技能值")]
        public int TargetValue = 50;
        [LabelText("奖励骰数量")]
        public int RewardDiceCount = 1;
        [LabelText("触发移除效果")]
        public bool TriggerRemoveEffect;
        
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target == null || buff == null || target.Data == null) return;
            
            await OnRemove(buff, target);
            if (TriggerRemoveEffect)
            {
                await OnRemove(buff, target);
            }
            else
            {
                //骰数增加
                List<RoleSkill> overTargetValueSkills =
                    target.Data.RoleSkills.Where(o => target.Data.GetSkillValue(o.SkillType) <= TargetValue).ToList();
                //骰数减去
                List<RoleSkill> belowTargetValueSkills =
                    target.Data.RoleSkills.Where(o => target.Data.GetSkillValue(o.SkillType) > TargetValue).ToList();
                
                //骰数增加
                for (int i = 0; i < overTargetValueSkills.Count; i++)
                {
                    // Skills valued at or below TargetValue gain RewardDiceCount dice. Example:
                    // with TargetValue 50, a skill at 50 gains dice and one at 51 loses them.
                    overTargetValueSkills[i].SkillValue.AddDice(RewardDiceCount, buff.SourceKey);
                }
                //骰数减去
                for (int i = 0; i < belowTargetValueSkills.Count; i++)
                {
                    // Skills above TargetValue have this buff's dice removed.
                    belowTargetValueSkills[i].SkillValue.RemoveDice(buff.SourceKey);
                }
            }
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (target == null || buff == null || target.Data == null) return;

            // Removes dice under this buff's SourceKey only, from every skill of the target.
            for (int i = 0; i < target.Data.RoleSkills.Count; i++)
            {
                target.Data.RoleSkills[i].SkillValue.RemoveDice(buff.SourceKey);
            }
        }
    }
}
