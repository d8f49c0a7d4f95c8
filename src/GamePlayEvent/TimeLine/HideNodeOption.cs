/*
 * Timeline option that hides or shows one target role: Run resolves the role through Target_Node
 * and passes IsHide to SetHide.
 */
using System.Threading.Tasks;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.TimeLine
{
    [HelpLink("https://docs.example/option-guide#mhaSg")]
    [LabelText("目标显示隐藏")]
    public class HideNodeOption : BaseOption
    {
        public TargetData Target_Node = new TargetData() { ShowType = TargetData.EShowType.Npc };


        [LabelText("是否隐藏")] public bool IsHide;

        #region ActionZone

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role role = null;
            if (Target_Node != null)
            {
                role = Target_Node.GetTargetRole(element);
            }

            // If no target data is set or the lookup finds no role, the option does nothing and
            // completes without error.
            if (role != null)
            {
                role.SetHide(IsHide);
            }
        }

        #endregion
    }
}
