/*
 * Buff option that gives a target skill a value equal to a fraction of a source skill on each
 * selected role. OnAction draws one source skill and one target skill at random from the two
 * pools. For each role it reads the source value, scales it by Ratio, and applies the result as a
 * change tagged with buff.SourceKey. It can also add a great-success dice border for the target
 * skill. OnRemove, and OnAction when IsRemove is set, issue removals for every skill in the target
 * pool, because the drawn skill is not stored.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("依据源技能比例修改目标技能值")]
    public class Buff_ChangeRatioSkillValueOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        /// <summary>
        /// When set, each apply also adds AddBorderValue to the great-success dice border of the
        /// drawn target skill, and removal drops that border for every skill in TargetPool.
        /// </summary>
        [LabelText("修改目标技能的大成功边界值")]
        public bool AddTargetSkillGreatSuccessBorder;
        [ShowIf("@AddTargetSkillGreatSuccessBorder == true && IsRemove == false", true)]
        [LabelText("目标技能的大成功边界变化值")]
        public int AddBorderValue;
        /// <summary>
        /// One skill is drawn from this pool on each OnAction; its value on each role is the base
        /// that Ratio scales.
        /// </summary>
        [ShowIf("@IsRemove == false", true)] [LabelText("源技能抽取池")]
        public List<GamePlayEvent.EExploreSkill> SourcePool = new List<GamePlayEvent.EExploreSkill>();

        [ShowIf("@IsRemove == false", true)] [LabelText("变化比例")]
        public float Ratio = 1;

        /// <summary>
        /// One skill is drawn from this pool on each OnAction to receive the scaled value, while
        /// removal walks the whole pool.
        /// </summary>
        [LabelText("目标技能抽取池")]
        public List<GamePlayEvent.EExploreSkill> TargetPool = new List<GamePlayEvent.EExploreSkill>();

        /// <summary>
        /// Turns OnAction into the removal path and hides the apply-only fields in the inspector.
        /// </summary>
        [LabelText("是否移除")]
        public bool IsRemove;

        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (IsRemove)
            {
                // Removal mode returns right after undoing, so nothing is applied in the same
                // call.
                await OnRemove(buff, target);
                return;
            }
            // If either pool is empty, no skill can be drawn, so OnAction is a no-op.
            if (SourcePool.Count == 0 || TargetPool.Count == 0)
            {
                return;
            }

            // The two draws are independent, so source and target can be the same skill when both
            // pools contain it.
            int sourceIndex = BattleHelper.RandomRange(0, SourcePool.Count);
            var sourceSkill = SourcePool[sourceIndex];
            int targetIndex = BattleHelper.RandomRange(0, TargetPool.Count);
            var targetSkill = TargetPool[targetIndex];
            // The same drawn skill pair is used for every resolved role; only the source value
            // differs per role.
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            
            for (int i = 0; i < targets.Count; i++)
            {
                var role = targets[i];
                if (role.Data != null)
                {
                    // The result is rounded up: a source of 45 with Ratio 0.5 gives 22.5, stored
                    // as 23. A negative product rounds toward zero, so -2.5 becomes -2.
                    int value = Mathf.CeilToInt( role.Data.GetSkillValue(sourceSkill) * Ratio);
                    ChangeAttrData attrData = new ChangeAttrData(targetSkill, value.ToString());
                    // The change carries buff.SourceKey, which is the key the removal calls use.
                    await role.Data.ChangeAttr(true, attrData, buff.SourceKey,true,true,target);
                    if (AddTargetSkillGreatSuccessBorder)
                    {
                        await role.Data.AddDiceBorderData(EDiceResult.GreatSuccess, AddBorderValue, buff.SourceKey,
                            EHeroAttribute.None, targetSkill, ERoleExtraAttribute.None);
                    }
                }
            }
        }

        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            // Targets are resolved again at removal time, and every TargetPool skill gets a
            // removal call, including skills this buff never changed.
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                var role = targets[i];
                if (role.Data != null)
                {
                    for (int s = 0; s < TargetPool.Count; s++)
                    {
                        var targetSkill = TargetPool[s];
                        ChangeAttrData attrData = new ChangeAttrData(targetSkill, "1");
                        await role.Data.ChangeAttr(false, attrData, buff.SourceKey);
                        if (AddTargetSkillGreatSuccessBorder)
                        {
                            await role.Data.RemoveDiceBorderData(EDiceResult.GreatSuccess, buff.SourceKey,
                                EHeroAttribute.None, targetSkill, ERoleExtraAttribute.None);
                        }
                    }
                }
            }
        }
    }
}
