/*
 * Buff option that reads one value from each target role, scales it by Ratio, and applies the
 * result as an attribute change keyed by the buff's SourceKey. The source is the first non-None of
 * Attribute, Skill and ExtraAttr, and the destination is the first non-None of TargetAttribute,
 * TargetSkill and TargetExtraAttr. When IsRemove is set, OnAction only delegates to OnRemove,
 * which calls ChangeAttr with false for every target that has Data.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

using GamePlayEvent;
namespace MOD
{
    [LabelText("依据源比例修改目标值")]

    public class Buff_ChangeRatioAttrValueOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;

        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();

        /// <summary>
        /// The fields below, except IsRemove, are hidden in the inspector while IsRemove is true;
        /// within each group of three, a field shows only while the other two are None.
        /// </summary>
        [LabelText("基础属性")]
        [ShowIf("@IsRemove == false&&Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute Attribute;
        [LabelText("技能")]
        [ShowIf("@IsRemove == false&&Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None")]
        public EExploreSkill Skill;
        [LabelText("额外属性")]
        [ShowIf("@IsRemove == false&&Skill == EExploreSkill.None && Attribute == EHeroAttribute.None")]
        public ERoleExtraAttribute ExtraAttr;

        [LabelText("变化比例")]
        [ShowIf("@IsRemove == false")]
        public float Ratio = 1;
        [LabelText("目标基础属性")]
        [ShowIf("@IsRemove == false&&TargetSkill == EExploreSkill.None && TargetExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute TargetAttribute;
        [LabelText("目标技能")]
        [ShowIf("@IsRemove == false&&TargetAttribute == EHeroAttribute.None && TargetExtraAttr == ERoleExtraAttribute.None")]
        public EExploreSkill TargetSkill;
        [LabelText("目标额外属性")]
        [ShowIf("@IsRemove == false&&TargetSkill == EExploreSkill.None && TargetAttribute == EHeroAttribute.None")]
        public ERoleExtraAttribute TargetExtraAttr;
        [LabelText("是否移除")]
        public bool IsRemove = false;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Remove mode computes no value; it goes straight to OnRemove and returns.
            if (IsRemove)
            {
                await OnRemove(buff,target);
                return;
            }

            var targets = GetTargets(buff,target,TargetType,TargetAddData);

            for (int i = 0; i < targets.Count; i++)
            {
                var t = targets[i];

                // Stays 0 if all three source fields are None, which makes changeValue 0.
                var value = 0;

                // The value is read from the target role itself, not from the buff's source; the
                // checks run in the order Attribute, Skill, ExtraAttr and stop at the first one
                // set.
                if (Attribute != EHeroAttribute.None)
                {
                    value = t.Data.GetAttributeValue(Attribute);
                }
                else if (Skill != EExploreSkill.None)
                {
                    value = t.Data.GetSkillValue(Skill);
                }
                else if (ExtraAttr != ERoleExtraAttribute.None)
                {
                    value = t.Data.GetRoleExtraAttrValue(ExtraAttr);
                }

                // The int cast truncates toward zero: value 15 with Ratio 0.5 gives 7, and value
                // -15 gives -7.
                var changeValue = (int)(value * Ratio);

                // If all three target fields are None, this default-constructed ChangeAttrData is
                // the one passed on.
                ChangeAttrData changeAttr =new ChangeAttrData();
                if (TargetAttribute!= EHeroAttribute.None)
                {
                    changeAttr = new ChangeAttrData(TargetAttribute, changeValue.ToString(), true);
                }
                else if(TargetSkill!= EExploreSkill.None)
                {
                    changeAttr = new ChangeAttrData(TargetSkill, changeValue.ToString(), true);
                }
                else if(TargetExtraAttr!= ERoleExtraAttribute.None)
                {
                    changeAttr = new ChangeAttrData(TargetExtraAttr, changeValue.ToString(), true);
                }

                // OnAction passes true as the first argument and OnRemove passes false, both under
                // buff.SourceKey.
                await t.Data.ChangeAttr(true,changeAttr,buff.SourceKey, true, true);
            }
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            var targets = GetTargets(buff, target, TargetType, TargetAddData);

            for (int i = 0; i < targets.Count; i++)
            {
                var t = targets[i];

                if (t.Data != null)
                {
                    // The removal entry is always built from TargetAttribute with the string "1",
                    // whichever target field OnAction used.
                    ChangeAttrData changeAttr = new ChangeAttrData(TargetAttribute, "1", true);
                    await t.Data.ChangeAttr(false,changeAttr, buff.SourceKey, true, true);
                }
            }
        }
    }

}
