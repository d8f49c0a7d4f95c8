/*
 * Interlude option that sets, raises or lowers the hall's space point total by Point and then
 * returns the base Run task. It behaves the same whether or not roleData is given.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 修改时空点数
    /// </summary>
    [LabelText("修改时空点数")]
    [HelpLinkAttribute("https://help.example/interlude#fY2hG")]

    public class ChangeSpacePointOption : InterludeBaseOption
    {
        [LabelText("修改模式")]
        public MOD.ECalculationType ChangeMode;
        [LabelText("修改的时空点数")]
        public int Point;

        public override System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            // Reduce negates the amount, so Point 5 passes -5 to ChangeSpacePoint; an unlisted
            // mode changes nothing.
            switch (ChangeMode) {
                case MOD.ECalculationType.Assignment:
                    Singleton<HallWorld>.Instance.SetSpacePoint(Point);
                    break;
                case MOD.ECalculationType.Increase:
                    Singleton<HallWorld>.Instance.ChangeSpacePoint(Point);
                    break;
                case MOD.ECalculationType.Reduce:
                    Singleton<HallWorld>.Instance.ChangeSpacePoint(Point * - 1);
                    break;
                default:
                    break;
            }
            return base.Run(interludeCtrl);
        }
    }
}
