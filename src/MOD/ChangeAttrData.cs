/*
 * Describes one change to a role's data. Each constructor fills exactly one typed slot, either
 * base attribute, extra attribute or explore skill, with a type and a value string. The other
 * slots, the system attribute slot and ExDiceData keep their empty initialised instances.
 * GetArrtName and GetArrtNameData return a localized name for the first slot whose Type is set.
 * They check RoleAttr, then RoleExAttr, then RoleSkill, and never consult RoleSystemAttr.
 */
using System;
using GamePlayEvent;
using Game;
using Sirenix.OdinInspector;
using LitJson;
namespace MOD
{
    [LabelText("修改的人物数据")]
    public class ChangeAttrData : MOD_ES3Data
    {
        [LabelText("跟踪来源")]
        public bool IsTrackSource;
        [LabelText("角色属性")]
        public RoleParamVariableData<EHeroAttribute> RoleAttr = new ();
        [LabelText("角色额外")]
        public RoleParamVariableData<ERoleExtraAttribute> RoleExAttr = new ();
        [LabelText("角色技能")]
        public RoleParamVariableData<EExploreSkill> RoleSkill = new ();
        [LabelText("角色系统参数")]
        public RoleParamVariableData<ERoleSystemAttribute> RoleSystemAttr = new ();
        [LabelText("额外骰子")]
        public ExDiceData ExDiceData = new ();
        /// <summary>
        /// The field initialisers already give every slot a fresh empty instance, so nothing else
        /// is needed here.
        /// </summary>
        public ChangeAttrData()
        {
            
        }
        /// <summary>
        /// Replaces the initialised RoleAttr with one holding the given type and value. The value
        /// stays a string, so it can hold a dice expression or a number.
        /// </summary>
        public ChangeAttrData(EHeroAttribute type,string value,bool isTrackSource = false)
        {
            RoleAttr= new RoleParamVariableData<EHeroAttribute>()
            {
                Type=type,
                Value=value
            };
            IsTrackSource = isTrackSource;
        }
        public ChangeAttrData(ERoleExtraAttribute type, string value, bool isTrackSource = false)
        {
            RoleExAttr=new RoleParamVariableData<ERoleExtraAttribute>()
            {
                Type=type,
                Value=value
            };
            IsTrackSource = isTrackSource;
        }
        public ChangeAttrData(EExploreSkill type, string value, bool isTrackSource = false)
        {
            RoleSkill = new RoleParamVariableData<EExploreSkill>()
            {
                Type=type,
                Value=value
            };
            IsTrackSource = isTrackSource;
        }

        public LocalizationKeyData GetArrtName()
        {
            // A Type equal to its enum's default, the zero member, counts as unset. That member
            // can therefore never be named here, and the check falls through to the next slot.
            if (RoleAttr != null && RoleAttr.Type != default)
            {
                // Only the base attribute branch passes false as the second argument. The other
                // branches use the overload's default.
                return BattleHelper.GetLocalizationKeyData(RoleAttr.Type, false);
            }
            if (RoleExAttr != null && RoleExAttr.Type != default)
            {
                return BattleHelper.GetLocalizationKeyData(RoleExAttr.Type);
            }
            if (RoleSkill != null && RoleSkill.Type != default)
            {
                return BattleHelper.GetLocalizationKeyData(RoleSkill.Type);
            }
            // With no slot set, the result is an empty LocalizationKeyData rather than null.
            return new LocalizationKeyData();
        }
        /// <summary>
        /// Returns the same result as GetArrtName by the same checks in the same order.
        /// </summary>
        public LocalizationKeyData GetArrtNameData()
        {
            if (RoleAttr != null && RoleAttr.Type != default)
            {
                return BattleHelper.GetLocalizationKeyData(RoleAttr.Type, false);
            }
            if (RoleExAttr != null && RoleExAttr.Type != default)
            {
                return BattleHelper.GetLocalizationKeyData(RoleExAttr.Type);
            }
            if (RoleSkill != null && RoleSkill.Type != default)
            {
                return BattleHelper.GetLocalizationKeyData(RoleSkill.Type);
            }
            return new LocalizationKeyData();
        }
    }
}
