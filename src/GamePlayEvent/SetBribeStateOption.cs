/*
 * Resets the bribe state in a target NPC's relation record to TargetValue. The role comes from
 * Target_Role when that is set, or else from the running unit's Npc. Nothing happens if no role is
 * found or the role has no current record data.
 */
using System.Threading.Tasks;

namespace GamePlayEvent
{
    /// <summary>
    /// 角色收买状态
    /// </summary>
    [Sirenix.OdinInspector.LabelText("角色修改收买金额")]
    [HelpLink("https://docs.example/mod-commands#UVUYE")]
    public class SetBribeStateOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("目标人物")] public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc, };
        [Sirenix.OdinInspector.LabelText("目标金额")] public int TargetValue;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role targetRole = null;
            if (Target_Role != null)
            {
                targetRole = Target_Role.GetTargetRole(element);
            }
            else
            {
                targetRole = element.Npc;
            }

            if (targetRole != null && targetRole.CurrentRecordData != null)
            {
                // RestBribedState receives TargetValue as given; this step does not check its
                // range.
                targetRole.Npc.CurrentRecordData.RelationState.RestBribedState(TargetValue);
            }
        }
    }
}
