/*
 * Buff option that fires the CustomTrigger crazy-trait trigger for trait TraitId on the target
 * through TraitHelper. A null target does nothing.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("增加指定疯狂特质的自定义触发沉睡进度")]
    public class Buff_TriggerCrazyTraitEffectOption : BaseBuffOption
    {
        [LabelText("特质id")]
        [ValueDropdown("@MODHelper.EditorTraitIdList")]
        public int TraitId;

        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (target != null)
            {
                await TraitHelper.TriggerCrazyTrait(target, ECrazyTraitTrigger.CustomTrigger, TraitId);
            }
        }
    }
}
