/*
 * During battle, makes the target role grab one role picked by the configured target type and
 * extra target data.
 */
using Game;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("抓取效果")]
    public class Buff_GrabRoleOption : BaseBuffOption
    {
        [LabelText("目标类型")] public EBuffOptionTargetType TargetType;
        [LabelText("忽略角色tag限制")] public bool IgnoreRoleTag;

        [LabelText("目标额外数据配置")] public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target == null || !BattleHelper.IsInBattle)
                return;
            var gList = GetTargets(buff, target, this.TargetType,TargetAddData);
            // The grab runs only when target selection yields exactly one role; getting none or
            // several ends the action with no effect.
            if (gList == null || gList.Count != 1)
                return;
            await BattleHelper.FightContent.GrabRole(target, gList[0], this.IgnoreRoleTag);
        }
    }
}
