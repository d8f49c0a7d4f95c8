/*
 * Switches the target's model between the Hide and Idle animations, and removing the buff plays
 * the opposite animation. Removal therefore undoes whichever state the action set.
 */
using Game;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("改变角色模型透明度")]
    public class Buff_ChangeRoleModelAlpha : BaseBuffOption
    {
        [LabelText("是否隐藏")]
        public bool IsHide;
        /// <summary>
        /// With IsHide false the action plays Idle; both methods skip a null target or a target
        /// without a model.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target != null && target.Model != null)
            {
                if (IsHide)
                {
                    target.Model.PlayModelAnim("Hide");
                }
                else
                {
                    target.Model.PlayModelAnim("Idle");
                }
            }
        }
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (target != null && target.Model != null)
            {
                if (IsHide)
                {
                    target.Model.PlayModelAnim("Idle");
                }
                else
                {
                    target.Model.PlayModelAnim("Hide");
                }
            }
        }
    }
}
