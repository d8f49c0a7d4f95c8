/*
 * Condition on whether a buff is present. It looks at the acting role or, with CheckAllAlly, every
 * hero-team role, and finds the first role that holds the buff. The buff is either a fixed id or
 * any UI-visible buff matching a type and effect-type filter. IsExist decides whether finding such
 * a role, or finding none, counts as reached.
 */
using System.Collections.Generic;
using Game;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("Buff检测")]
public class Initiative_BuffCheck : BaseInitiativeSkillCheck
{

    [ShowIf("@CheckBuffType == false")]
    [ValueDropdown("@MODHelper.EditorConfigBuffList")]
    [LabelText("目标buff")]
    public int BuffId;

    [LabelText("检测buff类型")]
    public bool CheckBuffType;

    [ShowIf("@CheckBuffType == true")]
    [LabelText("buff 类型")]
    public MOD.EBuffType BuffType;

    [ShowIf("@CheckBuffType == true"), LabelText("buff 效果类型")]
    public MOD.EBuffEffectType BuffEffectType;

    /// <summary>
    /// Defaults to true, so a new check passes when the buff is present.
    /// </summary>
    [LabelText("是否存在")]
    public bool IsExist = true;

    [LabelText("检查所有友方")]
    public bool CheckAllAlly;

    public override bool IsReach(Game.BattleRole role)
    {
        List<Game.BattleRole> checkList = new List<BattleRole>();
        if (CheckAllAlly)
        {
            checkList.AddRange(BattleHelper.GetHeroTeamRoleList());
        }
        else
        {
            checkList.Add(role);
        }

        Game.BattleRole target = null;
        if (CheckBuffType)
        {
            target = checkList.Find(o => _HaveSpecificTypeBuffs(o));
        }
        else
        {
            target = checkList.Find(o => BuffHelper.GetBuff(o, BuffId) != null);
        }

        // With IsExist false and CheckAllAlly on, the check passes only when no ally has the buff.
        if (IsExist == false)
        {
            if (target == null)
            {
                return true;
            }
        }
        else
        {
            if (target != null)
            {
                return true;
            }
        }

        return false;
    }

    private bool _HaveSpecificTypeBuffs(Game.BattleRole role)
    {
        // A role without data or a buff list counts as having no match.
        if (role == null || role.Data == null || role.Data.BuffList == null)
        {
            return false;
        }
        BuffData haveBuff = null;
        // A None field acts as a wildcard only when the other field is set; with both None, only
        // buffs whose type and effect type are both None match.
        if (BuffType != MOD.EBuffType.None && BuffEffectType == MOD.EBuffEffectType.None)
        {
            haveBuff = role.Data.BuffList.Find(o => o.Config != null && o.Config.IsShowUI && o.Config.BuffType == BuffType);
        }
        else if (BuffEffectType != MOD.EBuffEffectType.None && BuffType == MOD.EBuffType.None)
        {
            haveBuff = role.Data.BuffList.Find(o => o.Config != null && o.Config.IsShowUI && o.Config.BuffEffectType == BuffEffectType);
        }
        else
        {
            haveBuff = role.Data.BuffList.Find(o => o.Config != null && o.Config.IsShowUI && o.Config.BuffType == BuffType && o.Config.BuffEffectType == BuffEffectType);
        }
        if (haveBuff != null)
        {
            return true;
        }

        return false;
    }

}
