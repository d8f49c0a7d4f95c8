/*
 * Grants a damage bonus and extra attack dice while the buff is active. Both are keyed by the
 * buff's SourceKey, so OnRemove can take back exactly those entries. The damage part is skipped on
 * both add and remove for roles without a DamageBonus, but the attack dice are always added and
 * removed.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("莱恩狂暴体质效果")]
    public class Buff_LionViolentBuff:BaseBuffOption
    {
        /// <summary>
        /// Kept as a string because it is passed to AddDiceValue as a dice value, not as a number.
        /// </summary>
        [LabelText("增加的攻击力")]
        public string AddDamage;
        [LabelText("增加的攻击判定临时奖励骰数")]
        public int AddAttackPunishDice;
        /// <summary>
        /// 主要行为方法（持续性增益效果）
        /// </summary>
        /// <param name="buff">所属Buff数据</param>
        /// <param name="target">作用目标</param>
        /// <param name="paramArgs">可变参数</param>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target.Data.DamageBonus != null)
            {
                target.Data.DamageBonus.AddDiceValue(AddDamage, buff.SourceKey);
            }
            target.Data.AttackExtraDice.AddDice(true, AddAttackPunishDice, buff.SourceKey);
        } 
        

        /// <summary>
        /// 移除方法（清理时执行）
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (target.Data.DamageBonus != null)
            {
                // Drops the AddDamage entry that OnAction added under SourceKey.
                target.Data.DamageBonus.RemoveVariableDiceValue(buff.SourceKey);
            }
            target.Data.AttackExtraDice.RemoveDice(buff.SourceKey);
        }
    }
}
