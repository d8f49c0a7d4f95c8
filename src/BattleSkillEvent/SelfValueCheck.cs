/*
 * Condition that checks a list of numeric or buff requirements against the acting role or against
 * the targets of its current action. IsReach picks the roles to test and runs every entry in
 * ValueCheckList on each one through _CheckValueSatisfy. It combines the results either strictly,
 * where every role must meet every entry, or with AnyReach, where one role meeting all entries is
 * enough. Each entry reads an attribute, skill, extra attribute or buff from the role's data and
 * compares it with a fixed number or with a fraction of the stat's maximum. GetConditionType
 * reports which attributes and tokens the list depends on.
 */
using Game;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using GamePlayEvent;

namespace BattleSkillEvent
{
    /// <summary>
    /// 数值检查
    /// </summary>
    [LabelText("数值检查")]
    [HelpLink("https://docs.example/battle-skill#rnVWb")]
    public class SelfValueCheck : BattleSkillBaseCheck
    {
        public enum ECheckType : int
        {
            [LabelText("基础属性检查")] AttrCheck = 0,
            [LabelText("技能数据检查")] SkillCheck = 1,
            [LabelText("额外属性检查")] ExtraAttrCheck = 2,
            [LabelText("buff 检查")] BuffCheck = 3,
        }

        public enum ECheckStateType : int
        {
            [LabelText("存在")] Have = 0,
            [LabelText("不存在")] DoNotHave = 1,
        }


		/// <summary>
		/// One requirement; the editor shows only the fields matching CheckType, but the other enum
		/// fields keep their values and some code reads them regardless of CheckType.
		/// </summary>
		public class SelfValueCheckData : MOD_ES3Data
		{
			[LabelText("检查类型")] public ECheckType CheckType; // 要检查的目标模式

			[ShowIf("@CheckType == ECheckType.AttrCheck")]
			[LabelText("基础属性")]
			public EHeroAttribute Attribute; // 基础属性的检查的属性值

			[ShowIf("@CheckType == ECheckType.SkillCheck")]
			[LabelText("技能")]
			public EExploreSkill Skill; // 技能检查的技能ID

			[ShowIf("@CheckType == ECheckType.ExtraAttrCheck")]
			[LabelText("额外属性")]
			public ERoleExtraAttribute ExtraAttr; // 额外属性的检查的属性值

			[ShowIf("@CheckType == ECheckType.BuffCheck")]
			[ValueDropdown("@MODHelper.EditorConfigBuffList")]
			[LabelText("buff id")]
			public int BuffId; // buffId

			[ShowIf("@CheckType == ECheckType.BuffCheck")]
			[LabelText("检查buff层数")] public bool CheckBuffLayer; // 是否检查buff层数

			[ShowIf("@CheckType != ECheckType.BuffCheck || CheckBuffLayer == true")]
			[LabelText("对比类型")]
			public MOD.ECompareType CompareType; // 检查数据类型 根据不同类型进行比较

			[ShowIf("@(CheckType != ECheckType.BuffCheck || CheckBuffLayer == true) && CompareWithMaxValue == false")]
			[LabelText("对比数量")]
			public int CompareValue; // 比较的数量

			[ShowIf("@CheckType == ECheckType.BuffCheck && CheckBuffLayer == false")]
			[LabelText("存在类型")]
			public ECheckStateType StateType; //检查是否存在

			[ShowIf("@CanCompareWithMax == true")] [LabelText("和最大值比较")]
			public bool CompareWithMaxValue; //是否和最大数量比较

            /// <summary>
            /// Decided from whichever of Attribute, Skill and ExtraAttr is set, in that order, not
            /// from CheckType itself; among extra attributes only current HP, MP and sanity
            /// qualify.
            /// </summary>
            public bool CanCompareWithMax
            {
                get
                {
                    if (CheckType == ECheckType.BuffCheck)
                    {
                        return false;
                    }

                    if (Attribute != EHeroAttribute.None)
                    {
                        return true;
                    }

                    if (Skill != EExploreSkill.None)
                    {
                        return true;
                    }

                    if (ExtraAttr != ERoleExtraAttribute.None)
                    {
                        if (ExtraAttr == ERoleExtraAttribute.CurrentHp || ExtraAttr == ERoleExtraAttribute.CurrentMp ||
                            ExtraAttr == ERoleExtraAttribute.CurrentSan)
                        {
                            return true;
                        }

                        return false;
                    }

                    return false;
                }
            }

