/*
 * Casts a random handful of non-basic spells for the acting role during battle. Run builds a
 * MagicSkillData for every entry in ResManager.MagicSkillData whose MagicGetType is not Basic. It
 * keeps a spell when three things hold: CheckMagicDataSatisfy accepts it and yields candidate
 * targets, its UseLimit allows battle use, and at least one target survives the dynamic target
 * filter. It then draws up to SelectCount distinct spells from that pool. Each drawn spell is
 * handed to a TriggerBattleActionEffect, and CheckCostSatisfy decides only whether the cast is
 * marked cost-free, not whether it happens.
 */
using Game;
using Game.SkillData;
using LitJson;
using MOD;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("佚失古咒战斗效果（非通用效果）")]
    public class AncientIncantationEffectOption : BattleSkillBaseOption
    {
        /// <summary>
        /// Number of distinct spells drawn from the candidate pool; zero or less casts nothing.
        /// </summary>
        [LabelText("随机选取法术数量")]
        public int SelectCount;
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Outside battle the effect does nothing; both helper checks below read battle-only
            // state.
            if (BattleHelper.IsInBattle == false)
            {
                return;
            }
            //执行指定法术召唤流序
            List<MagicSkillData> filterMagics = new List<MagicSkillData>();
            List<MagicData> options = Singleton<ResManager>.Instance.MagicSkillData;
            // Every MagicData in the resource list is considered, so the pool is rebuilt from
            // scratch on each Run.
            for (int magicId = 0; magicId < options.Count; magicId++)
            {
                MagicData magic = options[magicId];
                if (magic.MagicGetType == EMagicGetType.Basic)
                {
                    continue;
                }
                List<BattleRole> checkFilterRole = new List<BattleRole>();
                MagicSkillData magicData = new MagicSkillData();
                magicData.Install(magic);
                // Refreshes the spell's target-selection data for the caster before the filter
                // lists are read below.
                magicData.UpdateValidTargetSelectData(data.Self, null);

                // filterResult comes back as the default or narrowed target list for this spell; a
                // false return drops the spell entirely.
                if (CheckMagicDataSatisfy(data.Self, magicData, out var filterResult) == false)     //检查是否满足基础要求
                {
                    continue;
                }
                if (BattleHelper.IsInBattle)   //检查是否在战斗中
                {
                    checkFilterRole.Clear();
                    // A spell with a target-select filter keeps only the targets that are in both
                    // filterResult and TargetSelectCheckFilterRole; if it has a filter but that
                    // list is empty, checkFilterRole stays empty and the spell is rejected.
                    if (magicData.HaveTargetSelectFilter)//动态判定法术,不满足条件则不予召唤
                    {
                        if (magicData.TargetSelectCheckFilterRole.Count > 0)
                        {//动态检查
                            for (int i = 0; i < filterResult.Count; i++)
                            {
                                BattleRole role = filterResult[i];
                                if (magicData.TargetSelectCheckFilterRole.Contains(role))
                                {
                                    checkFilterRole.Add(role);//汇总合格目标
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a dynamic filter, every target from CheckMagicDataSatisfy
                        // counts.
                        checkFilterRole.AddRange(filterResult);
                    }
                    // Only spells usable everywhere (All) or in battle (Battle) qualify.
                    bool limitUse = magicData.Config.UseLimit == ItemInfoData.EUseLimit.All || magicData.Config.UseLimit == ItemInfoData.EUseLimit.Battle;
                    bool flag = true;
                    flag &= limitUse;
                    flag &= checkFilterRole.Count > 0;
                    if (flag)
                    {
                        filterMagics.Add(magicData);
                    } 
                } 
            }
            //筛选结果
            if (SelectCount > 0 && filterMagics.Count > 0)
            {
                // Each pass removes the chosen spell, so picks are distinct; with SelectCount 3
                // and only 2 candidates, two spells are cast and the third pass skips.
                for (int i = 0; i < SelectCount; i++)
                {
                    if (filterMagics.Count > 0)
                    {
                        //随机选取一个法术
                        int selIndex = BattleHelper.RandomRange(0, filterMagics.Count);
                        MagicSkillData magicData = filterMagics[selIndex];
                        // A failed cost check sets MagicNoCost, so a spell the caster cannot pay
                        // for is still triggered, flagged as cost-free.
                        var costCheck = CheckCostSatisfy(data.Self, magicData);
                        TriggerBattleActionEffect effect = new TriggerBattleActionEffect()
                        {
                            TriggerMagicEffect = true,
                            MagicSkillId = magicData.Id,
                            MagicNoCost = !costCheck
                        };
                        // Spells are cast one after another; each cast finishes before the next
                        // pick is made.
                        await effect.Run(data, param);
                        //弹出该选项
                        filterMagics.Remove(magicData);
                    }
                }
            }
        }
        /// <summary>
        /// 检测执行是否满足条件
        /// </summary>
        /// <param name="role"></param>
        /// <param name="data"></param>
        /// <param name="filterResult"></param>
        /// <returns></returns>
        private bool CheckMagicDataSatisfy(BattleRole role, MagicSkillData data, out List<BattleRole> filterResult)
        {
            //收集战斗中的有效目标
            filterResult = new List<BattleRole>();
            // The default target pool is all allies plus the current wave's enemies in battle, and
            // the hero team plus backup team otherwise.
            if (BattleHelper.IsInBattle)
            {
                filterResult.AddRange(BattleHelper.FightContent.Allies);
                filterResult.AddRange(BattleHelper.FightContent.CurWaveEnemies);
            }
            else
            {
                filterResult.AddRange(BattleHelper.GetHeroTeamRoleList());
                filterResult.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
            }
            List<BattleRole> tempFilterResult = new List<BattleRole>();
            if (data == null)
            {
                // A null spell is rejected, though filterResult has already been filled.
                return false;
            }
            bool hasReach = false;
            // A null CheckList accepts the spell with the full default pool, while an empty list
            // goes through the AnyLimitCheckReach test below.
            if (data.Config.CheckList != null)
            {
                for (int j = 0; j < data.Config.CheckList.Count; j++)
                {
                    // Checks run in list order; FilterResult is read right after that same check's
                    // IsReach returned true.
                    if (data.Config.CheckList[j].IsReach(role))
                    {
                        //过滤器检查
                        if (data.Config.CheckList[j] is FilterCheck)
                        {
                            FilterCheck filter = data.Config.CheckList[j] as FilterCheck;
                            if (filter.FilterType == FilterCheck.EFilterType.RoleFilter && filter.RoleFilter != null)
                            {
                                // Results from every passing role-filter check are merged, so
                                // duplicates across checks are kept.
                                tempFilterResult.AddRange(filter.RoleFilter.FilterResult);
                            }
                        }
                        hasReach = true;
                    }
                    else
                    {
                        // With AnyLimitCheckReach off, checks are combined with AND: the first
                        // failing check rejects the spell.
                        if (data.Config.AnyLimitCheckReach == false)
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            // With AnyLimitCheckReach on, at least one check must pass; an empty CheckList then
            // fails, while with it off an empty list passes.
            if (data.Config.AnyLimitCheckReach && hasReach == false)//满足其中一项检查即可实行召唤,即或关系
            {
                return false;
            }
            //优先目标
            if (tempFilterResult.Count > 0)
            {
                // Targets named by passing role filters replace the default pool; if none were
                // produced, the default pool is kept.
                filterResult.Clear();
                filterResult.AddRange(tempFilterResult);
            }
            return true;
        }
        /// <summary>
        /// 检测能量
        /// </summary>
        /// <param name="role"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool CheckCostSatisfy(BattleRole role, MagicSkillData data)
        {
            // Returns true only when every configured cost can be met. No costs means true, and a
            // null spell means false.
            if (data == null)
            {
                return false;
            }
            if (data.Config.Costs != null && data.Config.Costs.Count > 0)
            {
                for (int j = 0; j < data.Config.Costs.Count; j++)
                {
                    // The attribute swap below writes to this cloned cost, not to
                    // data.Config.Costs[j] itself.
                    var cost = GameHelper.Clone(data.Config.Costs[j]);
                    DiceValueData diceValue = new DiceValueData();
                    diceValue.FreshDiceValue(cost.Count);
                    diceValue.GetMinValue();
                    // val is the amount read back from a DiceValueData built from cost.Count, and
                    // it is the amount compared against the role's resources.
                    int val = diceValue.GetValue(true);
                    bool canSub = false;
                    // A Magic switch-cost buff can redirect a cost to another resource, scaling
                    // the amount by Ratio.
                    if (BuffHelper.HaveSwitchCostType(role, ESwitchCostType.Magic))  //检查是否有buff要替换能量消耗类型
                    {
                        SwitchCostTypesData.SwitchCostTypesRecord record = role.Data.SwitchCostData.Records.Find(o => o.Type == ESwitchCostType.Magic);
                        if (record != null && record.TargetAttr != null && record.OriginAttr != null)
                        {
                            if (cost.DataType == ERoleDataChangeType.Attr && record.TargetAttr.Attr != EHeroAttribute.None)
                            {
                                if (cost.Attribute == record.OriginAttr.Attr)
                                {
                                    // The scaled amount is truncated; for example, val 5 with
                                    // Ratio 1.5 gives 7, and the cost is then checked against the
                                    // target attribute.
                                    val = (int)(val * record.Ratio);
                                    cost.Attribute = record.TargetAttr.Attr;
                                }
                            }
                            else if (cost.DataType == ERoleDataChangeType.Extra && record.TargetAttr.ExtrAttr != ERoleExtraAttribute.CurrentHp)
                            {
                                if (cost.ExtraAttr == record.OriginAttr.ExtrAttr)
                                {
                                    val = (int)(val * record.Ratio);
                                    cost.ExtraAttr = record.TargetAttr.ExtrAttr;
                                }
                            }
                        }

                    }
                    switch (cost.DataType)
                    {
                        case ERoleDataChangeType.Extra:
                            {
                                var extraType = cost.ExtraAttr;
                                var haveExtaVale = role.Data.GetRoleExtraAttrValue(cost.ExtraAttr);
                                canSub = haveExtaVale >= val;
                                // A mana shortfall can be covered by San at three San per missing
                                // point; needing 5 with 2 on hand leaves 3 short, so 9 CurrentSan
                                // is required.
                                if(extraType == ERoleExtraAttribute.CurrentMp && !canSub)
                                {
                                    //不耗蓝使用代理扣除
                                     if(role.Data.San.IsFixedValue)
                                     {
                                         // A fixed San value rules out covering the shortfall.
                                         canSub = false;
                                     }else
                                     {
                                         int costSan = (val - haveExtaVale) * 3;
                                         canSub = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan) >= costSan;
                                     }
                                     
                                }
                                 break;
                            }
                        case ERoleDataChangeType.Attr:
                            {
                                canSub = role.Data.GetAttributeValue(cost.Attribute) >= val;
                                break;
                            }
                        case ERoleDataChangeType.Skill:
                            {
                                canSub = role.Data.GetSkillValue(cost.Skill) >= val;
                                break;
                            }
                        // Item costs only test possession; nothing is removed here.
                        case ERoleDataChangeType.Item:
                            {
                                //道具检测相较于前3种消耗类型为持有类型,后续有持有则移除的需求后需要修改
                                if (cost.ItemFilter != null)
                                {
                                    switch (cost.ItemFilter.FilterType)
                                    {
                                        case BattleItemFilter.EItemFilterType.IdFilter:
                                            // An id filter passes only if the item id exists in
                                            // ItemFactory and the role holds that item.
                                            if (Singleton<ResManager>.Instance.ItemFactory.Find(cost.ItemFilter.ItemId) != null)
                                            {
                                                canSub = role.HaveItem(cost.ItemFilter.ItemId);
                                            }
                                            break;
                                        case BattleItemFilter.EItemFilterType.DamageAttrFilter:
                                            {
                                                // Passes if any item the role carries has the
                                                // configured weapon damage attribute.
                                                MOD_Dynamic_Item dynamic = role.AllItem.Find(o => o.HaveWeaponDamageAttr(cost.ItemFilter.DamageAttr));
                                                canSub = dynamic != null;
                                            }
                                            break;
                                    }
                                }
                                break;
                            }
                    }
                    // A null ItemFilter or an unhandled filter type leaves canSub false, and the
                    // first unmet cost ends the check.
                    if (!canSub)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

}
