/*
 * Branch condition that tests whether a role's profession id equals TarProfessionId (Exist) or
 * differs from it (NoExist).
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 幕间职业检测
    /// </summary>
    [LabelText("幕间职业检测")]
    public class InterludeRoleProfessionCheck : BaseCheck
    {
        public enum EType
        {
            Exist,
            NoExist,
        }

        [LabelText("目标职业ID")]
        public int TarProfessionId;

        public EType Type;

        public override bool IsReach(InterludeControl ctrl, HeroRoleData roleData = null)
        {
            // Never passes during battle.
            if (BattleHelper.IsInBattle) {
                return false;
            }

            HeroRoleData curRoleData = null;
            if (ctrl != null) {
                curRoleData = ctrl.InterludeRole;
            }

            // roleData, when given, replaces the controller's role, and a null controller is
            // allowed.
            if (roleData != null) {
                curRoleData = roleData;
            }
            
            // Without any role, Exist fails and NoExist passes.
            if (curRoleData == null) {
                switch (Type) {
                    case EType.Exist:
                        return false;
                    case EType.NoExist:
                        return true;
                }
            }

            // For example, TarProfessionId 7 against a role with profession 7 passes Exist and
            // fails NoExist.
            switch (Type) {
                case EType.Exist:
                    return curRoleData.ProfessionId == TarProfessionId;
                case EType.NoExist:
                    return curRoleData.ProfessionId != TarProfessionId;
                default:
                    return false;
            }
        }
    }
}
