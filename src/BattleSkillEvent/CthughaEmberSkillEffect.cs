/*
 * Battle effect that repeats a success option list a number of times derived from a buff's layers
 * on living allies, or runs a fail list otherwise. With several living allies, the count is the
 * gap between the highest and lowest layer count, where an ally without the buff counts as 0. With
 * one living ally, the count is that ally's own layer count. Zero living allies, or a count of 0,
 * runs the fail list once instead.
 */
using MOD;
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using Game;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("克图格亚的余火技能效果（非通用效果）")]
    public class CthughaEmberSkillEffect : BattleSkillBaseOption
    {
        /// <summary>
        /// Buff whose layer counts on allies are compared.
        /// </summary>
        [LabelText("检查的buff id")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;
        [LabelText("检测成功后效果")]
        public List<BattleSkillBaseOption> TargetCheckSuccessOpts = new List<BattleSkillBaseOption>();
        [LabelText("检测失败后效果")]
        public List<BattleSkillBaseOption> TargetCheckFailOpts = new List<BattleSkillBaseOption>();
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Does nothing outside battle, because the ally list is read from the fight content.
            if (BattleHelper.IsInBattle == false)
            {
                return;
            }
            int successEffectTriggerCount = 0;
            //检查是否达到检查条件
            bool checkFail = false;
            // Only allies that are not dead take part.
            List<BattleRole> targets = BattleHelper.FightContent.Allies.Where(o => !o.IsDeath).ToList();
            if (targets.Count > 1)//多目标
            {
                // maxCount starts at 0 and minCount at int.MaxValue, so the first ally with the
                // buff sets both.
                int maxCount = 0;   //余火必定拥有1层buff,故无buff视为0
                int minCount = int.MaxValue;
                for (int i = 0; i < targets.Count; i++)
                {
                    BuffData buff = BuffHelper.GetBuff(targets[i], this.BuffId);
                    if (buff != null)
                    {
                        int layer = buff.CurLayer;
                        if (layer > maxCount)
                        {
                            maxCount = layer;
                        }
                        if (layer < minCount)
                        {
                            minCount = layer;
                        }
                    }
                    else
                    {
                        // Any ally lacking the buff pins the minimum at 0. For example, layers 4
                        // and 1 plus one ally without the buff give 4 − 0 = 4 runs.
                        minCount = 0;
                    }
                }
                int calculateNum = maxCount - minCount;
                if (calculateNum > 0)
                {
                    successEffectTriggerCount = calculateNum;
                }
                else
                {
                    // Equal layer counts on every ally (a gap of 0) count as a failure.
                    checkFail = true;
                }
            }
            else if (targets.Count == 1)
            {
                // A lone ally's layer count is used directly; a missing buff or a non-positive
                // count fails.
                BuffData buff = BuffHelper.GetBuff(targets[0], this.BuffId);//自己也可能被灭火,buff==null的话视为0层
                if (buff != null)
                {
                    int curLayer = buff.CurLayer;
                    if (curLayer <= 0)
                    {
                        checkFail = true;
                    }
                    else
                    {
                        successEffectTriggerCount = curLayer;
                    }
                }
                else
                {
                    checkFail = true;
                }
            }
            else
            {
                checkFail = true;
            }
            // successEffectTriggerCount > 0 and checkFail are never both set, so at most one of
            // the two lists runs.
            if (successEffectTriggerCount > 0)
            {
                if (this.TargetCheckSuccessOpts != null)
                {
                    // The whole success list runs successEffectTriggerCount times in order, with
                    // each option awaited before the next.
                    for (int i = 0; i < successEffectTriggerCount; i++)
                    {
                        for (int j = 0; j < this.TargetCheckSuccessOpts.Count; j++)
                        {
                            await this.TargetCheckSuccessOpts[j].Run(data, param);
                        }
                    }
                }
            }
            else if (checkFail == true)
            {
                if (this.TargetCheckFailOpts != null)
                {
                    for (int i = 0; i < this.TargetCheckFailOpts.Count; i++)
                    {
                        await this.TargetCheckFailOpts[i].Run(data, param);
                    }
                }
            }
        }
    }
}
