/*
 * Damages and repositions through two nested options, then repeats that hook once per layer of a
 * chosen buff on the caster. Each repeat picks the ally standing farthest from the caster and
 * makes it the sole target. It damages that ally if it is alive, then changes its position.
 * InsertPosOpt chooses whom it moves through its own TargetType.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

namespace BattleSkillEvent
{
    [LabelText("刽子手追击钩锁效果（非通用效果）")]
    public class ExecutionerHookEffectOption : BattleSkillBaseOption
    {
        [LabelText("重复次数依据的buff")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;

        [LabelText("改变站位配置")]
        public InsertRoleToPositionOption InsertPosOpt = new InsertRoleToPositionOption();
        [LabelText("伤害配置")]
        public DirectDamageOption DamageOpt = new DirectDamageOption();

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            await DamageOpt.Run(data, param);
            await InsertPosOpt.Run(data, param);
            if (data != null && data.Self != null)
            {
                if(BuffHelper.HaveBuff(data.Self, BuffId))
                {
                    // The layer count sets the number of repeats; with 3 layers the hook runs
                    // three times, and a buff at zero layers adds no repeats.
                    int layer = BuffHelper.GetBuff(data.Self, BuffId).CurLayer;
                    if (layer > 0)
                    {
                        for (int i = 0; i < layer; i++)
                        {
                            BattleRole target = null;
                            List<BattleRole> targetList = new List<BattleRole>();
                            targetList.AddRange(BattleHelper.FightContent.Allies);
                            // Sorting by negative distance puts the farthest ally first. With the
                            // caster at 2 and allies at 0, 1 and 3, the distances are 2, 1 and 1,
                            // so the ally at 0 is chosen.
                            target = targetList.OrderBy(o => - Mathf.Abs(data.Self.PositionInBattle - o.PositionInBattle)).First();
                            if(target != null)
                            {
                                // Targets is replaced so both nested options act on this ally
                                // alone, and the original targets are not restored afterwards.
                                data.Targets.Clear();
                                data.Targets.Add(target);
                                if(target.IsDeath == false)
                                {
                                    await DamageOpt.Run(data, param);
                                }  
                                await InsertPosOpt.Run(data, param);
                            }
                        } 
                    }
                }
            }
        }
    }
}