            /// <summary>
            /// Scales the stat's maximum into the threshold: with a maximum of 80 and a ratio of
            /// 0.5, the role's value is compared with 40.
            /// </summary>
            [ShowIf("@CanCompareWithMax == true && CompareWithMaxValue == true")]
            [LabelText("最大值比例")] public float MaxValueRatio = 1f; //使用最大值判断的比例(评判基数)
        }

        [LabelText("数据检查列表")] public List<SelfValueCheckData> ValueCheckList = new List<SelfValueCheckData>();
        
        /// <summary>
        /// False tests only the acting role; true tests every target of its current action instead
        /// of the role itself.
        /// </summary>
        [LabelText("检查目标数值")] public bool CheckTargets;

        /// <summary>
        /// Read even when CheckTargets is false; with a single role it only changes how a failure
        /// is reached, not the outcome.
        /// </summary>
        [ShowIf("@CheckTargets == true")] [LabelText("任一目标通过即可")]
        public bool AnyReach;
        
        public override bool IsReach(Game.BattleRole source)
        {
            // A null source or a null check list fails at once; an empty list lets every tested
            // role pass.
            if (source == null)
            {
                return false;
            }
            if (ValueCheckList == null)
            {
                return false;
            }

            List<Game.BattleRole> checkRoles = new List<Game.BattleRole>();

            // With CheckTargets and no current behaviour or target list, checkRoles stays empty
            // and the loop is skipped, so the result is true without AnyReach and false with it.
            if (CheckTargets)
            {
                // 有目标时 取目标列表进行检查
                if (source.CurrentBehaviourData != null && source.CurrentBehaviourData.Targets != null)
                {
                    checkRoles.AddRange(source.CurrentBehaviourData.Targets);
                }
            }
            else
            {
                checkRoles.Add(source);
            }

            bool reach = false;
            
            for (int i = 0; i < checkRoles.Count; i++)
            {
                var checkRole = checkRoles[i];
                bool isReach = true;
                // Without AnyReach, the first failing entry on any role ends the check with false;
                // with AnyReach, the remaining entries still run and the role is just marked as
                // failing.
                for (int j = 0; j < ValueCheckList.Count; j++)
                {
                    if (!_CheckValueSatisfy(ValueCheckList[j], checkRole))
                    {
                        if (!AnyReach)
                        {
                            return false;
                        }
                        isReach = false;
                    }
                }

                if (isReach)
                {
                    reach = true;
                }
            }

            // Example with AnyReach: target A failing one entry and target B passing all of them
            // set reach to true, so the check passes; if both fail somewhere, it fails.
            if (AnyReach)
            {
                if (!reach)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Evaluates one entry for one role; a null entry or a null role counts as not satisfied.
        /// </summary>
        private bool _CheckValueSatisfy(SelfValueCheckData checkData, Game.BattleRole source)
        {
            if (checkData == null)
            {
                return false;
            }

            if (source == null)
            {
                return false;
            }

            // cValue starts as the fixed CompareValue and is only replaced when comparing against
            // a maximum; for BuffCheck nValue stays zero and is not used.
            float cValue = checkData.CompareValue;
            float nValue = 0f; //当前要判断的数值
            switch (checkData.CheckType)
            {
                case ECheckType.AttrCheck:
                    nValue = source.Data.GetAttributeValue(checkData.Attribute);
                    break;
                case ECheckType.SkillCheck:
                    nValue = source.Data.GetSkillValue(checkData.Skill);
                    break;
                case ECheckType.ExtraAttrCheck:
                    nValue = source.Data.GetRoleExtraAttrValue(checkData.ExtraAttr);
                    break;
            }

            // The maximum-based threshold comes from the first non-None field among Attribute,
            // Skill and ExtraAttr, matching CanCompareWithMax; if none is set, cValue stays at
            // CompareValue.
            if (checkData.CompareWithMaxValue && checkData.CheckType != ECheckType.BuffCheck)
            {
                if (checkData.Attribute != EHeroAttribute.None)
                {
                    cValue = source.Data.Attribute.GetMaxValue(checkData.Attribute) * checkData.MaxValueRatio;
                }
                else if (checkData.Skill != EExploreSkill.None)
                {
                    cValue = source.Data.GetSkillMaxValue(checkData.Skill) * checkData.MaxValueRatio;
                }
                else if (checkData.ExtraAttr != ERoleExtraAttribute.None)
                {
                    cValue = source.Data.GetRoleExtraAttrMaxValue(checkData.ExtraAttr) * checkData.MaxValueRatio;
                }

                // A failed comparison here falls through to the final false rather than trying the
                // fixed-value path.
                if (BattleHelper.CheckCompareResult(checkData.CompareType, cValue, nValue))
                {
                    return true;
                }
            }
            else
            {
                switch (checkData.CheckType)
                {
                    case ECheckType.AttrCheck:
                    case ECheckType.SkillCheck:
                    {
                        return BattleHelper.CheckCompareResult(checkData.CompareType, checkData.CompareValue, nValue);
                    }
                    case ECheckType.ExtraAttrCheck:
                    {

                        var value = source.Data.GetRoleExtraAttrValue(checkData.ExtraAttr);
                        return BattleHelper.CheckCompareResult(checkData.CompareType, checkData.CompareValue,
                            value);
                    }
                    case ECheckType.BuffCheck:
                    {

                        // Layer mode requires the buff to exist, then compares its CurLayer with
                        // CompareValue; a missing buff fails whatever the comparison type.
                        if (checkData.CheckBuffLayer)
                        {
                            var buff = BuffHelper.GetBuff(source, checkData.BuffId);
                            return buff != null && BattleHelper.CheckCompareResult(checkData.CompareType,
                                checkData.CompareValue, buff.CurLayer);
                        }

                        // Without layer checking, StateType alone decides: Have passes when the
                        // buff is present, DoNotHave when it is absent.
                        if (checkData.StateType == ECheckStateType.Have)
                        {
                            return BuffHelper.HaveBuff(source, checkData.BuffId);
                        }

                        return !BuffHelper.HaveBuff(source, checkData.BuffId);
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Lists each distinct attribute the entries read as HaveAttrLimit, and each bullet, gold,
        /// parts or luck extra attribute as HaveTokenLimit, with the enum's integer as Param. The
        /// Find on type and Param keeps one entry per value, and skill and buff entries add
        /// nothing.
        /// </summary>
        public override List<BattleSkillConditionData> GetConditionType()
        {
            List<BattleSkillConditionData> res = new List<BattleSkillConditionData>();
            if (ValueCheckList != null)
            {
                for (int i = 0; i < ValueCheckList.Count; i++)
                {
                    var checkData = ValueCheckList[i];
                    // Attribute takes priority: an entry with an Attribute set is never examined
                    // for tokens, even if its ExtraAttr also names one.
                    if (checkData.Attribute != EHeroAttribute.None)
                    {
                        var findRes = res.Find(o =>
                            o.ConditionType == EBattleSkillConditionType.HaveAttrLimit &&
                            o.Param == ((int)checkData.Attribute).ToString());
                        if (findRes == null)
                        {
                            BattleSkillConditionData addRes = new BattleSkillConditionData();
                            addRes.ConditionType = EBattleSkillConditionType.HaveAttrLimit;
                            addRes.Param = ((int)checkData.Attribute).ToString();
                            res.Add(addRes);
                        }
                    }
                    else if (checkData.ExtraAttr == ERoleExtraAttribute.Bullet ||
                             checkData.ExtraAttr == ERoleExtraAttribute.Gold ||
                             checkData.ExtraAttr == ERoleExtraAttribute.Parts ||
                             checkData.ExtraAttr == ERoleExtraAttribute.Luck)
                    {
                        var findRes = res.Find(o =>
                            o.ConditionType == EBattleSkillConditionType.HaveTokenLimit &&
                            o.Param == ((int)checkData.ExtraAttr).ToString());
                        if (findRes == null)
                        {
                            BattleSkillConditionData addRes = new BattleSkillConditionData();
                            addRes.ConditionType = EBattleSkillConditionType.HaveTokenLimit;
                            addRes.Param = ((int)checkData.ExtraAttr).ToString();
                            res.Add(addRes);
                        }
                    }
                }
            }

            return res;
        }
    }
}
