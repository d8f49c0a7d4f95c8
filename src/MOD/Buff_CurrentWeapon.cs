/*
 * Buff condition that passes when the weapon used by the buff holder's current skill action has
 * the configured attack type.
 */
using Game;
using Sirenix.OdinInspector;
using Game.SkillData;

namespace MOD
{
    /// <summary>
    /// 检测当前攻击的武器类型
    /// </summary>
    [LabelText("检测当前武器类型")]
    public class Buff_CurrentWeapon : BaseBuffCheck
    {
        public EAttackType AttackType;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            // If any link in this chain is missing, the role is not acting with a skill weapon, so
            // the check fails instead of throwing.
            if (buff.TargetRole.CurrentBehaviourData == null
                || buff.TargetRole.CurrentBehaviourData.BattleSkillData == null
                || buff.TargetRole.CurrentBehaviourData.BattleSkillData.CurrentWeapon == null)
                return false;

            return buff.TargetRole.CurrentBehaviourData.BattleSkillData.CurrentWeapon.Config.Weapon.AttackType == AttackType;
        }
    }
}
