/*
 * Changes one value on the acting role: a base attribute, else an extra attribute, else an explore
 * skill, using the first of these fields that is not None. The Value text goes into ChangeAttrData
 * without being parsed here. When IsTrackSource is set, the option's Key is passed as the change's
 * source.
 */
using System;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using MOD;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("改变角色数值")]
public class ChangeValueInitiativeOption : BaseInitiativeSkillOption
{
    [LabelText("基础属性")]
    public EHeroAttribute Attribute;

    [LabelText("额外属性")]
    public ERoleExtraAttribute ExtraAttribute;

    [LabelText("技能")]
    public GamePlayEvent.EExploreSkill Skill;

    [LabelText("临时修改")]
    public bool IsTemp;

    /// <summary>
    /// Kept as text; its format is interpreted by ChangeAttrData, not here.
    /// </summary>
    [LabelText("数值")]
    public string Value;

    [LabelText("是否跟踪来源")]
    public bool IsTrackSource;

    public override async Task Run(Game.BattleRole role)
    {
        if (role == null)
        {
            return;
        }

        // An empty source string means the change is untracked, and the data's IsTrackSource flag
        // is derived from whether this string is empty.
        string trackSource = "";
        if (IsTrackSource)
        {
            trackSource = Key;
        }

        var target = role;
        var localizationKeyData = new LocalizationKeyData();

        ChangeAttrData changeAttrData = new ChangeAttrData();
        // Only one branch runs: with both Attribute and Skill set, only Attribute changes.
        if (Attribute != EHeroAttribute.None)
        {
            localizationKeyData = BattleHelper.GetLocalizationKeyData(Attribute, false);
            float beforeValue = target.Data.GetAttributeValue(Attribute);
            changeAttrData = new ChangeAttrData(Attribute, Value, false);
            changeAttrData.IsTrackSource = !string.IsNullOrEmpty(trackSource);
            await target.Data.ChangeAttr(true, changeAttrData, trackSource, true, true, null);
            var afterValue = target.Data.GetAttributeValue(Attribute);
        }
        else if (ExtraAttribute != ERoleExtraAttribute.None)
        {
            localizationKeyData = BattleHelper.GetLocalizationKeyData(ExtraAttribute);
            float beforeValue = target.Data.GetRoleExtraAttrValue(ExtraAttribute);
            changeAttrData = new ChangeAttrData(ExtraAttribute, Value, false);
            changeAttrData.IsTrackSource = !string.IsNullOrEmpty(trackSource);
            await target.Data.ChangeAttr(true, changeAttrData, trackSource, true, true, null);
            var afterValue = target.Data.GetRoleExtraAttrValue(ExtraAttribute);
        }
        else if (Skill != EExploreSkill.None)
        {
            localizationKeyData = BattleHelper.GetLocalizationKeyData(Skill);
            float beforeValue = target.Data.GetSkillValue(Skill);
            changeAttrData = new ChangeAttrData(Skill, Value, false);
            changeAttrData.IsTrackSource = !string.IsNullOrEmpty(trackSource);
            await target.Data.ChangeAttr(true, changeAttrData, trackSource, true, true, null);
            var afterValue = target.Data.GetSkillValue(Skill);
        }
    }
}
