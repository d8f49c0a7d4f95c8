/*
 * Gives the targets of a hero's skill a replacement for what is tested in passive checks during
 * battle, or clears that replacement. Only a hero caster in battle has any effect. Targets come
 * from GetTargets with TargetType. Each target gets a fresh OverridePassiveCheckData holding a
 * single override, which replaces whatever it had before.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;

namespace BattleSkillEvent
{
    [LabelText("改变被动检定的检定技能")]
    [HelpLink("https://help.example/battle-skill-options#A74fL")]
    public class ChangePassiveCheckSkillInBattleOption : BattleSkillBaseOption
    {
        [LabelText("目标类型")]
        public ETargetType TargetType;
                 
        /// <summary>
        /// The three override fields hide one another once one of them is set, and all three hide
        /// when IsRemove is set, so normally at most one is configured.
        /// </summary>
        [LabelText("代替检定基础属性")]
        [ShowIf("@IsRemove == false && OverrideSkill == EExploreSkill.None && OverrideExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute OverrideAttr;

        [LabelText("代替检定技能")]
        [ShowIf("@IsRemove == false && OverrideAttr == EHeroAttribute.None && OverrideExtraAttr == ERoleExtraAttribute.None")]
        public EExploreSkill OverrideSkill;

        [LabelText("代替检定额外属性")]
        [ShowIf("@IsRemove == false && OverrideAttr == EHeroAttribute.None && OverrideSkill == EExploreSkill.None")]
        public ERoleExtraAttribute OverrideExtraAttr;

        [LabelText("移除代替检定技能")]
        public bool IsRemove;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (BattleHelper.IsInBattle == false)
            {
                return;
            }
            if(data == null || data.Self == null)
            {
                return;
            }
            if (data.Self.IsHero == false)
            {
                return;
            }
            List<BattleRole> targets = GetTargets(data, this.TargetType, param);
            for(int i = 0; i < targets.Count; i++)
            {
                BattleRole target = targets[i];
                // Removal sets each target's override to null, and the override fields are not
                // read.
                if (IsRemove)
                {
                    target.OverridePassiveCheckDataInBattle = null;
                }
                else
                {
                    // A new object is assigned even when all three fields are None, which leaves
                    // an override with nothing set on it.
                    target.OverridePassiveCheckDataInBattle = new OverridePassiveCheckData();
                    // The fields are checked in the order base attribute, explore skill, extra
                    // attribute; the first non-None one is stored, and any later ones are ignored.
                    if (OverrideAttr != EHeroAttribute.None)
                    {
                        target.OverridePassiveCheckDataInBattle.Attr = OverrideAttr;
                    }
                    else if(OverrideSkill !=  EExploreSkill.None)
                    {
                        target.OverridePassiveCheckDataInBattle.Skill = OverrideSkill;
                    }
                    else if (OverrideExtraAttr != ERoleExtraAttribute.None)
                    {
                        target.OverridePassiveCheckDataInBattle.ExtraAttr = OverrideExtraAttr;
                    }
                }
            }
        }
    }
}
