/*
 * Branch condition that asks the controller whether a record keyed TarKey exists, then passes on
 * presence or on absence depending on type.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent {
    public class RecordCheck : BaseCheck {
        //检定类型
        public enum EType {
            [LabelText("存在")]
            Exist,

            [LabelText("不存在")]
            NoExist,
        }

        public EType type;

        // 目标key
        public string TarKey;

        public override bool IsReach(InterludeControl ctrl, HeroRoleData roleData = null) {
            // Only evaluated without roleData, and then ctrl must be non-null; on the per-role
            // path it fails for either type.
            if (roleData == null) {
                bool isExist = ctrl.CheckRecord(TarKey);
                switch (type) {
                    case EType.Exist:
                        return isExist;
                    case EType.NoExist:
                        return !isExist;
                    default:
                        return false;
                }
            }

            return false;
        }
    }
}
