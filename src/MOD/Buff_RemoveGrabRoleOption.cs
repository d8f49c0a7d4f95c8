/*
 * Frees a grabbed target during battle by finding the role holding it and clearing that role's
 * grab data.
 */
using Game;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("解除抓取状态")]
    public class Buff_RemoveGrabRoleOption : BaseBuffOption
    {
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target == null || !BattleHelper.IsInBattle || !target.IsGrabbed)
                return;
            var source = BattleHelper.FightContent.GetGrabSource(target);
            if (source != null)
            {
                await BattleHelper.FightContent.ClearGrabRoleData(source);
            }
        }
    }
}
