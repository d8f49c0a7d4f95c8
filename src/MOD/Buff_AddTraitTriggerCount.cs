/*
 * Buff option that, when its action runs, raises the trigger count of the trait TraitId on the
 * target role through TraitHelper.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("增加特质的触发次数")]
    public class Buff_AddTraitTriggerCount : BaseBuffOption
    {
        [LabelText("特质 id"), ValueDropdown("@MODHelper.EditorTraitIdList")]
        public int TraitId;
        
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Targets without role data are skipped.
            if (target != null && target.Data != null)
            {
                TraitHelper.AddTraitTriggerCount(target.Data, TraitId);
            }
        }
    }
}
