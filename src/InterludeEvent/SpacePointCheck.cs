/*
 * Branch condition that compares the configured Point with the hall's current space point total.
 * It ignores both the controller and the role.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent {
    [LabelText("时空点数检测")]

    public class SpacePointCheck : BaseCheck {
        //检定模式
        [LabelText("检测模式")]
        public MOD.ECompareType CompareType;
        public int Point;

        //是否触发
        public override bool IsReach(InterludeControl ctrl, HeroRoleData roleData = null) {
            int spacePoint = Singleton<HallWorld>.Instance.GetSpacePoint();
            // Point is the left operand here: with Less, Point 3 and a total of 5 give 3 < 5, so
            // the check passes when the total is above Point.
            switch (CompareType) {
                case MOD.ECompareType.Less:
                    if (Point < spacePoint) {
                        return true;
                    }

                    break;
                case MOD.ECompareType.LessEqual:
                    if (Point <= spacePoint) {
                        return true;
                    }

                    break;
                case MOD.ECompareType.Equal:
                    if (Point == spacePoint) {
                        return true;
                    }

                    break;
                case MOD.ECompareType.Greater:
                    if (Point > spacePoint) {
                        return true;
                    }

                    break;
                case MOD.ECompareType.GreaterEqual:
                    if (Point >= spacePoint) {
                        return true;
                    }

                    break;
                default:
                    break;
            }

            // Also reached for an unlisted CompareType.
            return false;
        }
    }
}
