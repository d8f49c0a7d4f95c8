/*
 * Gives two small heals to random roles on the same side as the target: 3 sanity to one SAN
 * candidate and 3 hit points to one living role below its maximum. The side is current-wave
 * enemies for an enemy target and all allies otherwise. With a null target the list stays empty
 * and nothing happens. Each heal picks its own role, so the same role can get both.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 塔罗牌特殊效果
    /// </summary>
    [LabelText("塔罗牌效果（非通用效果）")]
    public class Buff_TarotCardOption : BaseBuffOption
    {
        [HideInInspector]
        public int Id;
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            List<Game.BattleRole> targets = new List<Game.BattleRole>();
            if (target != null)
            {
                if (!target.IsAlly)
                {
                    targets.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                }
                else
                {
                    targets.AddRange(BattleHelper.FightContent.AllAllies);
                }
            }

            // The condition reads as (dead and SAN collapse) or SAN weak, so any role with SAN
            // weak qualifies, while a living role with only SAN collapse does not.
            var sanCandidates = targets.FindAll(o => (o.IsDeath && BuffHelper.HaveBuff(o, GameConstants.SAN_COLLAPSE_BUFF_ID)) || BuffHelper.HaveBuff(o, GameConstants.SAN_WEAK_BUFF_ID));
            if (sanCandidates != null && sanCandidates.Count > 0)
            {
                var chosenRole = sanCandidates[BattleHelper.RandomRange(0, sanCandidates.Count)];
                ChangeAttrData changeAttrData = new ChangeAttrData();
                changeAttrData.RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>();
                changeAttrData.RoleExAttr.Value = 3.ToString();
                changeAttrData.RoleExAttr.Type = ERoleExtraAttribute.CurrentSan;
                await chosenRole.Data.ChangeAttr(true, changeAttrData, "", true, true);
            }
            
            //随机为一名未满血的角色恢复3点生命
            List<Game.BattleRole> woundedRoles = new List<Game.BattleRole>();
            for (var i = 0; i < targets.Count; i++)
            {
                var o = targets[i];
                if (!o.IsDeath)
                {
                    var maxHp = o.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
                    var curHp = o.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                    // Any difference from the maximum counts as wounded; dead roles are left out
                    // even if hurt.
                    if (maxHp != curHp)
                    {
                        woundedRoles.Add(o);
                    }
                }
            }
            if (woundedRoles.Count > 0)
            {
                var chosenRole = woundedRoles[BattleHelper.RandomRange(0, woundedRoles.Count)];
                ChangeAttrData changeAttrData = new ChangeAttrData();
                changeAttrData.RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>();
                changeAttrData.RoleExAttr.Value = 3.ToString();
                changeAttrData.RoleExAttr.Type = ERoleExtraAttribute.CurrentHp;
                await chosenRole.Data.ChangeAttr(true, changeAttrData, "", true, true);
            }
        }

        /// <summary>
        /// There is nothing to undo, since both heals are one-off changes.
        /// </summary>
        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            
        }
    }
}
