/*
 * Buff option that, for each resolved target role with Data, adds or removes a dice-check border
 * entry keyed by the buff's SourceKey. ChangeType is mapped onto an EDiceResult, and Attribute,
 * Skill and ExtraAttr are passed along to scope the entry. With IsRemove false, OnAction adds
 * ChangeValue and OnRemove later removes the same keyed entry. With IsRemove true, OnAction does
 * the removal and OnRemove does nothing.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
using GamePlayEvent;

namespace MOD
{
    [LabelText("修改指定属性的检定边界值")]

    public class Buff_ChangeDiceBorderValueOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;

        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();

        [LabelText("修改边界类型")]
        public EDiceBorderChangeType ChangeType = EDiceBorderChangeType.GreatSuccess;

        /// <summary>
        /// The ShowIf conditions show each of these three scope fields in the inspector only while
        /// the other two are None, so a configuration normally sets at most one; all three are
        /// still passed to the data calls.
        /// </summary>
        [LabelText("基础属性")]
        [ShowIf("@Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute Attribute;
        [LabelText("技能")]
        [ShowIf("@Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None")]
        public EExploreSkill Skill;
        [LabelText("额外属性")]
        [ShowIf("@Skill == EExploreSkill.None && Attribute == EHeroAttribute.None")]
        public ERoleExtraAttribute ExtraAttr;

        /// <summary>
        /// Offset handed to AddDiceBorderData; it is not used when IsRemove is true.
        /// </summary>
        [LabelText("变化值")]

        public int ChangeValue;
        [LabelText("是否移除")]

        public bool IsRemove = false;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null) return;

            // Targets are resolved again on every call from TargetType and TargetAddData, and
            // roles without Data are skipped silently.
            var targets = GetTargets(buff, target, TargetType, TargetAddData);

            for (int i = 0; i < targets.Count; i++)
            {
                var t = targets[i];

                if (t.Data != null)
                {
                    EDiceResult result = EDiceResult.None;
                    // Maps the option's enum onto the dice result whose border is changed, for
                    // example DiffSuccess becomes EDiceResult.DiffSuc; result stays None only for
                    // a value outside the three cases.
                    switch (ChangeType)
                    {
                        case EDiceBorderChangeType.GreatSuccess:
                            result = EDiceResult.GreatSuccess;
                            break;
                        case EDiceBorderChangeType.DiffSuccess:
                            result = EDiceResult.DiffSuc;
                            break;
                        case EDiceBorderChangeType.GreatFail:
                            result = EDiceResult.GreatFail;
                            break;
                    }

                    if (IsRemove)
                    {
                        // Remove mode clears the entry stored under this buff's SourceKey instead
                        // of adding one, and takes no ChangeValue.
                        await t.Data.RemoveDiceBorderData(result, buff.SourceKey, Attribute, Skill, ExtraAttr);
                    }
                    else
                    {
                        await t.Data.AddDiceBorderData(result, ChangeValue, buff.SourceKey, Attribute, Skill, ExtraAttr);
                    }
                }
            }
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            // When IsRemove is true, OnAction removed rather than added, so there is nothing to
            // undo here.
            if (buff == null || IsRemove) return;
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                var t = targets[i];

                if (t.Data != null)
                {
                    EDiceResult result = EDiceResult.None;
                    switch (ChangeType)
                    {
                        case EDiceBorderChangeType.GreatSuccess:
                            result = EDiceResult.GreatSuccess;
                            break;
                        case EDiceBorderChangeType.DiffSuccess:
                            result = EDiceResult.DiffSuc;
                            break;
                        case EDiceBorderChangeType.GreatFail:
                            result = EDiceResult.GreatFail;
                            break;
                    }
                    // Undoes the addition from OnAction by passing the same result, SourceKey and
                    // scope fields.
                    await t.Data.RemoveDiceBorderData(result,buff.SourceKey,Attribute,Skill,ExtraAttr);
                }
            }
        }

        #region enum

        /// <summary>
        /// Selects which of the three dice result borders the option changes.
        /// </summary>
        public enum EDiceBorderChangeType
        {
            /// <summary>
            /// 大成功边界
            /// </summary>
            [LabelText("大成功边界")]
            GreatSuccess,
            /// <summary>
            /// 困难成功边界
            /// </summary>
            [LabelText("困难成功边界")]
            DiffSuccess,
            /// <summary>
            /// 大失败边界
            /// </summary>
            [LabelText("大失败边界")]
            GreatFail
        }

        #endregion
    }
}
