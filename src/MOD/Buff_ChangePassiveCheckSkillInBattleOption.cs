/*
 * In battle only, replaces the skill used for passive checks on every role picked by the target
 * settings. OnAction gives each target a new override object holding one replacement, and OnRemove
 * sets that override back to null. The targets are worked out again on removal rather than
 * remembered, so removal clears whoever matches the settings at that moment.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 改变被动检定的检定技能
    /// </summary>
    [LabelText("改变被动检定的检定技能")]
    public class Buff_ChangePassiveCheckSkillInBattleOption : BaseBuffOption
    {
        /// <summary>
        /// 目标类型
        /// </summary>
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;

        /// <summary>
        /// 目标类型额外配置 
        /// </summary>
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        /// <summary>
        /// 代替检定属性
        /// </summary>
        [LabelText("代替检定属性"), ShowIf("@OverrideSkill == EExploreSkill.None && OverrideExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute OverrideAttr;
        /// <summary>
        /// 代替检定技能
        /// </summary>
        [LabelText("代替检定技能"), ShowIf("@OverrideAttr == EHeroAttribute.None && OverrideExtraAttr == ERoleExtraAttribute.None")]
        public EExploreSkill OverrideSkill;

        /// <summary>
        /// 代替检定额外属性
        /// </summary>
        [LabelText("代替检定额外属性"), ShowIf("@OverrideAttr == EHeroAttribute.None && OverrideSkill == EExploreSkill.None")]
        public ERoleExtraAttribute OverrideExtraAttr;
        /// <summary>
        /// Outside battle this returns before any target is touched, and OnRemove does the same.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (!BattleHelper.IsInBattle)
                return;
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                var role = targets[i];
                // A fresh object replaces any earlier override, so the last option applied wins;
                // if all three settings are None, the target still gets an empty override.
                role.OverridePassiveCheckDataInBattle = new OverridePassiveCheckData();
                // Only one replacement is stored, chosen in the order attribute, then skill, then
                // extra attribute; for example, an attribute plus a skill stores just the
                // attribute.
                if (OverrideAttr != EHeroAttribute.None)
                {
                    role.OverridePassiveCheckDataInBattle.Attr = OverrideAttr;
                }
                else if (OverrideSkill != EExploreSkill.None)
                {
                    
                    role.OverridePassiveCheckDataInBattle.Skill = OverrideSkill;
                }
                else if (OverrideExtraAttr != ERoleExtraAttribute.None)
                {
                    
                    role.OverridePassiveCheckDataInBattle.ExtraAttr = OverrideExtraAttr;
                }
            }

            await Task.CompletedTask;
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (!BattleHelper.IsInBattle)
                return;
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                var role = targets[i];
                // The whole override is dropped, including one set by another source.
                role.OverridePassiveCheckDataInBattle = null;
                
            }

            await Task.CompletedTask;
        }
    }
}
