/*
 * Buff option that fires the concept effect of each trait on each role GetTargets returns, passing
 * true. Roles without data or a trait list are skipped. Each trait call is awaited before the
 * next, so the effects run in list order.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("触发信念特质效果")]
    public class Buff_TriggerRoleConceptTraitEffect : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                var role = targets[i];
                if (role.Data != null && role.Data.Traits != null)
                {
                    for (int j = 0; j < role.Data.Traits.Count; j++)
                    {
                        await role.Data.Traits[j].TriggerConceptTraitEffect(true);
                    }
                }
            }
        }
    }
}
