/*
 * Branch condition that compares a role's life state with State. It passes on a match for Exist
 * and on a mismatch for NoExist.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 幕间生命状态检测
    /// </summary>
    [LabelText("幕间生命状态检测")]
    public class InterludeLifeStateCheck : BaseCheck
    {
        public enum EType
        {
            Exist,
            NoExist,
        }

        //目标生命状态
        public ELifeState State;
        
        public EType Type;

        public override bool IsReach(InterludeControl ctrl, HeroRoleData roleData = null)
        {
            // Always fails during battle, whatever Type is.
            if (BattleHelper.IsInBattle) {
                return false;
            }

            HeroRoleData curRoleData = null;
            if (ctrl != null) {
                curRoleData = ctrl.InterludeRole;
            }

            // A passed role overrides the controller's interlude role, and a null controller is
            // allowed.
            if (roleData != null) {
                curRoleData = roleData;
            }
            
            // With no role at all, Exist fails and NoExist passes.
            if (curRoleData == null) {
                switch (Type) {
                    case EType.Exist:
                        return false;
                    case EType.NoExist:
                        return true;
                }
            }

            switch (Type) {
                case EType.Exist:
                    return curRoleData.LifeState == State;
                case EType.NoExist:
                    return curRoleData.LifeState != State;
                default:
                    return false;
            }
        }
    }
}
