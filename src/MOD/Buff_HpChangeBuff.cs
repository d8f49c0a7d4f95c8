/*
 * Changes a target's current HP, either by a fixed amount or by topping it up to its maximum. A
 * positive amount heals and a negative amount deals damage, and each is logged when in battle.
 * OnRemove does nothing, so the change is never undone.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("生命值改变")]
    public class Buff_HpChangeBuff:BaseBuffOption
    {
        /// <summary>
        /// Signed HP change, where positive heals and negative damages. It is hidden in the
        /// inspector when IsReset is on, because it is ignored then.
        /// </summary>
        [ShowIf("@IsReset==false")]
        public int Value = 10;
        [LabelText("是否恢复到最大生命值")]
        public bool IsReset;
       
        /// <summary>
        /// 主要行为方法（持续性增益效果）
        /// </summary>
        /// <param name="buff">所属Buff数据</param>
        /// <param name="target">作用目标</param>
        /// <param name="paramArgs">可变参数</param>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            int tempValue = Value;
            if (IsReset)
            {
                // The heal is the missing HP, which is the maximum minus the current value. With a
                // maximum of 30 and 12 left, 18 is healed. A role already at full HP gets 0, and
                // nothing happens.
                tempValue = target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) - target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
            }
            if (tempValue > 0)
            {
                await target.RecoverSelf(tempValue,false);
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    BattleSkillEffectLogData logData = new BattleSkillEffectLogData();
                    logData.LogType = EBattleLogType.Buff;
                    logData.EffectType = EBattleLogEffectType.Recover;
                    logData.BuffId = buff.Id;
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target, tempValue);
                }
            }

            if (tempValue < 0)
            {
                // SetDamage takes an unsigned amount, so the sign is removed first. A Value of -7
                // deals 7 damage, and the log also records 7.
                await target.SetDamage((uint)Mathf.Abs(tempValue));
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    BattleSkillEffectLogData logData = new BattleSkillEffectLogData();
                    logData.LogType = EBattleLogType.Buff;
                    logData.EffectType = EBattleLogEffectType.Damage;
                    logData.BuffId = buff.Id;
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target, Mathf.Abs(tempValue), Game.SkillData.EDamageType.Ordinary);
                }
            }
        }

        /// <summary>
        /// 移除方法（清理时执行）
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            
        }
        
    }
}
